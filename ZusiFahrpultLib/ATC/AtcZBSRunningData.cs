using System.Collections.Generic;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Enthält Daten, die zur Laufzeit die Zustände des ZBS wiederspiegeln.
    /// </summary>
    public class AtcZBSRunningData : ZusiRemoteObject
    {
        /// <summary>
        /// Der Backup-Wert des Betriebszustands.
        /// </summary>
        private ZBSState _state;

        /// <summary>
        /// Der Backup-Wert des Zwangsbremsauslösers.
        /// </summary>
        private ZBSReasonForcedBraking _reasonForcedBraking;

        /// <summary>
        /// Wenn das Steuergerät im Zwangsbremszustand ist, liefert diese Eigenschaft den Auslöser an.
        /// </summary>
        public ZBSReasonForcedBraking ReasonForcedBraking
        {
            get
            {
                return _reasonForcedBraking;
            }
            private set
            {
                if (_reasonForcedBraking != value)
                {
                    _reasonForcedBraking = value;
                    OnPropertyChanged("ReasonForcedBraking");
                }
            }
        }

        /// <summary>
        /// Das alte Vollbildsystem.
        /// </summary>
        private AtcSystemIndex _oldSystemInfo;

        /// <summary>
        /// Der Backup-Wert des internen Zwangsbremsauslösers.
        /// </summary>
        private ZBSReasonForcedBraking _internalReasonForcedBraking;

        /// <summary>
        /// Der Zustand der LM U.
        /// </summary>
        private bool _lmU;

        /// <summary>
        /// Zustand des Melders G.
        /// </summary>
        private bool? _melderG;

        /// <summary>
        /// Zustand der LM S.
        /// </summary>
        private bool _lmS;

        /// <summary>
        /// Zustand des Melders A.
        /// </summary>
        private bool? _melderA;

        /// <summary>
        /// Die Zielgeschwindigkeit.
        /// </summary>
        private float _targetSpeed;

        /// <summary>
        /// Die aktuell ausgegebene Geschwindigkeit.
        /// </summary>
        private float _clearedSpeed;

        /// <summary>
        /// Fährt auf Befehl.
        /// </summary>
        private bool _driveOnCommand;
        
        /// <summary>
        /// Liefert den Zustand des Systems an.
        /// </summary>
        public ZBSState State
        {
            get
            {
                return _state;
            }
            private set
            {
                if (_state != value)
                {
                    _state = value;
                    OnPropertyChanged("State");
                }
            }
        }

        /// <summary>
        /// Liefert das alte Vollbildsystem an, das anzuzeigen ist.
        /// </summary>
        public AtcSystemIndex OldSystemInfo
        {
            get
            {
                return _oldSystemInfo;
            }
            private set
            {
                if (_oldSystemInfo != value)
                {
                    _oldSystemInfo = value;
                    OnPropertyChanged("OldSystemInfo");
                }
            }
        }

        /// <summary>
        /// Wenn das Steuergerät im Zwangsbremszustand ist, liefert diese Eigenschaft den Auslöser an.
        /// </summary>
        public ZBSReasonForcedBraking InternalReasonForcedBraking
        {
            get
            {
                return _internalReasonForcedBraking;
            }
            private set
            {
                if (_internalReasonForcedBraking != value)
                {
                    _internalReasonForcedBraking = value;
                    OnPropertyChanged("InternalReasonForcedBraking");
                }
            }
        }
        
        /// <summary>
        /// Gibt an, ob die Lampe LM U leuchtet.
        /// </summary>
        public bool LMU
        {
            get
            {
                return _lmU;
            }
            private set
            {
                if (_lmU != value)
                {
                    _lmU = value;
                    OnPropertyChanged("LMU");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand des Melders G an.
        /// </summary>
        public bool? MelderG
        {
            get
            {
                return _melderG;
            }
            private set
            {
                // This is a nullable comparison: null and false differ, so a move between them is
                // reported as a change.
                if (_melderG != value)
                {
                    _melderG = value;
                    OnPropertyChanged("MelderG");
                }
            }
        }

        /// <summary>
        /// Gibt an, ob die Lampe LM S leuchtet.
        /// </summary>
        public bool LMS
        {
            get
            {
                return _lmS;
            }
            private set
            {
                if (_lmS != value)
                {
                    _lmS = value;
                    OnPropertyChanged("LMS");
                }
            }
        }

        /// <summary>
        /// Gibt den Zustand des Melders A an.
        /// </summary>
        public bool? MelderA
        {
            get
            {
                return _melderA;
            }
            private set
            {
                if (_melderA != value)
                {
                    _melderA = value;
                    OnPropertyChanged("MelderA");
                }
            }
        }

        /// <summary>
        /// Gibt die Zielgeschwindigkeit an.
        /// </summary>
        public float TargetSpeed
        {
            get
            {
                return _targetSpeed;
            }
            private set
            {
                // This is an exact float comparison. Any difference, however small, counts as a
                // change and refreshes the display.
                if (_targetSpeed != value)
                {
                    _targetSpeed = value;
                    OnPropertyChanged("TargetSpeed");
                }
            }
        }

        /// <summary>
        /// Gibt die einzuhaltende Geschwindigkeit an.
        /// </summary>
        public float ClearedSpeed
        {
            get
            {
                return _clearedSpeed;
            }
            private set
            {
                if (_clearedSpeed != value)
                {
                    _clearedSpeed = value;
                    OnPropertyChanged("ClearedSpeed");
                }
            }
        }

        /// <summary>
        /// Gibt an, ob aktuell Befehl zum Vorbeifahren an einem Halt zeigenden Hauptsignal gegeben ist.
        /// </summary>
        public bool DriveOnCommand
        {
            get
            {
                return _driveOnCommand;
            }
            private set
            {
                if (_driveOnCommand != value)
                {
                    _driveOnCommand = value;
                    OnPropertyChanged("DriveOnCommand");
                }
            }
        }

        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse.
        /// </summary>
        public AtcZBSRunningData()
            : base()
        {
        }
        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse.
        /// </summary>
        internal AtcZBSRunningData(IEnumerable<IZusiRemoteControlItem> items)
            : base(items)
        {
        }

        /// <summary>
        /// Aktualisiert das Objekt mit den Daten einer anderen.
        /// </summary>
        /// <param name="source">Das Objekt, von welchem benutzt wird, um dieses alte Objekt zu appdaten.</param>
        public override void Update(IUpdateable source)
        {
            // Only another AtcZBSRunningData is used. Any other source is ignored without an
            // error.
            var o = source as AtcZBSRunningData;
            if (o != null)
            {
                // Items are applied in received order, and each setter raises its own
                // notification, so displays see the values change one at a time. Fields absent
                // from the source keep their old values.
                foreach (IZusiRemoteControlItem item in o._receivedData)
                {
                    // Nodes are tested first. An item is either a node or an attribute, never
                    // both.
                    ZusiRemoteControlNode n = item as ZusiRemoteControlNode;
                    if (n != null)
                    {
                        // Node 3 is the only node read. Other node IDs are skipped.
                        if (n.ID == 3)
                        {
                            // A new AtcSystemIndex is built from the node on every update that
                            // carries node 3. The setter's inequality test decides whether a
                            // change is reported.
                            OldSystemInfo = CreateFromSource<AtcSystemIndex>(n);
                        }
                    }
                    else
                    {
                        ZusiRemoteControlCommonAttribute att = item as ZusiRemoteControlCommonAttribute;
                        if (att != null)
                        {
                            // ID 3 is taken by the node above, so the attribute IDs run 1, 2 and 4
                            // to 11. Unknown IDs are ignored.
                            switch (att.ID)
                            {
                                case 1:
                                    // State and both braking reasons arrive as 16-bit values and
                                    // are cast to their enums without a range check.
                                    State = (ZBSState)att.GetValue<ushort>();
                                    break;
                                case 2:
                                    ReasonForcedBraking = (ZBSReasonForcedBraking)att.GetValue<ushort>();
                                    break;
                                case 4:
                                    // The internal reason uses the same enum as
                                    // ReasonForcedBraking, but it is a separate value with its own
                                    // notification.
                                    InternalReasonForcedBraking = (ZBSReasonForcedBraking)att.GetValue<ushort>();
                                    break;
                                case 5:
                                    LMU = att.GetValue<bool>();
                                    break;
                                case 6:
                                    // MelderG and MelderA take bool?, unlike the lamps LMU and
                                    // LMS, which have only on and off.
                                    MelderG = att.GetValue<bool?>();
                                    break;
                                case 7:
                                    LMS = att.GetValue<bool>();
                                    break;
                                case 8:
                                    MelderA = att.GetValue<bool?>();
                                    break;
                                case 9:
                                    // TargetSpeed and ClearedSpeed are read as float and stored
                                    // without rounding.
                                    TargetSpeed = att.GetValue<float>();
                                    break;
                                case 10:
                                    ClearedSpeed = att.GetValue<float>();
                                    break;
                                case 11:
                                    DriveOnCommand = att.GetValue<bool>();
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
}
