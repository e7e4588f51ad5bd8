/*
 * Runs the ZusiStandIn server on a free loopback port, using a scenario written to a fresh scratch
 * folder, and connects a ZusiService to it. The first test follows the whole path: it connects,
 * waits until train number, timetable and Zugverband have arrived, checks them, sends a keyboard
 * command, finds its printed tree in the server's output, then disconnects. The second test checks
 * that a refused HELLO keeps the connection state below active. Each test disposes its server,
 * which stops the listener and ends the accept loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZusiFahrpultLib;
using ZusiFahrpultLib.Zusi3;
using ZusiStandIn;

namespace ZusiZugvorbereiter.Tests
{
    public class ConnectionTests
    {
        const string Timetable = @"<Zusi><Buchfahrplan Gattung=""Dgz"" Nummer=""45011"" Zuglauf=""Mannheim Rbf - Gremberg"" spMax=""27.7778"" Bremsh=""65"" BremsstellungZug=""1"" /></Zusi>";

        /// <summary>
        /// Writes fpl.xml beside scenario.xml because StandIn resolves the Timetable attribute
        /// against the scenario file's folder. TempFile gives a new folder on every call, so the
        /// two tests never share files.
        /// </summary>
        static string Scenario(string refuse = "false")
        {
            string file = TestData.TempFile("scenario.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(file), "fpl.xml"), Timetable);
            File.WriteAllText(file, $@"<Scenario ZusiVersion=""3.5.0.0"" Refuse=""{refuse}"" Timetable=""fpl.xml"">
                <Train Number=""45011_3"" Type=""0"">
                  <Vehicle File=""Lok.fzg"" Gattung=""185"" Mass=""84000"" Length=""18.9"" Axles=""4""><Brake Setting=""1"" Weight=""65000"" Effective=""1"" /></Vehicle>
                  <Vehicle File=""Wagen.fzg"" Gattung=""Eanos"" Mass=""25000"" Length=""15.7"" Axles=""4""><Brake Setting=""1"" Weight=""40000"" Effective=""1"" /></Vehicle>
                </Train></Scenario>");
            return file;
        }

        static (StandIn, StringWriter) Start(string scenario)
        {
            var output = new StringWriter();
            // Port 0 lets the system choose a free port. The listener is started in the StandIn
            // constructor, so standIn.Port already reads the chosen port.
            var standIn = new StandIn(0, scenario, output);
            // The accept loop runs unawaited. Disposing the server stops the listener, and StandIn
            // catches the resulting exception, so the loop ends quietly.
            _ = standIn.RunAsync();
            return (standIn, output);
        }

        [Fact]
        public async Task ServiceReceivesTrainAndSendsKeyboardCommand()
        {
            var (standIn, output) = Start(Scenario());
            using var _ = standIn;
            var service = new ZusiService { Host = "127.0.0.1", Port = standIn.Port };
            var arrived = new SemaphoreSlim(0);
            // DataChanged may fire several times, and any of them may release the semaphore once
            // all three values are set. One release is enough for the wait below.
            service.DataChanged += (s, e) => { if (service.TrainNumber != null && service.Buchfahrplan != null && service.Zugverband != null) arrived.Release(); };

            Assert.Equal(DataSourceConnection.CONN_ACTIVE, await service.UpdateConnectionState());
            Assert.True(await arrived.WaitAsync(TimeSpan.FromSeconds(5)));
            Assert.Equal("45011_3", service.TrainNumber);
            var train = new Zugverband();
            train.Update(service.Zugverband);
            Assert.Equal(new[] { "185", "Eanos" }, train.Fahrzeuge.Select(f => f.Gattung));
            Assert.Equal(15.7f, train.Fahrzeuge[1].Length);
            Assert.Equal(("Dgz", "45011", 65), (service.Buchfahrplan.Gattung, service.Buchfahrplan.Number, service.Buchfahrplan.BremsH));

            service.Client.SendKeyboardCommand(new KeyboardCommandAbsolute(KbdAssignment.Fahrschalter, 7));
            // The printed tree indents two spaces per depth. Each attribute line shows its bytes
            // and their little-endian value, so 07-00 reads as 7.
            string expected = "  010A\n    0001\n      0001 = 01-00 (1)\n      0002 = 00-00 (0)\n      0003 = 07-00 (7)\n      0004 = 07-00 (7)";
            // The server prints on its own task, so this polls up to 50 times at 100 ms, about
            // five seconds. Carriage returns are removed so the match holds whatever line ending
            // WriteLine uses.
            for (int i = 0; i < 50 && !output.ToString().Replace("\r", "").Contains(expected); i++)
                await Task.Delay(100);
            Assert.Contains(expected, output.ToString().Replace("\r", ""));

            service.Disconnect();
            Assert.Equal(DataSourceConnection.CONN_NONE, service.Client.State);
        }

        [Fact]
        public async Task RefusedHelloStaysBelowActive()
        {
            var (standIn, _) = Start(Scenario("true"));
            using var __ = standIn;
            var service = new ZusiService { Host = "127.0.0.1", Port = standIn.Port };
            // The server answers the HELLO with result byte 1 and then closes the connection, so
            // the state can never reach CONN_ACTIVE.
            Assert.True(await service.UpdateConnectionState() < DataSourceConnection.CONN_ACTIVE);
        }
    }
}
