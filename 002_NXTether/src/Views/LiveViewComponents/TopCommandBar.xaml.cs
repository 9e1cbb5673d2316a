/*
 * Shows or hides the command bar's toggle buttons to fit the width available. Initialization and
 * width changes both call SetLayoutAsync, which walks the bar's children and sets each one's
 * tertiary-visible flag, checking the width conditions again after each change. CanFitButtons
 * totals the counted button widths to set the expander's flag. The expander's drop-down also
 * handles Space, Tab and clicks so its items can be toggled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;
using NXTether.Extensions;

namespace NXTether.Views.LiveViewComponents
{
    /// <summary>
    /// Interaction logic for TopCommandBar.xaml
    /// </summary>
    public partial class TopCommandBar : Grid
    {
        public const double FixedComponentLength = 670;


        public TopCommandBar()
        {
            InitializeComponent();
            this.SizeChanged += this.TopCommandBar_SizeChanged;
        }


        /// <summary>
        /// Async void so the override can await. The 100 ms delay comes before the first layout
        /// pass, which takes the shrinking branch because no width increase is passed.
        /// </summary>
        protected override async void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);


            await Task.Delay(100);
            await SetLayoutAsync();

            if (ShowInfoBarToggleButton.Visibility != Visibility.Visible)
            {
                HiddenButtonsExpander.Visibility = Visibility.Visible;
                HiddenButtonsExpander.SetTertiaryVisible(true);
            }
        }


        /// <summary>
        /// True when the bar is wider than the grid that holds it, e.g. a grid of 600 and a bar of
        /// 640.
        /// </summary>
        private bool IsOverlapping { get { return TopLeftCommandGrid.ActualWidth < TopLeftCommandBar.ActualWidth; } }
        /// <summary>
        /// Spare width must be at least 62 units, e.g. a grid of 700 and a bar of 630 leaves 70,
        /// which qualifies.
        /// </summary>
        private bool HaveExtraSpaceForButton { get { return TopLeftCommandGrid.ActualWidth - TopLeftCommandBar.ActualWidth >= 62.0; } }

        async void TopCommandBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                HiddenButtonsExpander.SetTertiaryVisible(!CanFitButtons());

                bool isWithIncreased = e.NewSize.Width - e.PreviousSize.Width > 0;
                await SetLayoutAsync(isWithIncreased);

                if (ShowInfoBarToggleButton.Visibility != Visibility.Visible)
                {
                    HiddenButtonsExpander.Visibility = Visibility.Visible;
                    HiddenButtonsExpander.SetTertiaryVisible(true);

                    // && binds tighter than ||, so this passes when spare width is at most 2, or
                    // when it is under 36 and the bar is not exactly 470 wide. E.g. a grid of 500
                    // and a bar of 480 leaves 20, which passes.
                    if (TopLeftCommandGrid.ActualWidth - TopLeftCommandBar.ActualWidth <= 2.0 ||
                        (TopLeftCommandGrid.ActualWidth - TopLeftCommandBar.ActualWidth) < 36.0 && TopLeftCommandBar.ActualWidth != 470.0)
                    {
                        if (CanFitButtons() && ShowVirtualHorizonToggleButton.Visibility == Visibility.Visible)
                        {
                            ShowVirtualHorizonToggleButton.SetTertiaryVisible(false);
                        }
                    }
                }
            }
        }




        private bool CanFitButtons()
        {
            // Starts from 36 units, and each counted toggle button adds its Width plus 10. E.g.
            // three 40-wide buttons give 36 + 150 = 186, which fits a grid 200 wide.
            double lengthOfCompressedButtons = 36;

            foreach (var ctrl in TopLeftCommandBar.Children)
            {
                if (ctrl is ToggleButton toggleButton)
                {
                    // A button counts if it is visible or its tertiary flag is false. Children
                    // that are not ToggleButtons add nothing.
                    if (toggleButton.IsVisible == true || toggleButton.GetTertiaryVisible() == false)
                    {
                        lengthOfCompressedButtons += toggleButton.Width + 10.0;
                    }
                }
            }

            return TopLeftCommandGrid.ActualWidth > lengthOfCompressedButtons;
        }



        /// <summary>
        /// Assign layout to matching toggle buttons.
        /// </summary>
        private async Task SetLayoutAsync(bool is_width_increased = false)
        {
            // Handle Width increased.
            if (is_width_increased)
            {
                // Starting at 1 leaves the first child alone. The grow pass walks forward from it.
                int index = 1;
                while (HaveExtraSpaceForButton && index < TopLeftCommandBar.Children.Count)
                {
                    var child = TopLeftCommandBar.Children[index];
                    if (child is ToggleButton)
                    {
                        child.SetTertiaryVisible(true);
                        // The short await yields to the dispatcher between buttons, so the loop
                        // condition reads the widths again after each change.
                        await Task.Delay(1);
                    }
                    index++;
                }
            }
            else  // Handles Width decreased.
            {
                // The shrink pass walks back from the last child and stops before index 0, so
                // buttons nearest the end change first.
                int index = TopLeftCommandBar.Children.Count - 1;
                while (IsOverlapping && index > 0)
                {

                    var child = TopLeftCommandBar.Children[index];

                    if (child is ToggleButton)
                    {
                        child.SetTertiaryVisible(false);
                        await Task.Delay(1);
                    }
                    index--;
                }
            }
        }


        private void HiddenButtonsExpander_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Tab is swallowed while the drop-down is open, so focus does not move away.
            if (HiddenButtonsExpander.IsDropDownOpen == true && e.Key == Key.Tab)
            {
                e.Handled = true;
            }

            if (HiddenButtonsExpander.IsDropDownOpen == true && e.Key == Key.Space)
            {
                // Only the first eight containers are checked. A highlighted item's ToggleButton
                // content is toggled, and negating a null IsChecked leaves it null.
                var index = 0;
                while (index < 8)
                {
                    var currentItem = HiddenButtonsExpander.ItemContainerGenerator.ContainerFromIndex(index) as ComboBoxItem;
                    if (currentItem.IsHighlighted)
                    {
                        ((ToggleButton)currentItem.Content).IsChecked = !((ToggleButton)currentItem.Content).IsChecked;
                    }
                    index++;
                }

                e.Handled = true;
                if (HiddenButtonsExpander.IsDropDownOpen)
                {
                    HiddenButtonsExpander.IsDropDownOpen = false;
                }
            }
        }

        private async void HiddenButtonsExpander_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            if (HiddenButtonsExpander.IsDropDownOpen)
            {
                // Closing only after 250 ms leaves the press and its release to be handled while
                // the list is still open.
                await Task.Delay(250);
                HiddenButtonsExpander.IsDropDownOpen = false;
            }
        }


    }
}
