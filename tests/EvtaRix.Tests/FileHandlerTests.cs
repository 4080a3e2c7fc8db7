/*
 * Checks the INIConfigHandler load, edit and write round trip against the sample file, and checks
 * that PathHandler follows the registry key. Each test runs on its own temporary ConnectorFolder.
 */
using System.IO;
using ASLFileHandler;
using Xunit;

namespace EvtaRix.Tests
{
    public class FileHandlerTests
    {
        [Fact]
        public void IniChangesReachTheFileAndNothingElse()
        {
            using (ConnectorFolder folder = new ConnectorFolder())
            {
                INIConfigHandler ini = new INIConfigHandler(folder.Folder);
                ini.MakeFromFile();
                Assert.Equal("ASL_7", ini.Ident);
                Assert.Equal("9", ini.Modules["(_ini_computer)"].Variables["serial_comm_port"].Value);

                ini.Modules["(_ini_computer)"].Variables["serial_comm_port"].Value = "3";
                // A null Ident removes the line entirely rather than leaving an empty value, so
                // the expected file has no asl_ident_str line.
                ini.Ident = null;
                Assert.Null(ini.Ident);
                ini.WriteFull();

                Assert.Equal(new[]
                {
                    "(_ini_computer)",
                    "global_stand_alone_flag=0",
                    "serial_comm_port=3",
                    "(_ini_asl5000)",
                    "asl_ipaddr_str=192.0.2.10",
                }, File.ReadAllLines(folder.PathOf("config.ini")));

                // With the variable gone, setting Ident takes the Add branch and creates it again.
                ini.Ident = "ASL_8";
                Assert.Equal("ASL_8", ini.Modules["(_ini_asl5000)"].Variables["asl_ident_str"].Value);
            }
        }

        [Fact]
        public void PathHandlerFollowsTheAppPathsKey()
        {
            using (ConnectorFolder folder = new ConnectorFolder())
            {
                PathHandler.Init();
                Assert.True(PathHandler.Accessible);
                Assert.Equal(folder.Folder, PathHandler.Path);
            }

            // Dispose has deleted the key, so Init finds no Path and Accessible is false.
            PathHandler.Init();
            Assert.False(PathHandler.Accessible);
        }
    }
}
