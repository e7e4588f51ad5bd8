using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace ZusiZugvorbereiter.Tests
{
    /// <summary>
    /// Points the Zusi data folder at the test data and gives each test a scratch folder.
    /// </summary>
    static class TestData
    {
        public static readonly string DataPath = Path.Combine(AppContext.BaseDirectory, "ZusiData");

        [ModuleInitializer]
        internal static void Init() => Environment.SetEnvironmentVariable("ZUSI3_DATAPATH", DataPath);

        public static string TempFile(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "zzv-tests", Guid.NewGuid().ToString("N"));
            return Path.Combine(folder, name);
        }
    }
}
