/*
 * Reads, edits and writes back the passenger display file and the Betriebsstellen catalogue. The
 * tests use test data found through the Zusi data path and write any saved copies to temporary
 * files. The display tests check that saving keeps only entries marked as needed, and that copying
 * one line gives a new object with the same content. The catalogue tests cover case-insensitive
 * lookup, the fallback values for names or codes that are not found, editing, saving and reading
 * the result back.
 */
using System.IO;
using System.Linq;
using Xunit;
using ZusiDisplayLib;
using ZusiKlassenLib;

namespace ZusiZugvorbereiter.Tests
{
    public class ZusiDisplayTests
    {
        [Fact]
        public void DisplayFileSavesOnlyNeededTrainsAndTracks()
        {
            var file = new ZusiDisplayFile(Path.Combine(TestData.DataPath, "display.xml"));
            ZDLine line = file.Items.Single();
            Assert.Equal("Riedbahn", line.Folder);
            Assert.Equal("Fahrplan Süd", line.Tracks[0].Trains[0].Timetable);
            Assert.Equal("Würzburg", line.Tracks[0].Trains[0].Trains[1].Destination);
            Assert.Equal("Gleis 1", line.Tracks[0].Stations[0].Value);

            // Only this train is marked, so the saved file should keep just it and the track and
            // station it needs.
            line.Tracks[0].Trains[0].Trains[1].IsNeeded = true;
            string saved = TestData.TempFile("saved.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(saved));
            file.SaveAs(saved);

            ZDLine back = new ZusiDisplayFile(saved).Items.Single();
            Assert.Equal("Grunddaten", back.AnnounceBasicData);
            ZDTrack track = back.Tracks.Single();
            ZDTrain train = track.Trains.Single().Trains.Single();
            Assert.Equal(("IC", "2012", "Mainz", "Würzburg"), (train.Type, train.Number, train.Origin, train.Destination));
            Assert.Equal("Mörfelden Hp", track.Stations.Single().FplNameText);
        }

        [Fact]
        public void DisplayFileFromOneLineHoldsThatLine()
        {
            var source = new ZusiDisplayFile(Path.Combine(TestData.DataPath, "display.xml"));
            var copy = new ZusiDisplayFile(source, source.Items[0]);
            ZDLine line = copy.Items.Single();
            // The copy holds a new line object, yet the asserts below show it has the same folder,
            // tracks and trains.
            Assert.NotSame(source.Items[0], line);
            Assert.Equal("Riedbahn", line.Folder);
            Assert.Equal(2, line.Tracks.Count);
            Assert.Equal("Hanau", line.Tracks[1].Trains[0].Trains[0].Destination);
        }

        [Fact]
        public void CatalogueFoundThroughDataPathLooksUpStations()
        {
            var catalogue = new Betriebsstellen();
            // Names come back in alphabetical order.
            Assert.Equal(new[] { "Darmstadt Hbf", "Frankfurt Hbf", "Mainz Hbf", "Mörfelden" }, catalogue.Names);
            // Lookup ignores case; a name not in the catalogue gives "---" rather than null.
            Assert.Equal("FF", catalogue.GetAbbrForStationName("frankfurt hbf"));
            Assert.Equal("---", catalogue.GetAbbrForStationName("Mainz"));
            Assert.Equal("Darmstadt Hbf", catalogue.GetBetriebsstelleFromAbbreviation("FD"));
            Assert.Equal(Betriebsstellen.Unknown, catalogue.GetBetriebsstelleFromAbbreviation("XX"));
            // All three timetable spellings resolve to one entry, and a timetable name that
            // matches no entry gives null.
            Assert.Equal("FMOW", catalogue.GetBetriebsstelleFromTimeTableName("B.Bhf. Mörfelden-Walldorf").Abbreviation);
            Assert.Equal("FMOW", catalogue.GetBetriebsstelleFromTimeTableName("MÖRFELDEN").Abbreviation);
            Assert.Equal("FMOW", catalogue.GetBetriebsstelleFromTimeTableName("Mörfelden Hp").Abbreviation);
            Assert.Null(catalogue.GetBetriebsstelleFromTimeTableName("Mainz Hp"));
        }

        [Fact]
        public void CatalogueChangesAreSavedAndReadBack()
        {
            DataPathType type = DataPathType.Data;
            string path = Zusi.GetAbsolutePathOf(@"Timetables\Deutschland\Infrastrukturdaten\ZusiDisplay\Betriebsstellen.zda", ref type);
            var catalogue = new Betriebsstellen(path);
            catalogue.Add("Groß-Gerau", "FGG");
            catalogue.AddFplNameForBetriebsstelle("frankfurt HBF", "Frankfurt (Main) Hbf");
            // Removal also ignores case and reports false when no entry has that name.
            Assert.True(catalogue.Remove("DARMSTADT HBF"));
            Assert.False(catalogue.Remove("Mainz"));
            Assert.True(catalogue.IsDirty);

            // No folder is created first for this nested path, unlike in the display save test.
            string saved = TestData.TempFile(Path.Combine("new", "Betriebsstellen.zda"));
            catalogue.SaveAs(saved);
            // Saving clears the dirty flag and makes the new path the catalogue's file name.
            Assert.False(catalogue.IsDirty);
            Assert.Equal(saved, catalogue.FileName);

            var back = new Betriebsstellen(saved);
            Assert.Equal(new[] { "Frankfurt Hbf", "Groß-Gerau", "Mainz Hbf", "Mörfelden" }, back.Names);
            Assert.Equal("FF", back.GetBetriebsstelleFromTimeTableName("Frankfurt (Main) Hbf").Abbreviation);
            Assert.Equal("FGG", back.GetAbbrForStationName("Groß-Gerau"));
        }

        [Fact]
        public void MissingDataFileGivesNull()
        {
            DataPathType type = DataPathType.Content;
            // The catalogue is found under the Data path type, but not when Content is asked for.
            Assert.Null(Zusi.GetAbsolutePathOf(@"Timetables\Deutschland\Infrastrukturdaten\ZusiDisplay\Betriebsstellen.zda", ref type));
            type = DataPathType.Data;
            Assert.Null(Zusi.GetAbsolutePathOf(@"Timetables\Fehlt.xml", ref type));
        }
    }
}
