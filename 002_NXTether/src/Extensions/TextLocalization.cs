/*
 * Attached properties that fill UI text with localized strings, looked up by IDS_ENUM id through
 * BellerioManager.GetLocalizedString. Setting Id updates the text, title, header or content of the
 * element, depending on its type. Setting TooltipId, TooltipSuffixKey or TooltipSuffix rebuilds
 * the element's tooltip from all three values. Both update handlers wait 100 ms and then read the
 * properties again from the element, so the text uses the values current at that moment rather
 * than those in the change event. A second class, Override, is a ContentControl whose IsEnabled is
 * not pulled down by its ancestors.
 */
using NXTether.Model;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace NXTether.Extensions
{
    public class TextLocalization : FrameworkElement
    {
        /// <summary>
        /// Id of the element's main text. The default is IDS_MENU_APP, and the callback fires only
        /// when the effective value changes. Setting Id to IDS_MENU_APP on a fresh element
        /// therefore does not run OnLocalizationChange and leaves the element's text untouched.
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.RegisterAttached("Id", typeof(IDS_ENUM), typeof(FrameworkElement), new PropertyMetadata(IDS_ENUM.IDS_MENU_APP, OnLocalizationChange));
        public static IDS_ENUM GetId(DependencyObject obj)
        {
            return (IDS_ENUM)obj.GetValue(IdProperty);
        }

        public static void SetId(DependencyObject obj, IDS_ENUM value)
        {
            obj.SetValue(IdProperty, value);
        }

        /// <summary>
        /// Literal text appended at the very end of the tooltip, after the localized text and any
        /// shortcut line; a null value adds nothing.
        /// </summary>
        public static readonly DependencyProperty TooltipSuffixProperty = DependencyProperty.RegisterAttached("TooltipSuffix", typeof(string), typeof(DependencyObject), new PropertyMetadata(null, OnToolTipIdChange));
        public static string GetTooltipSuffix(DependencyObject obj)
        {
            return (string)obj.GetValue(TooltipSuffixProperty);
        }
        public static void SetTooltipSuffix(DependencyObject obj, string value)
        {
            obj.SetValue(TooltipSuffixProperty, value);
        }

        /// <summary>
        /// Shortcut key that selects one of the suffix layouts in OnToolTipIdChange; null, the
        /// default, adds no shortcut line.
        /// </summary>
        public static readonly DependencyProperty TooltipSuffixKeyProperty = DependencyProperty.RegisterAttached("TooltipSuffixKey", typeof(string), typeof(DependencyObject), new PropertyMetadata(null, OnToolTipIdChange));
        public static string GetTooltipSuffixKey(DependencyObject obj)
        {
            return (string)obj.GetValue(TooltipSuffixKeyProperty);
        }
        public static void SetTooltipSuffixKey(DependencyObject obj, string value)
        {
            obj.SetValue(TooltipSuffixKeyProperty, value);
        }

        /// <summary>
        /// async void lets the property callback return at once, and the update runs after a 100 ms
        /// delay. The callback is raised on the element's UI thread, so the continuation returns
        /// there through its synchronization context. Several quick changes each queue their own
        /// update, but each one reads Id afresh, so all of them write the latest string.
        /// </summary>
        private static async void OnLocalizationChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            await Task.Delay(100);

            string LocalizedString = BellerioManager.GetLocalizedString((IDS_ENUM)d.GetValue(TextLocalization.IdProperty));

            // Type checks run in order, and the first match wins. Elements of any other type are
            // left unchanged. Run is a text element, not a FrameworkElement; the id is read
            // through DependencyObject.GetValue, which works for both.
            var textBlock = d as TextBlock;
            if (textBlock != null)
            {
                textBlock.Text = LocalizedString;
                return;
            }

            var run = d as Run;
            if (run != null)
            {
                run.Text = LocalizedString;
                return;
            }

            // For a Window the string becomes the title bar text rather than content.
            var dialog = d as Window;
            if (dialog != null)
            {
                dialog.Title = LocalizedString;
                return;
            }

            var menuItem = d as MenuItem;
            if (menuItem != null)
            {
                menuItem.Header = LocalizedString;
                return;
            }

            var tabitem = d as TabItem;
            if (tabitem != null)
            {
                tabitem.Header = LocalizedString;
                return;
            }

            var label = d as Label;
            if (label != null)
            {
                label.Content = LocalizedString;
                return;
            }

            var button = d as Button;
            if (button != null)
            {
                button.Content = LocalizedString;
                return;
            }

            // CheckBox and RadioButton derive from ToggleButton, so this branch also sets their
            // Content. Button is a sibling type and is handled above.
            var togglebutton = d as System.Windows.Controls.Primitives.ToggleButton;
            if (togglebutton != null)
            {
                togglebutton.Content = LocalizedString;
                return;
            }

            var checkbox = d as CheckBox;
            if (checkbox != null)
            {
                checkbox.Content = LocalizedString;
                return;
            }

            var radioButton = d as RadioButton;
            if (radioButton != null)
            {
                radioButton.Content = LocalizedString;
                return;
            }
        }

        /// <summary>
        /// Id of the tooltip's main text. It has the same default as Id, so if only
        /// TooltipSuffixKey or TooltipSuffix is set, the tooltip still starts with the IDS_MENU_APP
        /// string.
        /// </summary>
        public static readonly DependencyProperty TooltipIdProperty = DependencyProperty.RegisterAttached("TooltipId", typeof(IDS_ENUM), typeof(FrameworkElement), new PropertyMetadata(IDS_ENUM.IDS_MENU_APP, OnToolTipIdChange));
        public static IDS_ENUM GetTooltipId(DependencyObject obj)
        {
            return (IDS_ENUM)obj.GetValue(TooltipIdProperty);
        }

        public static void SetTooltipId(DependencyObject obj, IDS_ENUM value)
        {
            obj.SetValue(TooltipIdProperty, value);
        }

        /// <summary>
        /// Returns the element's current TooltipSuffixKey; the event arguments are not read.
        /// </summary>
        private static string OnToolTipSuffixKeyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            return GetTooltipSuffixKey(d);
        }
        /// <summary>
        /// Shared callback for TooltipId, TooltipSuffixKey and TooltipSuffix. Whichever one
        /// changes, the whole tooltip is rebuilt from all three current values: localized text,
        /// then the shortcut suffix, then the raw TooltipSuffix. Like OnLocalizationChange it waits
        /// 100 ms first, so setting the three properties together gives three rebuilds, each seeing
        /// whatever values are set by then.
        /// </summary>
        private static async void OnToolTipIdChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            await Task.Delay(100);

            var tooltipIDSValue = BellerioManager.GetLocalizedString((IDS_ENUM)d.GetValue(TooltipIdProperty));

            var suffiixKeyValue = d.GetValue(TooltipSuffixKeyProperty) as string;
            var tooltipSuffix = "";
            // The key picks a layout built from localized modifier names. Example: key "+" yields
            // a new line, then the ALT string, a space, the PLUS string, a space, and the PLUS
            // string again in brackets. The arrow-like keys use the COMMA or DOT string as the
            // bracketed key, and each extra character in the key adds one more modifier before it.
            switch (suffiixKeyValue)
            {
                // The only case that pairs CTRL alone with the key: a new line, CTRL, PLUS and
                // then the key text "0".
                case "0" :
                    tooltipSuffix = "\n"
                    + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_CTRL) + " "
                    + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                    + suffiixKeyValue;
                    break;
                case "+":
                    tooltipSuffix = "\n"
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + "]";
                    break;
                case "-":
                    tooltipSuffix = "\n"
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_MINUS) + "]";
                    break;
                case "<":
                    tooltipSuffix = "\n"
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_COMMA) + "]";
                    break;
                case "<<":
                    tooltipSuffix = "\n"
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS)
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_SHIFT_WIN) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " " 
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_COMMA) + "]";
                    break;
                case "<<<":
                    tooltipSuffix = "\n"
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS)
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_CTRL) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS)
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_SHIFT_WIN) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_COMMA) + "]";
                    break;
                case ">":
                    tooltipSuffix = "\n"
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_DOT) + "]";
                    break;
                case ">>":
                    tooltipSuffix = "\n"
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS)
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_SHIFT_WIN) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_DOT) + "]";
                    break;
                case ">>>":
                    tooltipSuffix = "\n"
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS)
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_CTRL) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS)
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_SHIFT_WIN) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_DOT) + "]";
                    break;
                // Only the key text itself is shown on the new line, with no modifier names.
                case "F11": // keyboard shortcut for Live View Mode
                    tooltipSuffix = "\n"
                        + suffiixKeyValue;
                    break;
                // Produces three lines: ALT PLUS L, then "ON : L", then "OFF : " followed by
                // SHIFT_WIN PLUS L. These cases put a space after the new line, unlike the arrow
                // cases.
                case "L":  // keyboard shortcut for Lock/Unlock All Control Panels
                    tooltipSuffix = "\n "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + suffiixKeyValue + "\n ON : "
                        + suffiixKeyValue + "\n OFF : "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_SHIFT_WIN) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + suffiixKeyValue;
                    break;
                // Both keys share one line made of ALT, PLUS and the key, for example ALT PLUS R.
                case "R":  // keyboard shortcut for Reset Camera
                case "X":  // keyboard shortcut for Force Exit
                    tooltipSuffix = "\n "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + suffiixKeyValue;
                    break;

                // Any other non-null key gets three lines in the same style as "L": the ALT
                // combination, then a [PLUS] line showing the key, then a [MINUS] line showing
                // SHIFT_WIN PLUS the key. A null key matches no case, reaches here and leaves the
                // suffix empty.
                default:
                    if (suffiixKeyValue != null)
                    {
                        tooltipSuffix = "\n "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_ALT) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + suffiixKeyValue + "\n "
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + "]"
                        + " : " + suffiixKeyValue + "\n "
                        + "[" + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_MINUS) + "]"
                        + " : "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_SHIFT_WIN) + " "
                        + BellerioManager.GetLocalizedString(IDS_ENUM.IDS_TOOLTIP_PLUS) + " "
                        + suffiixKeyValue;
                    }
                    break;
            }

            // A null TooltipSuffix concatenates as empty, so the tooltip is at least the localized
            // TooltipId text.
            var tooltipValue = tooltipIDSValue + tooltipSuffix + (d.GetValue(TooltipSuffixProperty) as string);

            // Only FrameworkElements get a tooltip; a Run carrying these properties is left
            // without one.
            var element = d as FrameworkElement;
            if (element != null)
            {
                element.ToolTip = tooltipValue;
            }
        }
    }

    /// <summary>
    /// ContentControl whose IsEnabled follows only its own setting, so it can stay enabled inside a
    /// disabled container.
    /// </summary>
    public class Override : ContentControl
    {

        /// <summary>
        /// OverrideMetadata replaces the coerce callback with one that returns the requested value
        /// unchanged. The base coercion forces IsEnabled to false when the parent is disabled; with
        /// the identity callback that check no longer applies to this type. The empty delegate is a
        /// changed callback that adds no handling of its own, and the default stays true.
        /// </summary>
        static Override()
        {
            // Override the metadata of the IsEnabled dependency property
            IsEnabledProperty.OverrideMetadata(typeof(Override),
                                                new UIPropertyMetadata(true, delegate { }, (_, x)=>x));
                                              
        }

        public Override()
        {
            
        }

    
        
    }
}
