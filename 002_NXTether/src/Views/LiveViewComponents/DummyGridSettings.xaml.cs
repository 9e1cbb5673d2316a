/*
 * Code-behind for a grid-overlay settings panel. A static palette of every System.Drawing known
 * color, converted to WPF colors, feeds the ColorPallete list. Six click handlers step the grid
 * line counts and the draw thickness on the LiveImageProps found in the DataContext. Each handler
 * does nothing when the DataContext is not a LiveImageProps. At a limit, the handler refuses the
 * step rather than setting a bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Drawing;
using NXTether.ViewModel;

namespace NXTether.Views.LiveViewComponents {
    /// <summary>
    /// Interaction logic for DummyGridSettings.xaml
    /// </summary>
    public partial class DummyGridSettings : UserControl {
        public static List<System.Windows.Media.Color> Colors;
        /// <summary>
        /// Built once per type, so every instance shares the same list. Alpha is forced to 0xff, so
        /// any known color with partial alpha becomes opaque here.
        /// </summary>
        static DummyGridSettings() {
            Colors = new List<System.Windows.Media.Color>();
            foreach (var k in System.Enum.GetValues(typeof(KnownColor)).Cast<KnownColor>().ToArray()) {
                var c = System.Drawing.Color.FromKnownColor(k);
                var t = System.Windows.Media.Color.FromArgb(0xff, c.R, c.G, c.B);
                Colors.Add(t);
            }
        }
        public DummyGridSettings() {
            InitializeComponent();
            ColorPallete.ItemsSource = Colors;
        }

        private void IncreaseHorizontalGridLines_Click(object sender, RoutedEventArgs e) {
            var vmProps = DataContext as LiveImageProps;
            if (vmProps != null) {
                // Line counts move by one within 0 to 32: at 32 the increase is ignored, and at 0
                // the decrease is.
                if (vmProps.GridHorizontalLines < 32) {
                    vmProps.GridHorizontalLines++;
                }
            }
        }

        private void DecreaseHorizontalGridLines_Click(object sender, RoutedEventArgs e) {
            var vmProps = DataContext as LiveImageProps;
            if (vmProps != null) {
                if (vmProps.GridHorizontalLines > 0) {
                    vmProps.GridHorizontalLines--;
                }
            }
        }

        private void IncreaseVerticalGridLines_Click(object sender, RoutedEventArgs e) {
            var vmProps = DataContext as LiveImageProps;
            if (vmProps != null) {
                if (vmProps.GridVerticalLines < 32) {
                    vmProps.GridVerticalLines++;
                }
            }
        }

        private void DecreaseVerticalGridLines_Click(object sender, RoutedEventArgs e) {
            var vmProps = DataContext as LiveImageProps;
            if (vmProps != null) {
                if (vmProps.GridVerticalLines > 0) {
                    vmProps.GridVerticalLines--;
                }
            }
        }

        private void IncreaseGridThickness_Click(object sender, RoutedEventArgs e) {
            var vmProps = DataContext as LiveImageProps;
            if (vmProps != null) {
                // Thickness rises by one only while it is below 10; from 9 it reaches 10 and then
                // stops.
                if (vmProps.GridDrawThickness < 10) {
                    vmProps.GridDrawThickness++;
                }
            }
        }

        private void DecreaseGridThickness_Click(object sender, RoutedEventArgs e) {
            var vmProps = DataContext as LiveImageProps;
            if (vmProps != null) {
                // A decrease is allowed only while the thickness exceeds 0.5; for example, 2 steps
                // down to 1.
                if (vmProps.GridDrawThickness > 0.5) {
                    vmProps.GridDrawThickness--;
                }
            }
        }
    }
}
