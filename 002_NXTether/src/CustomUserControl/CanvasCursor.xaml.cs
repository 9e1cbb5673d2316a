/*
 * Makes this control follow the mouse over a host canvas by writing the pointer position into its
 * Canvas.Left and Canvas.Top. Those offsets only take effect if the control is placed inside that
 * canvas. Assigning HostCanvas moves the mouse-event subscriptions from the old canvas to the new
 * one. Entering and leaving the canvas toggles the tertiary visibility value through Apperance,
 * and mouse moves reposition the control while ShowCursor is true.
 */
using NXTether.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NXTether.CustomUserControl
{
    public class CanvasCursor : Control
    {
        static CanvasCursor()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CanvasCursor), new FrameworkPropertyMetadata(typeof(CanvasCursor)));
        }

        public static readonly DependencyProperty HostCanvasProperty = DependencyProperty.Register("HostCanvas", typeof(Canvas), typeof(CanvasCursor), new PropertyMetadata(null, HostUpdated));
        public Canvas HostCanvas
        {
            get { return (Canvas)GetValue(HostCanvasProperty); }
            set { SetValue(HostCanvasProperty, value); }
        }

        /// <summary>
        /// Turning ShowCursor on repositions the control at once. Turning it off only stops later
        /// moves and leaves the control where it last was.
        /// </summary>
        public static readonly DependencyProperty ShowCursorProperty = DependencyProperty.Register("ShowCursor", typeof(bool), typeof(CanvasCursor), new PropertyMetadata(false, ShowCursorChanged));
        public bool ShowCursor
        {
            get { return (bool)GetValue(ShowCursorProperty); }
            set { SetValue(ShowCursorProperty, value); }
        }

        private static void ShowCursorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CanvasCursor;
            if (control != null && control.ShowCursor)
                control.UpdatePosition();
        }

        private static void HostUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var cursor = d as CanvasCursor;
            if (cursor != null)
            {
                // Handlers are removed from the previous canvas before attaching to the new one;
                // otherwise both canvases would keep moving this control.
                var canvas = e.OldValue as Canvas;
                if (canvas != null)
                    cursor.DtachFromCanvas(canvas);

                cursor.AttachToCanvas();
            }
        }

        private void DtachFromCanvas(Canvas canvas)
        {
            canvas.MouseEnter -= HostCanvas_MouseEnter;
            canvas.MouseLeave -= HostCanvas_MouseLeave;
            canvas.MouseMove -= HostCanvas_MouseMove;
        }

        private void AttachToCanvas()
        {
            // Clearing HostCanvas only detaches, because there is nothing to attach to for null.
            if (HostCanvas == null)
                return;

            HostCanvas.MouseEnter += HostCanvas_MouseEnter;
            HostCanvas.MouseLeave += HostCanvas_MouseLeave;
            HostCanvas.MouseMove += HostCanvas_MouseMove;
        }

        private void HostCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            if (ShowCursor)
            {
                // Places the control's top-left corner at the pointer, so a pointer at (120, 45)
                // gives Left 120 and Top 45. The control is not centred on the point.
                var p = Mouse.GetPosition(HostCanvas);
                Canvas.SetLeft(this, p.X);
                Canvas.SetTop(this, p.Y);
            }
        }

        private void HostCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            Apperance.SetTertiaryVisible(this, false);
        }

        private void HostCanvas_MouseEnter(object sender, MouseEventArgs e)
        {
            Apperance.SetTertiaryVisible(this, true);
        }
    }
}
