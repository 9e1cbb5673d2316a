using System.Windows;
using System.Windows.Controls;

namespace NXTether.CustomUserControl
{
    /// <summary>
    /// The roll or pitch indicator of the live view; its template tilts a bar by Angle.
    /// </summary>
    public class VirtualHorizonIndicator : Control
    {
        static VirtualHorizonIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VirtualHorizonIndicator), new FrameworkPropertyMetadata(typeof(VirtualHorizonIndicator)));
        }

        /// <summary>
        /// The angle in degrees, as CameraDataManager computes it from the live-view header.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(VirtualHorizonIndicator), new PropertyMetadata(0.0));
        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }
    }
}
