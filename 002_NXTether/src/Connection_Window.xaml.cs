using System.Windows;
using System.Windows.Input;
using NXTether.ViewModel;

namespace NXTether
{
    /// <summary>
    /// The connection panel beside the main window, the sibling of Settings_ModeWindow: the list
    /// of cameras to connect and the save destination. The view model shows, hides and places it,
    /// sets its title in txt_SettingModeName and chooses which panel is visible.
    /// </summary>
    public partial class Connection_Window : Window
    {
        public Connection_Window(VMBellerioManager vModel)
        {
            InitializeComponent();
            DataContext = vModel;
        }

        private void Rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The window has no system title bar, so its header moves it.
            DragMove();
        }
    }
}
