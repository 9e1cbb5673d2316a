/*
 * Splits two string arrays into nine separately bindable text slots each, so a control template
 * can place every value at a fixed spot in a top row and a bottom row. Assigning TopItems or
 * BottomItems fires a change callback. That callback clears the matching slots and copies up to
 * the first nine entries into T1–T9 or B1–B9. The top callback also picks T9Aligment from the
 * length of the ninth entry. The slot and alignment properties have public setters, so they can be
 * set directly, but the next non-null array assignment overwrites them.
 */
using System.Windows;
using System.Windows.Controls;

namespace NXTether.CustomUserControl
{
    public class BracketingDataView : Control
    {
        /// <summary>
        /// Points the default style key at this type so WPF looks up the control's template under
        /// BracketingDataView rather than falling back to the Control base style.
        /// </summary>
        static BracketingDataView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BracketingDataView), new FrameworkPropertyMetadata(typeof(BracketingDataView)));
        }

        /// <summary>
        /// Null by default, so no slot is filled until an array is assigned. The callback runs only
        /// when the value changes, so assigning the same array instance again does not refresh the
        /// slots even if its elements were edited.
        /// </summary>
        public static readonly DependencyProperty TopItemsProperty = DependencyProperty.Register("TopItems", typeof(string[]), typeof(BracketingDataView), new PropertyMetadata(null, TopItemsChanged));
        public string[] TopItems
        {
            get { return (string[])GetValue(TopItemsProperty); }
            set { SetValue(TopItemsProperty, value); }
        }

        /// <summary>
        /// Same contract as TopItems, feeding B1–B9 through BottomItemsChanged.
        /// </summary>
        public static readonly DependencyProperty BottomItemsProperty = DependencyProperty.Register("BottomItems", typeof(string[]), typeof(BracketingDataView), new PropertyMetadata(null, BottomItemsChanged));
        public string[] BottomItems
        {
            get { return (string[])GetValue(BottomItemsProperty); }
            set { SetValue(BottomItemsProperty, value); }
        }

        /// <summary>
        /// Maps TopItems onto T1–T9 by position and sets T9Aligment.
        /// </summary>
        private static void TopItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as BracketingDataView;
            // A null array returns before clearing, so T1–T9 and T9Aligment keep whatever they
            // held before instead of being emptied.
            if (control == null || control.TopItems == null)
                return;

            // Every slot and the alignment are reset first so a shorter array leaves no stale
            // text: going from nine items to four sets T1–T4 and nulls T5–T9.
            control.T1 = control.T2 = control.T3 = control.T4 = control.T5 = control.T6 = control.T7 = control.T8 = control.T9 = null;
            control.T9Aligment = HorizontalAlignment.Center;
            // Each check guards one index against the array length. Entries past index 8 are never
            // read, so a twelve-item array fills the same nine slots as a nine-item one.
            if (control.TopItems.Length > 0)
                control.T1 = control.TopItems[0];
            if (control.TopItems.Length > 1)
                control.T2 = control.TopItems[1];
            if (control.TopItems.Length > 2)
                control.T3 = control.TopItems[2];
            if (control.TopItems.Length > 3)
                control.T4 = control.TopItems[3];
            if (control.TopItems.Length > 4)
                control.T5 = control.TopItems[4];
            if (control.TopItems.Length > 5)
                control.T6 = control.TopItems[5];
            if (control.TopItems.Length > 6)
                control.T7 = control.TopItems[6];
            if (control.TopItems.Length > 7)
                control.T8 = control.TopItems[7];
            if (control.TopItems.Length > 8)
            {
                control.T9 = control.TopItems[8];
                // Ninth entries longer than six characters are left-aligned and shorter ones
                // centred: a 7-character string gives Left, a 6-character string gives Center.
                control.T9Aligment = control.T9.Length > 6 ? HorizontalAlignment.Left : HorizontalAlignment.Center;
            }
        }

        /// <summary>
        /// Mirror of TopItemsChanged for the bottom row, with no alignment handling.
        /// </summary>
        private static void BottomItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as BracketingDataView;
            // A null array returns early and leaves B1–B9 unchanged.
            if (control == null || control.BottomItems == null)
                return;

            // Clearing before copying keeps slots beyond the new array's length empty, e.g. a
            // three-item array leaves B4–B9 null.
            control.B1 = control.B2 = control.B3 = control.B4 = control.B5 = control.B6 = control.B7 = control.B8 = control.B9 = null;
            if (control.BottomItems.Length > 0)
                control.B1 = control.BottomItems[0];
            if (control.BottomItems.Length > 1)
                control.B2 = control.BottomItems[1];
            if (control.BottomItems.Length > 2)
                control.B3 = control.BottomItems[2];
            if (control.BottomItems.Length > 3)
                control.B4 = control.BottomItems[3];
            if (control.BottomItems.Length > 4)
                control.B5 = control.BottomItems[4];
            if (control.BottomItems.Length > 5)
                control.B6 = control.BottomItems[5];
            if (control.BottomItems.Length > 6)
                control.B7 = control.BottomItems[6];
            if (control.BottomItems.Length > 7)
                control.B8 = control.BottomItems[7];
            if (control.BottomItems.Length > 8)
                control.B9 = control.BottomItems[8];
        }

        /// <summary>
        /// First top slot, filled from TopItems[0]. It has no default value or callback, so it
        /// stays null until TopItemsChanged or a direct set assigns it.
        /// </summary>
        public static readonly DependencyProperty T1Property = DependencyProperty.Register("T1", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string T1
        {
            get { return (string)GetValue(T1Property); }
            set { SetValue(T1Property, value); }
        }

        /// <summary>
        /// T2 through T9 repeat T1's pattern for array indices 1 to 8.
        /// </summary>
        public static readonly DependencyProperty T2Property = DependencyProperty.Register("T2", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string T2
        {
            get { return (string)GetValue(T2Property); }
            set { SetValue(T2Property, value); }
        }
        public static readonly DependencyProperty T3Property = DependencyProperty.Register("T3", typeof(string), typeof(BracketingDataView), new PropertyMetadata());
        public string T3
        {
            get { return (string)GetValue(T3Property); }
            set { SetValue(T3Property, value); }
        }
        public static readonly DependencyProperty T4Property = DependencyProperty.Register("T4", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string T4
        {
            get { return (string)GetValue(T4Property); }
            set { SetValue(T4Property, value); }
        }
        public static readonly DependencyProperty T5Property = DependencyProperty.Register("T5", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string T5
        {
            get { return (string)GetValue(T5Property); }
            set { SetValue(T5Property, value); }
        }
        public static readonly DependencyProperty T6Property = DependencyProperty.Register("T6", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string T6
        {
            get { return (string)GetValue(T6Property); }
            set { SetValue(T6Property, value); }
        }
        public static readonly DependencyProperty T7Property = DependencyProperty.Register("T7", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string T7
        {
            get { return (string)GetValue(T7Property); }
            set { SetValue(T7Property, value); }
        }
        public static readonly DependencyProperty T8Property = DependencyProperty.Register("T8", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string T8
        {
            get { return (string)GetValue(T8Property); }
            set { SetValue(T8Property, value); }
        }
        /// <summary>
        /// Ninth top slot, the only one whose text length also drives an alignment property.
        /// </summary>
        public static readonly DependencyProperty T9Property = DependencyProperty.Register("T9", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string T9
        {
            get { return (string)GetValue(T9Property); }
            set { SetValue(T9Property, value); }
        }



        /// <summary>
        /// First bottom slot, filled from BottomItems[0]. B2 through B9 follow the same pattern for
        /// indices 1 to 8.
        /// </summary>
        public static readonly DependencyProperty B1Property = DependencyProperty.Register("B1", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string B1
        {
            get { return (string)GetValue(B1Property); }
            set { SetValue(B1Property, value); }
        }

        public static readonly DependencyProperty B2Property = DependencyProperty.Register("B2", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string B2
        {
            get { return (string)GetValue(B2Property); }
            set { SetValue(B2Property, value); }
        }
        public static readonly DependencyProperty B3Property = DependencyProperty.Register("B3", typeof(string), typeof(BracketingDataView), new PropertyMetadata());
        public string B3
        {
            get { return (string)GetValue(B3Property); }
            set { SetValue(B3Property, value); }
        }
        public static readonly DependencyProperty B4Property = DependencyProperty.Register("B4", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string B4
        {
            get { return (string)GetValue(B4Property); }
            set { SetValue(B4Property, value); }
        }
        public static readonly DependencyProperty B5Property = DependencyProperty.Register("B5", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string B5
        {
            get { return (string)GetValue(B5Property); }
            set { SetValue(B5Property, value); }
        }
        public static readonly DependencyProperty B6Property = DependencyProperty.Register("B6", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string B6
        {
            get { return (string)GetValue(B6Property); }
            set { SetValue(B6Property, value); }
        }
        public static readonly DependencyProperty B7Property = DependencyProperty.Register("B7", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string B7
        {
            get { return (string)GetValue(B7Property); }
            set { SetValue(B7Property, value); }
        }
        public static readonly DependencyProperty B8Property = DependencyProperty.Register("B8", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string B8
        {
            get { return (string)GetValue(B8Property); }
            set { SetValue(B8Property, value); }
        }
        public static readonly DependencyProperty B9Property = DependencyProperty.Register("B9", typeof(string), typeof(BracketingDataView), new PropertyMetadata());

        public string B9
        {
            get { return (string)GetValue(B9Property); }
            set { SetValue(B9Property, value); }
        }

        /// <summary>
        /// Center by default and reset to Center on every non-null TopItems change. It switches to
        /// Left only when a ninth entry has more than six characters, and it is exposed for the
        /// template to bind T9's alignment to.
        /// </summary>
        public static readonly DependencyProperty T9AligmentProperty = DependencyProperty.Register("T9Aligment", typeof(HorizontalAlignment), typeof(BracketingDataView), new PropertyMetadata(HorizontalAlignment.Center));

        public HorizontalAlignment T9Aligment
        {
            get { return (HorizontalAlignment)GetValue(T9AligmentProperty); }
            set { SetValue(T9AligmentProperty, value); }
        }


    }
}
