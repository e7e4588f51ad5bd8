/*
 * Builds protocol messages as node trees, turns them into bytes and sends those bytes back through
 * ZusiRemoteParser, so tests see what the library itself reads. Vehicle nodes go inside a Status
 * Zugverband node, which Zugverband wraps in nodes 2 and 0x0A. Train then runs that message
 * through Received and FtdData and pulls out the Zugverband value. ProgData builds a separate
 * 2/0x0C message.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZusiFahrpultLib;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiZugvorbereiter.Tests
{
    /// <summary>
    /// Builds protocol messages with ZusiFahrpultLib's own node classes.
    /// </summary>
    static class Messages
    {
        public static ZusiRemoteControlNode Node(int id, params IZusiRemoteControlItem[] children)
        {
            var node = new ZusiRemoteControlNode(id);
            foreach (var child in children)
                node.AddChild(child);
            return node;
        }

        public static IZusiRemoteControlItem Attr<T>(int id, T value) => new ZusiRemoteControlAttribute<T>(id, value);
        public static IZusiRemoteControlItem Text(int id, string value) => new ZusiRemoteControlAttributeString(id, value);
        /// <summary>
        /// Unlike Text, this stores the string as a blob of its UTF-8 bytes.
        /// </summary>
        public static IZusiRemoteControlItem Utf8(int id, string value) => new ZusiRemoteControlAttributeBlob(id, Encoding.UTF8.GetBytes(value));

        public static byte[] Bytes(params ZusiRemoteControlNode[] nodes)
        {
            var ms = new MemoryStream();
            // Disposing the writer flushes it first, and MemoryStream.ToArray still works after
            // the stream is closed.
            using (var bw = new BinaryWriter(ms))
                foreach (var node in nodes)
                    node.Write(bw);
            return ms.ToArray();
        }

        /// <summary>Every complete message the parser holds, through its own parsing path.</summary>
        public static List<ZusiRemoteControlNode> ParseAll(ZusiRemoteParser parser)
        {
            var nodes = new List<ZusiRemoteControlNode>();
            while (true)
            {
                parser.BeginParse();
                // A result of 0 ends the loop, and that attempt is closed with false. A parsed
                // message is closed with true instead.
                if (parser.TryParse() == 0)
                {
                    parser.EndParse(false);
                    return nodes;
                }
                nodes.Add(parser.Parse());
                parser.EndParse(true);
            }
        }

        /// <summary>The one message that the bytes of the given one give, through the parser's own path.</summary>
        public static ZusiRemoteControlNode Received(ZusiRemoteControlNode message)
        {
            using var parser = new ZusiRemoteParser();
            byte[] data = Bytes(message);
            parser.Append(data, 0, data.Length);
            // Single throws if the bytes give no message or more than one, so a test fails when
            // the round trip splits or loses the message.
            return ParseAll(parser).Single();
        }

        /// <summary>The Zugverband as ZusiFahrpultLib reads it from an FTD message.</summary>
        public static Zugverband Train(byte trainType, params ZusiRemoteControlNode[] vehicles) =>
            (Zugverband)new FtdData(Received(Zugverband(trainType, vehicles))).Values.Single(v => v.ID == ZFtdID.StatusZugverband).Value;

        /// <summary>A vehicle node of Status Zugverband.</summary>
        public static ZusiRemoteControlNode Vehicle(string file, string gattung, float mass, float length, ushort axles, params (BrakeSetting setting, float weight, bool effective)[] brakes)
        {
            // Each vehicle node has id 1. Attribute 0x02 is the gattung with " test" added, so
            // "Bpmz" gives "Bpmz test".
            var node = Node(1, Text(0x01, file), Text(0x02, gattung + " test"), Text(0x0F, gattung),
                Attr(0x12, mass), Attr(0x11, length), Attr(0x18, axles), Text(0x0B, "618054711234"));
            // Adds one 0x1B child for each brake tuple, storing the setting as a byte and the
            // effective flag as 1 or 0.
            foreach (var (setting, weight, effective) in brakes)
                node.AddChild(Node(0x1B, Attr(1, (byte)setting), Attr(2, weight), Attr(3, (byte)(effective ? 1 : 0))));
            return node;
        }

        /// <summary>An FTD message holding Status Zugverband (train type 0 freight, 1 passenger).</summary>
        public static ZusiRemoteControlNode Zugverband(byte trainType, params ZusiRemoteControlNode[] vehicles)
        {
            // The train type is added before any vehicles, so it is always the first child.
            var zv = Node((int)ZFtdID.StatusZugverband, Attr(2, trainType));
            foreach (var v in vehicles)
                zv.AddChild(v);
            return Node(2, Node(0x0A, zv));
        }

        /// <summary>A program-data message with train number and timetable.</summary>
        public static ZusiRemoteControlNode ProgData(string trainNumber, string timetableXml) =>
            Node(2, Node(0x0C, Text(2, trainNumber), Utf8(4, timetableXml)));
    }
}
