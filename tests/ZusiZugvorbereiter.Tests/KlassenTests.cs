/*
 * Parses Buchfahrplan XML and classifies vehicle files. It checks every timetable attribute, the
 * defaults when the minimum brake percentage and departures are absent, and vehicle kind,
 * Zugsammelschiene and drivetrain flags for test files. For missing or broken files it checks the
 * false result. TestData's module initializer sets ZUSI3_DATAPATH to the test data folder before
 * any test runs, and the relative vehicle paths here are looked up under that folder.
 */
using System;
using Xunit;
using ZusiKlassenLib.Buchfahrplan;
using ZusiKlassenLib.Vehicle;

namespace ZusiZugvorbereiter.Tests
{
    public class KlassenTests
    {
        [Fact]
        public void TimetableParsesEveryAttribute()
        {
            var file = new BuchfahrplanDatei(null);
            file.ParseXml(@"<Zusi><Buchfahrplan Gattung=""RE"" Nummer=""4711"" Zuglauf=""Mainz Hbf - Frankfurt Hbf"" spMax=""38.8889"" Bremsh=""120"" MBrh=""95"" BremsstellungZug=""3"">
                <FplZeile><FplName FplNameText=""Mainz Hbf"" /></FplZeile>
                <FplZeile><FplAbf Abf=""2026-12-14 10:05:30"" /></FplZeile>
                <FplZeile><FplAbf Abf=""2026-12-14 10:20:00"" /></FplZeile></Buchfahrplan></Zusi>", false);
            Buchfahrplan b = file.Root;
            Assert.Equal(("RE", "4711", "Mainz Hbf - Frankfurt Hbf"), (b.Gattung, b.Number, b.Zuglauf));
            // spMax is in metres per second: 38.8889 × 3.6 = 140.00004, which equals 140 to three
            // decimals.
            Assert.Equal(140.0, b.MaxSpeed * 3.6, 3);
            // BremsstellungZug 3 maps to Bremsstellung.P_Mg.
            Assert.Equal((120, 95, Bremsstellung.P_Mg), (b.BremsH, b.MBrh, b.BremsstellungZug));
            // The start time comes from the first FplAbf row, 10:05:30, not the later 10:20:00.
            Assert.Equal(new DateTime(2026, 12, 14, 10, 5, 30), b.GetStartTime());
        }

        [Fact]
        public void TimetableWithoutMinimumAndDepartureGivesDefaults()
        {
            var file = new BuchfahrplanDatei(null);
            file.ParseXml(@"<Zusi><Buchfahrplan Gattung=""IC"" Nummer=""1"" Bremsh=""100""><FplZeile /></Buchfahrplan></Zusi>", false);
            file.ParseXml(@"<Zusi><Buchfahrplan Gattung=""Dgz"" Nummer=""2"" Bremsh=""60""><FplZeile /></Buchfahrplan></Zusi>", false);
            // The second ParseXml into the same file replaces the first timetable instead of
            // adding to it, so only one item remains and its Gattung is Dgz.
            Assert.Single(file.Items);
            Assert.Equal("Dgz", file.Root.Gattung);
            // With no MBrh attribute the minimum is 0, and with no FplAbf row there is no start
            // time.
            Assert.Equal(0, file.Root.MBrh);
            Assert.Null(file.Root.GetStartTime());
        }

        [Fact]
        public void VehicleFilesAreClassified()
        {
            Assert.True(FahrzeugDatei.ClassifyVehicle(@"RollingStock\Test\Lok.fzg", out var kind, out var zs, out var drive));
            Assert.Equal(VehicleKind.Electric | VehicleKind.Locomotive, kind);
            Assert.Equal(Zugsammelschiene.V1000AC | Zugsammelschiene.V1500DC, zs);
            Assert.Equal(DrivetrainType.ElectricThreePhaseMotor, drive);
            Assert.True(FahrzeugDatei.ClassifyVehicle(@"RollingStock\Test\Wagen.fzg", out kind, out _, out drive));
            Assert.Equal((VehicleKind.Coach, DrivetrainType.None), (kind, drive));
            Assert.True(FahrzeugDatei.ClassifyVehicle(@"RollingStock\Test\Gueterwagen.fzg", out kind, out _, out _));
            // Only the kind bits are compared, through KindMask, so other flags may be set for
            // this wagon.
            Assert.Equal(VehicleKind.FreightWagon, kind & VehicleKind.KindMask);
        }

        [Fact]
        public void MissingOrBrokenVehicleFileGivesFalse()
        {
            Assert.False(FahrzeugDatei.ClassifyVehicle(@"RollingStock\Test\Fehlt.fzg", out var kind, out _, out _));
            // A missing file leaves the kind Unknown. A file that exists but is broken also gives
            // false.
            Assert.Equal(VehicleKind.Unknown, kind);
            Assert.False(FahrzeugDatei.ClassifyVehicle(@"RollingStock\Test\Kaputt.fzg", out _, out _, out _));
        }
    }
}
