using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using ZusiKlassenLib.Buchfahrplan;

namespace ZusiFahrpultLib.Zusi3
{
    /// <summary>
    /// The program's connection to Zusi: connects on demand, requests Status Zugverband, train
    /// number, timetable and train taken over, and keeps the latest of them.
    /// </summary>
    public sealed class ZusiService
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(ZusiService));

        public const int DefaultPort = 1436;
        private static readonly TimeSpan _activationTimeout = TimeSpan.FromSeconds(5);

        private ZusiClient _client;

        public static ZusiService Instance { get; } = new ZusiService();

        /// <summary>Zusi's host; empty means this machine.</summary>
        public string Host { get; set; } = string.Empty;
        /// <summary>Zusi's port; 0 means 1436.</summary>
        public int Port { get; set; }
        public string ClientName { get; set; } = "ZusiZugvorbereiter";
        public bool IgnoreSimVersion { get; set; }

        /// <summary>The client of the current connection; null when not connected.</summary>
        public ZusiClient Client => _client;
        /// <summary>The address in use, e.g. "localhost:1436".</summary>
        public string Info => $"{(string.IsNullOrEmpty(Host) ? "localhost" : Host)}:{(Port == 0 ? DefaultPort : Port)}";

        public string TrainNumber { get; private set; }
        /// <summary>
        /// The Zugverband of the latest message, a source: a long-lived Zugverband takes it over
        /// with Update.
        /// </summary>
        public Zugverband Zugverband { get; private set; }
        public Buchfahrplan Buchfahrplan { get; private set; }
        public bool TrainTakenOver { get; private set; }

        /// <summary>Raised (on the receiving thread) when train number, Zugverband or timetable arrived.</summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Connects when not connected and waits until the data flow or the connection ends.
        /// </summary>
        /// <returns>a DataSourceConnection constant</returns>
        public async Task<int> UpdateConnectionState()
        {
            if (_client == null || _client.State == DataSourceConnection.CONN_NONE)
            {
                var client = new ZusiClient { IgnoreSimVersion = IgnoreSimVersion };
                var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                client.StateChanged += (s, e) =>
                {
                    if (client.State == DataSourceConnection.CONN_ACTIVE || client.State == DataSourceConnection.CONN_NONE)
                        done.TrySetResult(true);
                };
                client.FtdDataReceived += OnFtdDataReceived;
                client.ProgDataReceived += OnProgDataReceived;
                _client = client;
                try
                {
                    await client.ConnectAsync(string.IsNullOrEmpty(Host) ? "localhost" : Host, Port == 0 ? DefaultPort : Port, ClientName,
                        Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                        new[] { ZFtdID.StatusZugverband }, new[] { ZProgID.Zugnummer, ZProgID.Buchfahrplan, ZProgID.ZugUebernommen });
                    await Task.WhenAny(done.Task, Task.Delay(_activationTimeout));
                }
                catch (Exception e)
                {
                    _log.Warn($"connecting to {Info} failed: {e.Message}");
                    client.Close();
                }
            }
            return _client.State;
        }

        /// <summary>The receive buffer's size in bytes.</summary>
        public Task<int> GetBufferSize() => Task.FromResult(_client?.BufferSize ?? ZusiClient.DefaultBufferSize);

        public void Disconnect() => _client?.Close();

        private void OnFtdDataReceived(object sender, FtdDataReceivedEventArgs e)
        {
            var zv = e.Values.FirstOrDefault(v => v.ID == ZFtdID.StatusZugverband);
            if (zv?.Value is Zugverband source)
            {
                Zugverband = source;
                DataChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnProgDataReceived(object sender, ProgDataReceivedEventArgs e)
        {
            foreach (var v in e.Values)
            {
                switch (v.ID)
                {
                    case ZProgID.Zugnummer:
                        TrainNumber = v.Value as string;
                        break;
                    case ZProgID.Buchfahrplan:
                        Buchfahrplan = v.Value as Buchfahrplan;
                        break;
                    case ZProgID.ZugUebernommen:
                        TrainTakenOver = (bool)v.Value;
                        break;
                }
            }
            DataChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
