/*
 * Holds the emergency-brake system's state as it arrives through the Zusi remote protocol. An
 * instance is filled by Update from another Notbremssystem that carries received protocol items,
 * and each common attribute is routed by its ID to one of four properties. The setters are
 * private, so Update is the only way the values change. Each setter raises PropertyChanged for its
 * own name only when the new value differs from the stored one.
 */
using System;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
    /// <summary>
    /// Status Notbremssystem.
    /// </summary>
    [Serializable]
    public sealed class Notbremssystem : ZusiRemoteObject
    {
        #region Konstruktoren

        /// <summary>
        /// Erzeugt eine neue, leere Instanz, die über Update gefüllt wird.
        /// </summary>
        public Notbremssystem()
            : base()
        { }

        /// <summary>
        /// Erstellt eine neue Instanz aus den gegebenen Daten.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        internal Notbremssystem(ZusiRemoteControlNode node)
            : base(new IZusiRemoteControlItem[] { node })
        { }

        #endregion Konstruktoren

        #region Öffentliche Methoden

        /// <summary>
        /// Nimmt Daten von der gegebenen Quelle auf; Attribute 1 Bauart, 2 Status, 3 Melder System bereit, 4 Melder Notbremsung. Fehlende Attribute lassen den
        /// bisherigen Wert stehen.
        /// </summary>
        /// <param name="source">Quelle.</param>
        public override void Update(IUpdateable source)
        {
            // A source that is not a Notbremssystem is ignored without error, and all four values
            // stay as they are.
            if (source is Notbremssystem src)
            {
                foreach (IZusiRemoteControlItem item in src._receivedData)
                {
                    // Received items that are not common attributes are skipped.
                    if (item is ZusiRemoteControlCommonAttribute attr)
                    {
                        // Attribute IDs other than 1 to 4 match no case and are ignored. When the
                        // same ID appears twice, the later item wins, because the items are
                        // applied in turn.
                        switch (attr.ID)
                        {
                        case 1:
                            Bauart = attr.GetValue<string>();
                            break;
                        case 2:
                            // The received byte is cast straight to StatusNotbremssystem, and C#
                            // allows that cast for any byte value.
                            Status = (StatusNotbremssystem)attr.GetValue<byte>();
                            break;
                        case 3:
                            MelderBereit = attr.GetValue<bool>();
                            break;
                        case 4:
                            MelderNotbremsung = attr.GetValue<bool>();
                            break;
                        }
                    }
                }
            }
        }

        #endregion Öffentliche Methoden

        #region Öffentliche Eigenschaften (an das Protokoll gebunden)

        /// <summary>
        /// Bauart des Notbremssystems.
        /// </summary>
        public string Bauart
        {
            get => _bauart;
            private set
            {
                // Strings are compared by value, so receiving the same Bauart text again raises no
                // PropertyChanged. A null Bauart counts as a value too.
                if (_bauart != value)
                {
                    _bauart = value;
                    OnPropertyChanged(nameof(Bauart));
                }
            }
        }

        /// <summary>
        /// Zustand des Notbremssystems.
        /// </summary>
        public StatusNotbremssystem Status
        {
            get => _status;
            private set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged(nameof(Status));
                }
            }
        }

        /// <summary>
        /// Melder "System bereit".
        /// </summary>
        public bool MelderBereit
        {
            get => _melderBereit;
            private set
            {
                // Example: MelderBereit is true and Update receives attribute 3 as true again, so
                // the setter returns without raising PropertyChanged.
                if (_melderBereit != value)
                {
                    _melderBereit = value;
                    OnPropertyChanged(nameof(MelderBereit));
                }
            }
        }

        /// <summary>
        /// Melder "Notbremsung".
        /// </summary>
        public bool MelderNotbremsung
        {
            get => _melderNotbremsung;
            private set
            {
                if (_melderNotbremsung != value)
                {
                    _melderNotbremsung = value;
                    OnPropertyChanged(nameof(MelderNotbremsung));
                }
            }
        }

        #endregion Öffentliche Eigenschaften (an das Protokoll gebunden)

        #region Private Daten

        /// <summary>
        /// Until the first Update, these fields hold their defaults: Bauart is null, Status is the
        /// enum's zero value, and both Melder flags are false.
        /// </summary>
        private string _bauart;
        private StatusNotbremssystem _status;
        private bool _melderBereit;
        private bool _melderNotbremsung;

        #endregion Private Daten
    }
}
