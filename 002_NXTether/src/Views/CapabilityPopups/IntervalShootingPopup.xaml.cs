/*
 * Collects interval-shooting settings and keeps its numeric text boxes holding only digits, with
 * fallback values. The constructor wires the close button and title-bar dragging and fills in
 * localized labels. OnInitialized sets ShowIntervalShooting on the main window's view model.
 * OnClosing cancels the close while IsIntervalShooting is true, unless ForcedClose has set
 * force_close first; a close that goes on clears that flag on this window's DataContext. Input
 * is filtered when typed, when pasted and on selection change. TextChanged then refills blank
 * boxes with defaults, and LostFocus holds the shot count at 2 or more.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NXTether.Model;
using NXTether.ViewModel;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// Interaction logic for IntervalShootingPopup.xaml
    /// </summary>
    public partial class IntervalShootingPopup : Window
    {
        /// <summary>
        /// Set only by ForcedClose; lets OnClosing skip the active-run check.
        /// </summary>
        private bool force_close = false;
        public IntervalShootingPopup()
        {
            this.InitializeComponent();
            CloseButton.Click += (s, e) => { this.Close(); };
            // The XAML sets WindowStyle to None, so the TitleBar element is the only way to drag
            // the window.
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => { this.DragMove(); };

            ShootingInterval.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_SHOOT_INTREVAL_TITLE);
            NoOFShots.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_NUM_SHOTS_TITLE);

            Perform_Autofocus.Content = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_SHOOT_PERFORM_AUTOFOCUS_TITLE);
            Shoot_Until_Cancelled.Content = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_SHOOT_CANCEL_TITLE);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // If the main window's DataContext is not a VMBellerioManager, no flag is set.
            VMBellerioManager Datacontext = Application.Current.MainWindow.DataContext as VMBellerioManager;
            if (Datacontext != null)
                Datacontext.ShowIntervalShooting = true;
            
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            VMBellerioManager Datacontext = this.DataContext as VMBellerioManager;
            if (Datacontext != null)
            {
                // Without force_close, an active run keeps the window open when the user closes it
                // or CloseButton is clicked.
                if (!force_close)
                {
                    if (Datacontext.IsIntervalShooting)
                    {
                        e.Cancel = true;
                    }
                } 

                if (!e.Cancel)
                    Datacontext.ShowIntervalShooting = false;
            }
        }

        /// <summary>
        /// The flag is set before Close, so OnClosing lets this close through even during an active
        /// run.
        /// </summary>
        public void ForcedClose()
        {
            force_close = true;
            this.Close();
        }

        /// <summary>
        /// Only a box that becomes empty is refilled. Setting Text raises TextChanged again with
        /// non-empty text, so this does not loop. Moving SelectionStart to the end puts the caret
        /// after the default, so further typing appends to it.
        /// </summary>
        private void Textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "NoOfIntervalShots")
            {
                NoOfIntervalShots.Text = "2";
                NoOfIntervalShots.SelectionStart = NoOfIntervalShots.Text.Length;
            }
            else if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "IntervalHours")
            {
                IntervalHours.Text = "0";
                IntervalHours.SelectionStart = IntervalHours.Text.Length;
            }
            else if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "IntervalMinutes")
            {
                IntervalMinutes.Text = "0";
                IntervalMinutes.SelectionStart = IntervalMinutes.Text.Length;
            }
            else if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "IntervalSeconds")
            {
                // Hours and minutes are compared as exact strings. With "0" and "0", seconds
                // becomes "1", so the interval is at least one second. With minutes "5", or even
                // "00", seconds becomes "0".
                if (IntervalHours.Text == "0" && IntervalMinutes.Text == "0")
                {
                    IntervalSeconds.Text = "1";
                }
                else
                    IntervalSeconds.Text = "0";
                IntervalSeconds.SelectionStart = IntervalSeconds.Text.Length;
            }
        }

        /// <summary>
        /// Marking the event handled drops any typed text that holds a non-digit, such as "-" or
        /// ".".
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {

            String current_text = string.Empty;
            current_text = ((TextBox)sender).Text;
                     

            string textboxname = ((TextBox)sender).Name;

            // An empty or whitespace box becomes "0" when focus leaves it.
            if (string.IsNullOrWhiteSpace(current_text))
            {
                ((TextBox)sender).Text = "0";
            }
            else
            {
                // check validation
                switch (((TextBox)sender).Name)
                {
                    case "NoOfIntervalShots":
                        {
                            // For example, "1" is replaced by "2", while "5" is kept, and so is a
                            // number too long to convert.
                            int shots;
                            if (!int.TryParse(current_text, out shots) || shots >= 2)
                            {
                                ((TextBox)sender).Text = current_text;
                            }
                            else
                                NoOfIntervalShots.Text = "2";
                        }
                        break;

                    default:
                        {
                            ((TextBox)sender).Text = current_text;
                        }
                        break;
                }
                    
            }
        }

        /// <summary>
        /// The paste is cancelled when the clipboard holds no string, such as an image, or when the
        /// string holds a non-digit. For example, "12" pastes but "12a" does not.
        /// </summary>
        private void TextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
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

        private static bool IsTextAllowed(string text)
        {
            return !_regex.IsMatch(text);
        }

        /// <summary>
        /// Shared by IsTextAllowed. It matches any run of non-digits, so a match means the text is
        /// rejected.
        /// </summary>
        private static readonly Regex _regex = new Regex("[^0-9]+"); //regex that matches disallowed text


        /// <summary>
        /// SelectionChanged also fires when the text changes, so this checks the whole text. Any
        /// non-digit clears the box, and that clear makes Textbox_TextChanged fill in the default.
        /// For example, "1x" in IntervalHours becomes "" and then "0".
        /// </summary>
        private void TextBox_SelectionChanged_Interval(object sender, RoutedEventArgs e)
        {
            String current_text = ((TextBox)sender).Text;

            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            // Stops the SelectionChanged event from routing further when the text holds a
            // non-digit.
            e.Handled = regex.IsMatch(current_text);

            if (regex.IsMatch(current_text))
            {
                string textboxname = ((TextBox)sender).Name;

                switch (textboxname)
                {
                    case "IntervalHours":
                        {
                            IntervalHours.Text = "";
                        }
                        break;

                    case "IntervalMinutes":
                        {
                            IntervalMinutes.Text = "";
                        }
                        break;

                    case "IntervalSeconds":
                        {
                            IntervalSeconds.Text = "";
                        }
                        break;

                    case "NoOfIntervalShots":
                        NoOfIntervalShots.Text = "";
                        break;
                }
            }
        }
    }
}
