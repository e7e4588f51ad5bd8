/*
 * Tests the remote protocol classes by building messages with the Messages helpers and reading
 * them back. The parser must split a byte stream into whole messages. FtdData and ProgData must
 * turn nodes into train, door, Sifa, emergency brake, ETCS, train number and timetable values.
 * Operation must read keyboard commands back, and a recorded message file must load and dump. The
 * rule for a freight train's effective brake setting is checked with a worked case of seven
 * vehicles. Each test builds its own objects, so the tests share no state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using ZusiFahrpultLib;
using ZusiFahrpultLib.ATC;
using ZusiFahrpultLib.Miscellaneous;
using ZusiFahrpultLib.ZusiRemote;
using ZusiKlassenLib.Buchfahrplan;
using ZusiKlassenLib.Fahrplan;
using static ZusiZugvorbereiter.Tests.Messages;

namespace ZusiZugvorbereiter.Tests
{
    public class FahrpultTests
    {
        [Fact]
        public void MessagesAppendedInPiecesComeOutOneByOne()
        {
            // Train numbers of growing length give four messages of different sizes, so the
            // 29-byte pieces below cut them at varying points.
            byte[] data = Bytes(ProgData("1", "<Zusi/>"), ProgData("22", "<Zusi/>"), ProgData("333", "<Zusi/>"), ProgData("4444", "<Zusi/>"));
            using var parser = new ZusiRemoteParser();
            // a timetable beyond 1 MiB first: the buffer grown for it still joins the pieces after it
            byte[] large = Bytes(ProgData("0", "<Zusi>" + new string(' ', 1 << 20) + "</Zusi>"));
            parser.Append(large, 0, large.Length);
            var nodes = ParseAll(parser);
            // The last piece is shorter: Math.Min gives data.Length - i bytes. Pieces end inside
            // messages, so ParseAll must leave an incomplete tail in the parser until the next
            // Append completes it.
            for (int i = 0; i < data.Length; i += 29)
            {
                parser.Append(data, i, System.Math.Min(29, data.Length - i));
                nodes.AddRange(ParseAll(parser));
            }
            // The large message comes out first, then the four others, each once and in the order
            // they were appended.
            Assert.Equal(new[] { "0", "1", "22", "333", "4444" },
                nodes.Select(n => (string)new ProgData(n).Values.Single(v => v.ID == ZProgID.Zugnummer).Value));
        }

        [Fact]
        public void FtdMessageGivesTrainDoorsSifaAndEmergencyBrake()
        {
            // Train type 1 gives TrainType.Passenger, as asserted below. The locomotive offers P
            // (not effective) and R (effective); the coach offers only R.
            var msg = Zugverband(1,
                Vehicle(@"RollingStock\Test\Lok.fzg", "BR 101", 87000f, 19.1f, 4, (BrakeSetting.P, 65000f, false), (BrakeSetting.R, 120000f, true)),
                Vehicle(@"RollingStock\Test\Wagen.fzg", "Bpmz", 45000f, 26.4f, 4, (BrakeSetting.R, 70000f, true)));
            var ftd = (ZusiRemoteControlNode)msg.Children.Single();
            ftd.AddChild(Node((int)ZFtdID.StatusTueren, Text(1, "TB0"), Attr(2, (byte)StatusTuer.Offen)));
            ftd.AddChild(Node((int)ZFtdID.StatusSifa, Text(1, "Sifa 86"), Attr(2, (byte)1), Attr(3, (byte)StatusSifaHupe.Warnung)));
            ftd.AddChild(Node((int)ZFtdID.StatusNotbremssystem, Text(1, "NBÜ 2004"), Attr(2, (byte)StatusNotbremssystem.NBUEbereit)));
            var values = new FtdData(Received(msg)).Values.ToDictionary(v => v.ID, v => v.Value);

            var train = new Zugverband();
            train.Update((IUpdateable)values[ZFtdID.StatusZugverband]);
            Assert.Equal(TrainType.Passenger, train.TrainType);
            Assert.Equal(2, train.Fahrzeuge.Count);
            FahrzeugDaten loco = train.Fahrzeuge[0];
            Assert.Equal((@"RollingStock\Test\Lok.fzg", "BR 101 test", "BR 101"), (loco.VehicleFile, loco.Description, loco.Gattung));
            Assert.Equal((87000f, 19.1f, 4), (loco.MassTotal, loco.Length, (int)loco.CountAxels));
            Assert.Equal(new[] { (BrakeSetting.P, 65000f, false), (BrakeSetting.R, 120000f, true) },
                loco.AvailableBrakeSettings.Select(b => (b.BrakeSetting, b.BrakeWeight, b.Effective)));
            // R is the only setting marked effective, and it is marked on both vehicles.
            Assert.Equal(BrakeSetting.R, train.EffectiveBrakeSetting);
            // A Zugverband that was never updated has no vehicles and reports Unknown.
            Assert.Equal(BrakeSetting.Unknown, new Zugverband().EffectiveBrakeSetting);

            var doors = new Tueren();
            doors.Update((IUpdateable)values[ZFtdID.StatusTueren]);
            Assert.Equal((ZusiKlassenLib.Vehicle.DoorSystem.TB0, StatusTuer.Offen), (doors.DoorSystem, doors.StatusLinks));
            var sifa = new Sifa();
            sifa.Update((IUpdateable)values[ZFtdID.StatusSifa]);
            Assert.Equal(("Sifa 86", true, StatusSifaHupe.Warnung), (sifa.Bauart, sifa.Leuchtmelder, sifa.Hupe));
            var nb = new Notbremssystem();
            nb.Update((IUpdateable)values[ZFtdID.StatusNotbremssystem]);
            Assert.Equal(StatusNotbremssystem.NBUEbereit, nb.Status);
        }

        [Fact]
        public void FreightTrainDropsOneBrakeSettingWhenLessThanAThirdReachTheHighest()
        {
            // Prepend puts each vehicle at the front, so the order is locomotive, Shimmns, then
            // five Eanos.
            var wagons = Enumerable.Repeat(Vehicle(@"RollingStock\Test\Wagen.fzg", "Eanos", 25000f, 15.7f, 4, (BrakeSetting.G, 40000f, true)), 5)
                .Prepend(Vehicle(@"RollingStock\Test\Wagen.fzg", "Shimmns", 25000f, 12f, 4, (BrakeSetting.P, 50000f, true)))
                .Prepend(Vehicle(@"RollingStock\Test\Lok.fzg", "185", 84000f, 18.9f, 4, (BrakeSetting.P, 65000f, true)));
            var train = new Zugverband();
            train.Update(Train(0, wagons.ToArray()));
            // 2 of 7 in P
            Assert.Equal(BrakeSetting.G, train.EffectiveBrakeSetting);
        }

        [Fact]
        public void EtcsRunningDataGivesModeAnnouncementAndStmSystem()
        {
            // The ETCS node holds a child 5 with two children. Node 5 carries STM index 3 and name
            // "PZB 90", and node 7 carries mode SR, as the asserts below read them.
            var msg = Node(2, Node(0x0A, Node((int)ZFtdID.StatusZugbeeinflussung, Text(1, "ETCS"),
                Node(5, Node(5, Attr(1, (ushort)3), Text(5, "PZB 90")), Node(7, Attr(1, (ushort)ETCSMode.SR), Attr(2, (byte)1))))));
            var atc = new AtcETCS();
            var running = (AtcETCSRunningData)atc.RunningData;
            var changed = new List<string>();
            // Records the property-change events in order. The assert below expects Index, then
            // Name, each exactly once.
            running.STMInfo.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            atc.Update((IUpdateable)new FtdData(Received(msg)).Values.Single().Value);
            Assert.Equal(ETCSMode.SR, running.ModeAnnouncement.Mode);
            Assert.Equal(((ushort)3, "PZB 90"), (running.STMInfo.Index, running.STMInfo.Name));
            Assert.Equal(new[] { "Index", "Name" }, changed);
        }

        [Fact]
        public void ProgDataGivesTrainNumberAndTimetable()
        {
            // The timetable is sent as XML text and comes back as a parsed Buchfahrplan beside the
            // train number string.
            var values = new ProgData(Received(ProgData("4711_2", @"<Zusi><Buchfahrplan Gattung=""RE"" Nummer=""4711"" Bremsh=""120"" /></Zusi>"))).Values.ToList();
            Assert.Equal("4711_2", values.Single(v => v.ID == ZProgID.Zugnummer).Value);
            var bfp = (Buchfahrplan)values.Single(v => v.ID == ZProgID.Buchfahrplan).Value;
            Assert.Equal(("RE", "4711", 120), (bfp.Gattung, bfp.Number, bfp.BremsH));
        }

        [Fact]
        public void StringAttributeWithoutValueIsSentEmpty()
        {
            // A string attribute built without a value reads back as an empty string, not null.
            Assert.Equal("", new ProgData(Received(Node(2, Node(0x0C, new ZusiRemoteControlAttributeString(2))))).Values.Single().Value);
        }

        [Fact]
        public void IdTextReadsBackAsTheSameId() =>
            Assert.Equal(ZusiRemoteID.FtdData, ZusiRemoteID.FromString(ZusiRemoteID.FtdData.ToString()));

        [Fact]
        public void OperationGivesKeyboardCommand()
        {
            var sent = new KeyboardCommand(KbdAssignment.Fahrschalter, KbdAction.Absolute, 3, 0.5f, KbdCommand.FahrschalterAufDown);
            // Round trip: the command becomes a node, is wrapped in nodes 2 and 0x0B, and is read
            // back by Operation. All five fields must survive, with the position as a short.
            var cmd = (KeyboardCommand)new Operation(Received(Node(2, Node(0x0B, sent.ToNode())))).Operations.Single();
            Assert.Equal((KbdAssignment.Fahrschalter, KbdCommand.FahrschalterAufDown, KbdAction.Absolute, (short)3, 0.5f),
                (cmd.Assignment, cmd.Command, cmd.Action, cmd.Position, cmd.Value));
        }

        [Fact]
        public void RecordedMessageFileIsLoaded()
        {
            string file = TestData.TempFile("dump.bin");
            // TempFile only names a path in a new folder, so the folder is created here before
            // writing.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, Bytes(ProgData("9", "<Zusi/>"), ProgData("10", "<Zusi/>")));
            using var parser = ZusiRemoteParser.Load(file);
            Assert.Equal(2, ParseAll(parser).Count);
            var dump = new MemoryStream();
            // Disposing the StreamWriter flushes the text before dump.ToArray reads it.
            // MemoryStream.ToArray still works after the stream is closed.
            using (var writer = new StreamWriter(dump))
                new MemoryStream(File.ReadAllBytes(file)).Dump(writer, "Aufzeichnung von Zusi, Fahrt 4711/1");
            Assert.StartsWith("---- Aufzeichnung von Zusi, Fahrt 4711/1" + System.Environment.NewLine, System.Text.Encoding.UTF8.GetString(dump.ToArray()));
            // A missing recording throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => ZusiRemoteParser.Load(file + ".fehlt"));
        }
    }
}
