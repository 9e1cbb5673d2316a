/*
 * Switches the live-view image size between XGA and VGA according to the window's actual size. The
 * cached DisplayMode is updated only when the camera accepts the change, so an unchanged mode is
 * not resent.
 */
using NXTether.Model;
using System;
using System.Windows;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    public class UpdateResolution : ICommand
    {
        public const double ThresholdWidth = 1440;
        public const double ThresholdHeight = 900;

        public event EventHandler CanExecuteChanged { add { } remove { } }

        /// <summary>
        /// Starts at the enum's default value until a set call succeeds.
        /// </summary>
        private DisplayMode DisplayMode { get; set; }

        public bool CanExecute(object parameter) => parameter is Window;

        public void Execute(object parameter)
        {
            if (!(parameter is Window window))
                return;
            // Both dimensions must exceed the thresholds: 1920x1080 selects XGA, while 1440x1080
            // falls to VGA because the width is not above 1440.
            if (window.ActualWidth > ThresholdWidth && window.ActualHeight > ThresholdHeight && DisplayMode != DisplayMode.XGA)
            {
                if (SetDisplayMode(DisplayMode.XGA, window))
                {
                    DisplayMode = DisplayMode.XGA;
                }
            }
            else if (window.ActualWidth <= ThresholdWidth || window.ActualHeight <= ThresholdHeight)
            {
                if (DisplayMode != DisplayMode.VGA)
                {
                    if (SetDisplayMode(DisplayMode.VGA, window))
                    {
                        DisplayMode = DisplayMode.VGA;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without contacting the camera when the window's DataContext is not an
        /// LvViewModel, which leaves the cached mode unchanged so a later call tries again.
        /// </summary>
        private bool SetDisplayMode(DisplayMode displayMode, Window window)
        {
            if (!(window.DataContext is LvViewModel viewModel))
                return false;
            // The enum value is cast to uint and passed as the capability value.
            var result = viewModel.BellerioManager.SetCapability("LiveViewImageSize", (uint)displayMode, 0);
            return result == eNkMAIDResult.kNkMAIDResult_NoError;
        }
    }
}
