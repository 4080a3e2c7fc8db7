/*
 * Lets the user choose between reaching the unit by IP address or by ID, starting from the values
 * already held by the shared INI handler. The UseIP flag decides which of the two fields is
 * editable. DecisionCommand writes the chosen mode back, saves the file and closes the window
 * passed as the command parameter. BackCommand and ConfigureStaticIPCommand only raise events, and
 * ViewModel answers them by swapping the displayed control.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using ASLFileHandler;
using System.Net.Sockets;

namespace EvtaRix
{
    class EthernetControlViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged support
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached, so a view model with no bound
        /// view does not throw.
        /// </summary>
        void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion INotifyPropertyChanged support

        #region EventHandling

        /// <summary>
        /// ViewModel subscribes GoBack here, which replaces this control with a new connection
        /// choice control.
        /// </summary>
        public event EventHandler BackRequest;

        /// <summary>
        /// Send requests to parent to configure IP address to static.
        /// </summary>
        public event EventHandler ConfigureStaticIPRequest;

        /// <summary>
        /// Raises BackRequest only when a handler is attached.
        /// </summary>
        void OnBackRequest(EventArgs e)
        {
            if (BackRequest != null)
            {
                BackRequest(this, e);
            }
        }

        /// <summary>
        /// Raises ConfigureStaticIPRequest only when a handler is attached; ViewModel answers it
        /// with ConfigureStaticIP.
        /// </summary>
        void OnConfigureStaticIPRequest(EventArgs e)
        {
            if (ConfigureStaticIPRequest != null)
            {
                ConfigureStaticIPRequest(this, e);
            }
        }
        #endregion EventHandling

        #region Commands

        /// <summary>
        /// DecisionExecute casts its parameter to Window, so the view must pass the hosting window
        /// as the command parameter.
        /// </summary>
        public ICommand DecisionCommand { get; internal set; }
        public ICommand BackCommand { get; internal set; }
        public ICommand ConfigureStaticIPCommand { get; internal set; }

        #endregion Commands

        #region Properties

        private bool _useIP;

        /// <summary>
        /// The setter notifies IDEditable and IPEditable too, because both are computed from _useIP
        /// and would otherwise show stale values.
        /// </summary>
        public bool UseIP
        {
            get { return _useIP; }
            set { 
                _useIP = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IDEditable"));
                OnPropertyChanged(new PropertyChangedEventArgs("IPEditable"));
                OnPropertyChanged(new PropertyChangedEventArgs("UseIP"));
            }
        }
        /// <summary>
        /// IDEditable and IPEditable are always opposite, so exactly one field is editable; UseIP
        /// true gives IPEditable true and IDEditable false.
        /// </summary>
        public bool IDEditable
        {
            get { return !_useIP; }
        }

        public bool IPEditable
        {
            get { return _useIP; }
        }

        private string _IP;

        public string IP
        {
            get { return _IP; }
            set { _IP = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IP"));
            }
        }

        private string _ID;

        public string ID
        {
            get { return _ID; }
            set { _ID = value;
            OnPropertyChanged(new PropertyChangedEventArgs("ID"));
            }
        }

        #endregion Properties

        #region Constructors
        public EthernetControlViewModel()
        {
            _IP = GlobalVars.INIHandler.Modules["(_ini_asl5000)"].Variables["asl_ipaddr_str"].Value;
            String ident = GlobalVars.INIHandler.Ident;
            // The ident is stored as "ASL_" + ID, so the prefix is dropped here; Done adds it again.
            _ID = ident != null && ident.StartsWith("ASL_") ? ident.Substring(4) : ident;
            // A real stored address means the unit was last set up by IP; Done by ID stores 0.0.0.0.
            if (_IP != null && _IP != "0.0.0.0")
            {
                _useIP = true;
            }
            // The commands are created after the fields are loaded.
            CreateDecisionCommand();
            CreateBackCommand();
            CreateConfigureStaticIPCommand();
        }
        #endregion Constructors

        #region Command implementation

        private void CreateDecisionCommand()
        {
            DecisionCommand = new RelayCommand(DecisionExecute);
        }

        /// <summary>
        /// Saves the new connection choice settings and closes the window.
        /// </summary>
        /// <param name="sender"></param>
        public void DecisionExecute(Object sender)
        {
            // Both modes set the same fixed port value and clear the stand-alone flag before the
            // IP or ID branch runs.
            GlobalVars.INIHandler.Modules["(_ini_computer)"].Variables["serial_comm_port"].Value = "9";
            GlobalVars.INIHandler.Modules["(_ini_computer)"].Variables["global_stand_alone_flag"].Value = "0";
            if (UseIP)
            {
                GlobalVars.INIHandler.Modules["(_ini_asl5000)"].Variables["asl_ipaddr_str"].Value = IP;
                GlobalVars.INIHandler.Ident = null;
            }
            else
            {
                GlobalVars.INIHandler.Modules["(_ini_asl5000)"].Variables["asl_ipaddr_str"].Value = "0.0.0.0";
                GlobalVars.INIHandler.Ident = "ASL_"+ID;
            }
            // WriteFull comes after every edit above so that all of them are saved together. The
            // following cast fails when the command parameter is not a Window.
            GlobalVars.INIHandler.WriteFull();
            ((System.Windows.Window)sender).Close();
        }
        private void CreateBackCommand()
        {
            // The lambda ignores the command parameter.
            BackCommand = new RelayCommand(x => BackExecute());
        }

        public void BackExecute()
        {
            OnBackRequest(EventArgs.Empty);
        }

        private void CreateConfigureStaticIPCommand()
        {
            ConfigureStaticIPCommand = new RelayCommand(x => ConfigureStaticIPExecute());
        }

        public void ConfigureStaticIPExecute()
        {
            OnConfigureStaticIPRequest(EventArgs.Empty);
        }
        #endregion Command implementation

   
    }
}
