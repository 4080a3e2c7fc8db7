/*
 * Backs the screen where the user picks between connection settings and volume conversion, and
 * edits two boolean options stored in another executable's appSettings file. The constructor finds
 * that executable through its App Paths registry entry, opens its configuration, and reads
 * ManikinPresent and ShowAllWaveforms, keeping the loaded values as originals. Each option setter
 * writes its value back to the file at once, so there is no pending state to commit or discard.
 * The three choice commands all end in ChoiceMadeExecute, which stores the choice and raises
 * ChoiceMade, while CancelCommand closes the window passed as its parameter.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Win32;
using System.Configuration;
using ZENDADORFileHandler;

namespace EvtaRix
{
    class ConfigurationChoiceControlViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged support
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion

        #region Event support
        /// <summary>
        /// Raised after every ChoiceMadeExecute call, even when the string matched no choice;
        /// listeners read SelectedChoice to learn which screen was picked.
        /// </summary>
        public event EventHandler ChoiceMade;
        private void OnChoiceMade(EventArgs e)
        {
            if (ChoiceMade != null)
                ChoiceMade(this, e);
        }
        #endregion

        #region Data members
        private SelectedChoiceEnum _selectedChoice;
        private bool _manikinPresent;
        private bool _showAllWaveforms;
        /// <summary>
        /// Configuration opened in the constructor for the external executable; both option setters
        /// save through it, so it must be set before any setter runs.
        /// </summary>
        Configuration config;

        /// <summary>
        /// Values read at construction; CancelExecute compares them with the current fields only to
        /// log a change, since the setters have already saved.
        /// </summary>
        private bool _originalManikinPresent;
        private bool _originalShowAllWaveforms;

        #endregion

        #region Data properties
        /// <summary>
        /// Stored without raising PropertyChanged, so bindings on it are not updated when
        /// ChoiceMadeExecute changes it.
        /// </summary>
        public SelectedChoiceEnum SelectedChoice { get => _selectedChoice; set => _selectedChoice = value; }
        public bool ManikinPresent
        {
            get => _manikinPresent;
            set
            {
                _manikinPresent = value;

                // The key is added when absent, since the indexer returns null for a missing key,
                // and overwritten otherwise. The value is stored as "True" or "False", which
                // Convert.ToBoolean reads back in the constructor.
                if (config.AppSettings.Settings["ManikinPresent"] == null)
                    config.AppSettings.Settings.Add("ManikinPresent", value.ToString());
                else
                    config.AppSettings.Settings["ManikinPresent"].Value = value.ToString();
                // Modified mode writes only changed settings; RefreshSection drops the cached
                // appSettings section so a later ConfigurationManager read loads it again.
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }
        public bool ShowAllWaveforms
        {
            get => _showAllWaveforms;
            set
            {
                _showAllWaveforms = value;

                if (config.AppSettings.Settings["ShowAllWaveforms"] == null)
                    config.AppSettings.Settings.Add("ShowAllWaveforms", value.ToString());
                else
                    config.AppSettings.Settings["ShowAllWaveforms"].Value = value.ToString();
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }
        #endregion

        #region Command properties
        public ICommand VolumeConversionSettingsCommand
        {
            get;
            internal set;
        }
        public ICommand ConnectionSettingsCommand
        {
            get;
            internal set;
        }
        public ICommand ChoiceMadeCommand
        {
            get;
            internal set;
        }
        public ICommand CancelCommand
        {
            get;
            internal set;
        }
        #endregion

        #region enums
        public enum SelectedChoiceEnum : byte
        {
            CONNECTION = 0,
            VOLUME = 1
        }
        #endregion

        public ConfigurationChoiceControlViewModel()
        {
            string installPath;
            using (RegistryKey appPathsKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ZENDADORConnector.exe"))
            {
                installPath = appPathsKey.GetValue("Path").ToString();
            }
            // No separator is inserted, so the registry Path value must end with a backslash, as
            // in "C:\Tools\" followed by the file name; the App Paths key and its Path value must
            // exist for the constructor to complete.
            string exePath = $@"{installPath}ZENDADORConnector.exe";


            config = ConfigurationManager.OpenExeConfiguration(exePath);

            // A missing setting leaves the original at false; a present one must be text
            // Convert.ToBoolean accepts, such as "True" or "false", or a FormatException is
            // thrown.
            if (config.AppSettings.Settings["ManikinPresent"] != null)
            {
                _originalManikinPresent = Convert.ToBoolean(config.AppSettings.Settings["ManikinPresent"].Value);
            }
            // Backing fields are set directly so startup does not call the setters and rewrite the
            // file.
            _manikinPresent = _originalManikinPresent;
            if (config.AppSettings.Settings["ShowAllWaveforms"] != null)
            {
                _originalShowAllWaveforms = Convert.ToBoolean(config.AppSettings.Settings["ShowAllWaveforms"].Value);
            }

            _showAllWaveforms = _originalShowAllWaveforms;

            CreateCancelCommand();

            CreateVolumeConversionSettingsCommand();
            CreateConnectionSettingsCommand();
            CreateChoiceMadeCommand();
        }

        private void CreateCancelCommand()
        {
            CancelCommand = new RelayCommand(CancelExecute);
        }

        /// <summary>
        /// Execute this action since state modified
        /// </summary>
        public void CancelExecute(object sender)
        {
            // Only logs a difference between loaded and current options; nothing is rolled back,
            // because each setter already saved its value. The command parameter must be the
            // hosting Window for the cast below.
            if (_originalManikinPresent != _manikinPresent ||
                _originalShowAllWaveforms != _showAllWaveforms)
            {
                // Options changed!
                Console.WriteLine("ManikinPresent " + _manikinPresent + " ShowAllWaveforms " + _showAllWaveforms);
            }

            ((System.Windows.Window)sender).Close();
        }

        #region ChoiceMadeCommand handling
        private void CreateChoiceMadeCommand()
        {
            ChoiceMadeCommand = new RelayCommand(ChoiceMadeExecute);
        }
        /// <summary>
        /// Issue command based on the choice made
        /// </summary>
        /// <param name="sender"></param>
        public void ChoiceMadeExecute(object sender)
        {
            // "Volume" selects VOLUME, "Connection" selects CONNECTION, and any other text leaves
            // the previous choice in place, which is CONNECTION (0) if none was made yet.
            switch (sender.ToString())
            {
                case "Volume":
                    _selectedChoice = SelectedChoiceEnum.VOLUME;
                    
                    break;
                case "Connection":
                    _selectedChoice = SelectedChoiceEnum.CONNECTION;

                    break;
            }

            OnChoiceMade(new EventArgs());
        }
        #endregion

        #region VolumeConversionSettingsCommand handling
        private void CreateVolumeConversionSettingsCommand()
        {
            // The command parameter is ignored; the fixed "Volume" string goes through
            // ChoiceMadeExecute so both buttons raise the same event.
            VolumeConversionSettingsCommand = new RelayCommand((o) => VolumeConversionSettingsClicked());
        }

        /// <summary>
        /// Change to the Volume conversion
        /// </summary>
        public void VolumeConversionSettingsClicked()
        {
            ChoiceMadeExecute("Volume");
        }
        #endregion

        #region ConnectionSettingsCommand handling
        private void CreateConnectionSettingsCommand()
        {
            ConnectionSettingsCommand = new RelayCommand((o) => ConnectionSettingsClicked());
        }

        /// <summary>
        /// Change to the connection settings
        /// </summary>
        public void ConnectionSettingsClicked()
        {
            ChoiceMadeExecute("Connection");
        }
        #endregion

    }
}
