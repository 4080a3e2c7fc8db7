/*
 * Lets the user pick a COM port from four carousel entries. The port is kept as the 1-based text
 * read from the INI handler. SelectedIndex converts it to and from the carousel's 0-based
 * position. DecisionCommand saves the port, clears the stand-alone flag, writes the file and
 * closes the window passed in. BackCommand only raises BackRequest.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using ASLFileHandler;
using System.IO.Ports;

namespace EvtaRix
{
    class SerialControlViewModel : INotifyPropertyChanged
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

        #region EventHandling

        public event EventHandler BackRequest;

        void OnBackRequest(EventArgs e)
        {
            if (BackRequest != null)
            {
                BackRequest(this, e);
            }
        }
        #endregion EventHandling

        #region Commands

        public ICommand DecisionCommand { get; internal set; }
        public ICommand BackCommand { get; internal set; }

        #endregion Commands

        #region Properties

        private string _COM;

        /// <summary>
        /// This is the highest port number that SelectedIndex maps, which matches the four entries
        /// in Data.
        /// </summary>
        private byte max_port = 4;

        /// <summary>
        /// The getter turns "3" into index 2. Any port outside 1 to 4, such as "9", gives index 0,
        /// and so does a null value, because Convert.ToInt16 returns 0 for null. Text that is not a
        /// number throws.
        /// </summary>
        public byte SelectedIndex
        {
            get { 
                if(Convert.ToInt16(_COM) > max_port || Convert.ToInt16(_COM) < 1)
                {
                    return 0;
                }
                else
                {
                    return (byte)(Convert.ToInt16(_COM) - 1);
                }
            }
            // Index 1 is stored as "2".
            set { _COM = (value + 1).ToString(); }
        }

        public List<CarouselData> Data = new List<CarouselData>() {
            new CarouselData("COM 1","serialusb"),
            new CarouselData("COM 2","serialusb"),
            new CarouselData("COM 3","serialusb"),
            new CarouselData("COM 4","serialusb")
        };

        #endregion Properties

        #region Constructors
        public SerialControlViewModel()
        {
            _COM = GlobalVars.INIHandler.Modules["(_ini_computer)"].Variables["serial_comm_port"].Value;
            CreateDecisionCommand();
            CreateBackCommand();
        }
        #endregion Constructors

        #region Command implementation

        private void CreateDecisionCommand()
        {
            DecisionCommand = new RelayCommand(DecisionExecute);
        }

        public void DecisionExecute(Object sender)
        {
            // When SelectedIndex was never set, the value loaded at construction is written back
            // unchanged, even if it lies outside 1 to 4.
            GlobalVars.INIHandler.Modules["(_ini_computer)"].Variables["serial_comm_port"].Value = _COM;
            GlobalVars.INIHandler.Modules["(_ini_computer)"].Variables["global_stand_alone_flag"].Value = "0";
            GlobalVars.INIHandler.WriteFull();
            ((System.Windows.Window)sender).Close();
        }

        
        #endregion Command implementation

        #region Back Command
        private void CreateBackCommand()
        {
            BackCommand = new RelayCommand(x => BackExecute());
        }

        public void BackExecute()
        {
            OnBackRequest(EventArgs.Empty);
        }
        #endregion Back Command
    }
}
