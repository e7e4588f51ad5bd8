/*
 * Turns received nodes into five flags, one per node ID from 1 to 5. Update scans the source
 * instance's _receivedData, and the mere presence of a node with a known ID sets its flag; the
 * node's contents are not read. Each flag raises a property change only on its transition to true.
 */
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    public class AtcLZBFunctionCheck : ZusiRemoteObject
    {
        public bool AllFlashing
        {
            get => _allFlashing;
            private set
            {
                if (_allFlashing != value)
                {
                    _allFlashing = value;
                    OnPropertyChanged(nameof(AllFlashing));
                }
            }
        }
        public bool DisplaySomething
        {
            get => _displaySomething;
            private set
            {
                if (_displaySomething != value)
                {
                    _displaySomething = value;
                    OnPropertyChanged(nameof(DisplaySomething));
                }
            }
        }
        public bool BOnUOff
        {
            get => _bOnUoff;
            private set
            {
                if (_bOnUoff != value)
                {
                    _bOnUoff = value;
                    OnPropertyChanged(nameof(BOnUOff));
                }
            }
        }
        public bool ForcedBraking
        {
            get => _forcedBraking;
            private set
            {
                if (_forcedBraking != value)
                {
                    _forcedBraking = value;
                    OnPropertyChanged(nameof(ForcedBraking));
                }
            }
        }
        public bool AckExpected
        {
            get => _ackExpected;
            private set
            {
                if (_ackExpected != value)
                {
                    _ackExpected = value;
                    OnPropertyChanged(nameof(AckExpected));
                }
            }
        }

        public AtcLZBFunctionCheck() { }

        /// <summary>
        /// Wraps the single node in a one-element array so it can go to the base constructor that
        /// takes a sequence of items.
        /// </summary>
        internal AtcLZBFunctionCheck(ZusiRemoteControlNode node) : base(new IZusiRemoteControlItem[] { node }) { }

        /// <summary>
        /// Update only ever assigns true, so a flag set by an earlier update stays true when a
        /// later source lacks that node. For example, a source with IDs 1 and 4 sets AllFlashing
        /// and ForcedBraking and leaves the other three as they were.
        /// </summary>
        public override void Update(IUpdateable source)
        {
            if (source is AtcLZBFunctionCheck o)
            {
                foreach (IZusiRemoteControlItem item in o._receivedData)
                {
                    // Attribute items are skipped, and node IDs outside 1 to 5 are ignored.
                    if (!(item is ZusiRemoteControlNode i)) continue;

                    switch (i.ID)
                    {
                        case 1:
                            AllFlashing = true;
                            break;
                        case 2:
                            DisplaySomething = true;
                            break;
                        case 3:
                            BOnUOff = true;
                            break;
                        case 4:
                            ForcedBraking = true;
                            break;
                        case 5:
                            AckExpected = true;
                            break;
                    }
                }
            }
        }

        private bool _allFlashing;
        private bool _displaySomething;
        private bool _bOnUoff;
        private bool _forcedBraking;
        private bool _ackExpected;
    }
}
