/*
 * Runs the options dialog on top of a VMBellerioManager view model. The constructor binds the view
 * model as the data context, fills the labels and choices with localized strings, and sets up the
 * start-number box. The two button handlers only hide the window, while a real close runs the view
 * model's cancel command before closing. Preview handlers filter what gets typed: one rejects
 * non-digits and another rejects characters not allowed in file names. Other handlers cancel paste
 * and swallow Space in the start-number box.
 */
using NXTether.Model;
using NXTether.ViewModel;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace NXTether
{
    /// <summary>
    /// Interaction logic for Options.xaml
    /// </summary>
    public partial class Options : Window
    {
        /// <summary>
        /// With no explicit values the members count up from 0, so Non is 0 and is also what an
        /// unassigned viewerSettings holds.
        /// </summary>
        public enum Viewer
        {
            Non,
            U1840,
            VNXi,
        }

        /// <summary>
        /// Public static handle to the window, reassigned by each constructor call so it refers to
        /// the most recently created Options instance.
        /// </summary>
        public static Options _instance;
        public Options.Viewer viewerSettings { get; set; }

        public Options(VMBellerioManager vModel) {
            _instance = this;
            // InitializeComponent must run before the statements below, since it creates the named
            // controls that setOptionText and the input-method calls write to.
            InitializeComponent();

            // The view model becomes the data context before any captions are set, so XAML
            // bindings resolve against it; OnClosing later reads it back to reach the cancel
            // command.
            DataContext = vModel;

            // Replaces the captions written in XAML with localized text.
            setOptionText();
            // No text id names the themes; the choices carry the view model's own theme names.
            Dark.Content = vModel.GetThemetext(0);
            Bright.Content = vModel.GetThemetext(1);
            // Turns the input method editor off for the start-number box, so keystrokes arrive
            // directly rather than as composed strings.
            InputMethod.SetIsInputMethodEnabled(txt_StartNum, false);
            InputMethod.Current.ImeState = InputMethodState.Off;
            // Attaches an input scope carrying a regular expression to the same box; typed
            // characters are also filtered by the preview handlers further down.
            InputScope inputScope = new InputScope();
            inputScope.RegularExpression = "[^ 0 - 9] + ";
            InputMethod.SetInputScope(txt_StartNum, inputScope);
        }

        /// <summary>
        /// Both button handlers only hide the window, so the instance and its state stay alive for
        /// reuse and OnClosing, with its cancel command, does not run.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e) {
            Hide();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e) {
            Hide();
        }


        /// <summary>
        /// Looks up each caption by IDS_ENUM id through the view model's static getLocalizedString;
        /// it is public, so it can be run again to refresh the captions. Chained assignments give
        /// several controls one string, because C# assignment evaluates right to left and passes
        /// the assigned value on.
        /// </summary>
        public void setOptionText() {
            Window.Title = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_TITLE);
            NotificationSound.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NOTIFICATION_SOUND_LABEL_TITLE);            
            EnvironmentalSetting.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_ENVIRONMENT_BUTTON_TITLE);
            TransferSettings.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_TRANSFER_BUTTON_TITLE);
            CharacterIconSize.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DISPLAYSIZE_LABEL_TITLE);
            ShortcutKey.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SHORTCUTKEY_LABEL_TITLE);


            photograph.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_PHOTOGRAPHY_TITLE);
            AF_photograph.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_AFPHOTOGRAPHY_TITLE);
            Video_recording.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_VIDEO_TITLE);
            // Ctrl, Ctrl_AF and Ctrl_Vdo share one caption, one for each shortcut row above, and
            // the Shift and Alt triples that follow work the same way.
            Ctrl.Content = Ctrl_AF.Content = Ctrl_Vdo.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_CTRL_TITLE);
            Shift.Content = Shift_AF.Content = Shift_Vdo.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SHIFT_TITLE);
            Alt.Content = Alt_AF.Content = Alt_Vdo.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_ALT_TITLE);



            Image_Display.Text = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_IMAGEDISPLAY_LABEL_TITLE);
            btn_SelectSoftware.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_TRANSFER_OPTION_SELECTAPP);
            file_name.Text = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_FILE_NAME_LABEL_TITLE);
            Lbl_Prefix.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_PREFIX_LABEL_TITLE);
            Lbl_suffix.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SUFIX_LABEL_TITLE);
            NamingConvention.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NAME_CONVENTION_LABEL_TITLE);
            // The separator caption is repeated for the number, date and date-time naming layouts,
            // and the separator choices further down are grouped the same way.
            Separation.Content = Separation_date.Content = Separation_dateTime.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SEPARATION_LABEL_TITLE);
            StartNumber.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_START_NUMBER_LABEL_TITLE);
            NumberOfDigits.Content = NumberOfDigits_date.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NUMBER_DIGITS_LABEL_TITLE);
            cmb_NameSettings_Number.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SERIAL_NUMBER_LABEL_TITLE);
            cmb_NameSettings_SameAsCamera.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SAME_AS_CAMERA_LABEL_TITLE);
            cmb_NameSettings_Date.Content = dateTime.Content = date.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_LABEL_TITLE);
            cmb_NameSettings_DateTime.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_AND_TIME_LABEL_TITLE);
            // The NONE text serves both the naming-mode choice and the three no-separator choices;
            // Mute below reuses it as well.
            cmb_NameSettings_Non.Content = None.Content = None_date.Content = None_dateTime.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NONE_TITLE);
            Underbar.Content = Underbar_date.Content = Underbar_dateTime.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_UNDER_BAR_TITLE);
            hyphen.Content = hyphen_date.Content = hyphen_dateTime.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_HYPHEN_TITLE);
            space.Content = space_date.Content = space_dateTime.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SPACE_TITLE);
            time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_INTERVAL_LABEL_TITLE);
            btnOK.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_OK_BUTTON_TITLE);
            btnCancel.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_CANCEL_BUTTON_TITLE);
            Mute.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NONE_TITLE);
            Sound1.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NOTIFICATION_SOUND_1);
            Sound2.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NOTIFICATION_SOUND_2);

			Automatic.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_ICONSIZE_AUTOMATIC);
			Standard.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_ICONSIZE_STANDARD);
			Big.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_ICONSIZE_BIG);
			Oversized.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_ICONSIZE_OVERSIZED);

            // Each date-format string fills two controls, one in the date-only list and its
            // counterpart in the date-and-time list; the hh time formats below each fill a single
            // control.
            yyyy_mm_dd.Content = yyyy_mm_dd_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_yyyy_mm_dd);            
            yyyy_mm_dd_.Content = yyyy_mm_dd_time_.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_yyyy_mm_dd_);            
            yyyymmdd.Content = yyyymmdd_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_yyyymmdd);            
            yy_mm_dd.Content = yy_mm_dd_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_yy_mm_dd);            
            yy_mm_dd_.Content = yy_mm_dd_time_.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_yy_mm_dd_);            
            yymmdd.Content = yymmdd_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_yymmdd);            
            mm_dd_yyyy.Content = mm_dd_yyyy_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_mm_dd_yyyy);
            mm_dd_yyyy_.Content = mm_dd_yyyy_time_.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_mm_dd_yyyy_);
            mmddyyyy.Content = mmddyyyy_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_mmddyyyy);
            mm_dd_yy.Content = mm_dd_yy_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_mm_dd_yy);
            mm_dd_yy_.Content = mm_dd_yy_time_.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_mm_dd_yy_);
            mmddyy.Content = mmddyy_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_mmddyy);
            mm_dd.Content = mm_dd_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_mm_dd);            
            mm_dd_.Content = mm_dd_time_.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_mm_dd_);
            mmdd.Content = mmdd_time.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_mmdd);


            hh_mm_ss.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_hh_mm_ss);
            hh_mm_ss_.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_hh_mm_ss_);
            hhmmss.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_hhmmss);
            hh_mm.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_hh_mm);
            hh_mm_.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_hh_mm_);
            hhmm.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_FORMAT_hhmm);
        }

        /// <summary>
        /// Runs on an actual close, not on Hide, so closing through the title bar acts like
        /// pressing cancel. If DataContext is not a VMBellerioManager, the cast yields null and the
        /// command is skipped. e.Cancel is left untouched, so the base call lets the close go
        /// ahead.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            var vm = DataContext as VMBellerioManager;
            if (vm != null) {
                vm.Cmd_Env_CancelButton_Click.Execute(null);
            }
            base.OnClosing(e);
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            // The pattern matches any run of characters outside ASCII 0-9, and a match marks the
            // input handled, which drops it. For example, "7" is accepted, while "x" and "7x" are
            // both rejected.
            Regex re = new Regex("[^0-9]+");
            e.Handled = re.IsMatch(e.Text);
        }
        /// <summary>
        /// Rejects input containing any of these characters: double quote, backslash, pipe, slash,
        /// question mark, period, angle brackets, asterisk or colon. The loop stops at the first
        /// hit. For example, "a:b" sets flg on the colon and is dropped, while "a_b" passes
        /// through.
        /// </summary>
        private void Txt_ImageNamePre_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            bool flg = false;
            string invalidChars = "\"\\|/?.<>*:";

            for(int i = 0; i < invalidChars.Length; i++) {
                char ch = invalidChars[i];
                if(e.Text.Contains(Convert.ToString(ch))) {
                    flg = true;
                    break;
                }
            }
            e.Handled = flg;
        }

        /// <summary>
        /// Paste inserts text without raising PreviewTextInput, so cancelling the Paste command
        /// keeps clipboard text away from the character filters; any other command passes through.
        /// </summary>
        private void textBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e) {
            if(e.Command == ApplicationCommands.Paste) e.Handled = true;
        }

        /// <summary>
        /// Applies only when the event comes from the element named txt_StartNum. Space is marked
        /// handled there because a TextBox does not report it through PreviewTextInput, so the
        /// digit filter would never see it. Every other key stays unhandled and goes on to the base
        /// handler.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e) {
            if(((FrameworkElement)e.Source).Name == "txt_StartNum") {
                e.Handled = (e.Key == Key.Space);
                    base.OnPreviewKeyDown(e);
            }
        }

        /// <summary>
        /// The explicit values fix the integer each mode converts to, so reordering the members
        /// would not change them.
        /// </summary>
        enum NameSettingMode {
            Number = 0,
            Date = 1,
            DateTime = 2,
            Non = 3,
        }
    }
}
