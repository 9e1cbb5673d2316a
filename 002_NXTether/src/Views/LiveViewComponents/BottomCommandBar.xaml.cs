/*
 * Code-behind for a grid of command controls that shows its PowerZoomCommandBar only while the bar
 * is wider than 1050 pixels. The check runs once after initialization and again on each width
 * change. The Return key also drives press-release buttons: key down runs the button's pressed
 * command with its parameter, and key up runs its release command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NXTether.Extensions;

namespace NXTether.Views.LiveViewComponents {
    /// <summary>
    /// Interaction logic for BottomCommandBar.xaml
    /// </summary>
    public partial class BottomCommandBar : Grid {
        public BottomCommandBar() {
            InitializeComponent();

            SizeChanged += BottomCommandBar_SizeChanged;
        }

        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            SetState();
        }

        private void BottomCommandBar_SizeChanged(object sender, SizeChangedEventArgs e) {
            if (e.WidthChanged) {
                SetState();
            }
        }

        private void SetState() {
            // This is a strict comparison, so at exactly 1050 the power zoom bar stays collapsed.
            PowerZoomCommandBar.Visibility = (ActualWidth > 1050) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void WTButton_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                var p = sender as CustomUserControl.PressReleaseButton;
                p.PressedCommand?.Execute(p.PressedCommandParameter);
            }
        }

        private void WTButton_PreviewKeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return) {
                var p = sender as CustomUserControl.PressReleaseButton;
                p.ReleaseCommand?.Execute(p.ReleaseCommandParameter);
            }
        }
    }
}
