/*
 * Code-behind for a borderless settings window whose DataContext is the VMBellerioManager passed to
 * the constructor. The constructor does three kinds of wiring: it hooks the view model's RectEvent
 * to redraw tick marks under the exposure and dimming sliders, it lets a press anywhere on five
 * sliders start a thumb drag, and it switches the input method off for the numeric boxes. Those
 * boxes are guarded in layers: PreviewTextInput and Pasting reject non-digits, SelectionChanged
 * empties a box that still holds one, TextChanged refills an emptied box with a default, and
 * LostFocus applies minimums. Slider drags toggle the view model's IsDragged flag around a single
 * RemoveLast call, while keys and input bindings are routed through the main window's shortcuts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using NXTether.CustomClass;
using NXTether.Model;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Ink;
using System.Windows.Threading;
using System.Windows.Markup;
using NXTether.ViewModel;


namespace NXTether
{
    /// <summary>
    /// Interaction logic for Settings_Window.xaml
    /// </summary>
    public partial class Settings_ModeWindow : Window
    {

        /// <summary>
        /// Matches any run of characters outside 0–9, so a single match is enough to reject a
        /// string; it is built once and shared by every IsTextAllowed call.
        /// </summary>
        private static readonly Regex _regex = new Regex("[^0-9]+"); //regex that matches disallowed text
        /// <summary>
        /// Returns true only when the pattern finds no non-digit, e.g. "120" is allowed and "12a"
        /// is not; TextBox_Pasting relies on it.
        /// </summary>
        private static bool IsTextAllowed(string text)
        {
            return !_regex.IsMatch(text);
        }
        public static Settings_ModeWindow _instance;
        /// <summary>
        /// The BellerioManager that the window's resources create under the key VMBellerioManager
        /// (a named resource gets no field of its own).
        /// </summary>
        internal BellerioManager VMBellerioManager => (BellerioManager)Resources["VMBellerioManager"];
        public bool isFirstShow = true;
        public string CameraName { get; set; }
        public Settings_ModeWindow(ViewModel.VMBellerioManager vModel)
        {
            // The named elements used below, such as ExpouserSlider and Slider_ISO, are assigned
            // by InitializeComponent, so it has to run before anything touches them.
            InitializeComponent();
            // The drag handlers later cast DataContext back to VMBellerioManager, so it must be
            // that type for the window's lifetime.
            DataContext = vModel;
            setSettingWindowText();
            // The matching panel is emptied before CreateSliderRectangle runs, so each RectEvent
            // replaces the tick marks rather than appending to them; any other rectName clears
            // nothing and CreateRect adds nothing.
            vModel.RectEvent += delegate (int centerPoint, double SSMovelength, int totalRect, int step, string rectName)
            {
                if (rectName == "Exposure")
                {
                    ExpouserSlider.Children.Clear();
                }
                else if (rectName == "Dimming")
                {
                    DimmingSlider.Children.Clear();
                }
                CreateSliderRectangle(centerPoint, SSMovelength, totalRect, step, rectName);
            };

            // Passing true as handledEventsToo makes the handler run even after the Slider has
            // marked the mouse-down handled, which it does for a move-to-point click;
            // SliderHandler then hands the press on to the thumb.
            Slider_ISO.AddHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler((sender, e) =>
            {
                SliderHandler(Slider_ISO, e);
            }), true);


            Slider_ExposureAdj.AddHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler((sender, e) =>
            {
                SliderHandler(Slider_ExposureAdj, e);
            }), true);


            Slider_LightAdj.AddHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler((sender, e) =>
            {
                SliderHandler(Slider_LightAdj, e);
            }), true);


            Slider_ColorTemp.AddHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler((sender, e) =>
            {
                SliderHandler(Slider_ColorTemp, e);
            }), true);


            Slider_ColorTemperatureGM.AddHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler((sender, e) =>
            {
                SliderHandler(Slider_ColorTemperatureGM, e);
            }), true);


            // The input method is switched off for each numeric box and for the current input
            // method, so text arrives as plain key input that the digit filters can check
            // character by character.
            InputMethod.SetIsInputMethodEnabled(ExpMintText, false);
            InputMethod.SetIsInputMethodEnabled(ExpSecText, false);
            InputMethod.SetIsInputMethodEnabled(ReleaseModeNoOfShots, false);
            InputMethod.SetIsInputMethodEnabled(NoOfIntervalShots, false);
            InputMethod.SetIsInputMethodEnabled(IntervalHours, false);
            InputMethod.SetIsInputMethodEnabled(IntervalMinutes, false);
            InputMethod.SetIsInputMethodEnabled(IntervalSeconds, false);
            InputMethod.Current.ImeState = InputMethodState.Off;

            InputScope RegExp = new InputScope();
            RegExp.RegularExpression = @"[^ 0 - 9] + ";
            InputMethod.SetInputScope(ExpMintText, RegExp);
            InputMethod.SetInputScope(ExpSecText, RegExp);
            InputMethod.SetInputScope(ReleaseModeNoOfShots, RegExp);
            InputMethod.SetInputScope(IntervalHours, RegExp);
            InputMethod.SetInputScope(IntervalMinutes, RegExp);
            InputMethod.SetInputScope(IntervalSeconds, RegExp);

            // Auto-repeated keys are always swallowed. Space and Return are swallowed only when
            // the main window's view model reports true from ShootingUsingShortcut, so a key
            // consumed by a shortcut does not also reach the focused control. If the main window's
            // DataContext is not a VMBellerioManager, the ?? false leaves the key alone.
            PreviewKeyDown += (s, e) =>
            {
                if (e.IsRepeat || ((e.Key == Key.Space || e.Key == Key.Return) &&
                    ((Application.Current.MainWindow.DataContext as ViewModel.VMBellerioManager)?.ShootingUsingShortcut("", out bool isAnyRunning) ?? false)))
                {
                    e.Handled = true;
                }
            };
        }

        /// <summary>
        /// With IsMoveToPointEnabled, a press on the track jumps the thumb to that point, but a
        /// drag only begins when the thumb itself receives the mouse-down. Raising
        /// Thumb.MouseLeftButtonDownEvent on the thumb lets one press both jump and keep dragging,
        /// which also makes the DragDelta and DragCompleted handlers below fire. A press that is
        /// already on the thumb is left to the normal path.
        /// </summary>
        private void SliderHandler(Slider name, MouseEventArgs e)
        {

            KeyboardHelper.Focus(name);
            //Get handle on underlying Thumb
            Track track = name.Template.FindName("PART_Track", name) as Track;
            //Check whether click was on Thumb and whether MoveToPoint is enabled
            if (name.IsMoveToPointEnabled && track != null && track.Thumb != null && !track.Thumb.IsMouseOver)
            {
                //Ensure Thumb has had layout & template applied
                track.Thumb.UpdateLayout();

                //Click was not on Thumb so raise Thumb.MouseLeftButtonDownEvent to start drag.
                track.Thumb.RaiseEvent(new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left)
                {
                    RoutedEvent = Thumb.MouseLeftButtonDownEvent,
                    Source = track.Thumb,
                });

            }

        }

        private void Rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The window has WindowStyle None and so no system title bar; the transparent header
            // rectangle calls DragMove to let the user move it.
            DragMove();
        }


        private void TextBox_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Marking cut, copy and paste handled stops the TextBox from carrying out those
            // commands, so the clipboard cannot change the digit-only text this way.
            if (e.Command == ApplicationCommands.Cut ||
                e.Command == ApplicationCommands.Copy ||
                e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true;
            }
        }


        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled when the typed text contains a non-digit drops that keystroke before
            // it reaches the box; digits pass through untouched.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Used by the release-mode and interval boxes. A blank box becomes "0", and any other
        /// value is written back unchanged, except in the case below.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            string text = string.Empty;
            text = ((TextBox)sender).Text;
            string name = ((FrameworkElement)sender).Name;
            if (string.IsNullOrWhiteSpace(text))
            {
                ((TextBox)sender).Text = "0";
            }
            else
            {
                // The interval shot count has a floor of two, so "0" or "1" becomes "2" while "5"
                // is kept, and so is a number too long to convert.
                int shots;
                if (((TextBox)sender).Name == "NoOfIntervalShots" && int.TryParse(text, out shots) && shots < 2)
                {
                    NoOfIntervalShots.Text = "2";
                }
                else
                {
                    ((TextBox)sender).Text = text;
                }
            }
        }
        private void Slider_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The guard returns before any cast; every slider wired to this handler in the window
            // markup is a Slider.
            if (e == null || sender == null)
            {
                return;
            }
            SliderValuchanged(sender as Slider, e);
        }
        /// <summary>
        /// A standard wheel notch reports a Delta of 120, so each notch moves the value by one
        /// SmallChange. Only the starting value is compared with the bounds; the Slider itself
        /// coerces Value back into Minimum..Maximum.
        /// </summary>
        private void SliderValuchanged(Slider slider, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {

                if (slider.Value < slider.Maximum)
                {
                    // SmallChange is a double, so the division is not truncated: with SmallChange
                    // 1, a Delta of 240 adds 2 and a high-resolution Delta of 60 adds 0.5.
                    slider.Value += slider.SmallChange * e.Delta / 120;
                }
            }
            else
            {
                if (slider.Value > slider.Minimum)
                {
                    slider.Value += slider.SmallChange * e.Delta / 120;
                }
            }

        }

        /// <summary>
        /// Fills twelve labels, check boxes and radio buttons with localized text looked up by
        /// IDS_ENUM id; it only assigns content, so calling it again overwrites the same controls.
        /// </summary>
        public void setSettingWindowText()
        {

            chk_ISO.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_ISOVC_CHECKBOX_TITLE);
            rdbWBAuto0.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_AUTO_RADIO_CONTROL1);
            rdbWBAuto1.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_AUTO_RADIO_CONTROL2);
            rdbWBAuto2.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_AUTO_RADIO_CONTROL3);
            ColorTemp.Text = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_COLOR_TEMPERATUURE);
            ColorTempGM.Text = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_COLOR);
            ShootingInterval.Text = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_SHOOT_INTREVAL_TITLE);
            NoOFShots.Text = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_NUM_SHOTS_TITLE);
            Perform_Autofocus.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_SHOOT_PERFORM_AUTOFOCUS_TITLE);
            Shoot_Until_Cancelled.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_SHOOT_CANCEL_TITLE);
            chk_Bulb.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_SHUTTERSPEEDVC_CHECK_BOX_TITLE);
            ExposureTime.Text = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_SHUTTERSPEEDVC_EXPOSURE_TIME);
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Records the box's text at the moment it gains focus, so CameraName_LostFocus can
            // compare it with the text at the moment focus leaves.
            CameraName = ((TextBox)sender).Text;
        }

        private void CameraName_LostFocus(object sender, RoutedEventArgs e)
        {
            string temp = CameraName;
            string cName = ((TextBox)sender).Text;
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // When the main window's Left exceeds this window's width (320), the panel is placed
            // flush against the main window's left edge, e.g. main Left 400 gives Left 80, with
            // Top 500 below the main window's top.
            if (Application.Current.MainWindow.Left > Width)
            {
                Left = Application.Current.MainWindow.Left - Width;
                Top = Application.Current.MainWindow.Top + 500;
            }
            else if (Width + (Application.Current.MainWindow.Left + Application.Current.MainWindow.Width) <= SystemParameters.MaximizedPrimaryScreenWidth)
            {
                // Otherwise it goes against the right edge if that fits the primary screen, e.g.
                // main Left 100 and Width 1000 give 320 + 1100 = 1420, which fits a 1920 width, so
                // Left becomes 1100.
                Left = Application.Current.MainWindow.Left + Application.Current.MainWindow.Width;
                Top = Application.Current.MainWindow.Top + 500;
            }
            else
            {
                // Here Left becomes half of (main width minus main left), and Top becomes half of
                // the main window's height.
                Left = (Application.Current.MainWindow.Width - Application.Current.MainWindow.Left) / 2;
                Top = Application.Current.MainWindow.Height / 2;
            }
        }

        /// <summary>
        /// Draws tick marks for indices 0..totalRect-1 into a horizontal StackPanel, with margin
        /// acting as the spacing before each tick. Index 0, centerPoint and the last index get tall
        /// 12px ticks. Between them, step 3 gives two 4px ticks followed by one 8px tick, step 2
        /// gives one of each, and any other step gives only 8px ticks. Example: total 7,
        /// centerPoint 3, step 2 gives tall, short, medium, tall, short, medium, tall.
        /// </summary>
        public void CreateSliderRectangle(int centerPoint, double margin, int totalRect, int step, string rectName)
        {

            Thickness rectMargin = new Thickness();
            rectMargin.Left = margin;
            int total = totalRect;
            int gap = 1;
            int rectCount = 0;

            if (step == 3)
            {
                rectCount = 2;
            }
            else if (step == 2)
            {
                rectCount = 1;
            }
            int stepCount = 0;
            int shortTickCount = 0;
            int i = 0;

            while (i < total)
            {
                // Each pass first draws a tall tick if i sits on an end or the centre; the first
                // tick gets Left 0 so the scale starts flush with the panel.
                if (i == 0 || i == centerPoint || i == (total - 1))
                {
                    if (i == 0)
                    {
                        rectMargin.Left = 0;
                    }
                    rectMargin.Top = 3;
                    CreateRect(rectMargin, 12, 3, i, ref stepCount, rectName);
                    i++;
                }
                // Up to rectCount short ticks follow, but a short tick stops at a tall index,
                // leaving that index for the next pass. Every pass advances i at least once, so
                // the loop always ends.
                while (shortTickCount < rectCount)
                {
                    if (i != 0 && i != centerPoint && i != (total - 1) && i < total)
                    {
                        rectMargin.Left = margin;
                        rectMargin.Top = 10;
                        CreateRect(rectMargin, 4, 3, i, ref stepCount, rectName);
                        i++;
                    }
                    shortTickCount++;
                }
                // Since gap is 1, each group ends with one medium tick, unless i has reached a
                // tall index or run past the end.
                for (int mediumTick = 0; mediumTick < gap; mediumTick++)
                {
                    if (i != 0 && i != centerPoint && i != (total - 1) && i < total)
                    {
                        rectMargin.Left = margin;
                        rectMargin.Top = 7;
                        CreateRect(rectMargin, 8, 3, i, ref stepCount, rectName);
                        i++;
                    }
                }
                // Resetting the counter lets the next group draw its own short ticks.
                shortTickCount = 0;
            }
        }
        /// <summary>
        /// Builds one translucent 3px-wide tick with its top margin, height and Name taken from the
        /// caller. It increments count through ref once per tick and adds the tick to the panel
        /// chosen by rectName.
        /// </summary>
        private void CreateRect(Thickness margin, int height, int width, int i, ref int count, string rectName)
        {
            count = count + 1;
            Rectangle rect3 = new Rectangle();
            rect3.Height = height;
            rect3.Width = width;
            rect3.Opacity = 0.4680524;
            rect3.StrokeThickness = 4;
            rect3.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D8D8D8"));
            rect3.Margin = margin;
            rect3.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Each tick's Name is "Rect" followed by its index in the scale, e.g. "Rect4".
            rect3.Name = "Rect" + (i).ToString();
            if (rectName == "Exposure")
            {
                ExpouserSlider.Children.Add(rect3);
            }
            else if (rectName == "Dimming")
            {
                DimmingSlider.Children.Add(rect3);
            }
        }

        private void TextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // A text payload is allowed only if every character is a digit, so "12" pastes and
            // "1a" is cancelled; any paste with no string data is cancelled outright.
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


        /// <summary>
        /// SelectionChanged fires on edits and caret moves alike, so a non-digit that got past the
        /// other filters is caught here. The minutes or seconds box is emptied, and
        /// Textbox_TextChanged then refills it with its default.
        /// </summary>
        private void Text_SelectionChanged(object sender, RoutedEventArgs e)
        {
            string text = ((TextBox)sender).Text;
            Regex r = new Regex("[^0-9]+");
            e.Handled = r.IsMatch(text);
            if (r.IsMatch(text))
            {
                string name = ((FrameworkElement)sender).Name;
                if (name == "ExpMintText")
                {
                    ExpMintText.Text = "";
                }
                if (name == "ExpSecText")
                {
                    ExpSecText.Text = "";
                }
            }
        }

        /// <summary>
        /// Handles focus leaving the minutes box. A blank box becomes "0". When minutes is "0",
        /// seconds below 6 are forced to "5", e.g. seconds "3" becomes "5", while minutes "2"
        /// leaves the seconds alone.
        /// </summary>
        private void TextBox_LostFocus_ExpTime(object sender, RoutedEventArgs e)
        {
            string name = ((FrameworkElement)sender).Name;
            string text = string.Empty;
            text = ((TextBox)sender).Text;

            if (string.IsNullOrWhiteSpace(text))
            {
                ((TextBox)sender).Text = "0";
            }
            else
            {
                if (text == "0" && Convert.ToInt32(ExpSecText.Text) < 6)
                {
                    ExpSecText.Text = "5";
                }
                else
                {
                    ((TextBox)sender).Text = text;
                }
            }
        }

        /// <summary>
        /// Handles focus leaving the seconds box. A blank box becomes "5". A value is kept if
        /// minutes is not "0" or the value is above 5; otherwise it becomes "5". For example,
        /// minutes "0" and seconds "3" give "5", and minutes "1" and seconds "0" keep "0".
        /// </summary>
        private void TextBox_LostFocus_ExpSec(object sender, RoutedEventArgs e)
        {
            string text = string.Empty;
            text = ((TextBox)sender).Text;
            if (string.IsNullOrWhiteSpace(text))
            {
                ((TextBox)sender).Text = "5";
            }
            else
            {
                if ((ExpMintText.Text == "0" && Convert.ToInt32(text) > 5) ||
                     ExpMintText.Text != "0")
                {
                    ((TextBox)sender).Text = text;
                }
                else
                {
                    ((TextBox)sender).Text = "5";
                }
            }
        }
        /// <summary>
        /// Does the same job as Text_SelectionChanged for the release and interval boxes: a box
        /// holding a non-digit is emptied, and Textbox_TextChanged supplies its default.
        /// </summary>
        private void TextBox_SelectionChanged_Interval(object sender, RoutedEventArgs e)
        {
            string text = ((TextBox)sender).Text;
            Regex r = new Regex("[^0-9]+");
            e.Handled = r.IsMatch(text);
            if (r.IsMatch(text))
            {
                string name = ((FrameworkElement)sender).Name;
                if (name == "IntervalHours")
                {
                    IntervalHours.Text = "";
                }
                else if (name == "IntervalMinutes")
                {
                    IntervalMinutes.Text = "";
                }
                else if (name == "IntervalSeconds")
                {
                    IntervalSeconds.Text = "";
                }
                else if (name == "NoOfIntervalShots")
                {
                    NoOfIntervalShots.Text = "";
                }
                else if (name == "ReleaseModeNoOfShots")
                {
                    ReleaseModeNoOfShots.Text = "";
                }
            }
        }

        /// <summary>
        /// Refills any box the user has emptied and puts the caret at the end, so further typing
        /// follows the default. Assigning Text raises TextChanged again, but the box is no longer
        /// empty, so no branch runs a second time.
        /// </summary>
        private void Textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "ExpMintText")
            {
                ExpMintText.Text = "0";
                ExpMintText.SelectionStart = ExpMintText.Text.Length;
            }

            else if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "ExpSecText")
            {
                // Seconds default to 5 when minutes is 0 and to 0 otherwise, matching the
                // five-second floor applied on LostFocus.
                if (ExpMintText.Text == "0")
                {
                    ExpSecText.Text = "5";
                }
                else
                {
                    ExpSecText.Text = "0";
                }
                ExpSecText.SelectionStart = ExpSecText.Text.Length;
            }
            else if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "NoOfIntervalShots")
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
                // Seconds default to 1 only when hours and minutes are both "0", so an emptied
                // seconds box never leaves an interval of 0:0:0.
                if (IntervalHours.Text == "0" && IntervalMinutes.Text == "0")
                {
                    IntervalSeconds.Text = "1";
                }
                else
                {
                    IntervalSeconds.Text = "0";
                }
                IntervalSeconds.SelectionStart = IntervalSeconds.Text.Length;
            }
            else if (((TextBox)sender).Text == "" && ((TextBox)sender).Name == "ReleaseModeNoOfShots")
            {
                ReleaseModeNoOfShots.Text = "0";
                ReleaseModeNoOfShots.SelectionStart = ReleaseModeNoOfShots.Text.Length;
            }

        }

        /// <summary>
        /// DragDelta fires on every thumb move while dragging and marks the view model as mid-drag.
        /// </summary>
        private void Slider_ISO_DragDelta(object sender, DragDeltaEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            vmNK.IsDragged = true;
        }

        /// <summary>
        /// RemoveLast runs only if at least one DragDelta happened, and the flag is cleared, so a
        /// press that never moved the thumb leaves the view model untouched. The other four sliders
        /// below use the same pair of handlers.
        /// </summary>
        private void Slider_ISO_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            if (vmNK.IsDragged)
            {
                vmNK.RemoveLast();
                vmNK.IsDragged = false;
            }
        }

        private void Slider_ColorTemp_DragDelta(object sender, DragDeltaEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            vmNK.IsDragged = true;
        }

        private void Slider_ColorTemp_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            if (vmNK.IsDragged)
            {
                vmNK.RemoveLast();
                vmNK.IsDragged = false;
            }
        }

        private void Slider_ColorTemperatureGM_DragDelta(object sender, DragDeltaEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            vmNK.IsDragged = true;
        }

        private void Slider_ColorTemperatureGM_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            if (vmNK.IsDragged)
            {
                vmNK.RemoveLast();
                vmNK.IsDragged = false;
            }
        }

        private void Slider_ExposureAdj_DragDelta(object sender, DragDeltaEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            vmNK.IsDragged = true;
        }

        private void Slider_ExposureAdj_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            if (vmNK.IsDragged)
            {
                vmNK.RemoveLast();
                vmNK.IsDragged = false;
            }
        }

        private void Slider_LightAdj_DragDelta(object sender, DragDeltaEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            vmNK.IsDragged = true;
        }

        private void Slider_LightAdj_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            VMBellerioManager vmNK = (VMBellerioManager)this.DataContext;
            if (vmNK.IsDragged)
            {
                vmNK.RemoveLast();
                vmNK.IsDragged = false;
            }
        }

        /// <summary>
        /// Clearing first drops any bindings declared on this window, so only the main window's
        /// gestures remain. Application.Current.MainWindow must already exist when this window is
        /// initialized.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Borrow main window input bindings, if any exists.
            this.InputBindings.Clear();
            this.InputBindings.AddRange(Application.Current.MainWindow.InputBindings);
        }
    }
}
