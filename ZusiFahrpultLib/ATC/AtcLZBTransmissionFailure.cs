/*
 * Keeps the end speed, status and distance for an LZB transmission failure. Update copies them by
 * attribute IDs 1 to 3 from another instance's received items, and each raises a change
 * notification only when its value differs.
 */
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    public class AtcLZBTransmissionFailure : ZusiRemoteObject
    {
        public float EndSpeed
        {
            get => _endSpeed;
            private set
            {
                // This is an exact float comparison: 0.0 and -0.0 count as equal, while NaN never
                // equals itself, so storing NaN notifies on every update.
                if (_endSpeed != value)
                {
                    _endSpeed = value;
                    OnPropertyChanged(nameof(EndSpeed));
                }
            }
        }
        public AtcLZBTransmissionFailureStatus Status
        {
            get => _status;
            private set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged(nameof(Status));
                }
            }
        }
        public float Distance
        {
            get => _distance;
            private set
            {
                if (_distance != value)
                {
                    _distance = value;
                    OnPropertyChanged(nameof(Distance));
                }
            }
        }

        public AtcLZBTransmissionFailure() { }

        internal AtcLZBTransmissionFailure(ZusiRemoteControlNode node) : base(new IZusiRemoteControlItem[] { node }) { }

        public override void Update(IUpdateable source)
        {
            if (source is AtcLZBTransmissionFailure o)
            {
                foreach (IZusiRemoteControlItem item in o._receivedData)
                {
                    // Only common attributes are read; other item kinds and unknown IDs are
                    // skipped.
                    if (!(item is ZusiRemoteControlCommonAttribute i)) continue;

                    switch (i.ID)
                    {
                        case 1:
                            EndSpeed = i.GetValue<float>();
                            break;
                        case 2:
                            // The raw ushort is cast straight to the enum, so a number with no
                            // named member is stored as that number without error.
                            Status = (AtcLZBTransmissionFailureStatus)i.GetValue<ushort>();
                            break;
                        case 3:
                            Distance = i.GetValue<float>();
                            break;
                    }
                }
            }
        }

        private float _endSpeed;
        private AtcLZBTransmissionFailureStatus _status;
        private float _distance;
    }
}
