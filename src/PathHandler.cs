using System.IO;
using Microsoft.Win32;

namespace ASLFileHandler
{
    /// <summary>
    /// The connector's folder, from the "Path" value of its App Paths key.
    /// </summary>
    public static class PathHandler
    {
        public static string Path { get; private set; }

        /// <summary>
        /// True when the key, its "Path" value and that folder exist.
        /// </summary>
        public static bool Accessible { get; private set; }

        public static void Init()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ZENDADORConnector.exe"))
            {
                Path = key?.GetValue("Path") as string;
            }
            Accessible = Path != null && Directory.Exists(Path);
        }
    }
}
