/*
 * Broadcasts a fixed UDP payload on the local network at a steady interval. Every constructor
 * leads to the (port, bytes, interval) one, which opens a broadcast socket and a
 * System.Timers.Timer whose Elapsed handler sends the current payload. BeginSend and Resume start
 * the timer, and Pause stops it. Shutdown disposes both the timer and the socket, so the instance
 * cannot send again. Nothing is sent until the timer is started.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using log4net;

namespace Solnetro.WPF.Network
{
    public sealed class BeaconTransmitter
    {
        /// <summary>
        /// Interval is in milliseconds, as System.Timers.Timer expects.
        /// </summary>
        public const int DefaultPort = 7021;
        public const double DefaultInterval = 2000.0;

        private static readonly ILog _log = log4net.LogManager.GetLogger(typeof(BeaconTransmitter));

        private readonly IPEndPoint _broadcastEP;
        private byte[] _datagram;       // the raw packet data
        private readonly Socket _sender;
        private readonly System.Timers.Timer _timer;
        private double _interval;

        // Properties

        public string Datagram
        {
            // Decodes the bytes as UTF-8; bytes that are not valid UTF-8 come back as replacement
            // characters.
            get => Encoding.UTF8.GetString(_datagram);
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("Datagram may not be null or empty");
                }

                // The next timer tick sends the new bytes, since OnTimerElapsed reads the field at
                // send time.
                _datagram = Encoding.UTF8.GetBytes(value);
            }
        }

        public double Interval
        {
            get => _interval;
            set
            {
                // Setting the same value does nothing. Otherwise the timer is stopped and
                // restarted around the change, so it keeps its enabled or disabled state.
                if (_interval != value)
                {
                    _interval = value;

                    bool wasEnabled = _timer.Enabled;

                    if (wasEnabled)
                    {
                        _timer.Stop();
                    }

                    _timer.Interval = _interval;

                    if (wasEnabled)
                    {
                        _timer.Start();
                    } /// if started
                } /// if interval will changed
            } /// set Interval
        } /// Interval

        public int Port => _broadcastEP.Port;
        /// <summary>
        /// The array is stored without a copy, so later changes to it alter what goes out.
        /// </summary>
        public byte[] RawDatagram { get => _datagram; set { if(value == null || value.Length == 0) { throw new ArgumentException("RawDatagram may not be null or empty"); } _datagram = value; } }

        #region constructors and destructor

        public BeaconTransmitter(string datagram) : this(DefaultPort, Encoding.UTF8.GetBytes(datagram), DefaultInterval)
        {
        }
        public BeaconTransmitter(string datagram, double interval) : this(DefaultPort, Encoding.UTF8.GetBytes(datagram), interval)
        {
        }
        public BeaconTransmitter(byte[] datagram) : this(DefaultPort, datagram, DefaultInterval)
        {
        }
        public BeaconTransmitter(int port, string datagram) : this(port, Encoding.UTF8.GetBytes(datagram), DefaultInterval)
        {
        }
        public BeaconTransmitter(int port, string datagram, double interval) : this(port, Encoding.UTF8.GetBytes(datagram), interval)
        {
        }
        public BeaconTransmitter(int port, byte[] datagram) : this(port, datagram, DefaultInterval)
        {
        }
        public BeaconTransmitter(int port, byte[] datagram, double interval)
        {
            // UDP socket with broadcast enabled, TTL = 1
            _sender = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            _sender.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            // A time-to-live of 1 keeps the packets from being forwarded beyond the first router.
            _sender.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.IpTimeToLive, 1);

            _datagram = datagram;
            _interval = interval;
            // IPAddress.Broadcast is the limited broadcast address 255.255.255.255.
            _broadcastEP = new IPEndPoint(IPAddress.Broadcast, port);
            _timer = new System.Timers.Timer(interval);
            // Elapsed runs on thread-pool threads, so sends happen off the caller's thread.
            _timer.Elapsed += OnTimerElapsed;
        }

        #endregion

        public void Pause()
        {
            _log.Debug("pause");
            _timer.Enabled = false;
        }

        public void Resume()
        {
            _log.Debug("resume");
            _timer.Enabled = true;
        }

        public void Shutdown()
        {
            _log.Debug("shutdown");
            _timer?.Stop();
            _timer?.Dispose();
            _sender?.Dispose();
        }

        public void BeginSend()
        {
            _log.Debug("begin to send");
            _timer.Enabled = true;
            // The first datagram goes out one interval after this call, not at once.
            _timer.Start();
        }

        #region privates
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            _sender.SendTo(_datagram, _broadcastEP);
        }
        #endregion
    }
}
