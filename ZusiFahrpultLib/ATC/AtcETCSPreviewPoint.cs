/*
 * Describes one preview point for the ETCS display: its kind, speed, distance, height and
 * parameter, filled from received simulator data. A node-built instance carries the raw
 * attributes, and Update on another instance maps IDs 1 to 5 onto the five properties in that
 * order. Each private setter raises a change notification only when the new value differs, so
 * listeners hear only about real changes.
 */
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Ein Silberspeer oder eine Streckenlast, die auf dem Bildschirm erscheinen soll
    /// </summary>
    public class AtcETCSPreviewPoint : ZusiRemoteObject
    {
        private ETCSPreviewPointKind _kind;
        /// <summary>
        /// Darstellungsart
        /// </summary>
        public ETCSPreviewPointKind Kind
        {
            get => _kind; private set
            {
                if (_kind != value)
                {
                    _kind = value;
                    OnPropertyChanged(nameof(Kind));
                }
            }
        }

        private float _speed;
        /// <summary>
        /// Geschwindigkeit des Objekts
        /// </summary>
        public float Speed
        {
            get => _speed;
            private set
            {
                // Floats are compared exactly, so even a tiny step such as 120.0 to 120.01 counts
                // as a change and is announced.
                if (_speed != value)
                {
                    _speed = value;
                    OnPropertyChanged(nameof(Speed));
                }
            }
        }

        private float _distance;
        /// <summary>
        /// Entfernung des Objekts
        /// </summary>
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

        private float _height;
        /// <summary>
        /// Höhe/Breite des Objekts
        /// </summary>
        public float Height
        {
            get => _height;
            private set
            {
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged(nameof(Height));
                }
            }
        }

        private ETCSPreviewPointParameter _parameter;
        /// <summary>
        /// Betriebsart
        /// </summary>
        public ETCSPreviewPointParameter Parameter
        {
            get => _parameter;
            private set
            {
                if (_parameter != value)
                {
                    _parameter = value;
                    OnPropertyChanged(nameof(Parameter));
                }
            }
        }

        /// <summary>
        /// Leeres Objekt zur Verwendung bei ReceiverControl
        /// </summary>
        public AtcETCSPreviewPoint() : base()
        {

        }

        /// <summary>
        /// Keeps the node as the single received item that Update later reads from this instance.
        /// </summary>
        internal AtcETCSPreviewPoint(ZusiRemoteControlNode node) : base(new IZusiRemoteControlItem[] { node })
        {
        }

        /// <summary>
        /// Aktualisiert alle betroffenen Parameter dieser Instanz
        /// </summary>
        /// <param name="source"></param>
        public override void Update(IUpdateable source)
        {
            // Any source that is not a preview point is ignored, and the current values stay as
            // they are.
            if (source is AtcETCSPreviewPoint pv)
            {
                foreach (IZusiRemoteControlItem item in pv._receivedData)
                {
                    // Only common attributes are evaluated. IDs outside 1 to 5 fall through the
                    // switch without effect, and a repeated ID keeps the last value read.
                    if (item is ZusiRemoteControlCommonAttribute ca)
                    {
                        switch (ca.ID)
                        {
                            case 1:
                                // Kind and Parameter arrive as ushort values and are cast to their
                                // enums without a range check. Speed, distance and height are read
                                // directly as float.
                                Kind = (ETCSPreviewPointKind)ca.GetValue<ushort>();
                                break;
                            case 2:
                                Speed = ca.GetValue<float>();
                                break;
                            case 3:
                                Distance = ca.GetValue<float>();
                                break;
                            case 4:
                                Height = ca.GetValue<float>();
                                break;
                            case 5:
                                Parameter = (ETCSPreviewPointParameter)ca.GetValue<ushort>();
                                break;
                        }
                    }
                }
            }
        }
    }
}
