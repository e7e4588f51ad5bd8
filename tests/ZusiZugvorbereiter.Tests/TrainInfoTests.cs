/*
 * Checks how TrainInfo turns a consist, a timetable entry and a train number into weights,
 * lengths, axles, brake weights and brake percentages, including the deduction rules for P, G and
 * R+Mg brakes and for long trains. Each test builds vehicles through the shared Vehicle and Train
 * helpers, feeds the three inputs and then reads the computed figures. One test shows that nothing
 * is computed until the train number arrives, even when the other two inputs came first.
 */
using System.Linq;
using UICWagennummerLib;
using Xunit;
using ZusiFahrpultLib;
using ZusiFahrpultLib.ZusiRemote;
using ZusiKlassenLib.Buchfahrplan;
using ZusiZugvorbereiter.Data;
using static ZusiZugvorbereiter.Tests.Messages;

namespace ZusiZugvorbereiter.Tests
{
    public class TrainInfoTests
    {
        const string Lok = @"RollingStock\Test\Lok.fzg", Wagen = @"RollingStock\Test\Wagen.fzg", Gueterwagen = @"RollingStock\Test\Gueterwagen.fzg";

        /// <summary>
        /// Wraps the given attributes in a minimal Zusi document with one Buchfahrplan element,
        /// parses it and returns the parsed root, so a test only writes the attributes it needs.
        /// </summary>
        static Buchfahrplan Timetable(string attributes)
        {
            var file = new BuchfahrplanDatei(null);
            file.ParseXml($"<Zusi><Buchfahrplan {attributes} /></Zusi>", false);
            return file.Root;
        }

        /// <summary>
        /// Enumerable.Repeat yields the same node reference n times, so all repeated vehicles share
        /// one object.
        /// </summary>
        static ZusiRemoteControlNode[] Repeat(int n, ZusiRemoteControlNode vehicle) => Enumerable.Repeat(vehicle, n).ToArray();

        [Fact]
        public void PassengerTrainInP()
        {
            var info = new TrainInfo();
            var coaches = Repeat(20, Vehicle(Wagen, "Bpmz", 45000f, 26.4f, 4, (BrakeSetting.P, 50000f, true)))
                .Append(Vehicle(Wagen, "Bm", 40000f, 26.4f, 4, (BrakeSetting.G, 30000f, true)));
            info.ApplyTrainNumber("2012_1");
            info.ApplyTrain(Train(1, coaches.Prepend(Vehicle(Lok, "101", 87000f, 19.1f, 4, (BrakeSetting.P, 65000f, true))).ToArray()));
            // spMax is in m/s: 44.4444 × 3.6 gives the 160 km/h asserted below.
            info.ApplyBuchfahrplan(Timetable(@"Gattung=""IC"" Nummer=""2012"" Zuglauf=""Mainz Hbf - Frankfurt (Main) Hbf"" spMax=""44.4444"" Bremsh=""80"" MBrh=""105"" BremsstellungZug=""2"""));

            Assert.True(info.TrainLoaded);
            Assert.Equal(("2012", "IC", 160), (info.TrainNumber, info.Gattung, info.MaximalSpeed));
            Assert.Equal(("Mainz Hbf", "FMZ", "FF"), (info.Betriebsstelle, info.ShippingPoint, info.DestinationPoint));
            // Wagons are 20 × 45000 + 40000 = 940000, so the total with the loco is 1027000.
            Assert.Equal(new[] { 940000d, 87000d, 1027000d }, info.Weights);
            Assert.Equal(new[] { 554, 19, 573 }, info.Lengths);
            Assert.Equal(new[] { 84, 4, 88 }, info.Axles);
            Assert.Equal(new[] { 84, 4, 88 }, info.BrakedAxles);
            Assert.Equal(75, info.RequiredBrakedAxles);
            // wagons: P minus 5 % (554 m), G minus 25 %; loco minus 25 %
            Assert.Equal(new[] { 972500d, 48750d, 1021250d }, info.BrakeWeights);
            // 1021250 / 1027000 is about 99.4 %, shown as 99; against MBrh 105 that leaves 6
            // missing.
            Assert.Equal((BrakeSetting.P, 99, 105, 6), (info.BremsstellungZug, info.BremsH, info.MinBremsH, info.MissingBremsH));
            Assert.Equal((21, 1), (info.BrakesMatrix.P[0], info.BrakesMatrix.G[0]));
            Assert.Equal(20, info.BrakesMatrixWithoutLoco.P[0]);
            Assert.Equal(23, info.CountWagons);
            var reduction = (SumInfo)info.Vehicles.Last();
            // The last row holds the deductions: 5 % of the 1000000 from the P coaches and 25 % of
            // the G coach's 30000.
            Assert.Equal((-50000d, -7500d), (reduction.BrakeWeights[3], reduction.BrakeWeights[4]));
        }

