/*
 * Focus-shift tool window that refuses to close while a focus-shift capture is selected or running
 * on a connected camera, unless ForcedClose is used.
 */
using System.Windows;

namespace NXTether.Views
{
    public partial class FocusShift : Window
    {
        /// <summary>
        /// Set only by ForcedClose, so that Window_Closing lets the close through.
        /// </summary>
        private bool force_close = false;

        public FocusShift()
        {
            InitializeComponent();

            CloseButton.Click += (s, e) => {
                // IsChecked is nullable, so a null state also keeps the window open.
                if (this.RdiBtn_Focusshift_Capture.IsChecked == false) Close();
            };
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!force_close)
            {
                if (this.DataContext is NXTether.ViewModel.VMBellerioManager vMBellerioManager)
                {
                    if (vMBellerioManager.cameraConnected)
                    {
                        // Either the capture radio button or the camera's reported focus-shift
                        // state is enough to cancel the close.
                        if (this.RdiBtn_Focusshift_Capture.IsChecked == true || vMBellerioManager?.SpecialShootingCapability?.CurrentState?.State == NXTether.Model.SpecialShootingMode.FocusShift)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        public void ForcedClose()
        {
            force_close = true;
            Close();
        }
    }
}
