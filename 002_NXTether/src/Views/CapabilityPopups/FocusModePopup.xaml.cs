/*
 * Popup window that closes from its close button and moves by dragging its title bar. It refuses
 * to close while its VMBellerioManager data context reports focus-shift shooting.
 */
using System.ComponentModel;
using System.Windows;
using NXTether.ViewModel;

namespace NXTether.Views.CapabilityPopups
{

    public partial class FocusModePopup : Window
    {
        public FocusModePopup()
        {
            this.InitializeComponent();

            // BUTTON CLICK
            this.CloseButton.Click += (s, e) => this.Close();

            // TITLEBAR DRAG
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => this.DragMove();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            var bellerioManager = this.DataContext as VMBellerioManager;
            if (bellerioManager != null)
            {
                if (bellerioManager.IsFocusShiftShooting)
                {
                    // Cancelling keeps the window open, so any close attempt during the shoot does
                    // nothing, including a close from the close button.
                    e.Cancel = true;
                }
            }
        }
    }
}
