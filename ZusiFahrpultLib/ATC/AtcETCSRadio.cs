using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Der Zustand der Funkverbindung des ETCS
    /// </summary>
    public class AtcETCSRadio : ZusiRemoteObject
    {
        private ETCSRadioState _state;
        /// <summary>
        /// Der Zustand der Funkverbindung
        /// </summary>
        public ETCSRadioState State
        {
            get => _state;
            private set
            {
                // The interface hears about the radio state only when it actually changes.
                if (_state != value)
                {
                    _state = value;
                    OnPropertyChanged(nameof(State));
                }
            }
        }

        /// <summary>
        /// Leeres Objekt
        /// </summary>
        public AtcETCSRadio() : base()
        {

        }

        /// <summary>
        /// Für Verwendung in ReceiverControl
        /// </summary>
        /// <param name="node"></param>
        public AtcETCSRadio(ZusiRemoteControlNode node) : base(new IZusiRemoteControlItem[] { node })
        {

        }

        /// <summary>
        /// Aktualisiert alle betroffenen Parameter dieser Instanz
        /// </summary>
        /// <param name="source"></param>
        public override void Update(IUpdateable source)
        {
            // The radio state is the only attribute handled. It is read as 8 bits under ID 1, and
            // any other ID or item type is ignored.
            if (source is AtcETCSRadio radio)
            {
                // Values come from the source's received data, so this instance can stay bound to
                // the interface while new packets are merged in.
                foreach (IZusiRemoteControlItem item in radio._receivedData)
                {
                    if (item is ZusiRemoteControlCommonAttribute ca)
                    {
                        switch (ca.ID)
                        {
                            case 1:
                                State = (ETCSRadioState)ca.GetValue<byte>();
                                break;
                        }
                    }
                }
            }
        }
    }
}