        [Fact]
        public void FreightTrainInGCountsTheGWeights()
        {
            var info = new TrainInfo();
            info.ApplyTrain(Train(0, Repeat(3, Vehicle(Gueterwagen, "Eanos", 25000f, 15.7f, 4, (BrakeSetting.G, 40000f, true)))
                .Prepend(Vehicle(Lok, "185", 84000f, 18.9f, 4, (BrakeSetting.G, 60000f, true))).ToArray()));
            info.ApplyBuchfahrplan(Timetable(@"Gattung=""Dgz"" Nummer=""45011"" Bremsh=""65"" BremsstellungZug=""1"""));
            // The handler is attached only before the train number, because that last input
            // triggers the computation and its change events.
            var changed = new System.Collections.Generic.List<string>();
            info.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            info.ApplyTrainNumber("45011");

            Assert.Equal(BrakeSetting.G, info.BremsstellungZug);
            // 120000 of the wagons, 60000 of the loco less its dynamic brake share of 100
            Assert.Equal(new[] { 120000d, 59900d, 179900d }, info.BrakeWeights);
            // 179900 / (84000 + 3 × 25000 = 159000) is about 113 %.
            Assert.Equal(113, info.BremsH);
            Assert.Equal(3, info.BrakesMatrixWithoutLoco.G[0]);
            Assert.True(info.CodeLetterNY);
            Assert.Contains(nameof(info.CodeLetterNY), changed);
        }

        [Fact]
        public void FreightTrainInPLongerThan400mLosesOnePercentPerStarted10m()
        {
            var info = new TrainInfo();
            info.ApplyTrain(Train(0, Repeat(27, Vehicle(Gueterwagen, "Eanos", 25000f, 15.7f, 4, (BrakeSetting.P, 40000f, true)))
                .Prepend(Vehicle(Lok, "185", 84000f, 18.9f, 4, (BrakeSetting.P, 65000f, true))).ToArray()));
            info.ApplyBuchfahrplan(Timetable(@"Gattung=""Dgz"" Nummer=""45011"" Bremsh=""65"" BremsstellungZug=""2"""));
            info.ApplyTrainNumber("45011");

            // 423.9 m of wagons: minus 3 %
            Assert.Equal(1047600d, info.BrakeWeights[0], 3);
            // 27 × 40000 = 1080000, and 3 % of it is the 32400 in the deduction row.
            Assert.Equal(-32400d, ((SumInfo)info.Vehicles.Last()).BrakeWeights[3], 3);
            // The loco counts 64900 here, so (1047600 + 64900) / (27 × 25000 + 84000 = 759000) is
            // about 146 %.
            Assert.Equal(146, info.BremsH);
        }

        [Fact]
        public void FreightTrainBelow170PercentDeductsRMgFromTheWagonTotal()
        {
            var info = new TrainInfo();
            info.ApplyTrain(Train(0, Vehicle(Lok, "185", 84000f, 18.9f, 4, (BrakeSetting.P, 65000f, true)),
                Vehicle(Gueterwagen, "Shimmns", 80000f, 12.0f, 4, (BrakeSetting.R_Mg, 70000f, true)),
                Vehicle(Gueterwagen, "Shimmns", 80000f, 12.0f, 4, (BrakeSetting.R_Mg, 70000f, true)),
                Vehicle(Gueterwagen, "Eanos", 80000f, 15.7f, 4, (BrakeSetting.P, 50000f, true))));
            info.ApplyBuchfahrplan(Timetable(@"Gattung=""Dgz"" Nummer=""45013"" Bremsh=""65"" BremsstellungZug=""5"""));
            info.ApplyTrainNumber("45013");

            // 190000 of the wagons less 8000 per R+Mg wagon; the slip, the sum row and the percentage agree
            Assert.Equal(new[] { 174000d, 64900d, 238900d }, info.BrakeWeights);
            // The second-to-last row sums the wagons and must equal the wagon figure on the slip.
            Assert.Equal(174000d, ((SumInfo)info.Vehicles[^2]).BrakeWeights.Sum());
            // 238900 / (84000 + 3 × 80000 = 324000) is about 73 %.
            Assert.Equal(73, info.BremsH);
        }

        [Fact]
        public void NothingIsComputedUntilAllThreeInputsArrived()
        {
            var info = new TrainInfo();
            info.ApplyTrain(Train(1, Vehicle(Lok, "101", 87000f, 19.1f, 4, (BrakeSetting.P, 65000f, true))));
            info.ApplyBuchfahrplan(Timetable(@"Gattung=""RE"" Nummer=""4711"" Bremsh=""100"""));
            Assert.False(info.TrainLoaded);
            Assert.Empty(info.Vehicles);
            // The part after the underscore is dropped from the train number.
            info.ApplyTrainNumber("4711_3");
            Assert.True(info.TrainLoaded);
            Assert.Equal("4711", info.TrainNumber);
        }

        [Fact]
        public void UicNumberIsShownInGroups() =>
            Assert.Equal("31 80 5471 123-4", new UICWagennummer("318054711234").ToString());
    }
}
