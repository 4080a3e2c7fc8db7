/*
 * Backs the connection-type screen, offering stand-alone and Ethernet modes. The constructor
 * derives the current mode from two variables of the "(_ini_computer)" INI module and sets the
 * selected index and the pair of button image keys to match. Clicking either mode updates
 * SelectedIndex and swaps the images, each raising PropertyChanged so the view refreshes.
 * DecisionCommand only raises DecisionMade, leaving the listener to read SelectedIndex, and
 * CancelCommand closes the window passed as its parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace EvtaRix
{
    class ConnectionControlViewModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Values match SelectedIndex and the positions in Data: 0 is stand-alone, 1 is Ethernet;
        /// SERIAL (2) has no Data entry and no button.
        /// </summary>
        public enum ItemEnum : byte
        {
            STANDALONE = 0,
            ETHERNET = 1,
            SERIAL = 2
        };


        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #region Decision event support
        public event EventHandler DecisionMade;
        private void OnDecisionMade(EventArgs e)
        {
            if (DecisionMade != null)
                DecisionMade(this, e);
        }
        #endregion

        #region data members

        // Images
        private string _ethernetbuttonimagesrc = "langrayed";
        /// <summary>
        /// Image keys come in pairs: the selected mode shows its plain key and the other its grayed
        /// key. These defaults, both grayed, remain when the constructor finds a serial setup.
        /// </summary>
        private string _standalonebuttonimagesrc = "standalonegrayed";

        public string EthernetButtonImgSrc
        {
            get
            {
                return _ethernetbuttonimagesrc;
            }
            set
            {
                _ethernetbuttonimagesrc = value;
                OnPropertyChanged(new PropertyChangedEventArgs("EthernetButtonImgSrc"));
            }
        }
        public string StandaloneButtonImgSrc
        {
            get
            {
                return _standalonebuttonimagesrc;
            }
            set
            {
                _standalonebuttonimagesrc = value;
                OnPropertyChanged(new PropertyChangedEventArgs("StandaloneButtonImgSrc"));
            }
        }

        /// <summary>
        /// Public field, not a property; entry order gives indexes 0 and 1, matching STANDALONE and
        /// ETHERNET.
        /// </summary>
        public List<CarouselData> Data = new List<CarouselData>()
        {
            new CarouselData("Stand Alone","standalone"),
            new CarouselData("Ethernet","lan")
        };

        private byte _selectedIndex;

        #endregion

        #region Commands
        public ICommand DecisionCommand
        {
            get;
            internal set;
        }

        public ICommand CancelCommand
        {
            get;
            internal set;
        }

        /// <summary>
        /// Ethernet selected
        /// </summary>
        public ICommand EthernetClickedCommand
        {
            get;
            internal set;
        }

        /// <summary>
        /// Stand-Alone selected
        /// </summary>
        public ICommand StandaloneClickedCommand
        {
            get;
            internal set;
        }
        #endregion

        public ConnectionControlViewModel()
        {
            // The stand-alone flag wins over the port: flag "1" means stand-alone whatever the
            // port; otherwise port "9" means Ethernet and any other port, such as "3", means
            // serial. The module and both variables must be present in the INI data for these
            // lookups to succeed.
            if (GlobalVars.INIHandler.Modules["(_ini_computer)"].Variables["global_stand_alone_flag"].Value == "1")
            {
                // Stand alone selected
                _selectedIndex = (byte)ItemEnum.STANDALONE;
                // Fields are written directly, without notifications, because ConnectionControl
                // assigns the data context only after construction.
                _standalonebuttonimagesrc = "standalone";
                _ethernetbuttonimagesrc = "langrayed";
            }
            else if (GlobalVars.INIHandler.Modules["(_ini_computer)"].Variables["serial_comm_port"].Value == "9")
            {
                // Ethernet selected
                _selectedIndex = (byte)ItemEnum.ETHERNET;
                _standalonebuttonimagesrc = "standalonegrayed";
                _ethernetbuttonimagesrc = "lan";
            }
            else
            {
                // Serial port usb or standard serial port
                _selectedIndex = (byte)ItemEnum.SERIAL;
            }

            CreateDecisionCommand();
            CreateCancelCommand();

            // Ethernet
            CreateEthernetClickedCommand();

            // Stand-Alone
            CreateStandaloneClickedCommand();
        }


        // Decision statement

        private void CreateDecisionCommand()
        {
            DecisionCommand = new RelayCommand((o) => DecisionExecute());
        }

        /// <summary>
        /// Execute this action since state modified
        /// </summary>
        public void DecisionExecute()
        {           
            // Carries no data; handlers must read SelectedIndex, which holds the mode last clicked
            // or the one found at startup.
            OnDecisionMade(new EventArgs());
        }

        // Cancel dialog...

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


        // Ethernet

        private void CreateEthernetClickedCommand()
        {
            EthernetClickedCommand = new RelayCommand((o) => EthernetClicked());
        }

        /// <summary>
        /// Execute this action since state modified
        /// </summary>
        public void EthernetClicked()
        {
            // Going through the properties, not the fields, raises PropertyChanged for the index
            // and both images.
            SelectedIndex = (byte)ItemEnum.ETHERNET;
            EthernetButtonImgSrc = "lan";
            StandaloneButtonImgSrc = "standalonegrayed";
        }

        // Stand-Alone

        private void CreateStandaloneClickedCommand()
        {
            StandaloneClickedCommand = new RelayCommand((o) => StandaloneClicked());
        }

        /// <summary>
        /// Execute this action since state modified
        /// </summary>
        public void StandaloneClicked()
        {
            // Mirror of EthernetClicked: index 0 with the stand-alone image active.
            SelectedIndex = (byte)ItemEnum.STANDALONE;
            EthernetButtonImgSrc = "langrayed";
            StandaloneButtonImgSrc = "standalone";

        }

        public byte SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;

                OnPropertyChanged(new PropertyChangedEventArgs("SelectedIndex"));

            }
        }

    }
}
