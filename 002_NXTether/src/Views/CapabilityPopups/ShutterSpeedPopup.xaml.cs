/*
 * Code-behind for a borderless shutter-speed popup. The constructor hooks closing and dragging to
 * the title bar and fills two captions, and the other handlers keep the minute and second boxes
 * digit-only and step the slider with the mouse wheel. Typed characters are filtered by
 * PreviewTextInput and pastes by the Pasting handler, while non-digit text that still gets in is
 * cleared on selection change. An emptied box is refilled at once in TextChanged, and when a box
 * loses focus the two boxes are checked together so that zero minutes with five or fewer seconds
 * is raised to 0:05.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Input;

using NXTether.Model;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// ShutterSpeedPopup.xaml の相互作用ロジック
    /// Interaction logic for ShutterSpeedPopup.xaml
    /// </summary>
    public partial class ShutterSpeedPopup : Window
    {
        /// <summary>
        /// Matches any run of non-digit characters, so IsTextAllowed accepts a string only when
        /// every character is 0-9.
        /// </summary>
        private static readonly Regex _regex = new Regex("[^0-9]+"); //regex that matches disallowed text

        /// <summary>
        /// constructor
        /// </summary>
        public ShutterSpeedPopup()
        {
            InitializeComponent();
            CloseButton.Click += (s, e) => Close();
            // DragMove requires the left button to be down, which this event ensures; it lets the
            // window, which has no system title bar, be moved by the TitleBar border.
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
            chk_Bulb.Content = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SHUTTERSPEEDVC_CHECK_BOX_TITLE);
            ExposureTime.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SHUTTERSPEEDVC_EXPOSURE_TIME);
        }

        /// <summary>
        /// Text input restriction
        /// </summary>
        private void Text_SelectionChanged(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            // A whitespace-only or empty selection, such as a plain caret move, ends the check
            // early.
            if (textBox != null && String.IsNullOrWhiteSpace(textBox.SelectedText))
            {
                return;
            }

            var text = ((TextBox)sender).Text;

            var rg = new Regex(@"[^0-9]+");
            e.Handled = (rg.IsMatch(text));
            // Non-digit text is wiped from the box that raised the event, and Textbox_TextChanged
            // then writes its default, so "1a" in the minute box becomes "" and then "0".
            if (rg.IsMatch(text))
            {
                var targetName = ((FrameworkElement)sender).Name;
                if (targetName == "ExpMintText")
                {
                    ExpMintText.Text = "";
                }
                else if (targetName == "ExpSecText")
                {
                    ExpSecText.Text = "";
                }
            }
        }

        private void Textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Setting Text raises TextChanged again, but the text is no longer empty, so the
            // second pass changes nothing; the caret is moved to the end so typing continues after
            // the default digit.
            if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "ExpMintText")
            {
                ExpMintText.Text = "0";
                ExpMintText.SelectionStart = ExpMintText.Text.Length;
                return;
            }
            else if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "ExpSecText")
            {
                // With zero minutes the seconds default to 5 rather than 0, giving a default time
                // of 0:05.
                if (ExpMintText.Text == "0")
                {
                    ExpSecText.Text = "5";
                }
                else
                {
                    ExpSecText.Text = "0";
                }
                ExpSecText.SelectionStart = ExpSecText.Text.Length;
                return;
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void TextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // A paste goes through only if it carries a string made up entirely of digits; every
            // other data format is cancelled.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                var text = (string)e.DataObject.GetData(typeof(string));
                if (!IsTextAllowed(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        private static Boolean IsTextAllowed(string text)
        {
            return !_regex.IsMatch(text);
        }

        private void TextBox_LostFocus_ExpTime(object sender, RoutedEventArgs e)
        {
            var targetName = ((FrameworkElement)sender).Name;
            string str = string.Empty;

            str = ((TextBox)sender).Text;
            // An empty minute box becomes 0. Minutes of 0 with seconds of 5 or less raise the
            // seconds to 5, so 0 and 3 give 0:05; any other value stays as typed.
            if (String.IsNullOrWhiteSpace(str))
            {
                ((TextBox)sender).Text = "0";
                return;
            }
            else if (str == "0" && int.Parse(ExpSecText.Text) < 6)
            {
                ExpSecText.Text = "5";
                return;
            }
            else
            {
                ((TextBox)sender).Text = str;
                return;
            }
        }

        private void TextBox_LostFocus_ExpSec(object sender, RoutedEventArgs e)
        {
            string str = string.Empty;

            str = ((TextBox)sender).Text;
            // Seconds are kept when the minutes are non-zero or the seconds exceed 5, so 0 minutes
            // and 2 seconds become 5, while 1 minute and 2 seconds stay.
            if (String.IsNullOrWhiteSpace(str))
            {
                ((TextBox)sender).Text = "5";
                return;
            }
            else if (ExpMintText.Text == "0" && int.Parse(str) > 5 || ExpMintText.Text != "0")
            {
                ((TextBox)sender).Text = str;
                return;
            }
            else
            {
                ((TextBox)sender).Text = "5";
                return;
            }
        }

        void Slider_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((e != null) && (sender != null))
            {
                Slider slider = sender as Slider;

                SliderValuchanged(slider, e);
            }
        }

        void SliderValuchanged(Slider slider, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (slider.Value < slider.Maximum)
                {
                    // A wheel notch usually reports a Delta of 120, so each notch moves the slider
                    // by SmallChange. With SmallChange 1, a Delta of -240 from Value 10 gives 8.
                    slider.Value += slider.SmallChange * e.Delta / 120.0;
                }
            }
            else if (slider.Value > slider.Minimum)
            {
                slider.Value += slider.SmallChange * e.Delta / 120.0;
            }
        }
    }
}
