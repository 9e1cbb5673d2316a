using System.Windows;

namespace NXTether.Extensions
{
    /// <summary>
    /// Attached properties that split an element's enabled and visible state into several
    /// independent conditions. The element is enabled only while all four Enable conditions are
    /// true, and TertiaryVisible false collapses it whatever its own Visibility says.
    /// </summary>
    public static class Apperance
    {
        public static readonly DependencyProperty PrimaryEnableProperty = DependencyProperty.RegisterAttached("PrimaryEnable", typeof(bool), typeof(Apperance), new PropertyMetadata(true, OnEnableChange));
        public static bool GetPrimaryEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(PrimaryEnableProperty);
        }

        public static void SetPrimaryEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(PrimaryEnableProperty, value);
        }

        public static readonly DependencyProperty SecondaryEnableProperty = DependencyProperty.RegisterAttached("SecondaryEnable", typeof(bool), typeof(Apperance), new PropertyMetadata(true, OnEnableChange));
        public static bool GetSecondaryEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(SecondaryEnableProperty);
        }

        public static void SetSecondaryEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(SecondaryEnableProperty, value);
        }

        public static readonly DependencyProperty TertiaryEnableProperty = DependencyProperty.RegisterAttached("TertiaryEnable", typeof(bool), typeof(Apperance), new PropertyMetadata(true, OnEnableChange));
        public static bool GetTertiaryEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(TertiaryEnableProperty);
        }

        public static void SetTertiaryEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(TertiaryEnableProperty, value);
        }

        public static readonly DependencyProperty QuadEnableProperty = DependencyProperty.RegisterAttached("QuadEnable", typeof(bool), typeof(Apperance), new PropertyMetadata(true, OnEnableChange));
        public static bool GetQuadEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(QuadEnableProperty);
        }

        public static void SetQuadEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(QuadEnableProperty, value);
        }

        public static readonly DependencyProperty TertiaryVisibleProperty = DependencyProperty.RegisterAttached("TertiaryVisible", typeof(bool), typeof(Apperance), new PropertyMetadata(true, OnVisibleChange));
        public static bool GetTertiaryVisible(this UIElement obj)
        {
            return (bool)obj.GetValue(TertiaryVisibleProperty);
        }

        public static void SetTertiaryVisible(this UIElement obj, bool value)
        {
            obj.SetValue(TertiaryVisibleProperty, value);
        }

        /// <summary>
        /// Sets the current IsEnabled to the AND of the four conditions; a binding on IsEnabled
        /// stays in place.
        /// </summary>
        private static void OnEnableChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;
            if (element != null)
            {
                element.SetCurrentValue(UIElement.IsEnabledProperty, GetPrimaryEnable(d) && GetSecondaryEnable(d) && GetTertiaryEnable(d) && GetQuadEnable(d));
            }
        }

        /// <summary>
        /// False collapses the element; true drops that override, so the element shows the
        /// Visibility that it has been given or bound to.
        /// </summary>
        private static void OnVisibleChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;
            if (element == null)
                return;

            if ((bool)e.NewValue)
                element.InvalidateProperty(UIElement.VisibilityProperty);
            else
                element.SetCurrentValue(UIElement.VisibilityProperty, Visibility.Collapsed);
        }
    }
}
