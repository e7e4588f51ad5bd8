/*
 * Keeps train settings built from received remote-control items as change-notifying properties.
 * These are the Zugart, TfNumber and TrainNumber, four switch states that may be null, the
 * clear-text message, and three AtcTrainData sets. Update takes another AtcSettings and reads that
 * source's items. It routes nodes 4 to 6 into the nested train-data objects in place, and common
 * attributes 1 to 3 and 7 to 11 into the properties, which notify only on a real change.
 */
using System.Collections.Generic;

using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    public class AtcSettings : ZusiRemoteObject
    {
        private Zugart _zugart;
        /// <summary>
        /// Nullable, so null is a third state beside true and false. The setter's != treats null
        /// and false as different, so a change between them raises a notification.
        /// </summary>
        private bool? _hauptschalter;
        private bool? _stoerschalter;
        private bool? _luftabsperrhahn;
        private string _tfNumber;
        private string _trainNumber;
        private bool? _lzbStoerschalter;
        private AtcLZBClearTextMessage _clearTextMessage;

        /// <summary>
        /// The three train-data objects are created once and never replaced; Update merges into
        /// them. References from ActiveTrainData, ReservedTrainData and BasicTrainData therefore
        /// stay valid, and these properties raise no change of their own.
        /// </summary>
        private readonly AtcTrainData _reservedData = new AtcTrainData();
        private readonly AtcTrainData _activeData = new AtcTrainData();
        private readonly AtcTrainData _basicData = new AtcTrainData();

        /// <summary>
        /// Read from attribute 1 as a byte and cast to Zugart.
        /// </summary>
        public Zugart Zugart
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
                    OnPropertyChanged(nameof(Zugart));
                }
            }
        }
        public bool? Hauptschalter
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
                    OnPropertyChanged(nameof(Hauptschalter));
                }
            }
        }
        public bool? Stoerschalter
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
                    OnPropertyChanged(nameof(Stoerschalter));
                }
            }
        }
        public bool? Luftabsperrhahn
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
                    OnPropertyChanged(nameof(Luftabsperrhahn));
                }
            }
        }
        /// <summary>
        /// TfNumber and TrainNumber come from attributes 2 and 3. String != compares contents, so
        /// resending the same text is silent.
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
                    OnPropertyChanged(nameof(TfNumber));
                }
            }
        }
        public string TrainNumber
        {
            get
            {
                return _trainNumber;
            }
            private set
            {
                if (_trainNumber != value)
                {
                    _trainNumber = value;
                    OnPropertyChanged(nameof(TrainNumber));
                }
            }
        }
        public AtcTrainData ActiveTrainData => _activeData;
        public AtcTrainData ReservedTrainData => _reservedData;
        public AtcTrainData BasicTrainData => _basicData;

        public bool? LZBStoerschalter
        {
            get
            {
                return _lzbStoerschalter;
            }
            private set
            {
                if (_lzbStoerschalter != value)
                {
                    _lzbStoerschalter = value;
                    OnPropertyChanged(nameof(LZBStoerschalter));
                }
            }
        }
        public AtcLZBClearTextMessage ClearTextMessage
        {
            get
            {
                return _clearTextMessage;
            }
            private set
            {
                if (_clearTextMessage != value)
                {
                    _clearTextMessage = value;
                    OnPropertyChanged(nameof(ClearTextMessage));
                }
            }
        }

        /// <summary>
        /// Public, unlike AtcRunningData's parameterless constructor, so an empty instance can be
        /// created outside the assembly.
        /// </summary>
        public AtcSettings() { }

        internal AtcSettings(IEnumerable<IZusiRemoteControlItem> items) : base(items) { }

        /// <summary>
        /// Items from a source of another type are ignored. Unlike AtcRunningData.Update there is
        /// no try block, so an exception from any GetValue or nested Update ends the loop: earlier
        /// items stay applied and later ones are not.
        /// </summary>
        public override void Update(IUpdateable source)
        {
            if (source is AtcSettings atcSource)
            {
                foreach (var item in atcSource._receivedData)
                {
                    if (item is ZusiRemoteControlNode node)
                    {
                        switch (node.ID)
                        {
                            case 4:
                                // Node 4 goes to BasicTrainData, 5 to ReservedTrainData and 6 to
                                // ActiveTrainData, which is not the declaration order of the
                                // fields.
                                _basicData.Update(new AtcTrainData(node));
                                break;
                            case 5:
                                _reservedData.Update(new AtcTrainData(node));
                                break;
                            case 6:
                                _activeData.Update(new AtcTrainData(node));
                                break;
                        }
                    }
                    else if (item is ZusiRemoteControlCommonAttribute attr)
                    {
                        switch (attr.ID)
                        {
                            case 1: // Zugart
                                Zugart = (Zugart)attr.GetValue<byte>();
                                break;
                            case 2: // TfNumber
                                TfNumber = attr.GetValue<string>();
                                break;
                            case 3: // TrainNumber
                                TrainNumber = attr.GetValue<string>();
                                break;
                            case 7: // Hauptschalter
                                // Reading as bool? lets a null result reach the property instead
                                // of forcing it to true or false.
                                Hauptschalter = attr.GetValue<bool?>();
                                break;
                            case 8: // Stoerschalter
                                Stoerschalter = attr.GetValue<bool?>();
                                break;
                            case 9: // Stoerschalter LZB
                                LZBStoerschalter = attr.GetValue<bool?>();
                                break;
                            case 10: // Luftabsperrhahn
                                Luftabsperrhahn = attr.GetValue<bool?>();
                                break;
                            case 11: // Text am LZB-Display
                                ClearTextMessage = (AtcLZBClearTextMessage)attr.GetValue<byte>();
                                break;
                        }
                    }
                }
            }
        }
    }
}
