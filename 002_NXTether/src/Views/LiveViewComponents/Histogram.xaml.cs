/*
 * Code-behind for a histogram canvas that only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using NXTether.Extensions;

namespace NXTether.Views.LiveViewComponents {
    /// <summary>
    /// Interaction logic for Histogram.xaml
    /// </summary>
    public partial class Histogram : Canvas {

        public Histogram() {
            InitializeComponent();
        }
    }
}
