using System;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
    /// <summary>
    /// Status Fahrzeug.
    /// </summary>
    [Serializable]
    public sealed class Fahrzeug : ZusiRemoteObject
    {
        #region Konstruktoren

        /// <summary>
        /// Erzeugt eine neue, leere Instanz, die über Update gefüllt wird.
        /// </summary>
        public Fahrzeug()
            : base()
        { }

        /// <summary>
        /// Erstellt eine neue Instanz aus den gegebenen Daten.
        /// </summary>
        /// <param name="node">Protokoll-Knoten.</param>
        internal Fahrzeug(ZusiRemoteControlNode node)
            : base(new IZusiRemoteControlItem[] { node })
        { }

        #endregion Konstruktoren

        #region Öffentliche Methoden

        /// <summary>
        /// Nimmt Daten von der gegebenen Quelle auf; Attribute 1 Grund Nullstellungszwang, 2 Grund Traktionssperre. Fehlende Attribute lassen den
        /// bisherigen Wert stehen.
        /// </summary>
        /// <param name="source">Quelle.</param>
        public override void Update(IUpdateable source)
        {
            if (source is Fahrzeug src)
            {
                foreach (IZusiRemoteControlItem item in src._receivedData)
                {
                    if (item is ZusiRemoteControlCommonAttribute attr)
                    {
                        switch (attr.ID)
                        {
                        case 1:
                            GrundNullstellungszwang = (GrundNullstellungszwang)attr.GetValue<byte>();
                            break;
                        case 2:
                            GrundTraktionssperre = (GrundTraktionssperre)attr.GetValue<byte>();
                            break;
                        }
                    }
                }
            }
        }

        #endregion Öffentliche Methoden

        #region Öffentliche Eigenschaften (an das Protokoll gebunden)

        /// <summary>
        /// Grund des Nullstellungszwangs.
        /// </summary>
        public GrundNullstellungszwang GrundNullstellungszwang
        {
            get => _grundNullstellungszwang;
            private set
            {
                if (_grundNullstellungszwang != value)
                {
                    _grundNullstellungszwang = value;
                    OnPropertyChanged(nameof(GrundNullstellungszwang));
                }
            }
        }

        /// <summary>
        /// Grund der Traktionssperre.
        /// </summary>
        public GrundTraktionssperre GrundTraktionssperre
        {
            get => _grundTraktionssperre;
            private set
            {
                if (_grundTraktionssperre != value)
                {
                    _grundTraktionssperre = value;
                    OnPropertyChanged(nameof(GrundTraktionssperre));
                }
            }
        }

        #endregion Öffentliche Eigenschaften (an das Protokoll gebunden)

        #region Private Daten

        private GrundNullstellungszwang _grundNullstellungszwang;
        private GrundTraktionssperre _grundTraktionssperre;

        #endregion Private Daten
    }
}
