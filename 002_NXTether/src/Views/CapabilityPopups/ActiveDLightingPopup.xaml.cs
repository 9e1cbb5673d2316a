/*
 * A popup window whose close button closes it and whose title bar starts a window drag when the
 * left mouse button is pressed on it.
 */
using System.Windows;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// Interaction logic for ActiveDLightingPopup.xaml
    /// </summary>
    public partial class ActiveDLightingPopup : Window
    {
        public ActiveDLightingPopup()
        {
            InitializeComponent();

            this.CloseButton.Click += (s, e) => { this.Close(); };
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => { this.DragMove(); };

        }
    }
}
