/*
 * Exposes a single Format dependency property on a templated control whose look comes from a style
 * keyed to its type. Format starts as ImageFormat.Jpg until it is set or bound.
 */
using System.Windows;
using System.Windows.Controls;

namespace NXTether.CustomUserControl
{
    public class ImageFormatIndicator : Control
    {
        static ImageFormatIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageFormatIndicator), new FrameworkPropertyMetadata(typeof(ImageFormatIndicator)));
        }

        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(ImageFormat), typeof(ImageFormatIndicator), new PropertyMetadata(ImageFormat.Jpg));
        public ImageFormat Format
        {
            get { return (ImageFormat)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }
    }
}
