/*
 * Builds the serial port view, fills its carousel from the view model's fixed list of four COM
 * entries, and uses that same view model as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using ASLFileHandler;

namespace EvtaRix
{
    /// <summary>
    /// Interaction logic for SerialControl.xaml
    /// </summary>
    public partial class SerialControl : UserControl
    {
        public SerialControl()
        {
            InitializeComponent();

            SerialControlViewModel vm = new SerialControlViewModel();

            // The carousel items are assigned here in code, not through a binding.
            carousel.ItemsSource = vm.Data;

            DataContext = vm;
        }
    }
}
