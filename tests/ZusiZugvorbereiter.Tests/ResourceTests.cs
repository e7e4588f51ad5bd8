using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using Xunit;

namespace ZusiZugvorbereiter.Tests
{
    /// <summary>
    /// The pages WPF looks up by name at run time: they must stand in the built assemblies under
    /// the names asked for.
    /// </summary>
    public class ResourceTests
    {
        static string[] Pages(Assembly assembly)
        {
            using var stream = assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources");
            using var reader = new ResourceReader(stream);
            return reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToArray();
        }

        [Fact]
        public void StartupUriNamesTheCompiledMainWindow()
        {
            string[] pages = Pages(typeof(Data.TrainInfo).Assembly);
            string app = pages.Single(p => Path.GetFileName(p) == "app.baml");
            string startup = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "App.xaml")).Root.Attribute("StartupUri").Value;

            // WPF resolves the relative StartupUri against App.xaml's own address
            string page = new Uri(new Uri("http://component/" + app), startup).AbsolutePath.TrimStart('/').ToLowerInvariant();
            Assert.Contains(Path.ChangeExtension(page, ".baml"), pages);
        }

        [Fact]
        public void ControlsKitThemeStandsWhereThemeInfoLooks()
        {
            Assert.Contains("themes/generic.baml", Pages(Assembly.Load("Solnetro.ControlsKit")));
        }
    }
}
