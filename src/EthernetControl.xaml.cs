/*
 * Code-behind for a two-block view choosing between a device entry and a network IP entry, driven
 * by the view model's UseIP flag. Clicking a block sets UseIP, and when the view model reports
 * that change, ConfigBlocks enables one text box, styles the chosen block and moves focus there.
 * The constructor runs ConfigBlocks once so the initial state matches the flag, and text typed in
 * the network box is copied to the view model's IP on every change.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace EvtaRix
{
    /// <summary>
    /// Interaction logic for EthernetControl.xaml
    /// </summary>
    public partial class EthernetControl : UserControl
    {
        private EthernetControlViewModel LocalViewModel { get; } = new EthernetControlViewModel();
        public Border SelectedBorder { get; set; }

        public EthernetControl()
        {
            InitializeComponent();
            

            DataContext = LocalViewModel;
            LocalViewModel.PropertyChanged += View_model_PropertyChanged;
            Loaded += EthernetControl_Loaded;

            SelectedBorder = this.BlockConfigDevice;
            ConfigBlocks();
        }


        private void EthernetControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.TextDevice.Focus();
            this.TextDevice.SelectAll();
        }

        private void View_model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched case-insensitively, so "UseIP" and "useip" both trigger
            // the refresh; other names are ignored.
            if (e.PropertyName.ToLower() == "useip")
            {
                ConfigBlocks();
            }
        }

        private void IP_text_TextChanged(object sender, TextChangedEventArgs e)
        {
            LocalViewModel.IP = this.TextNetwork.Text;
        }

        private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Border)
            {
                // Any Border other than the network block counts as the device block; the
                // assignment is skipped when the flag already matches, so repeat clicks cause no
                // refresh.
                bool useip = (sender as Border) == this.BlockConfigNetwork;
                if (LocalViewModel.UseIP != useip)
                {

                    LocalViewModel.UseIP = useip;
                }
            }
        }

        private void ConfigBlocks()
        {
            if (LocalViewModel.UseIP)
            {
                EnableNetworkView();
            }
            else
            {
                EnableDeviceView();
            }
        }

        private void EnableDeviceView()
        {
            this.TextNetwork.IsEnabled = false;

            this.TextDevice.IsEnabled = true;
            // FindResource throws if either style is missing from the resources in scope.
            this.BlockConfigDevice.Style = (Style)this.FindResource("SelectedBlockStyle");
            this.BlockConfigNetwork.Style = (Style)this.FindResource("UnselectedBlockStyle");

            this.ButtonStaticIP.IsEnabled = false;

            this.TextDevice.Focus();
            this.TextDevice.SelectAll();
        }

        private void EnableNetworkView()
        {
            this.TextDevice.IsEnabled = false;

            this.TextNetwork.IsEnabled = true;
            this.BlockConfigNetwork.Style = (Style)this.FindResource("SelectedBlockStyle");
            this.BlockConfigDevice.Style = (Style)this.FindResource("UnselectedBlockStyle");

            this.ButtonStaticIP.IsEnabled = true;

            this.TextNetwork.Focus();
            this.TextNetwork.SelectAll();
        }

        private void BlockConfigDevice_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

    }
}
