/*
 * Builds the volume conversion control and gives each instance its own new
 * VolumeConversionControlViewModel as DataContext, so no state is shared between instances.
 */
using System.Windows.Controls;

namespace EvtaRix
{
    /// <summary>
    /// Interaction logic for VolumeConversionControl.xaml
    /// </summary>
    public partial class VolumeConversionControl : UserControl
    {
        public VolumeConversionControl()
        {
            InitializeComponent();

            VolumeConversionControlViewModel viewModel = new VolumeConversionControlViewModel();
            this.DataContext = viewModel;
        }
    }
}
