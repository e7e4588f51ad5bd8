// Stand-in for the Zusi 3 simulator (a host program that is not rebuilt here): it listens on
// 127.0.0.1, answers HELLO and NEEDED_DATA, sends the train number, the timetable and Status
// Zugverband of a scenario file, and prints every message a client sends as a tree.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using ZusiFahrpultLib;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiStandIn
{
    /// <summary>
    /// Scenario file: root Scenario (attributes ZusiVersion, Refuse = "true" to refuse the HELLO,
    /// Timetable = a timetable XML file beside it), child Train (Number, Type 0 freight /
    /// 1 passenger) with Vehicle children; a Vehicle's attributes are named as in VehicleAttributes
    /// and it holds Brake children (Setting, Weight, Effective).
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        /// <summary>Vehicle attributes of Status Zugverband: name, protocol id, type.</summary>
        private static readonly (string Name, int Id, Type Type)[] VehicleAttributes =
        {
            ("File", 0x01, typeof(string)), ("Description", 0x02, typeof(string)), ("MaxSpeed", 0x05, typeof(float)),
            ("Class", 0x06, typeof(string)), ("Color", 0x07, typeof(string)), ("Traction", 0x08, typeof(byte)),
            ("NVRNummer", 0x0B, typeof(string)), ("Seats1", 0x0C, typeof(ushort)), ("Seats2", 0x0D, typeof(ushort)),
            ("Gattung", 0x0F, typeof(string)), ("Length", 0x11, typeof(float)), ("Mass", 0x12, typeof(float)),
            ("Payload", 0x13, typeof(float)), ("BrakeModel", 0x14, typeof(byte)), ("BrakeWeight", 0x16, typeof(float)),
            ("Axles", 0x18, typeof(ushort)), ("State", 0x20, typeof(byte)),
        };

        private readonly TcpListener _listener;
        private readonly XElement _scenario;
        private readonly string _folder;
        private readonly TextWriter _out;

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public StandIn(int port, string scenarioFile, TextWriter output)
        {
            _scenario = XDocument.Load(scenarioFile).Root;
            _folder = Path.GetDirectoryName(Path.GetFullPath(scenarioFile));
            _out = output;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
        }

        /// <summary>Serves one client after another until disposed.</summary>
        public async Task RunAsync()
        {
            try
            {
                // Clients are served one after another on this single loop, so a second client
                // waits until the first one disconnects. Zusi 3 serves several clients at once.
                while (true)
                {
                    using var client = await _listener.AcceptTcpClientAsync();
                    await ServeAsync(client.GetStream());
                }
            }
            catch (Exception e) when (e is ObjectDisposedException || e is SocketException)
            {
            }
        }

        public void Dispose() => _listener.Stop();

        private async Task ServeAsync(NetworkStream stream)
        {
            var parser = new ZusiRemoteParser();
            var buffer = new byte[4096];
            int n;
            try
            {
                while ((n = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    parser.Append(buffer, 0, n);
                    while (true)
                    {
                        parser.BeginParse();
                        if (parser.TryParse() == 0)
                        {
                            parser.EndParse(false);
                            break;
                        }
                        var node = parser.Parse();
                        parser.EndParse(true);
                        lock (_out)
                            Print(node, 0);
                        // Messages other than HELLO and NEEDED_DATA, such as input commands, are
                        // only printed and get no reply. Zusi 3 applies input commands to the
                        // simulation.
                        if (!Answer(stream, node))
                            return;
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        /// <returns>false when the connection is to end</returns>
        private bool Answer(NetworkStream stream, ZusiRemoteControlNode node)
        {
            var first = node.Children.FirstOrDefault();
            if (node.ID == 1 && first?.ID == 1) // HELLO
            {
                bool refuse = (string)_scenario.Attribute("Refuse") == "true";
                Send(stream, Node(1, Node(2, new ZusiRemoteControlAttributeString(1, (string)_scenario.Attribute("ZusiVersion") ?? "3"),
                    new ZusiRemoteControlAttributeString(2, "ZusiStandIn"), new ZusiRemoteControlAttribute<byte>(3, (byte)(refuse ? 1 : 0)))));
                return !refuse;
            }
            if (node.ID == 2 && first?.ID == 3) // NEEDED_DATA
            {
                // The same train number, timetable and Status Zugverband are sent once, whatever
                // ids the request asked for. Zusi 3 sends only the requested data and keeps
                // sending it as values change.
                Send(stream, Node(2, Node(4, new ZusiRemoteControlAttribute<byte>(1, 0))));
                Send(stream, ProgData());
                Send(stream, FtdData());
            }
            return true;
        }

        private ZusiRemoteControlNode ProgData()
        {
            var train = _scenario.Element("Train");
            var timetable = File.ReadAllBytes(Path.Combine(_folder, (string)_scenario.Attribute("Timetable")));
            return Node(2, Node(0x0C, new ZusiRemoteControlAttributeString(2, (string)train.Attribute("Number")),
                new ZusiRemoteControlAttributeBlob(4, timetable), new ZusiRemoteControlAttribute<byte>(5, 0)));
        }

        private ZusiRemoteControlNode FtdData()
        {
            var train = _scenario.Element("Train");
            var zv = Node((int)ZFtdID.StatusZugverband, new ZusiRemoteControlAttribute<byte>(2, byte.Parse((string)train.Attribute("Type"))));
            foreach (var v in train.Elements("Vehicle"))
            {
                var vehicle = Node(1);
                foreach (var (name, id, type) in VehicleAttributes)
                {
                    var value = (string)v.Attribute(name);
                    if (value != null)
                        vehicle.AddChild(Attribute(id, type, value));
                }
                foreach (var b in v.Elements("Brake"))
                    vehicle.AddChild(Node(0x1B, Attribute(1, typeof(byte), (string)b.Attribute("Setting")),
                        Attribute(2, typeof(float), (string)b.Attribute("Weight")), Attribute(3, typeof(byte), (string)b.Attribute("Effective") ?? "0")));
                zv.AddChild(vehicle);
            }
            return Node(2, Node(0x0A, zv));
        }

        private static IZusiRemoteControlItem Attribute(int id, Type type, string value)
        {
            if (type == typeof(string))
                return new ZusiRemoteControlAttributeString(id, value);
            if (type == typeof(float))
                return new ZusiRemoteControlAttribute<float>(id, float.Parse(value, CultureInfo.InvariantCulture));
            if (type == typeof(ushort))
                return new ZusiRemoteControlAttribute<ushort>(id, ushort.Parse(value));
            return new ZusiRemoteControlAttribute<byte>(id, byte.Parse(value));
        }

        private static ZusiRemoteControlNode Node(int id, params IZusiRemoteControlItem[] children)
        {
            var node = new ZusiRemoteControlNode(id);
            foreach (var child in children)
                node.AddChild(child);
            return node;
        }

        private static void Send(NetworkStream stream, ZusiRemoteControlNode node)
        {
            var ms = new MemoryStream();
            using (var bw = new BinaryWriter(ms))
                node.Write(bw);
            stream.Write(ms.ToArray());
        }

        /// <summary>
        /// One line per item: the id in hex, for an attribute its bytes in hex and read as a
        /// little-endian integer.
        /// </summary>
        private void Print(IZusiRemoteControlItem item, int depth)
        {
            var line = new StringBuilder().Append(' ', depth * 2).AppendFormat("{0:X4}", item.ID);
            if (item is ZusiRemoteControlCommonAttribute attr)
            {
                line.Append(" = ").Append(BitConverter.ToString(attr.Value));
                if (attr.Value.Length is 1 or 2 or 4)
                    line.Append(" (").Append(attr.Value.Reverse().Aggregate(0L, (v, b) => v << 8 | b)).Append(')');
            }
            _out.WriteLine(line);
            foreach (var child in item.Children ?? Enumerable.Empty<IZusiRemoteControlItem>())
                Print(child, depth + 1);
        }
    }
}
