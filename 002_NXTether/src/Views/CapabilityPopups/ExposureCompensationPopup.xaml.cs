/*
 * Code-behind for a draggable tool window holding a slider. It draws the slider's tick marks in
 * code, lets the mouse wheel step the slider, and reports finished thumb drags to the
 * VMBellerioManager view model. OnInitialized draws the ticks once through CreateSliderRectangle
 * and CreateRect. Wheel events go through SliderValuchanged. DragDelta sets IsDragged on the
 * DataContext, and DragCompleted reads and clears it, so the two handlers share that flag.
 */
using NXTether.ViewModel;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;


namespace NXTether.Views.CapabilityPopups
{
    public partial class ExposureCompensationPopup : Window
    {
        public ExposureCompensationPopup()
        {
            InitializeComponent();

            this.CloseButton.Click += (s, e) => this.Close();
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => { this.DragMove(); };
        }

        private void Slider_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e != null && sender != null)
                SliderValuchanged(sender as Slider, e);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Draws 31 ticks, with index 15 as the middle tall tick and the step-3 pattern; the
            // second argument is the left spacing given to every tick after the first.
            CreateSliderRectangle(15, 6.951612903225806, 31, 3);
        }

        private void SliderValuchanged(Slider slider, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (slider.Value < slider.Maximum)
                {
                    // One wheel notch reports a Delta of 120, so each notch moves the slider by
                    // SmallChange: with SmallChange 1, Delta 120 adds 1 and Delta -240 subtracts
                    // 2. A multi-notch step past an end is left to WPF's coercion of Value into
                    // Minimum..Maximum.
                    slider.Value += slider.SmallChange * e.Delta / 120d;
                }
            }
            else
            {
                // A Delta of 0 also lands here and adds nothing.
                if (slider.Value > slider.Minimum)
                {
                    slider.Value += slider.SmallChange * e.Delta / 120d;
                }
            }
        }

        private void Slider_ExposureAdj_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Marks that the thumb actually moved, so DragCompleted can tell a real drag from a
            // press released without movement.
            VMBellerioManager data = DataContext as VMBellerioManager;
            if (data != null)
                data.IsDragged = true;
        }

        private void Slider_ExposureAdj_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            VMBellerioManager data = DataContext as VMBellerioManager;
            // RemoveLast runs once per drag that moved, and then the flag is reset for the next
            // drag.
            if (data != null && data.IsDragged)
            {
                data.RemoveLast();
                data.IsDragged = false;
            }
        }

        /// <summary>
        /// Lays out totalRect ticks by index i. Indexes 0, centerPoint and totalRect-1 are tall
        /// (12). Between them, each pass adds step4 short ticks (4), then one medium tick (8),
        /// skipping any that land on a tall index. Step 3 gives two short ticks per group, step 2
        /// gives one, and any other value gives none. For 31 ticks with centre 15, the tall ticks
        /// are at 0, 15 and 30 and the medium ticks at 3, 6, 9, 12, 18, 21, 24 and 27.
        /// </summary>
        public void CreateSliderRectangle(int centerPoint, double margin, int totalRect, int step)
        {
            Thickness tickMargin = new Thickness();
            tickMargin.Left = margin;
            int rectCount = totalRect;
            int onebigsize = 1;

            int step4 = 0;
            if (step == 3)
                step4 = 2;
            else if (step == 2)
                step4 = 1;

            int stepTick_4count = 0;
            int stepTick_1count = 0;
            int stepCount = 0;
            int tickCenterPoint = centerPoint;
            int lastPoint = rectCount - 1;

            int i = 0;
            while (i < rectCount)
            {
                if (i == 0 || i == tickCenterPoint || i == lastPoint)
                {
                    // Only the first tick drops the left spacing. Top offsets 3, 7 and 10 put the
                    // bottoms of the 12, 8 and 4 high ticks all at 15.
                    if (i == 0)
                        tickMargin.Left = 0.0;
                    tickMargin.Top = 3.0;

                    CreateRect(tickMargin, 12, 3, i, ref stepCount);
                    i++;
                }
                while (stepTick_4count < step4)
                {
                    if (i != 0 && i != tickCenterPoint && i != lastPoint && i < rectCount)
                    {
                        tickMargin.Left = margin;
                        tickMargin.Top = 10;
                        CreateRect(tickMargin, 4, 3, i, ref stepCount);
                        i++;
                    }
                    stepTick_4count++;
                }

                while (stepTick_1count < onebigsize)
                {
                    if (i != 0 && i != tickCenterPoint && i != lastPoint && i < rectCount)
                    {
                        tickMargin.Left = margin;
                        tickMargin.Top = 7;
                        CreateRect(tickMargin, 8, 3, i, ref stepCount);
                        i++;
                    }
                    stepTick_1count++;
                }

                stepTick_4count = 0;
                stepTick_1count = 0;
            }
        }
        /// <summary>
        /// Appends one tick to ExpouserSlider in call order. Thickness is a struct, so each
        /// rectangle keeps the margin it was given while the caller goes on changing tickMargin.
        /// </summary>
        private void CreateRect(Thickness margin, int height, int width, int i, ref int count)
        {
            count++;

            Rectangle rect = new Rectangle()
            {
                Height = height,
                Width = width,
                StrokeThickness = 4.0,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#9C9C9C")),
                Margin = margin,
                HorizontalAlignment = HorizontalAlignment.Left,
                Name = "Rect" + i.ToString(),
            };
            ExpouserSlider.Children.Add(rect);
        }
    }
}
