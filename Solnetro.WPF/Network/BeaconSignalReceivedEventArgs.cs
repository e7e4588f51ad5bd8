using System;
using System.Net;
using System.Text;

namespace Solnetro.WPF.Network
{
    /// <summary>
    /// A beacon datagram as a BeaconTransmitter sends it, with the endpoint it came from.
    /// </summary>
    public class BeaconSignalReceivedEventArgs : EventArgs
    {
        public IPEndPoint Sender { get; private set; }
        public byte[] RawDatagram { get; private set; }
        public string Datagram => Encoding.UTF8.GetString(RawDatagram);

        public BeaconSignalReceivedEventArgs(IPEndPoint sender, byte[] datagram)
        {
            Sender = sender;
            RawDatagram = datagram;
        }
    }
}
