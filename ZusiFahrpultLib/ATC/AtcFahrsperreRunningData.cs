/*
 * Holds two flags and two uint counters read from remote data, and raises a change notification
 * per property. A long-lived instance gets new values when Update is called with another instance
 * of this class. Update scans that source's received items and maps them by ID onto the
 * properties. The setters are private, so Update is the only outside path for changing them, and
 * values missing from the source keep their previous state.
 */
using System.Collections.Generic;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    public class AtcFahrsperreRunningData : ZusiRemoteObject
    {
        public bool LM
        {
            get => _lm;
            private set
            {
                // Comparing first means an update that repeats the current value raises no
                // PropertyChanged, so listeners only hear real transitions.
                if (_lm != value)
                {
                    _lm = value;
                    OnPropertyChanged(nameof(LM));
                }
            }
        }
        public bool LMForcedBraking
        {
            get => _lmForcedBraking;
            private set
            {
                if (_lmForcedBraking != value)
                {
                    _lmForcedBraking = value;
                    OnPropertyChanged(nameof(LMForcedBraking));
                }
            }
        }

        public uint CounterIntentionalPassing
        {
            get => _counterIntentionalPassing;
            private set
            {
                if (_counterIntentionalPassing != value)
                {
                    _counterIntentionalPassing = value;
                    OnPropertyChanged(nameof(CounterIntentionalPassing));
                }
            }
        }

        public uint CounterUnintentionalPassing
        {
            get => _counterUnintentionalPassing;
            private set
            {
                if (_counterUnintentionalPassing != value)
                {
                    _counterUnintentionalPassing = value;
                    OnPropertyChanged(nameof(CounterUnintentionalPassing));
                }
            }
        }

        public AtcFahrsperreRunningData() { }

        /// <summary>
        /// Passes the received items to the base; Update reads an instance's _receivedData when
        /// that instance serves as the source.
        /// </summary>
        internal AtcFahrsperreRunningData(IEnumerable<IZusiRemoteControlItem> items) : base(items) { }

        public override void Update(IUpdateable source)
        {
            if (source is AtcFahrsperreRunningData o)
            {
                foreach (IZusiRemoteControlItem item in o._receivedData)
                {
                    // Only common attributes carry values here. Other item kinds are skipped, and
                    // IDs outside 1 to 4 fall through the switch untouched. A repeated ID lets the
                    // later item win: ID 3 with 5 then 7 leaves CounterIntentionalPassing at 7.
                    if (!(item is ZusiRemoteControlCommonAttribute i)) continue;

                    switch (i.ID)
                    {
                        case 1:
                            LM = i.GetValue<bool>();
                            break;
                        case 2:
                            LMForcedBraking = i.GetValue<bool>();
                            break;
                        case 3:
                            CounterIntentionalPassing = i.GetValue<uint>();
                            break;
                        case 4:
                            CounterUnintentionalPassing = i.GetValue<uint>();
                            break;
                    }
                }
            }
        }

        private bool _lm;
        private bool _lmForcedBraking;
        private uint _counterIntentionalPassing;

        private uint _counterUnintentionalPassing;
    }
}
