/*
 * A popup window with a close button that closes it and a title bar that drags the window when the
 * left mouse button is pressed.
 */
using System.Windows;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// Interaction logic for BracketingPopup.xaml
    /// </summary>
    public partial class BracketingPopup : Window
    {
        public BracketingPopup()
        {
            InitializeComponent();

            this.CloseButton.Click += (s, e) => { this.Close(); };
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => { this.DragMove(); };

        }
    }
}
