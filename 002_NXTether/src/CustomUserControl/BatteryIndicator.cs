/*
 * Maps a battery percentage to one of six coarse levels. Setting PercentRemaining runs a callback
 * that picks the BatteryLevel band and writes it through a private setter. BatteryLevel is
 * therefore an output that follows PercentRemaining, for the control's template to display.
 */
using System.Windows;
using System.Windows.Controls;

namespace NXTether.CustomUserControl
{
    /// <summary>
    /// Ordered from most to least charge; BatterLevelChanged picks one per 20-point band.
    /// </summary>
    public enum BatteryLevel
    {
        Full,
        High,
        Medium,
        Low,
        Critical,
        Empty
    }

    public class BatteryIndicator : Control
    {
        static BatteryIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BatteryIndicator), new FrameworkPropertyMetadata(typeof(BatteryIndicator)));
        }

        /// <summary>
        /// The default of 100 matches BatteryLevel's default of Full. The callback runs only on a
        /// change, so an untouched control shows Full without the callback ever running.
        /// </summary>
        public static readonly DependencyProperty PercentRemainingProperty =
            DependencyProperty.Register(
                "PercentRemaining",
                typeof(int),
                typeof(BatteryIndicator),
                new PropertyMetadata(100,BatterLevelChanged)
                );

        public int PercentRemaining
        {
            get { return (int)GetValue(PercentRemainingProperty); }
            set { SetValue(PercentRemainingProperty, value); }
        }

        public static readonly DependencyProperty BatteryLevelProperty =
                DependencyProperty.Register(
                    "BatteryLevel",
                    typeof(BatteryLevel),
                    typeof(BatteryIndicator),
                    new PropertyMetadata(BatteryLevel.Full)
                    );

        public BatteryLevel BatteryLevel
        {
            get { return (BatteryLevel)GetValue(BatteryLevelProperty); }
            private set { SetValue(BatteryLevelProperty, value); }
        }

        /// <summary>
        /// Bands have inclusive upper bounds: 0 is Empty, 1–20 Critical, 21–40 Low, 41–60 Medium
        /// and 61–80 High. For example, 40 gives Low and 41 gives Medium.
        /// </summary>
        private static void BatterLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BatteryIndicator indicator = d as BatteryIndicator;
            if (indicator != null)
            {
                var currentPercentRem = indicator.PercentRemaining;


                if (currentPercentRem == 0)
                {
                    indicator.BatteryLevel = BatteryLevel.Empty;
                    return;
                }


                if (currentPercentRem > 0 && currentPercentRem <= 20)
                {
                    indicator.BatteryLevel = BatteryLevel.Critical;
                    return;
                }

                if (currentPercentRem > 20 && currentPercentRem <= 40)
                {
                    indicator.BatteryLevel = BatteryLevel.Low;
                    return;
                }

                if (currentPercentRem > 40 && currentPercentRem <= 60)
                {
                    indicator.BatteryLevel = BatteryLevel.Medium;
                    return;
                }

                if (currentPercentRem > 60 && currentPercentRem <= 80)
                {
                    indicator.BatteryLevel = BatteryLevel.High;
                    return;
                }

                // Values above 80 land here, and so do negative values, because no earlier test
                // matches them.
                indicator.BatteryLevel = BatteryLevel.Full; // if greater than 80
            }
        }
    }
}
