/*
 * Builds the static IP control and sets a new StaticIPControlViewModel as its DataContext, which
 * its bindings then resolve against.
 */
using System.Windows.Controls;

namespace EvtaRix
{
    /// <summary>
    /// Interaction logic for StaticIPControl.xaml
    /// </summary>
    public partial class StaticIPControl : UserControl
    {
        public StaticIPControl()
        {
            InitializeComponent();

            StaticIPControlViewModel viewModel = new StaticIPControlViewModel();
            this.DataContext = viewModel;
        }
    }
}
