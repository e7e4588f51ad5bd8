/*
 * Runs one Zusi 3 protocol session over TCP and turns the received bytes into events. ConnectAsync
 * opens the socket, sends HELLO and starts ReceiveLoop without awaiting it; ReceiveLoop feeds each
 * chunk to the parser and passes every complete node to Dispatch, which answers an accepted HELLO
 * with the NEEDED_DATA request. State climbs from CONN_CONNECTED through CONN_ACCEPTED to
 * CONN_ACTIVE as acknowledgements arrive and falls to CONN_NONE in Close, called by the owner, a
 * rejected HELLO or the end of the receive loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.Zusi3
{
    /// <summary>
    /// TCP client of the Zusi 3 protocol: says HELLO, requests the needed data, receives and
    /// dispatches Zusi's messages as events (raised on the receiving thread) and sends keyboard
    /// input and control commands.
    /// </summary>
    public sealed class ZusiClient : IDisposable
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(ZusiClient));

        public const int DefaultBufferSize = 64 * 1024;

        private readonly TcpClient _tcp = new TcpClient();
        private readonly ZusiRemoteParser _parser = new ZusiRemoteParser();
        /// <summary>
        /// Serializes writes so a request sent from the receive thread and commands sent by callers
        /// never interleave on the stream.
        /// </summary>
        private readonly object _sendLock = new object();
        private NetworkStream _stream;
        /// <summary>
        /// Kept from ConnectAsync and enumerated only when Dispatch builds NEEDED_DATA after the
        /// HELLO is accepted.
        /// </summary>
        private IEnumerable<ZFtdID> _ftdIds;
        private IEnumerable<ZProgID> _progIds;
        /// <summary>
        /// Written through SetState on the receive thread or the caller's and read through State
        /// from any thread, hence volatile.
        /// </summary>
        private volatile int _state = DataSourceConnection.CONN_NONE;

        public event ClientConnectedEventHandler ClientConnected;
        public event FtdDataReceivedEventHandler FtdDataReceived;
        public event ProgDataReceivedEventHandler ProgDataReceived;
        public event OperationReceivedEventHandler OperationReceived;
        public event DataReceivedEventHandler DataReceived;
        public event DumpEventHandler Dump;
        /// <summary>Raised when State changes.</summary>
        public event EventHandler StateChanged;

        public ParsingMode ParsingMode { get; set; } = ParsingMode.Internal;
        public int BufferSize { get; } = DefaultBufferSize;
        /// <summary>A DataSourceConnection constant.</summary>
        public int State => _state;
        /// <summary>When false, a HELLO answered by a Zusi other than version 3 closes the connection.</summary>
        public bool IgnoreSimVersion { get; set; }

        /// <summary>
        /// Connects, sends HELLO and starts receiving. The needed data are requested once Zusi has
        /// accepted the HELLO.
        /// </summary>
        public async Task ConnectAsync(string host, int port, string clientName, string clientVersion,
            IEnumerable<ZFtdID> ftdIds, IEnumerable<ZProgID> progIds)
        {
            _ftdIds = ftdIds;
            _progIds = progIds;
            await _tcp.ConnectAsync(host, port);
            _stream = _tcp.GetStream();
            SetState(DataSourceConnection.CONN_CONNECTED);
            Send(new ZusiRemoteHello(clientName, clientVersion));
            // The loop runs on the thread pool until the stream ends or fails and then calls Close
            // itself.
            _ = Task.Run(ReceiveLoop);
        }

        /// <summary>
        /// Sends keyboard input: Node 2 { Node 0x010A { keyboard node } }.
        /// </summary>
        public void SendKeyboardCommand(KeyboardCommand command)
        {
            var input = new ZusiRemoteControlNode((int)ZCommands.Input);
            input.AddChild(command.ToNode());
            Send(Client(input));
        }

        /// <summary>
        /// Sends a control command: Node 2 { Node 0x010B { Node command { attr 1 value } } }.
        /// </summary>
        public void SendControlCommand(ControlCommand command, ControlCommandValue value)
        {
            var cmd = new ZusiRemoteControlNode((int)command);
            cmd.AddChild(new ZusiRemoteControlAttribute<short>(1, (short)value));
            var control = new ZusiRemoteControlNode((int)ZCommands.Control);
            control.AddChild(cmd);
            Send(Client(control));
        }

        public void Close()
        {
            // When ReceiveLoop ends it calls Close again; SetState then raises no second
            // StateChanged, since the state already is CONN_NONE.
            _tcp.Close();
            SetState(DataSourceConnection.CONN_NONE);
        }

        public void Dispose() => Close();

        private static ZusiRemoteControlNode Client(ZusiRemoteControlNode child)
        {
            var node = new ZusiRemoteControlNode((int)ZusiRemoteClientType.Fahrpult);
            node.AddChild(child);
            return node;
        }

        /// <summary>
        /// NEEDED_DATA = Node 2 { Node 3 { Node 0x0A { attr 1 per FTD id }, Node 0x0B {}, Node 0x0C { attr 1 per program id } } }.
        /// </summary>
        private ZusiRemoteControlNode NeededData()
        {
            var ftd = new ZusiRemoteControlNode((int)ZCommands.DataFTD);
            // Each id becomes its own attribute with ID 1, so a duplicate id is requested twice.
            foreach (var id in _ftdIds)
                ftd.AddChild(new ZusiRemoteControlAttribute<short>(1, (short)id));
            var prog = new ZusiRemoteControlNode((int)ZCommands.DataProg);
            foreach (var id in _progIds)
                prog.AddChild(new ZusiRemoteControlAttribute<short>(1, (short)id));
            var needed = new ZusiRemoteControlNode((int)ZCommands.NeededData);
            needed.AddChild(ftd);
            needed.AddChild(new ZusiRemoteControlNode((int)ZCommands.DataOperation));
            needed.AddChild(prog);
            return Client(needed);
        }

        private void Send(ZusiRemoteControlNode node)
        {
            // The message is serialized completely first, so it reaches the stream in a single
            // write under the lock.
            var ms = new MemoryStream();
            using (var bw = new BinaryWriter(ms))
                node.Write(bw);
            lock (_sendLock)
                _stream.Write(ms.ToArray());
        }

        private void SetState(int state)
        {
            // Repeated states are ignored, so StateChanged fires once per transition, on whichever
            // thread made it.
            if (_state != state)
            {
                _state = state;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private async Task ReceiveLoop()
        {
            // The buffer is reused for every read; DataReceived therefore gets its own copy of the
            // first n bytes.
            var buffer = new byte[BufferSize];
            try
            {
                int n;
                while ((n = await _stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    Dump?.Invoke(this, new DumpEventArgs(buffer, n));
                    if (ParsingMode.HasFlag(ParsingMode.External))
                        DataReceived?.Invoke(this, new DataReceivedEventArgs(buffer.AsSpan(0, n).ToArray()));
                    if (ParsingMode.HasFlag(ParsingMode.Internal))
                    {
                        // Bytes stay in the parser across reads, so a message split over several
                        // chunks completes later; each pass takes out one whole node, and when
                        // TryParse finds none the pass ends with EndParse(false) to wait for more.
                        _parser.Append(buffer, 0, n);
                        while (true)
                        {
                            _parser.BeginParse();
                            if (_parser.TryParse() == 0)
                            {
                                _parser.EndParse(false);
                                break;
                            }
                            var node = _parser.Parse();
                            _parser.EndParse(true);
                            Dispatch(node);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
                _log.Debug("connection closed: " + e.Message);
            }
            // Reached after the peer closes (a read of 0 bytes) or a caught connection error; the
            // CONN_NONE it sets also ends ZusiService's wait in UpdateConnectionState.
            Close();
        }

        private void Dispatch(ZusiRemoteControlNode node)
        {
            // The message type comes from the first child's UniqueID; a node of any other type is
            // dropped.
            var uid = node[0]?.UniqueID;
            if (uid == ZusiRemoteID.AckHello)
            {
                var ack = new AckHello(node);
                // A version such as "3.1" passes; "2.x" or a missing version closes the connection
                // unless IgnoreSimVersion is set, and a refused HELLO always does, before
                // ClientConnected is raised.
                if (!ack.Accepted || (!IgnoreSimVersion && ack.ZusiVersion?.StartsWith("3") != true))
                {
                    _log.WarnFormat("HELLO not accepted (Zusi {0})", ack.ZusiVersion);
                    Close();
                    return;
                }
                ClientConnected?.Invoke(this, new ClientConnectedEventArgs(ack));
                SetState(DataSourceConnection.CONN_ACCEPTED);
                Send(NeededData());
            }
            else if (uid == ZusiRemoteID.AckNeededData)
            {
                // A refused request leaves the state at CONN_ACCEPTED with the connection open, so
                // ZusiService waits out its full five-second timeout.
                if (new AckNeededData(node).Accepted)
                    SetState(DataSourceConnection.CONN_ACTIVE);
            }
            else if (uid == ZusiRemoteID.FtdData)
                FtdDataReceived?.Invoke(this, new FtdDataReceivedEventArgs(new FtdData(node)));
            else if (uid == ZusiRemoteID.Operation)
                OperationReceived?.Invoke(this, new OperationReceivedEventArgs(new Operation(node)));
            else if (uid == ZusiRemoteID.ProgData)
                ProgDataReceived?.Invoke(this, new ProgDataReceivedEventArgs(new ProgData(node)));
        }
    }
}
