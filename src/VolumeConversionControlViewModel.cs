/*
 * Backs the volume conversion screen, which picks one of five volume conditions and stores it as
 * the "Conditions" setting of the external executable's configuration file. The constructor finds
 * that file through the App Paths registry entry, reads the stored condition and keeps it as the
 * original. SelectedCondition's setter saves at once, so DecisionCommand only logs a change and
 * closes the window, and CancelCommand closes without undoing anything.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using System.Configuration;
using ZENDADORFileHandler;
using System.Windows.Input;

namespace EvtaRix
{
    class VolumeConversionControlViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Values run 0 to 4 without gaps, so a value equals its position in ComboBoxConditions.
        /// </summary>
        public enum ConditionsEnum : ushort
        {
            [Description("BTPS")]
            BTPS =      0,
            [Description("STPD")]
            STPD =      1,
            [Description("SPD (T=20)")]
            SPD_T20 =   2,
            [Description("As Measured")]
            AM =        3,
            [Description("ATPD")]
            ATPD =      4
        }

        #region support for threading using INotifyPropertyChanged interface
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion

        #region Data items
        private int _selectedCondition;
        private ConditionsEnum originalConversion;
        private Configuration config;

        // Controller
        public string[] ComboBoxConditions
        {
            // Returns the enum names, such as "SPD_T20", not the Description texts, in value
            // order.
            get { return Enum.GetNames(typeof(ConditionsEnum)); }
        }

        public int SelectedCondition
        {
            get { return _selectedCondition; }
            set
            {
                _selectedCondition = value;

                // Saved at once as the condition's number, like the settings of the first screen.
                config.AppSettings.Settings["Conditions"].Value = value.ToString();
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        #endregion

        #region Commands
        public ICommand CancelCommand
        {
            get;
            internal set;
        }

        public ICommand DecisionCommand
        {
            get;
            internal set;
        }
        #endregion

        public VolumeConversionControlViewModel()
        {

            CreateCancelCommand();
            CreateDecisionCommand();

            string installPath;
            using (RegistryKey appPathsKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ZENDADORConnector.exe"))
            {
                installPath = appPathsKey.GetValue("Path").ToString();
            }
            string exePath = $@"{installPath}ZENDADORConnector.exe";


            config = ConfigurationManager.OpenExeConfiguration(exePath);

            // TryParse accepts a number, "2" giving SPD_T20, or a name such as "STPD"; if parsing
            // fails the original stays BTPS (0). The "Conditions" setting must already exist in
            // the file, both here and for the setter, which only updates it.
            Enum.TryParse(config.AppSettings.Settings["Conditions"].Value, out originalConversion);
            // Set through the field so loading does not trigger a save.
            _selectedCondition = (ushort)originalConversion;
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
                           
             ((System.Windows.Window)sender).Close();
        }


        private void CreateDecisionCommand()
        {
            DecisionCommand = new RelayCommand(DecisionExecute);
        }

        /// <summary>
        /// Execute this action since state modified
        /// </summary>
        public void DecisionExecute(object sender)
        {
            // The SelectedCondition setter has already saved the condition; a change is also
            // written to the console.
            if ((ushort)originalConversion != _selectedCondition)
            {
                // changed - record change
                ConditionsEnum conversion = (ConditionsEnum)_selectedCondition;
                Console.WriteLine("Conversion " + conversion);
            }

            ((System.Windows.Window)sender).Close();

        }
    }
}
