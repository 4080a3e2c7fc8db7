/*
 * Loads the configuration and then drives which UserControl the main window shows. Each handler
 * builds a new control, attaches itself to events on the new control's view model, and then raises
 * a Content notification. The flow goes from configuration choice to connection choice, and from
 * there to the Ethernet, serial or static IP controls. Back and cancel events rebuild the earlier
 * control. The stand-alone choice instead saves the flag and calls CloseAction.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using ASLFileHandler;


namespace EvtaRix
{
    class ViewModel: INotifyPropertyChanged
    {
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

        #region Content

        private UserControl _content;
        /// <summary>
        /// The setter raises no notification, so the methods below assign _content and then raise
        /// "Content" themselves.
        /// </summary>
        public UserControl Content
        {
            get
            {
                return _content;
            }
            set { _content = value; }
        }
        #endregion Content

        /// <summary>
        /// Closes the main window from this ViewModel.
        /// </summary>
        public Action CloseAction { get; set; }

        public ViewModel()
        {
            // Init must run before Accessible is read. When the path is not accessible, INIHandler
            // and _content both stay null, and MainWindow shuts the application down.
            PathHandler.Init();
            if (PathHandler.Accessible)
            {
                GlobalVars.INIHandler = new INIConfigHandler(PathHandler.Path);
                // The file is loaded before any control is built, because the control view models
                // read INIHandler in their constructors.
                GlobalVars.INIHandler.MakeFromFile();
                _content = new ConfigurationChoiceControl();
                ((ConfigurationChoiceControlViewModel)_content.DataContext).ChoiceMade += ConfigChoiceMade;
            }
        }

        private void ConfigChoiceMade(Object sender, EventArgs e)
        {
            // Any choice other than these two leaves the current content in place.
            switch (((ConfigurationChoiceControlViewModel)sender).SelectedChoice)
            {
                case ConfigurationChoiceControlViewModel.SelectedChoiceEnum.CONNECTION:
                    _content = new ConnectionControl();
                    ((ConnectionControlViewModel)_content.DataContext).DecisionMade += ChangeContent;
                    OnPropertyChanged(new PropertyChangedEventArgs("Content"));
                    break;
                case ConfigurationChoiceControlViewModel.SelectedChoiceEnum.VOLUME:
                    // No handlers are attached to this control, so this class offers no way back
                    // from it.
                    _content = new VolumeConversionControl();
                    OnPropertyChanged(new PropertyChangedEventArgs("Content"));
                    break;
            }
        }

        private void ChangeContent(Object sender, EventArgs e)
        {
            // Other values leave the current content. Stand-alone saves the flag and closes the main
            // window through CloseAction, which MainWindow sets.
            switch (((ConnectionControlViewModel)sender).SelectedIndex)
            {
                case (byte)ConnectionControlViewModel.ItemEnum.ETHERNET:
                    // Each control brings its own new view model, and the handlers are attached to
                    // that DataContext right after creation.
                    _content = new EthernetControl();
                    ((EthernetControlViewModel)_content.DataContext).BackRequest += GoBack;
                    ((EthernetControlViewModel)_content.DataContext).ConfigureStaticIPRequest += ConfigureStaticIP;
                    OnPropertyChanged(new PropertyChangedEventArgs("Content"));
                    break;
                case (byte)ConnectionControlViewModel.ItemEnum.SERIAL:
                    _content = new SerialControl();
                    ((SerialControlViewModel)_content.DataContext).BackRequest += GoBack;
                    OnPropertyChanged(new PropertyChangedEventArgs("Content"));
                    break;
                case (byte)ConnectionControlViewModel.ItemEnum.STANDALONE:
                    GlobalVars.INIHandler.Modules["(_ini_computer)"].Variables["global_stand_alone_flag"].Value = "1";
                    GlobalVars.INIHandler.WriteFull();
                    CloseAction();
                    break;
            }
        }

        /// <summary>
        /// GoBack serves both the Ethernet and serial controls. It builds a new connection control
        /// and rewires ChangeContent, as ConfigChoiceMade does.
        /// </summary>
        private void GoBack(Object sender, EventArgs e)
        {
            _content = new ConnectionControl();
            ((ConnectionControlViewModel)_content.DataContext).DecisionMade += ChangeContent;
            OnPropertyChanged(new PropertyChangedEventArgs("Content"));
        }

        /// <summary>
        /// This is reached only through the Ethernet control's ConfigureStaticIPRequest.
        /// </summary>
        private void ConfigureStaticIP(Object sender, EventArgs e)
        {
            _content = new StaticIPControl();
            ((StaticIPControlViewModel)_content.DataContext).CancelRequest += CancelStaticIPConfig;
            OnPropertyChanged(new PropertyChangedEventArgs("Content"));
        }

        private void CancelStaticIPConfig(Object sender, EventArgs e)
        {
            // Cancel builds a new Ethernet control, whose view model reloads IP and ID from
            // INIHandler, and attaches both of its handlers again.
            _content = new EthernetControl();
            ((EthernetControlViewModel)_content.DataContext).BackRequest += GoBack;
            ((EthernetControlViewModel)_content.DataContext).ConfigureStaticIPRequest += ConfigureStaticIP;
            OnPropertyChanged(new PropertyChangedEventArgs("Content"));
        }

    }
}
