using System;
using System.IO;

namespace ZusiKlassenLib
{
    /// <summary>
    /// The two Zusi 3 data folders: the official content and the user's data.
    /// </summary>
    public enum DataPathType { Content, Data }

    public static class Zusi
    {
        /// <summary>
        /// The absolute path of a path relative to the Zusi folder of that type, or null when the
        /// folder or the file is missing. The folders come from the environment variables
        /// ZUSI3_DATAPATH (Data) and ZUSI3_DATAPATH_OFFICIAL (Content) where set, else from
        /// Zusi 3's registry entries on Windows.
        /// </summary>
        public static string GetAbsolutePathOf(string relative, ref DataPathType type)
        {
            string folder = GetDataPath(type);
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(relative))
                return null;
            string path = Path.Combine(folder, relative.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
            return File.Exists(path) ? path : null;
        }

        private static string GetDataPath(DataPathType type)
        {
            string value = Environment.GetEnvironmentVariable(type == DataPathType.Data ? "ZUSI3_DATAPATH" : "ZUSI3_DATAPATH_OFFICIAL");
            if (string.IsNullOrEmpty(value) && OperatingSystem.IsWindows())
            {
                value = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Zusi3",
                    type == DataPathType.Data ? "DatenVerzeichnis" : "DatenVerzeichnisOffiziell", null) as string;
            }
            return value;
        }
    }
}
