using System;
using System.Collections.Generic;
using System.Reflection;
using Solnetro.WPF;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
    /// <summary>
    /// Datensatz, der Fahrzeug(verband)sdaten o.ä. aufnimmt.
    /// </summary>
    [Serializable]
    public abstract class ZusiRemoteObject : NotifyPropertyChangedBase, IUpdateable
    {
        #region Konstruktoren

        /// <summary>
        /// Erzeugt eine neue Instanz aus den gegebenen Daten.
        /// </summary>
        /// <param name="items">Protokoll-Knotenliste zur Initialisierung.</param>
        internal ZusiRemoteObject(IEnumerable<IZusiRemoteControlItem> items)
        {
            // Only the children of each given item are stored, not the items themselves, so
            // _receivedData holds the contents of the node.
            foreach (IZusiRemoteControlItem item in items)
            {
                _receivedData.AddRange(item.Children);
            }
        }

        #endregion Konstruktoren

        #region Öffentliche Methoden

        /// <summary>
        /// Nimmt Daten von der gegebenen Quelle auf.
        /// </summary>
        /// <param name="source">Quelle.</param>
        public abstract void Update(IUpdateable source);

        #endregion Öffentliche Methoden

        #region Geschützte Methoden

        /// <summary>
        /// Erstellt eine neue Instanz aus den gegebenen Protokolldaten.
        /// </summary>
        /// <typeparam name="T">Typ des Zielobjekts.</typeparam>
        /// <param name="n">Protokoll-Knoten.</param>
        protected static T CreateFromSource<T>(ZusiRemoteControlNode n) where T : IUpdateable
        {
            // Two instances are created: a public, empty target and an internally constructed
            // source that holds the raw node data. Update copies the source into the target.
            T result = (T)Activator.CreateInstance(typeof(T));

            // Konstruktor 'internal' aufrufen...
            T source = (T)Activator.CreateInstance(typeof(T),
                BindingFlags.NonPublic | BindingFlags.Instance, // Modifikatoren
                null, // Binder
                new object[] { n }, // Argumente
                null // Culture
                );

            // ... und dann den Knoteninhalt aufnehmen
            result.Update(source);

            // The returned object does not keep the raw node; it belongs to the discarded source
            // instance.
            return result;
        }

        #endregion Geschützte Methoden

        #region Geschützte Daten

        /// <summary>
        /// Speicher für die empfangenen Rohdaten.
        /// </summary>
        protected readonly List<IZusiRemoteControlItem> _receivedData = new List<IZusiRemoteControlItem>();

        #endregion Geschützte Daten

        #region Interne Methoden

        /// <summary>
        /// The parameterless constructor leaves _receivedData empty, so such instances only get
        /// data through Update.
        /// </summary>
        internal ZusiRemoteObject()
        { }

        #endregion Interne Methoden
    }
}
