/*
 * A popup window that closes from its close button and drags by its title bar. Its slider
 * mouse-wheel handler steps a slider by SmallChange for each wheel notch rather than leaving the
 * wheel to the slider.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// Interaction logic for AperturePopup.xaml
    /// </summary>
    public partial class AperturePopup : Window
    {
        public AperturePopup()
        {
            InitializeComponent();

            this.CloseButton.Click += (s, e) => { this.Close(); };
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => { this.DragMove(); };

        }

        private void Slider_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((e != null) && (sender != null))
                SliderValuchanged(sender as Slider, e);
        }

        private void SliderValuchanged(Slider slider, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (slider.Value < slider.Maximum)
                {
                    // One notch reports a Delta of 120, so each notch moves one SmallChange; e.g.
                    // SmallChange 1 and Delta 240 adds 2, and a Delta of -120 takes 1 away in the
                    // other branch. The Slider itself keeps Value inside Minimum and Maximum.
                    slider.Value = slider.Value + ((slider.SmallChange * (double)e.Delta) / 120);
                }
            }
            else
            {
                if (slider.Value > slider.Minimum)
                    slider.Value = slider.Value + ((slider.SmallChange * (double)e.Delta) / 120);
            }
        }
    }
}
