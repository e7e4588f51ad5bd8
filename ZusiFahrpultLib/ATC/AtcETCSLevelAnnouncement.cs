/*
 * Keeps the announced ETCS level and the acknowledgement request current from received simulator
 * data. An instance built from a node carries raw items. Update on a long-lived instance copies
 * attribute 1 into Level and attribute 2 into Acknowledge. Because the setters are private, Update
 * is the only way to change them.
 */
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Ankündigung einer neuen Zugsicherungsebene
    /// </summary>
    public class AtcETCSLevelAnnouncement : ZusiRemoteObject
    {

        private ETCSLevel _level;
        /// <summary>
        /// Empfangene ETCS-Ebene
        /// </summary>
        public ETCSLevel Level
        {
            get => _level;
            private set
            {
                // The value is assigned and announced only on a real change, so a repeated level
                // (2, then 2 again) raises no second notification.
                if (_level != value)
                {
                    _level = value;
                    OnPropertyChanged(nameof(Level));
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
        public AtcETCSLevelAnnouncement() : base()
        {

        }

        /// <summary>
        /// Stores the node as the single received item, so this instance can later be passed as the
        /// source of Update.
        /// </summary>
        internal AtcETCSLevelAnnouncement(ZusiRemoteControlNode node) : base(new IZusiRemoteControlItem[] { node })
        {
        }

        /// <summary>
        /// Aktualisiert alle betroffenen Parameter dieser Instanz
        /// </summary>
        /// <param name="source"></param>
        public override void Update(IUpdateable source)
        {
            if (source is AtcETCSLevelAnnouncement lvl)
            {
                // Reads the source's items, not this instance's own. Non-attribute items and IDs
                // other than 1 and 2 are skipped, and a repeated ID lets the later value win.
                foreach (IZusiRemoteControlItem item in lvl._receivedData)
                {
                    if (item is ZusiRemoteControlCommonAttribute ca)
                    {
                        switch (ca.ID)
                        {
                            case 1:
                                Level = (ETCSLevel)ca.GetValue<ushort>();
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
