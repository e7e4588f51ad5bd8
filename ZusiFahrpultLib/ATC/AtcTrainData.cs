using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Enthält die Zugdaten, die für die Berechnung der Bremskurve und der Zielgeschwindigkeite wichtig sind.
    /// </summary>
    public class AtcTrainData : ZusiRemoteObject
    {
        /// <summary>
        /// Der Backup-Wert der Bremshundertstel.
        /// </summary>
        private uint _brh;

        /// <summary>
        /// Gibt die Bremshundertstel des Zuges an. Der Wert wird in der Strecke falls nicht angegeben automatisch aus Zugart und Zuglänge berechnet.
        /// </summary>
        public uint BRH
        {
            get
            {
                return _brh;
            }
            private set
            {
                // A notification is raised only on a real change, so repeated equal values cause
                // no refresh of bound displays.
                if (_brh != value)
                {
                    _brh = value;
                    // The name passed must match the property name exactly, or bindings miss the
                    // change.
                    OnPropertyChanged("BRH");
                }
            }
        }

        /// <summary>
        /// Der Backup-Wert der Achshundertstel.
        /// </summary>
        private uint _bra;

        /// <summary>
        /// Gibt die Achshundertstel des Zuges an. Der Wert wird in der Strecke falls nicht angegeben automatisch aus BRH und Zuglänge berechnet.
        /// </summary>
        public uint BRA
        {
            get
            {
                return _bra;
            }
            private set
            {
                if (_bra != value)
                {
                    _bra = value;
                    OnPropertyChanged("BRA");
                }
            }
        }

        /// <summary>
        /// Der Backup-Wert der Zugart.
        /// </summary>
        private ATCZugart _zugart;

        /// <summary>
        /// Gibt die Zugart an. Sie muss für die Berechnung der Bremshundertstel und der Bremskurve angegeben werden.
        /// </summary>
        public ATCZugart Zugart
        {
            get
            {
                return _zugart;
            }
            private set
            {
                if (_zugart != value)
                {
                    _zugart = value;
                    OnPropertyChanged("Zugart");
                }
            }
        }

        /// <summary>
        /// Der Backup-Wert des Indusi-Modus.
        /// </summary>
        private ATCIndusiModus _modus;
        
        /// <summary>
        /// Gibt den Indusi-Modus des Zuges an.
        /// </summary>
        public ATCIndusiModus Modus
        {
            get
            {
                return _modus;
            }
            private set
            {
                if (_modus != value)
                {
                    _modus = value;
                    OnPropertyChanged("Modus");
                }
            }
        }

        /// <summary>
        /// Der Backup-Wert der Zuglänge.
        /// </summary>
        private uint _zugLaenge;

        /// <summary>
        /// Gibt die Zuglänge an.
        /// </summary>
        public uint ZugLaenge
        {
            get
            {
                return _zugLaenge;
            }
            private set
            {
                if (_zugLaenge != value)
                {
                    _zugLaenge = value;
                    OnPropertyChanged("ZugLaenge");
                }
            }
        }

        /// <summary>
        /// Der Backup-Wert der Maximalgeschwindigkeit.
        /// </summary>
        private uint _vmz;

        /// <summary>
        /// Gibt die Maximalgeschwindigeit des Zuges an. Höhere durch die Strecke zugewiesene Geschwindigkeiten werden auf diesen Wert korrigiert.
        /// </summary>
        public uint VMZ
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
        public AtcTrainData() : base()
        {

        }

        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse, in dessen Datenfelder die Zugdaten des übergebenen Knotens auf oberster Ebene abgespeichert sind.
        /// </summary>
        internal AtcTrainData(ZusiRemoteControlNode node)
            : base(new IZusiRemoteControlItem[] { node })
        {

        }

        /// <summary>
        /// Aktualisiert das Objekt mit den Daten einer anderen.
        /// </summary>
        /// <param name="source">Das Objekt, von welchem benutzt wird, um dieses alte Objekt zu appdaten.</param>
        public override void Update(IUpdateable source)
        {


            // Only another AtcTrainData is accepted. Any other source, including null, leaves
            // every value unchanged and raises no error.
            var o = source as AtcTrainData;
            if (o != null)
            {
                // Items are applied in the order they were received. A field missing from the
                // source keeps its previous value, so a partial update changes only the fields it
                // carries.
                foreach (var item in o._receivedData)
                {
                    // Only plain attributes are read. Nested nodes at this level are skipped.
                    ZusiRemoteControlCommonAttribute att = item as ZusiRemoteControlCommonAttribute;
                    if (att != null)
                    {
                        // IDs outside 1 to 6 are ignored.
                        switch (att.ID)
                        {
                            case 1:
                                // The sent value is 16 bits wide and is widened into the uint
                                // property, so BRH, BRA, ZugLaenge and VMZ stay within 0 to 65535.
                                BRH = att.GetValue<ushort>();
                                break;
                            case 2:
                                BRA = att.GetValue<ushort>();
                                break;
                            case 3:
                                ZugLaenge = att.GetValue<ushort>();
                                break;
                            case 4:
                                VMZ = att.GetValue<ushort>();
                                break;
                            case 5:
                                // Zugart and Modus each arrive as one byte. The byte is cast to
                                // the enum without a range check, so a value with no named member
                                // is stored as it is.
                                Zugart = (ATCZugart)att.GetValue<byte>();
                                break;
                            case 6:
                                Modus = (ATCIndusiModus)att.GetValue<byte>();
                                break;
                        }
                    }
                }
            }
        }
    }
}
