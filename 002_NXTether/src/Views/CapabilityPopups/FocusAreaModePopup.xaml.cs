/*
 * Popup window that closes from its close button and can be moved by dragging its title bar.
 */
namespace NXTether.Views.CapabilityPopups
{
    using System.Windows;

    public partial class FocusAreaModePopup : Window
    {
        public FocusAreaModePopup()
        {
            // Must run first, since it creates CloseButton and TitleBar, which the handlers below
            // use.
            this.InitializeComponent();

            // BUTTON CLICK
            this.CloseButton.Click += (s, e) => this.Close();

            // TITLEBAR DRAG
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => this.DragMove();
        }
    }
}
