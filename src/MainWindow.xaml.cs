/*
 * Hosts the main window, whose ViewModel loads the configuration and supplies the displayed
 * control, and gives that ViewModel a way to close the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvtaRix
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ViewModel vm = new ViewModel();
            if (ASLFileHandler.PathHandler.Accessible)
            {
                DataContext = vm;
            }
            else
            {
                // Shutdown only requests the exit, so the constructor still runs
                // InitializeComponent and the assignments below.
                App.Current.Shutdown();
            }
            InitializeComponent();

            DataContext = vm;

            if (vm.CloseAction == null)
            {
                // The stand-alone choice in ViewModel.ChangeContent calls this to close the
                // window.
                vm.CloseAction = () => this.Close();
            }
        }
    }
}
