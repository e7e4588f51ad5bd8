using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Enthält Zugdaten, die bestimmen, mit welchen Kurven der Zug reagiert.
    /// </summary>
    public class AtcZBSTrainData : ZusiRemoteObject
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
        /// Der Backup-Wert der Zugnummer.
        /// </summary>
        private string _trainNumber;

        /// <summary>
        /// Gibt die Zugnummer an.
        /// </summary>
        public string TrainNumber
        {
            get
            {
                return _trainNumber;
            }
            private set
            {
                // String inequality compares content, so the same text sent again raises no
                // notification. A change between null and an empty string is still reported.
                if (_trainNumber != value)
                {
                    _trainNumber = value;
                    OnPropertyChanged("TrainNumber");
                }
            }
        }

        /// <summary>
        /// Der Backup-Wert der TF-Nummer.
        /// </summary>
        private string _tfNumber;

        /// <summary>
        /// Gibt die TF-Nummer an.
        /// </summary>
        public string TfNumber
        {
            get
            {
                return _tfNumber;
            }
            private set
            {
                if (_tfNumber != value)
                {
                    _tfNumber = value;
                    OnPropertyChanged("TfNumber");
                }
            }
        }
        
        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse.
        /// </summary>
        public AtcZBSTrainData()
            : base()
        {

        }

        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse, in dessen Datenfelder die Zugdaten des übergebenen Knotens auf oberster Ebene abgespeichert sind.
        /// </summary>
        internal AtcZBSTrainData(ZusiRemoteControlNode node)
        : base(new IZusiRemoteControlItem[] { node })
        {

        }

        /// <summary>
        /// Aktualisiert das Objekt mit den Daten einer anderen.
        /// </summary>
        /// <param name="source">Das Objekt, von welchem benutzt wird, um dieses alte Objekt zu appdaten.</param>
        public override void Update(IUpdateable source)
        {


            // Only another AtcZBSTrainData is used. Any other source changes nothing.
            var o = source as AtcZBSTrainData;
            if (o != null)
            {
                // Fields absent from the source keep their old values.
                foreach (var item in o._receivedData)
                {
                    // Only attributes are read. Nested nodes are skipped.
                    ZusiRemoteControlCommonAttribute att = item as ZusiRemoteControlCommonAttribute;
                    if (att != null)
                    {
                        // Attribute IDs other than 1 to 5 are ignored.
                        switch (att.ID)
                        {
                            case 1:
                                // The three numeric values arrive and stay as 16-bit numbers, 0 to
                                // 65535.
                                Bremshundertstel = att.GetValue<ushort>();
                                break;
                            case 2:
                                TrainLength = att.GetValue<ushort>();
                                break;
                            case 3:
                                VMZ = att.GetValue<ushort>();
                                break;
                            case 4:
                                // Train number and TF number are taken as text without any length
                                // or format check.
                                TrainNumber = att.GetValue<string>();
                                break;
                            case 5:
                                TfNumber = att.GetValue<string>();
                                break;
                        }
                    }
                }
            }
        }
    }
}
