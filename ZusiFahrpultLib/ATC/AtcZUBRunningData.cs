using System.Collections.Generic;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Enthält Daten, die zur Laufzeit die Zustände des ZUB wiederspiegeln.
    /// </summary>
    public class AtcZUBRunningData : ZusiRemoteObject
    {
        /// <summary>
        /// Der Zustand der LM GNT.
        /// </summary>
        private bool _lmGNT;

        /// <summary>
        /// Der Zustand der LM GNT U.
        /// </summary>
        private bool _lmGNT_U;

        /// <summary>
        /// Der Zustand der LM GNT G.
        /// </summary>
        private bool _lmGNT_G;

        /// <summary>
        /// Der Zustand der LM GNT S.
        /// </summary>
        private bool _lmGNT_S;

        /// <summary>
        /// Der Zustand der LM GNT Gst.
        /// </summary>
        private bool _lmGNT_Gst;

        /// <summary>
        /// Der Zustand der LM GNT Gts Störung.
        /// </summary>
        private bool _lmGNT_GstStoer;

        /// <summary>
        /// Der Zustand des Melder GNT U.
        /// </summary>
        private bool? _melderGNT_U;

        /// <summary>
        /// Der Zustand des Melder GNT G.
        /// </summary>
        private bool? _melderGNT_G;

        /// <summary>
        /// Der Zustand des Melder GNT S.
        /// </summary>
        private bool? _melderGNT_S;

        /// <summary>
        /// Der ZUB-Erkennungsmechanismus, durch den Zwangsbremsung verursacht wurde.
        /// </summary>
        private ReasonForcedBraking _reasonForcedBraking;

        /// <summary>
        /// true, wenn die interne Bremse von ST9 Übertragung einer wirkenden Störung, LM GNT Gst Störung oder ST3 Schachtelung Gst Signalgeber 1 ausgelöst wurde.
        /// </summary>
        private bool _internalForcedBraking;

        /// <summary>
        /// Gibt den Zustand der LM GNT an.
        /// </summary>
        public bool LMGNT
        {
            get
            {
                return _lmGNT;
            }
            private set
            {
                if (_lmGNT != value)
                {
                    _lmGNT = value;
                    OnPropertyChanged("LMGNT");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand der LM GNT U an.
        /// </summary>
        public bool LMGNT_U
        {
            get
            {
                return _lmGNT_U;
            }
            private set
            {
                if (_lmGNT_U != value)
                {
                    _lmGNT_U = value;
                    OnPropertyChanged("LMGNT_U");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand der LM GNT G an.
        /// </summary>
        public bool LMGNT_G
        {
            get
            {
                return _lmGNT_G;
            }
            private set
            {
                if (_lmGNT_G != value)
                {
                    _lmGNT_G = value;
                    OnPropertyChanged("LMGNT_G");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand der LM GNT S an.
        /// </summary>
        public bool LMGNT_S
        {
            get
            {
                return _lmGNT_S;
            }
            private set
            {
                if (_lmGNT_S != value)
                {
                    _lmGNT_S = value;
                    OnPropertyChanged("LMGNT_S");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand der LM GNT Gst Verschlechterung an.
        /// </summary>
        public bool LMGNT_Gst
        {
            get
            {
                return _lmGNT_Gst;
            }
            private set
            {
                if (_lmGNT_Gst != value)
                {
                    _lmGNT_Gst = value;
                    OnPropertyChanged("LMGNT_Gst");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand der LM GNT Gst Störung an.
        /// </summary>
        public bool LMGNT_GstStoer
        {
            get
            {
                return _lmGNT_GstStoer;
            }
            private set
            {
                if (_lmGNT_GstStoer != value)
                {
                    _lmGNT_GstStoer = value;
                    OnPropertyChanged("LMGNT_GstStoer");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand des Melder GNT U an.
        /// </summary>
        public bool? MelderGNT_U
        {
            get
            {
                return _melderGNT_U;
            }
            private set
            {
                if (_melderGNT_U != value)
                {
                    _melderGNT_U = value;
                    OnPropertyChanged("MelderGNT_U");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand des Melder GNT G an.
        /// </summary>
        public bool? MelderGNT_G
        {
            get
            {
                return _melderGNT_G;
            }
            private set
            {
                if (_melderGNT_G != value)
                {
                    _melderGNT_G = value;
                    OnPropertyChanged("MelderGNT_G");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand des Melder GNT S an.
        /// </summary>
        public bool? MelderGNT_S
        {
            get
            {
                return _melderGNT_S;
            }
            private set
            {
                if (_melderGNT_S != value)
                {
                    _melderGNT_S = value;
                    OnPropertyChanged("MelderGNT_S");
                }
            }
        }

        /// <summary>
        /// Gibt den auslösenden ZUB-Erkennungsmechanismus an.
        /// </summary>
        public ReasonForcedBraking ReasonForcedBraking
        {
            get
            {
                return _reasonForcedBraking;
            }
            private set
            {
                // Enum inequality compares the numeric values, so a value with no named member
                // still counts as a change.
                if (_reasonForcedBraking != value)
                {
                    _reasonForcedBraking = value;
                    OnPropertyChanged("ReasonForcedBraking");
                }
            }
        }

        /// <summary>
        /// Gibt an, ob eine interne Störung die Zwangsbremsung ausgelöst hat.
        /// </summary>
        public bool InternalForcedBraking
        {
            get
            {
                return _internalForcedBraking;
            }
            private set
            {
                if (_internalForcedBraking != value)
                {
                    _internalForcedBraking = value;
                    OnPropertyChanged("InternalForcedBraking");
                }
            }
        }

        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse.
        /// </summary>
        public AtcZUBRunningData()
            : base()
        {
        }
        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse.
        /// </summary>
        internal AtcZUBRunningData(IEnumerable<IZusiRemoteControlItem> items)
            : base(items)
        {
        }

        /// <summary>
        /// Aktualisiert das Objekt mit den Daten einer anderen.
        /// </summary>
        /// <param name="source">Das Objekt, von welchem benutzt wird, um dieses alte Objekt zu appdaten.</param>
        public override void Update(IUpdateable source)
        {
            // Only another AtcZUBRunningData is used. Any other source changes nothing.
            var o = source as AtcZUBRunningData;
            if (o != null)
            {
                // Items are applied in received order, and each changed value raises its own
                // notification. Values absent from the source keep their old state, so a lamp
                // stays lit until an update switches it off.
                foreach (IZusiRemoteControlItem item in o._receivedData)
                {
                    ZusiRemoteControlCommonAttribute att = item as ZusiRemoteControlCommonAttribute;
                    // Only attributes are read. Nested nodes are skipped.
                    if (att != null)
                    {
                        // IDs 1 to 11 are all attributes. Any other ID is ignored.
                        switch (att.ID)
                        {
                            case 1:
                                // The six lamps are plain on/off values.
                                LMGNT = att.GetValue<bool>();
                                break;
                            case 2:
                                LMGNT_U = att.GetValue<bool>();
                                break;
                            case 3:
                                LMGNT_G = att.GetValue<bool>();
                                break;
                            case 4:
                                LMGNT_S = att.GetValue<bool>();
                                break;
                            case 5:
                                LMGNT_Gst = att.GetValue<bool>();
                                break;
                            case 6:
                                LMGNT_GstStoer = att.GetValue<bool>();
                                break;
                            case 7:
                                // The three GNT indicators are nullable. Null is a state of its
                                // own, and a move between null and false is reported as a change.
                                MelderGNT_U = att.GetValue<bool?>();
                                break;
                            case 8:
                                MelderGNT_G = att.GetValue<bool?>();
                                break;
                            case 9:
                                MelderGNT_S = att.GetValue<bool?>();
                                break;
                            case 10:
                                // The cast names the type ReasonForcedBraking, which shares its
                                // name with the property. It is a separate enum from
                                // ZBSReasonForcedBraking. The 16-bit value is cast without a range
                                // check.
                                ReasonForcedBraking = (ReasonForcedBraking)att.GetValue<ushort>();
                                break;
                            case 11:
                                // This flag is set independently of the reason above, and the two
                                // are not checked against each other here.
                                InternalForcedBraking = att.GetValue<bool>();
                                break;
                        }
                    }
                }
            }
        }
    }
}
