// Stand-in for the third-party ToggleSwitch control library, which the package registry does not
// serve. It holds only the one control that ConfigurationChoiceControl.xaml uses: a plain
// ToggleButton whose IsChecked carries the setting.
using System.Windows.Controls.Primitives;

namespace ToggleSwitch
{
    public class HorizontalToggleSwitch : ToggleButton
    {
    }
}
