/*
 * Tracks the announced ETCS operating mode and whether the driver must acknowledge the change,
 * filled from received simulator data. Update takes another instance of this type, walks its
 * received items, and maps attribute 1 to Mode and attribute 2 to Acknowledge. All other items are
 * ignored.
 */
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Ankündigung einer neuen ETCS-Betriebsart
    /// </summary>
    public class AtcETCSModeAnnouncement : ZusiRemoteObject
    {
        private ETCSMode _mode;
        /// <summary>
        /// Empfangene ETCS-Betriebsart
        /// </summary>
        public ETCSMode Mode
        {
            get => _mode;
            private set
            {
                // This comparison keeps listeners quiet when an update repeats the current mode.
                if (_mode != value)
                {
                    _mode = value;
                    OnPropertyChanged(nameof(Mode));
                }
            }
        }

        private ETCSAcknowledgeState _ack;
        /// <summary>
        /// Aufforderung, den Möglichkeit zum Wechseln manuell zu bestätigen
        /// </summary>
        public ETCSAcknowledgeState Acknowledge
        {
            get => _ack;
            private set
            {
                if (_ack != value)
                {
                    _ack = value;
                    OnPropertyChanged(nameof(Acknowledge));
                }
            }
        }

        /// <summary>
        /// Leeres Objekt zur Verwendung bei ReceiverControl
        /// </summary>
        public AtcETCSModeAnnouncement() : base()
        {

        }

        /// <summary>
        /// Wraps one node as the received data that Update reads when this instance is passed as
        /// its source.
        /// </summary>
        internal AtcETCSModeAnnouncement(ZusiRemoteControlNode node) : base(new IZusiRemoteControlItem[] { node })
        {
        }

        /// <summary>
        /// Aktualisiert alle betroffenen Parameter dieser Instanz
        /// </summary>
        /// <param name="source"></param>
        public override void Update(IUpdateable source)
        {
            // A source of any other type leaves all values unchanged.
            if (source is AtcETCSModeAnnouncement lvl)
            {
                foreach (IZusiRemoteControlItem item in lvl._receivedData)
                {
                    if (item is ZusiRemoteControlCommonAttribute ca)
                    {
                        switch (ca.ID)
                        {
                            case 1:
                                // Mode is read as a ushort and Acknowledge as a byte. Both are
                                // cast without checking that the number names a defined enum
                                // member.
                                Mode = (ETCSMode)ca.GetValue<ushort>();
                                break;
                            case 2:
                                Acknowledge = (ETCSAcknowledgeState)ca.GetValue<byte>();
                                break;
                        }
                    }
                }
            }
        }
    }
}
