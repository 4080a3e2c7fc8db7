/*
 * Code-behind that loads the XAML and binds a new ConnectionControlViewModel as data context,
 * whose constructor reads the current connection mode from the global INI data.
 */
using System.Windows.Controls;

namespace EvtaRix
{
    /// <summary>
    /// Interaction logic for ConnectionControl.xaml
    /// </summary>
    public partial class ConnectionControl : UserControl
    {

        public ConnectionControl()
        {
            
            InitializeComponent();

            ConnectionControlViewModel viewModel = new ConnectionControlViewModel();
            this.DataContext = viewModel;
        }

        
    }
}
