/*
 * Test fixture that creates a randomly named temporary folder holding the sample config.ini and
 * the connector files, then points the machine-wide App Paths key at it. Every test writes that
 * same registry key, so the assembly attribute turns off parallel runs to keep fixtures from
 * overwriting each other's Path value.
 */
using System;
using System.IO;
using ASLFileHandler;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvtaRix.Tests
{
    /// <summary>
    /// A temporary connector folder that the App Paths key points at: config.ini with the sample
    /// settings, an empty ZENDADORConnector.exe and its .config. Dispose removes both.
    /// </summary>
    sealed class ConnectorFolder : IDisposable
    {
        public const string AppPathsKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ZENDADORConnector.exe";

        public static readonly string[] SampleIni =
        {
            "(_ini_computer)",
            "global_stand_alone_flag=0",
            "serial_comm_port=9",
            "(_ini_asl5000)",
            "asl_ipaddr_str=192.0.2.10",
            "asl_ident_str=ASL_7",
        };

        public string Folder { get; }

        public ConnectorFolder(string appSettings = "")
        {
            // The trailing separator makes Folder equal the registry value exactly;
            // PathHandlerFollowsTheAppPathsKey compares the two.
            Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(PathOf("config.ini"), SampleIni);
            File.WriteAllText(PathOf("ZENDADORConnector.exe"), "");
            // appSettings is spliced into the XML as raw markup, so callers pass complete add
            // elements, and the default empty string leaves the section empty.
            File.WriteAllText(PathOf("ZENDADORConnector.exe.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" + appSettings + "</appSettings></configuration>");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AppPathsKey))
                key.SetValue("Path", Folder);
        }

        public string PathOf(string name)
        {
            return Path.Combine(Folder, name);
        }

        /// <summary>
        /// Reads the INI file into GlobalVars as ViewModel does.
        /// </summary>
        public INIConfigHandler LoadGlobalIni()
        {
            PathHandler.Init();
            // The handler is stored in GlobalVars because the view models read their starting
            // values from there.
            GlobalVars.INIHandler = new INIConfigHandler(PathHandler.Path);
            GlobalVars.INIHandler.MakeFromFile();
            return GlobalVars.INIHandler;
        }

        public void Dispose()
        {
            // The false argument means an already missing key raises no error.
            Registry.LocalMachine.DeleteSubKeyTree(AppPathsKey, false);
            Directory.Delete(Folder, true);
        }
    }
}
