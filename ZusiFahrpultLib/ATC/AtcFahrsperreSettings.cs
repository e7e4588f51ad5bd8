/*
 * Tracks two nullable switch states, Stoerschalter and Hauptschalter, which Update copies by ID
 * from another instance's received common attributes, with a notification on each actual change.
 */
using System.Collections.Generic;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    public class AtcFahrsperreSettings : ZusiRemoteObject
    {
        /// <summary>
        /// Nullable, so null is a third state apart from true and false; going from null to false
        /// counts as a change and notifies.
        /// </summary>
        public bool? Stoerschalter
        {
            get => _stoerschalter;
            private set
            {
                if (_stoerschalter != value)
                {
                    _stoerschalter = value;
                    OnPropertyChanged(nameof(Stoerschalter));
                }
            }
        }
        public bool? Hauptschalter
        {
            get => _hauptschalter;
            private set
            {
                if (_hauptschalter != value)
                {
                    _hauptschalter = value;
                    OnPropertyChanged(nameof(Hauptschalter));
                }
            }
        }

        public AtcFahrsperreSettings() { }

        internal AtcFahrsperreSettings(IEnumerable<IZusiRemoteControlItem> items) : base(items) { }

        public override void Update(IUpdateable source)
        {
            if (source is AtcFahrsperreSettings o)
            {
                foreach (IZusiRemoteControlItem item in o._receivedData)
                {
                    // Other item kinds and IDs other than 1 and 2 are ignored, so a switch absent
                    // from the source keeps its last value.
                    if (!(item is ZusiRemoteControlCommonAttribute i)) continue;

                    switch (i.ID)
                    {
                        case 1:
                            Stoerschalter = i.GetValue<bool?>();
                            break;
                        case 2:
                            Hauptschalter = i.GetValue<bool?>();
                            break;
                    }
                }
            }
        }

        private bool? _stoerschalter;
        private bool? _hauptschalter;
    }
}
