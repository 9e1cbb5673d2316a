/*
 * Popup window that wires closing and title-bar dragging, then fills three auto radio buttons with
 * localized text. Its mouse-wheel handler steps a slider, and the drag handlers for the ColorTemp
 * and ColorTemperatureGM sliders set the view model's IsDragged flag during a drag. On release
 * they call RemoveLast and clear the flag.
 */
namespace NXTether.Views.CapabilityPopups
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using NXTether.ViewModel;
    using NXTether.Model;
    using NXTether.CustomUserControl;

    public partial class WhiteBalancePopup : Window
    {
        public WhiteBalancePopup()
        {
            this.InitializeComponent();

            // BUTTON CLICK
            this.CloseButton.Click += (s, e) => this.Close();

            // TITLEBAR DRAG
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => this.DragMove();

            // The captions are set once, after InitializeComponent has created the radio buttons.
            rdbWBAuto0.Content = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_AUTO_RADIO_CONTROL1);
            rdbWBAuto1.Content = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_AUTO_RADIO_CONTROL2);
            rdbWBAuto2.Content = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_AUTO_RADIO_CONTROL3);
        }

        private void Slider_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e != null && sender != null)
                this.SliderValuchanged(sender as Slider, e);
        }

        /// <summary>
        /// Moves by SmallChange per 120 units of Delta, one standard wheel notch. For example,
        /// SmallChange 1 and Delta -240 moves down by 2. The bounds check only blocks steps from a
        /// value already at the limit, and the Slider keeps Value within Minimum and Maximum.
        /// </summary>
        private void SliderValuchanged(Slider Slider, MouseWheelEventArgs e)
        {
            if (e.Delta > 0 && Slider.Value < Slider.Maximum)
                Slider.Value += Slider.SmallChange * e.Delta / 120;
            else if (e.Delta < 0 && Slider.Value > Slider.Minimum)
                Slider.Value += Slider.SmallChange * e.Delta / 120;
        }

        /// <summary>
        /// Records that a thumb drag is under way, so the completion handler knows to act.
        /// </summary>
        private void Slider_ColorTemp_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var bellerioManager = this.DataContext as VMBellerioManager;
            if (bellerioManager != null)
            {
                bellerioManager.IsDragged = true;
            }
        }

        /// <summary>
        /// Acts only after a real drag, calling RemoveLast and resetting the flag. A release
        /// without a preceding DragDelta therefore does nothing.
        /// </summary>
        private void Slider_ColorTemp_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            var bellerioManager = this.DataContext as VMBellerioManager;
            if (bellerioManager != null && bellerioManager.IsDragged)
            {
                bellerioManager.RemoveLast();
                bellerioManager.IsDragged = false;
            }
        }

        /// <summary>
        /// Sets the same IsDragged flag that the ColorTemp slider uses.
        /// </summary>
        private void Slider_ColorTemperatureGM_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ((VMBellerioManager)DataContext).IsDragged = true;
        }

        private void Slider_ColorTemperatureGM_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            var bellerioManager = this.DataContext as VMBellerioManager;
            if (bellerioManager != null && bellerioManager.IsDragged)
            {
                bellerioManager.RemoveLast();
                bellerioManager.IsDragged = false;
            }
        }

    }
}
