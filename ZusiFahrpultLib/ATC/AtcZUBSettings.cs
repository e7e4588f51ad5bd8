using System.Collections.Generic;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Enthält die Zugdaten des ZUB.
    /// </summary>
    public class AtcZUBSettings : ZusiRemoteObject
    {
        /// <summary>
        /// Der Backup-Wert der Bremshundertstel.
        /// </summary>
        private ushort _bremshundertstel;

        /// <summary>
        /// Gibt die Bremshundertstel des Zuges an.
        /// </summary>
        public ushort Bremshundertstel
        {
            get
            {
                return _bremshundertstel;
            }
            private set
            {
                if (_bremshundertstel != value)
                {
                    _bremshundertstel = value;
                    OnPropertyChanged("Bremshundertstel");
                }
            }
        }

        /// <summary>
        /// Der Backup-Wert der Zuglänge.
        /// </summary>
        private ushort _trainLength;

        /// <summary>
        /// Gibt die Zuglänge an.
        /// </summary>
        public ushort TrainLength
        {
            get
            {
                return _trainLength;
            }
            private set
            {
                if (_trainLength != value)
                {
                    _trainLength = value;
                    OnPropertyChanged("TrainLength");
                }
            }
        }

        /// <summary>
        /// Der Backup-Wert der Maximalgeschwindigkeit.
        /// </summary>
        private ushort _vmz;

        /// <summary>
        /// Gibt die Maximalgeschwindigeit des Zuges an.
        /// </summary>
        public ushort VMZ
        {
            get
            {
                return _vmz;
            }
            private set
            {
                if (_vmz != value)
                {
                    _vmz = value;
                    OnPropertyChanged("VMZ");
                }
            }
        }

        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse.
        /// </summary>
        public AtcZUBSettings()
            : base()
        {
        }
        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse.
        /// </summary>
        internal AtcZUBSettings(IEnumerable<IZusiRemoteControlItem> items)
            : base(items)
        {
        }

        /// <summary>
        /// Aktualisiert das Objekt mit den Daten einer anderen.
        /// </summary>
        /// <param name="source">Das Objekt, von welchem benutzt wird, um dieses alte Objekt zu appdaten.</param>
        public override void Update(IUpdateable source)
        {
            // Only another AtcZUBSettings is used. Any other source changes nothing.
            var o = source as AtcZUBSettings;
            if (o != null)
            {
                // Nodes are skipped, and values absent from the source keep their old state.
                foreach (IZusiRemoteControlItem item in o._receivedData)
                {
                    ZusiRemoteControlCommonAttribute att = item as ZusiRemoteControlCommonAttribute;
                    if (att != null)
                    {
                        // Only IDs 1, 3 and 4 are read. Every other ID, 2 included, is ignored.
                        switch (att.ID)
                        {
                            case 1:
                                // All three values arrive and stay as 16-bit numbers, 0 to 65535.
                                Bremshundertstel = att.GetValue<ushort>();
                                break;
                            case 3:
                                TrainLength = att.GetValue<ushort>();
                                break;
                            case 4:
                                VMZ = att.GetValue<ushort>();
                                break;
                        }
                    }
                }
            }
        }
    }
}
