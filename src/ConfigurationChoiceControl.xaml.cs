/*
 * Code-behind that loads the XAML and then gives the control its own new
 * ConfigurationChoiceControlViewModel as data context, so bindings declared in the XAML resolve
 * against that model's commands and settings.
 */
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows;

namespace EvtaRix
{
    /// <summary>
    /// Interaction logic for ConfigurationChoiceControl.xaml
    /// </summary>
    public partial class ConfigurationChoiceControl : UserControl
    {
        public ConfigurationChoiceControl()
        {
            InitializeComponent();

            ConfigurationChoiceControlViewModel viewModel = new ConfigurationChoiceControlViewModel();
            this.DataContext = viewModel;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
