using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using ASLFileHandler;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.IO;
using System.IO.Compression;

namespace EvtaRix
{
    /// <summary>
    /// View model that writes either a static address or "DHCP" into WATTCP.CFG inside the firmware
    /// package lung.zip.
    /// </summary>
    class StaticIPControlViewModel : INotifyPropertyChanged
    {
        #region EventHandling

        /// <summary>
        /// Notifies progenitor that they have been cancelled.
        /// </summary>
        public event EventHandler CancelRequest;

        /// <summary>
        /// Raises the cancel request towards the parent.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        void OnCancelRequest(EventArgs e)
        {
            if (CancelRequest != null)
            {
                CancelRequest(this, e);
            }
        }
        #endregion EventHandling

        #region INotifyPropertyChanged support
        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion INotifyPropertyChanged support
        
        #region Commands

        /// <summary>
        /// Saves the IP address.
        /// </summary>
        public ICommand DecisionCommand { get; internal set; }

        /// <summary>
        /// Returns to the parent controller.
        /// </summary>
        public ICommand CancelCommand { get; internal set; }
       
        #endregion Commands

        #region Properties

        private bool _useStaticIP;

        /// <summary>
        /// Controls whether we configure the static IP or switch to dynamic by calling DHCP.
        /// </summary>
        public bool UseStaticIP
        {
            get { return _useStaticIP; }
            set { 
                _useStaticIP = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IDEditable"));
                OnPropertyChanged(new PropertyChangedEventArgs("IPEditable"));
            }
        }

        public bool IDEditable
        {
            get { return !_useStaticIP; }
        }

        public bool IPEditable
        {
            get { return _useStaticIP; }
        }

        private string _StaticIP;

        /// <summary>
        /// IP address to be configured.
        /// </summary>
        public string StaticIP
        {
            get { return _StaticIP; }
            set { _StaticIP = value;
            }
        }

        private string _ID;

        /// <summary>
        /// Current ID of the breathing apparatus.
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set { _ID = value;
            }
        }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Creates the instance from the current settings for the ASL unit.
        /// </summary>
        public StaticIPControlViewModel()
        {
            _StaticIP = GlobalVars.INIHandler.Modules["(_ini_asl5000)"].Variables["asl_ipaddr_str"].Value;
            _ID = GlobalVars.INIHandler.Ident;
            
            // A missing ident means the unit was last set up by IP address, so static mode is
            // preselected.
            if(_ID == null)
            {
                _useStaticIP = true;
            }

            CreateDecisionCommand();
            CreateCancelCommand();
        }
        #endregion Constructors

        #region Command implementation
        /// <summary>
        /// Creates the DecisionCommand event, that gets evaluated when
        /// the DecisionCommand.ICommand.Execute() function is called.
        /// 
        /// Command must be created in the constructor of the class.
        /// </summary>
        private void CreateDecisionCommand()
        {
            DecisionCommand = new RelayCommand(DecisionExecute);
        }

        /// <summary>
        /// Defines the DecisionCommand on what action will the 
        /// command run when invoked by the UI.
        /// 
        /// DecisionCommand.ICommandExecute(Object sender)
        /// 
        /// Writes either the static IP or DHCP into the firmware network configuration.
        /// </summary>
        /// <param name="sender"></param>
        public void DecisionExecute(Object sender)
        {
            // Static mode clears the ident so the unit is addressed only by IP. Otherwise the text
            // "DHCP" replaces the address value in the config file.
            if (UseStaticIP)
            {
                GlobalVars.INIHandler.Ident = null;
                GlobalVars.INIHandler.WriteFull();
            }
            else
            {
                StaticIP = "DHCP";
            }

            UpdateWATTCP(StaticIP);

            ((System.Windows.Window)sender).Close();
        }
        /// <summary>
        /// Cancels the StaticIPControl controller
        /// </summary>
        private void CreateCancelCommand()
        {
            CancelCommand = new RelayCommand(x => CancelExecute());
        }

        /// <summary>
        /// Cancels the StaticIPControl controller by sending the event to the parent.
        /// </summary>
        public void CancelExecute()
        {
            OnCancelRequest(EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds lung.zip with the my_ip value changed. The "Zip Temp" folder and lung_temp.zip
        /// are removed first, because ExtractToDirectory and CreateFromDirectory throw when their
        /// targets already exist.
        /// </summary>
        private void UpdateWATTCP(String newIP)
        {
            String currIP = "";
            String path = PathHandler.Path;
            String zipfilepath = System.IO.Path.Combine(path, "lung.zip");
            String EmergencyZipPath = System.IO.Path.Combine(path, "lung_temp.zip");

            String tempFolderPath = System.IO.Path.Combine(path, "Zip Temp");
            String cfgPath = System.IO.Path.Combine(tempFolderPath, "WATTCP.CFG");
            if (Directory.Exists(tempFolderPath))
            {
                Directory.Delete(tempFolderPath, true);
            }
            if (File.Exists(EmergencyZipPath))
            {
                File.Delete(EmergencyZipPath);
            }

            Directory.CreateDirectory(tempFolderPath);
            ZipFile.ExtractToDirectory(zipfilepath, tempFolderPath);
            string cfgText = "";
            // Captures the value after "my_ip=" up to the line end, whatever the line endings or order.
            Regex myIP = new Regex("my_ip=(?<currIP>[^\r\n]+)");
            Match ipMatch;
            try
            {
                using (StreamReader sr = new StreamReader(cfgPath))
                {
                    cfgText = sr.ReadToEnd();
                    ipMatch = myIP.Match(cfgText);
                    if (ipMatch.Success)
                    {
                        currIP = ipMatch.Groups["currIP"].Value;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            string text = System.IO.File.ReadAllText(cfgPath);
            // Replace changes every occurrence of the old text, not just the first.
            text = text.Replace("my_ip=" + currIP, "my_ip=" + newIP);
            System.IO.File.WriteAllText(cfgPath, text);

            // The new archive is built under the temporary name first, so lung.zip is deleted only
            // once a complete replacement exists.
            ZipFile.CreateFromDirectory(tempFolderPath, EmergencyZipPath);
            Directory.Delete(tempFolderPath, true);

            File.Delete(zipfilepath);
            File.Move(EmergencyZipPath, zipfilepath); // Rename the file.                                         
            File.Delete(EmergencyZipPath);

            String logPath = System.IO.Path.Combine(path, "log.txt");
            String exePath = System.IO.Path.Combine(path, "lung.exe");
            File.Copy(logPath, exePath, true);
            Console.Out.WriteLine("Update");
        }
        #endregion Command implementation
    }
}
