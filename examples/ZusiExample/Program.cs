using System;
using System.Linq;
using System.Threading;
using ZusiDisplayLib;
using ZusiFahrpultLib;
using ZusiFahrpultLib.Zusi3;

namespace ZusiExample
{
    /// <summary>
    /// Usage: ZusiExample HOST PORT [ZUSIDISPLAY.xml CATALOGUE.zda]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2 && args.Length != 4)
            {
                Console.Error.WriteLine("usage: ZusiExample HOST PORT [ZUSIDISPLAY.xml CATALOGUE.zda]");
                return 2;
            }
            var zusi = ZusiService.Instance;
            zusi.Host = args[0];
            zusi.Port = int.Parse(args[1]);
            zusi.ClientName = "ZusiExample";
            var arrived = new ManualResetEventSlim();
            zusi.DataChanged += (s, e) => { if (zusi.TrainNumber != null && zusi.Buchfahrplan != null && zusi.Zugverband != null) arrived.Set(); };

            int state = zusi.UpdateConnectionState().Result;
            Console.WriteLine($"connection to {ZusiConnectionServices.Instance.CurrentService.Info}: state {state}");
            if (state < DataSourceConnection.CONN_ACTIVE || !arrived.Wait(TimeSpan.FromSeconds(5)))
                return 1;

            Console.WriteLine($"train number: {zusi.TrainNumber}");
            var train = new Zugverband();
            train.Update(zusi.Zugverband);
            foreach (var f in train.Fahrzeuge)
                Console.WriteLine($"vehicle: {f.Gattung} {f.Description}, {f.MassTotal / 1000:0.#} t, {f.Length:0.#} m, {f.CountAxels} axles");
            var bfp = zusi.Buchfahrplan;
            Console.WriteLine($"timetable: {bfp.Gattung} {bfp.Number}, {bfp.Zuglauf}, start {bfp.GetStartTime()}, {bfp.MaxSpeed * 3.6:0} km/h, BrH {bfp.BremsH}");

            zusi.Client.SendKeyboardCommand(new KeyboardCommandDown(KbdAssignment.Fahrschalter, KbdCommand.FahrschalterAufDown));
            Thread.Sleep(200);
            zusi.Disconnect();

            if (args.Length == 4)
            {
                var display = new ZusiDisplayFile(args[2]);
                var catalogue = new Betriebsstellen(args[3]);
                foreach (var station in display.Items.SelectMany(l => l.Tracks).SelectMany(t => t.Stations))
                    Console.WriteLine($"station {station.Name} ({station.FplNameText}): {catalogue.GetBetriebsstelleFromTimeTableName(station.FplNameText ?? station.Name)?.Abbreviation ?? Betriebsstellen.Unknown}");
            }
            return 0;
        }
    }
}
