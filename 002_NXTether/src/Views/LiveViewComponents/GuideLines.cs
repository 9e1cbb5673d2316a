/*
 * Draws a centred crosshair of two one-unit lines across the element's full size, and only while
 * ShowGuideLines is true.
 */
using System.Windows;
using System.Windows.Media;

namespace NXTether.Views.LiveViewComponents
{
    /// <summary>
    /// Draws a horizontal and a vertical guide line through the centre of its area while
    /// ShowGuideLines is set; LiveCameraImage lays it over the live view image.
    /// </summary>
    public class GuideLines : FrameworkElement
    {
        /// <summary>
        /// AffectsRender makes a change of the flag re-run OnRender, so the lines appear or vanish
        /// without any other call; the default is false.
        /// </summary>
        public static readonly DependencyProperty ShowGuideLinesProperty = DependencyProperty.Register("ShowGuideLines", typeof(bool), typeof(GuideLines), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        public bool ShowGuideLines
        {
            get { return (bool)GetValue(ShowGuideLinesProperty); }
            set { SetValue(ShowGuideLinesProperty, value); }
        }

        /// <summary>
        /// Defaults to white; changing the brush also triggers a redraw.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(GuideLines), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender));
        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // When the flag is false, nothing is drawn, so the element shows nothing.
            if (!ShowGuideLines)
                return;

            var pen = new Pen(Stroke, 1);
            // In a 640 by 480 area, the horizontal line runs from (0, 240) to (640, 240) and the
            // vertical one from (320, 0) to (320, 480).
            drawingContext.DrawLine(pen, new Point(0, ActualHeight / 2), new Point(ActualWidth, ActualHeight / 2));
            drawingContext.DrawLine(pen, new Point(ActualWidth / 2, 0), new Point(ActualWidth / 2, ActualHeight));
        }
    }
}
