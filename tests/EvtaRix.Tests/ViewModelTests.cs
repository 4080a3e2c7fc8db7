/*
 * Drives each view model against a temporary connector folder. config.ini is first loaded into
 * GlobalVars, because the view models take their starting state from there. Saved results are then
 * checked on disk, either in the connector's exe configuration or inside lung.zip.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using Xunit;

namespace EvtaRix.Tests
{
    /// <summary>
    /// The view models as ViewModel.cs joins them, on a temporary connector folder. Their Done and
    /// Cancel methods close a WPF Window, which Mono cannot load, so the tests go around those.
    /// </summary>
    public class ViewModelTests
    {
        private static string AppSetting(ConnectorFolder folder, string key)
        {
            // Reads the value from the temporary folder's .config file, so the assertions see what
            // was saved; a key that is not present makes Settings[key] null and this line throws.
            return ConfigurationManager.OpenExeConfiguration(folder.PathOf("ZENDADORConnector.exe")).AppSettings.Settings[key].Value;
        }

        [Fact]
        public void ConfigurationChoiceLoadsSavesAndChooses()
        {
            using (ConnectorFolder folder = new ConnectorFolder(
                "<add key=\"ManikinPresent\" value=\"True\" /><add key=\"ShowAllWaveforms\" value=\"False\" />"))
            {
                folder.LoadGlobalIni();
                ConfigurationChoiceControlViewModel vm = new ConfigurationChoiceControlViewModel();
                Assert.True(vm.ManikinPresent);
                Assert.False(vm.ShowAllWaveforms);

                vm.ManikinPresent = false;
                // The setter saves on its own: the file already holds "False" without any explicit
                // save call.
                Assert.Equal("False", AppSetting(folder, "ManikinPresent"));

                int raised = 0;
                vm.ChoiceMade += (s, e) => raised++;
                vm.ChoiceMadeCommand.Execute("Volume");
                Assert.Equal(ConfigurationChoiceControlViewModel.SelectedChoiceEnum.VOLUME, vm.SelectedChoice);
                // An unknown choice such as "Other" leaves SelectedChoice at VOLUME, yet it still
                // raises ChoiceMade, because four executions end with raised at 4.
                vm.ChoiceMadeCommand.Execute("Other");
                Assert.Equal(ConfigurationChoiceControlViewModel.SelectedChoiceEnum.VOLUME, vm.SelectedChoice);
                vm.ConnectionSettingsCommand.Execute(null);
                Assert.Equal(ConfigurationChoiceControlViewModel.SelectedChoiceEnum.CONNECTION, vm.SelectedChoice);
                vm.VolumeConversionSettingsCommand.Execute(null);
                Assert.Equal(ConfigurationChoiceControlViewModel.SelectedChoiceEnum.VOLUME, vm.SelectedChoice);
                Assert.Equal(4, raised);
            }
        }

        [Fact]
        public void ConnectionStartsFromTheIniAndDecides()
        {
            using (ConnectorFolder folder = new ConnectorFolder())
            {
                var computer = folder.LoadGlobalIni().Modules["(_ini_computer)"].Variables;
                // The sample values are stand-alone flag 0 and port 9, which give index 1; port 3
                // gives 2; a stand-alone flag of 1 gives 0 whatever the port is.
                Assert.Equal(1, new ConnectionControlViewModel().SelectedIndex);
                computer["serial_comm_port"].Value = "3";
                Assert.Equal(2, new ConnectionControlViewModel().SelectedIndex);
                computer["global_stand_alone_flag"].Value = "1";
                ConnectionControlViewModel vm = new ConnectionControlViewModel();
                Assert.Equal(0, vm.SelectedIndex);

                // Clicking Ethernet moves the index to 1 and swaps the images, so the standalone
                // one is grayed.
                vm.EthernetClickedCommand.Execute(null);
                Assert.Equal(1, vm.SelectedIndex);
                Assert.Equal("lan", vm.EthernetButtonImgSrc);
                Assert.Equal("standalonegrayed", vm.StandaloneButtonImgSrc);

                bool decided = false;
                vm.DecisionMade += (s, e) => decided = true;
                vm.DecisionCommand.Execute(null);
                Assert.True(decided);
            }
        }

        [Fact]
        public void EthernetLoadsIpAndIdWithoutPrefix()
        {
            using (ConnectorFolder folder = new ConnectorFolder())
            {
                folder.LoadGlobalIni();
                EthernetControlViewModel vm = new EthernetControlViewModel();
                Assert.Equal("192.0.2.10", vm.IP);
                // The ident "ASL_7" is shown as "7", with the prefix dropped.
                Assert.Equal("7", vm.ID);
                Assert.True(vm.UseIP);

                folder.LoadGlobalIni().Modules["(_ini_asl5000)"].Variables["asl_ipaddr_str"].Value = "0.0.0.0";
                Assert.False(new EthernetControlViewModel().UseIP);
            }
        }

        [Fact]
        public void SerialIndexFollowsThePort()
        {
            using (ConnectorFolder folder = new ConnectorFolder())
            {
                var computer = folder.LoadGlobalIni().Modules["(_ini_computer)"].Variables;
                computer["serial_comm_port"].Value = "3";
                // Port 3 maps to index 2, and port 7 falls back to index 0.
                Assert.Equal(2, new SerialControlViewModel().SelectedIndex);
                computer["serial_comm_port"].Value = "7";
                Assert.Equal(0, new SerialControlViewModel().SelectedIndex);
            }
        }

        /// <summary>
        /// The two cases differ in line endings and in line order. The expected text is the input
        /// with only the my_ip line changed, so both the endings and the order have to survive the
        /// rewrite.
        /// </summary>
        [Theory]
        [InlineData("my_ip=192.0.2.10\r\nnetmask=255.255.255.0\r\ngateway=192.0.2.1\r\n")]
        [InlineData("my_ip=192.0.2.10\ngateway=192.0.2.1\nnetmask=255.255.255.0\n")]
        public void StaticIPRewritesLungZip(string cfg)
        {
            using (ConnectorFolder folder = new ConnectorFolder())
            {
                Directory.CreateDirectory(folder.PathOf("zip"));
                File.WriteAllText(Path.Combine(folder.PathOf("zip"), "WATTCP.CFG"), cfg);
                ZipFile.CreateFromDirectory(folder.PathOf("zip"), folder.PathOf("lung.zip"));
                // log.txt holds "firmware", and afterwards lung.exe is expected to have exactly
                // that content.
                File.WriteAllText(folder.PathOf("log.txt"), "firmware");

                folder.LoadGlobalIni();
                StaticIPControlViewModel vm = new StaticIPControlViewModel();
                // UpdateWATTCP is not public, so it is called through reflection with the new
                // address.
                typeof(StaticIPControlViewModel).GetMethod("UpdateWATTCP", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(vm, new object[] { "192.0.2.20" });

                using (ZipArchive zip = ZipFile.OpenRead(folder.PathOf("lung.zip")))
                using (StreamReader reader = new StreamReader(zip.GetEntry("WATTCP.CFG").Open()))
                    Assert.Equal(cfg.Replace("my_ip=192.0.2.10", "my_ip=192.0.2.20"), reader.ReadToEnd());
                Assert.Equal("firmware", File.ReadAllText(folder.PathOf("lung.exe")));
            }
        }

        [Fact]
        public void VolumeConversionLoadsAndSavesTheCondition()
        {
            using (ConnectorFolder folder = new ConnectorFolder("<add key=\"Conditions\" value=\"2\" />"))
            {
                folder.LoadGlobalIni();
                VolumeConversionControlViewModel vm = new VolumeConversionControlViewModel();
                Assert.Equal(2, vm.SelectedCondition);

                // Setting the condition saves it at once, as the text "4".
                vm.SelectedCondition = 4;
                Assert.Equal("4", AppSetting(folder, "Conditions"));
            }
        }
    }
}
