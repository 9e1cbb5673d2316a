/*
 * Attaches to a Viewbox and, on a left-button double click, publishes the click position and the
 * Viewbox's rendered size through five dependency properties that XAML can bind to. The click
 * handler is subscribed in OnAttached and removed in OnDetaching. The coordinates are in the
 * Viewbox's own device-independent units, not in the pixels of whatever content it scales.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace NXTether.MouseBehaviours
{
    public class MouseBehaviour : Behavior<Viewbox>
    {
        /// <summary>
        /// Each property defaults to zero, or to the origin for the point, until the first double
        /// click. A bound consumer therefore reads 0,0 before any click.
        /// </summary>
        public static readonly DependencyProperty MouseYProperty = DependencyProperty.Register("MouseY",
                                                                typeof(Double), typeof(MouseBehaviour), new PropertyMetadata(0.0));

        public static readonly DependencyProperty MouseXProperty = DependencyProperty.Register("MouseX",
                                                                typeof(Double), typeof(MouseBehaviour), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ContrastAFPointProperty = DependencyProperty.Register("ContrastAFPoint",
                                                                typeof(Point), typeof(MouseBehaviour), new PropertyMetadata(default(Point)));

        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight",
                                                                 typeof(Double), typeof(MouseBehaviour), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth",
                                                                typeof(Double), typeof(MouseBehaviour), new PropertyMetadata(0.0));


        public Double MouseY
        {
            get { return (Double)GetValue(MouseYProperty); }
            set { SetValue(MouseYProperty, value); }
        }

        public Double MouseX
        {
            get { return (Double)GetValue(MouseXProperty); }
            set { SetValue(MouseXProperty, value); }
        }

        public Double ImageHeight
        {
            get { return (Double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public Double ImageWidth
        {
            get { return (Double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public Point ContrastAFPoint
        {
            get { return (Point)GetValue(ContrastAFPointProperty); }
            set { SetValue(ContrastAFPointProperty, value); }
        }

        protected override void OnAttached()
        {
            base.AssociatedObject.MouseLeftButtonDown += AssociatedObjectOnLeftButtonDown;
        }

        private void AssociatedObjectOnLeftButtonDown(object sender, MouseButtonEventArgs mouseEventArgs)
        {
            // The update runs only when ClickCount is exactly 2. Single clicks, the first click of
            // a pair, and a triple click (where ClickCount reaches 3) leave every property
            // unchanged.
            if (mouseEventArgs.ClickCount == 2)
            {
                // The position is taken relative to the Viewbox this behavior is attached to.
                var position = mouseEventArgs.GetPosition(base.AssociatedObject);

                // The size is read at click time, so a resize between clicks is reflected in the
                // values reported with the next double click.
                ImageHeight = base.AssociatedObject.ActualHeight;
                ImageWidth = base.AssociatedObject.ActualWidth;

                // The properties are assigned in the order size, point, X, Y. A listener on MouseY
                // therefore sees all the other values already updated. To map a click into an
                // image, scale by the image size over the Viewbox size: for example, a click at
                // (200, 150) on a 400 by 300 Viewbox showing a 4000 by 3000 image maps to (2000,
                // 1500).
                ContrastAFPoint = position;

                MouseX = position.X;
                MouseY = position.Y;
            }
        }

        protected override void OnDetaching()
        {
            base.AssociatedObject.MouseLeftButtonDown -= AssociatedObjectOnLeftButtonDown;
        }
    }
}
