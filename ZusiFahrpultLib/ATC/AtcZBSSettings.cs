using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Enthält Daten, die sich nur bei Zugfahrtende ändern.
    /// </summary>
    public class AtcZBSSettings : ZusiRemoteObject
    {
        /// <summary>
        /// Die alten Vollbildsysteme dieser Quelle.
        /// </summary>
        private ObservableCollection<AtcSystemIndex> _oldSystems = new ObservableCollection<AtcSystemIndex>();

        /// <summary>
        /// Der Backup-Wert des Störschalterzustands.
        /// </summary>
        private bool? _stoerschalter;

        /// <summary>
        /// Der Backup-Wert des Hauptschalterzustands.
        /// </summary>
        private bool? _hauptschalter;
        /// <summary>
        /// Der Backup-Wert des Luftabsperrhahnzustand.
        /// </summary>
        private bool? _luftabsperrhahn;
        /// <summary>
        /// Der Backup-Wert des Steuergeräteübertragungszustands.
        /// </summary>
        private ZBSState _state;

        /// <summary>
        /// Der Backup-Wert des alten Ursprungsvollbildsignalindexes.
        /// </summary>
        private ushort _indexOldSystem;

        /// <summary>
        /// Gibt an, ob Pakete entwendet werden.
        /// </summary>
        private bool _taken;

        /// <summary>
        /// Die Zugdaten.
        /// </summary>
        private AtcZBSTrainData _trainData = new AtcZBSTrainData();

        /// <summary>
        /// Die Zugdaten.
        /// </summary>
        public AtcZBSTrainData TrainData
        {
            get
            {
                return _trainData;
            }
        }

        /// <summary>
        /// Gibt an ob der Störschalter an ist.
        /// </summary>
        public Nullable<bool> Stoerschalter
        {
            get
            {
                return _stoerschalter;
            }
            private set
            {
                if (_stoerschalter != value)
                {
                    _stoerschalter = value;
                    OnPropertyChanged("Stoerschalter");
                }
            }
        }

        /// <summary>
        /// Gibt an ob der Hauptschalter an ist.
        /// </summary>
        public Nullable<bool> Hauptschalter
        {
            get
            {
                return _hauptschalter;
            }
            private set
            {
                if (_hauptschalter != value)
                {
                    _hauptschalter = value;
                    OnPropertyChanged("Hauptschalter");
                }
            }
        }
        /// <summary>
        /// Gibt an ob der Luftabsperrhahn an ist.
        /// </summary>
        public Nullable<bool> Luftabsperrhahn
        {
            get
            {
                return _luftabsperrhahn;
            }
            private set
            {
                if (_luftabsperrhahn != value)
                {
                    _luftabsperrhahn = value;
                    OnPropertyChanged("Luftabsperrhahn");
                }
            }
        }
        /// <summary>
        /// Liefert den Zustand der Signalübertragung zum Steuergerät an.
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
        /// Liefert den Index des alten Systems an, das angezeigt wird, oder 0.
        /// </summary>
        public ushort IndexOldSystem
        {
            get
            {
                return _indexOldSystem;
            }
            private set
            {
                if (_indexOldSystem != value)
                {
                    _indexOldSystem = value;
                    OnPropertyChanged("IndexOldSystem");
                }
            }
        }

        /// <summary>
        /// Liefert an, ob die Quelle entwendet wird.
        /// </summary>
        public bool Taken
        {
            get
            {
                return _taken;
            }
            private set
            {
                if (_taken != value)
                {
                    _taken = value;
                    OnPropertyChanged("Taken");
                }
            }
        }

        /// <summary>
        /// Liefert die alten Systeme dieser Quelle an.
        /// </summary>
        public ObservableCollection<AtcSystemIndex> OldSystems
        {
            get
            {
                return _oldSystems;
            }
        }

        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse.
        /// </summary>
        public AtcZBSSettings()
            : base()
        {
        }
        /// <summary>
        /// Erstellt ein neues Objekt einer Klasse.
        /// </summary>
        internal AtcZBSSettings(IEnumerable<IZusiRemoteControlItem> items)
            : base(items)
        {
        }

        /// <summary>
        /// Aktualisiert das Objekt mit den Daten einer anderen.
        /// </summary>
        /// <param name="source">Das Objekt, von welchem benutzt wird, um dieses alte Objekt zu appdaten.</param>
        public override void Update(IUpdateable source)
        {
            var o = source as AtcZBSSettings;
            if (o != null)
            {

                // The list of old systems is rebuilt from scratch on each accepted update. It is
                // cleared first and filled only from node-1 entries, so an update without any node
                // 1 leaves it empty. Clear and each Add raise their own collection events for
                // bound lists.
                _oldSystems.Clear();
                // Unlike the list, scalar values absent from the source keep their old values.
                foreach (IZusiRemoteControlItem item in o._receivedData)
                {
                    ZusiRemoteControlNode n = item as ZusiRemoteControlNode;
                    if (n != null)
                    {
                        switch (n.ID)
                        {
                            case 1:
                                // Systems appear in the list in the order their nodes were
                                // received. Duplicates are added as they come.
                                _oldSystems.Add(CreateFromSource<AtcSystemIndex>(n));
                                break;
                            case 2:
                                // The existing train data object is updated in place rather than
                                // replaced. The TrainData reference therefore stays the same, and
                                // bindings to its properties keep working. TrainData itself has no
                                // setter and raises no notification.
                                _trainData.Update(new AtcZBSTrainData(n));
                                break;

                        }
                    }
                    else
                    {
                        ZusiRemoteControlCommonAttribute att = item as ZusiRemoteControlCommonAttribute;
                        if (att != null)
                        {
                            // Attribute IDs 3 to 8 are read. IDs 1 and 2 belong to the nodes
                            // above, and any other ID is ignored.
                            switch (att.ID)
                            {
                                case 3:
                                    // The three switch values are nullable. Null stays distinct
                                    // from false, and a move between them is reported.
                                    Stoerschalter = att.GetValue<bool?>();
                                    break;
                                case 4:
                                    Hauptschalter = att.GetValue<bool?>();
                                    break;
                                case 5:
                                    Luftabsperrhahn = att.GetValue<bool?>();
                                    break;
                                case 6:
                                    // This is read as a 16-bit value and cast to ZBSState without
                                    // a range check.
                                    State = (ZBSState)att.GetValue<ushort>();
                                    break;
                                case 7:
                                    // The index is stored as received. It is not checked against
                                    // the entries in OldSystems.
                                    IndexOldSystem = att.GetValue<ushort>();
                                    break;
                                case 8:
                                    Taken = att.GetValue<bool>();
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
}
