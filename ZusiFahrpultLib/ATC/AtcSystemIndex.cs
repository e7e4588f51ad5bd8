/*
 * Holds an index and a name for an ATC system, filled from remote control data. The internal
 * constructor hands one received node to the base class, and Update on another instance reads that
 * instance's received common attributes into this one's properties, each setter raising a change
 * notification.
 */
using System.Collections.Generic;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    public class AtcSystemIndex : ZusiRemoteObject
    {
        private ushort _index;
        public ushort Index
        {
            get => _index;
            private set
            {
                // Notifies only on an actual change.
                if (_index != value)
                {
                    _index = value;
                    OnPropertyChanged(nameof(Index));
                }
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            private set
            {
                // String inequality compares by value, so assigning an equal name from a new
                // source raises no notification.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Until Update copies values in, Index stays 0 and Name stays null.
        /// </summary>
        public AtcSystemIndex() : base() { }

        /// <summary>
        /// The node goes to the base class as a one-item list.
        /// </summary>
        internal AtcSystemIndex(ZusiRemoteControlNode node) : base(new List<IZusiRemoteControlItem>() { node }) { }

        public override void Update(IUpdateable source)
        {
            // Sources of any other type leave both values unchanged.
            if (source is AtcSystemIndex otherAtc)
            {
                // Reads the source's received items, not this instance's.
                foreach (IZusiRemoteControlItem r in otherAtc._receivedData)
                {
                    if (r is ZusiRemoteControlCommonAttribute commonAttribute)
                    {
                        // Attribute 1 sets the index and 5 the name; other IDs are skipped, and a
                        // repeated ID overwrites the earlier value.
                        switch (commonAttribute.ID)
                        {
                            case 1:
                                Index = commonAttribute.GetValue<ushort>();
                                break;
                            case 5:
                                Name = commonAttribute.GetValue<string>();
                                break;
                        }
                    }
                }
            }
        }
    }
}
