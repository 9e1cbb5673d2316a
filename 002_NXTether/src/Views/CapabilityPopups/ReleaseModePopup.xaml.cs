/*
 * Keeps a shot-count text box digits-only and lets the user clear the chosen release mode by
 * clicking it again, in a borderless dialog. Typed and pasted text are screened by the same
 * non-digit pattern before reaching the box, and the text-changed and lost-focus handlers put back
 * "0" whenever it is emptied. Mode radio buttons report mouse-capture changes, and one handler
 * picks a press or uncheck command on the data context's view model from the button's pressed,
 * checked and hover states.
 */
using NXTether.ViewModel;
using System;
using System.CodeDom.Compiler;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// ReleaseModePopup.xaml 
    /// </summary>
    public partial class ReleaseModePopup : Window, IComponentConnector, IStyleConnector
    {
        #region Constructor
        public ReleaseModePopup()
        {
            // TitleBar and CloseButton are only assigned by InitializeComponent, so the handlers
            // must be attached after it.
            InitializeComponent();

            this.CloseButton.Click += (s, e) => { Close(); };


            // DragMove needs the left button held down, which this event guarantees, and it lets
            // the user move the window without a system title bar.
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => { DragMove(); };
        }
        #endregion
        
        #region Events

        /// <summary>
        /// TextBox TextChanged
        /// </summary>
        private void Textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            //text empty handling
            if (((TextBox)sender).Text == "" && ((TextBox)sender).Name== "ReleaseModeNoOfShots")
            {
                // Writing the text here raises TextChanged again, but that pass sees "0" and
                // stops; deleting "5" gives "" and then "0".
                this.ReleaseModeNoOfShots.Text = "0";
                // Puts the caret after the 0, so typing 7 next gives "07".
                this.ReleaseModeNoOfShots.SelectionStart = this.ReleaseModeNoOfShots.Text.Length;
            }
        }

        /// <summary>
        /// TextBoxSelection Changed
        /// </summary>
        private void Text_SelectionChanged(object sender, RoutedEventArgs e)
        {
            var text = ((TextBox)sender).Text;
            var regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(text);
        }

        /// <summary>
        /// preview text input textbox
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex("[^0-9]+");
            // e.Text holds only the new characters, so typing "a" is dropped and "3" goes through.
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// One shared instance of the non-digit pattern, used by IsTextAllowed to check pasted
        /// text.
        /// </summary>
        private readonly static Regex _regex = new Regex("[^0-9]+");

        /// <summary>
        /// text pasting event to prevent invalid input
        /// </summary>
        private void TextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Pasted text must be all digits ("120" pastes, "12a" is cancelled), and clipboard
            // data that isn't text is always cancelled.
            if (e.DataObject.GetDataPresent(typeof(System.String)))
            {
                if (!IsTextAllowed((string)e.DataObject.GetData(typeof(System.String))))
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
        /// Handle text input change if empty
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            string sValue = string.Empty;
            sValue = ((TextBox)sender).Text;

            
            //empty check
            if (string.IsNullOrWhiteSpace(sValue))
            {
                ((TextBox)sender).Text = "0";
                // Leaving the box with empty or whitespace-only text stores "0" instead.
                return;
            }
              

            if (((TextBox)sender).Name== "NoOfIntervalShots")
            {
                // Text that does not convert to a number is kept as typed; a value below 2 also
                // leaves the text as typed.
                int nValue;
                if (int.TryParse(sValue, out nValue) && nValue < 2)
                    return;
            }

            ((TextBox)sender).Text = sValue;
        }


        /// <summary>
        /// textbox selection change delegate
        /// </summary>
        private void TextBox_SelectionChanged_Interval(object sender, RoutedEventArgs e)
        {
            var text = ((TextBox)sender).Text;
            var regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(text);

            if (regex.IsMatch(text) && ((FrameworkElement)sender).Name == "ReleaseModeNoOfShots")
            {
               // Clearing the box raises TextChanged, which then sets it to "0".
               ReleaseModeNoOfShots.Text = "";
                    return;
            }
        }
       

        // To Handle Unchecked part
        /// <summary>
        /// Release mode uncheck handling based on mouse capture and pressed state
        /// </summary>
        private void RdiBtn_ReleaseModeL_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // RadioButton derives from ToggleButton, so the cast gives access to IsPressed and
            // IsChecked.
            ToggleButton ReleaseModeL = sender as ToggleButton;
            VMBellerioManager viewModel = this.DataContext as VMBellerioManager;

            // For a checked button that isn't pressed, a pointer outside it runs the press
            // command; a pointer over it runs uncheck, so clicking the selected mode again clears
            // it.
            if (viewModel != null && !ReleaseModeL.IsPressed && ReleaseModeL.IsChecked == true && !ReleaseModeL.IsMouseDirectlyOver)
            {
                viewModel.Cmd_RdiBtn_ReleaseMode_Pressed.Execute(ReleaseModeL.CommandParameter);
            }
            else if (viewModel != null && !ReleaseModeL.IsPressed && ReleaseModeL.IsChecked == true && ReleaseModeL.IsMouseDirectlyOver)
            {
                viewModel.Cmd_RdiBtn_ReleaseMode_UnChecked.Execute(ReleaseModeL.CommandParameter);
            }
            else if (viewModel != null && ReleaseModeL.IsPressed && ReleaseModeL.IsChecked == true)
            {
                // A checked button that is still pressed also runs uncheck; an unchecked button
                // runs no command.
                viewModel.Cmd_RdiBtn_ReleaseMode_UnChecked.Execute(ReleaseModeL.CommandParameter);
            }
        }
        #endregion

    }
}
