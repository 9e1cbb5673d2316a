/*
 * Turns two integers, a current level and a peak position, into fourteen boolean flags that a
 * control template can show as segments of a level meter. Setting either AudioLevel or
 * AudioLevelPeak runs one shared callback. That callback recomputes all fourteen Bar flags from
 * both current values, so the flags match the latest pair whichever property changed and in
 * whatever order they are set. The flags have private setters and change only through that
 * callback.
 */
using System.Windows;
using System.Windows.Controls;

namespace NXTether.CustomUserControl
{
    /// <summary>
    /// Custom control whose only logic is the flag computation; how the segments look is left to
    /// the style and template applied to it.
    /// </summary>
    public class AudioLevelMeter : Control
    {
        /// <summary>
        /// Overriding the default style key makes WPF look up the theme style keyed by
        /// AudioLevelMeter instead of the one for Control. Without it the control gets no template
        /// of its own and shows none of the bars.
        /// </summary>
        static AudioLevelMeter()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AudioLevelMeter), new FrameworkPropertyMetadata(typeof(AudioLevelMeter)));
        }

        /// <summary>
        /// Current level, counted in bars: bars 1 through this value are lit. The default 0 lights
        /// nothing. Values above 14 light every bar, and values of 0 or below light none from this
        /// source. The callback runs only when the effective value changes, so setting the same
        /// level again does no work.
        /// </summary>
        public static readonly DependencyProperty AudioLevelProperty =
            DependencyProperty.Register(
                "AudioLevel",
                typeof(int),
                typeof(AudioLevelMeter),
                new PropertyMetadata(0, AudioLevelChanged)
                );

        public int AudioLevel
        {
            get { return (int)GetValue(AudioLevelProperty); }
            set { SetValue(AudioLevelProperty, value); }
        }

        /// <summary>
        /// A single bar position lit in addition to the filled range. Only an exact match lights a
        /// bar, so a peak of 15 or of 0 adds nothing, and a peak at or below AudioLevel is already
        /// inside the lit range. It shares AudioLevelChanged with AudioLevel so the two inputs are
        /// always combined.
        /// </summary>
        public static readonly DependencyProperty AudioLevelPeakProperty =
            DependencyProperty.Register(
                "AudioLevelPeak",
                typeof(int),
                typeof(AudioLevelMeter),
                new PropertyMetadata(0, AudioLevelChanged)
             );

        public int AudioLevelPeak
        {
            get { return (int)GetValue(AudioLevelPeakProperty); }
            set { SetValue(AudioLevelPeakProperty, value); }
        }

        /// <summary>
        /// Lit state of the lowest bar. Like the other thirteen flags it has no changed callback
        /// and is a pure output. It is a dependency property so that bindings and triggers are
        /// notified when it flips.
        /// </summary>
        public static readonly DependencyProperty Bar1_ONProperty =
            DependencyProperty.Register(
                "Bar1_ON",
                typeof(bool),
                typeof(AudioLevelMeter),
                new PropertyMetadata(false)
           );

        public bool Bar1_ON
        {
            get { return (bool)GetValue(Bar1_ONProperty); }
            // The private setter keeps outside code from setting the flag through the CLR
            // property; AudioLevelChanged is the writer.
            private set { SetValue(Bar1_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar2_ONProperty =
            DependencyProperty.Register(
                "Bar2_ON",
                typeof(bool),
                typeof(AudioLevelMeter),
                new PropertyMetadata(false)
           );

        public bool Bar2_ON
        {
            get { return (bool)GetValue(Bar2_ONProperty); }
            private set { SetValue(Bar2_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar3_ONProperty =
            DependencyProperty.Register(
                "Bar3_ON",
                typeof(bool),
                typeof(AudioLevelMeter),
                new PropertyMetadata(false)
           );

        public bool Bar3_ON
        {
            get { return (bool)GetValue(Bar3_ONProperty); }
            private set { SetValue(Bar3_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar4_ONProperty =
            DependencyProperty.Register(
                "Bar4_ON",
                typeof(bool),
                typeof(AudioLevelMeter),
                new PropertyMetadata(false)
           );

        public bool Bar4_ON
        {
            get { return (bool)GetValue(Bar4_ONProperty); }
            private set { SetValue(Bar4_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar5_ONProperty =
            DependencyProperty.Register(
                "Bar5_ON",
                typeof(bool),
                typeof(AudioLevelMeter),
                new PropertyMetadata(false)
           );

        public bool Bar5_ON
        {
            get { return (bool)GetValue(Bar5_ONProperty); }
            private set { SetValue(Bar5_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar6_ONProperty =
           DependencyProperty.Register(
               "Bar6_ON",
               typeof(bool),
               typeof(AudioLevelMeter),
               new PropertyMetadata(false)
           );

        public bool Bar6_ON
        {
            get { return (bool)GetValue(Bar6_ONProperty); }
            private set { SetValue(Bar6_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar7_ONProperty =
           DependencyProperty.Register(
               "Bar7_ON",
               typeof(bool),
               typeof(AudioLevelMeter),
               new PropertyMetadata(false)
           );

        public bool Bar7_ON
        {
            get { return (bool)GetValue(Bar7_ONProperty); }
            private set { SetValue(Bar7_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar8_ONProperty =
           DependencyProperty.Register(
               "Bar8_ON",
               typeof(bool),
               typeof(AudioLevelMeter),
               new PropertyMetadata(false)
           );

        public bool Bar8_ON
        {
            get { return (bool)GetValue(Bar8_ONProperty); }
            private set { SetValue(Bar8_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar9_ONProperty =
           DependencyProperty.Register(
               "Bar9_ON",
               typeof(bool),
               typeof(AudioLevelMeter),
               new PropertyMetadata(false)
           );

        public bool Bar9_ON
        {
            get { return (bool)GetValue(Bar9_ONProperty); }
            private set { SetValue(Bar9_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar10_ONProperty =
           DependencyProperty.Register(
               "Bar10_ON",
               typeof(bool),
               typeof(AudioLevelMeter),
               new PropertyMetadata(false)
           );

        public bool Bar10_ON
        {
            get { return (bool)GetValue(Bar10_ONProperty); }
            private set { SetValue(Bar10_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar11_ONProperty =
           DependencyProperty.Register(
               "Bar11_ON",
               typeof(bool),
               typeof(AudioLevelMeter),
               new PropertyMetadata(false)
           );

        public bool Bar11_ON
        {
            get { return (bool)GetValue(Bar11_ONProperty); }
            private set { SetValue(Bar11_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar12_ONProperty =
           DependencyProperty.Register(
               "Bar12_ON",
               typeof(bool),
               typeof(AudioLevelMeter),
               new PropertyMetadata(false)
           );

        public bool Bar12_ON
        {
            get { return (bool)GetValue(Bar12_ONProperty); }
            private set { SetValue(Bar12_ONProperty, value); }
        }


        public static readonly DependencyProperty Bar13_ONProperty =
           DependencyProperty.Register(
               "Bar13_ON",
               typeof(bool),
               typeof(AudioLevelMeter),
               new PropertyMetadata(false)
           );

        public bool Bar13_ON
        {
            get { return (bool)GetValue(Bar13_ONProperty); }
            private set { SetValue(Bar13_ONProperty, value); }
        }


         public static readonly DependencyProperty Bar14_ONProperty =
           DependencyProperty.Register(
               "Bar14_ON",
               typeof(bool),
               typeof(AudioLevelMeter),
               new PropertyMetadata(false)
           );

        /// <summary>
        /// Topmost bar: lit only when AudioLevel reaches 14 or more, or when AudioLevelPeak is
        /// exactly 14.
        /// </summary>
        public bool Bar14_ON
        {
            get { return (bool)GetValue(Bar14_ONProperty); }
            private set { SetValue(Bar14_ONProperty, value); }
        }

        /// <summary>
        /// Recomputes every bar from both properties on each change: bar n is lit when AudioLevel
        /// is at least n or AudioLevelPeak equals n. Example: AudioLevel 5 and AudioLevelPeak 9
        /// give bars 1–5 on, 6–8 off, 9 on and 10–14 off. Lowering AudioLevel to 2 then turns bars
        /// 3–5 off while bar 9 stays on. All fourteen are reassigned every time, so no bar stays
        /// lit from an earlier value.
        /// </summary>
        private static void AudioLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // d is the instance whose property changed. The callback is static and shared by both
            // properties, so the instance is recovered from this argument.
            AudioLevelMeter indicator = d as AudioLevelMeter;
            if (indicator != null)
            {
                // Each flag is written even when its value is unchanged; the dependency property
                // system raises change notification only for flags whose value actually differs.
                indicator.Bar1_ON = indicator.AudioLevel >= 1 || indicator.AudioLevelPeak == 1;
                indicator.Bar2_ON = indicator.AudioLevel >= 2 || indicator.AudioLevelPeak == 2;
                indicator.Bar3_ON = indicator.AudioLevel >= 3 || indicator.AudioLevelPeak == 3;
                indicator.Bar4_ON = indicator.AudioLevel >= 4 || indicator.AudioLevelPeak == 4;
                indicator.Bar5_ON = indicator.AudioLevel >= 5 || indicator.AudioLevelPeak == 5;
                indicator.Bar6_ON = indicator.AudioLevel >= 6 || indicator.AudioLevelPeak == 6;
                indicator.Bar7_ON = indicator.AudioLevel >= 7 || indicator.AudioLevelPeak == 7;
                indicator.Bar8_ON = indicator.AudioLevel >= 8 || indicator.AudioLevelPeak == 8;
                indicator.Bar9_ON = indicator.AudioLevel >= 9 || indicator.AudioLevelPeak == 9;
                indicator.Bar10_ON = indicator.AudioLevel >= 10 || indicator.AudioLevelPeak == 10;
                indicator.Bar11_ON = indicator.AudioLevel >= 11 || indicator.AudioLevelPeak == 11;
                indicator.Bar12_ON = indicator.AudioLevel >= 12 || indicator.AudioLevelPeak == 12;
                indicator.Bar13_ON = indicator.AudioLevel >= 13 || indicator.AudioLevelPeak == 13;
                indicator.Bar14_ON = indicator.AudioLevel >= 14 || indicator.AudioLevelPeak == 14;
            }
        }
    }
}
