/*
 * Adapts a status bar's grid columns and panels to its width and to the camera's capture mode.
 * After initialization it waits 100 ms and reads an LvViewModel from the DataContext. It then
 * reruns the layout whenever the manager's IsMovieMode, IsRecording or CaptureState changes, or
 * the bar's width changes. Each pass first resets to the full photo or full movie layout, then
 * narrows columns, hides tertiary content or centers the status panel by width thresholds. Because
 * of that reset, nothing from a narrower pass lingers when the bar widens again.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NXTether.ViewModel;
using NXTether.Extensions;
using static NXTether.CustomUserControl.TimeInfoIndicator;
using NXTether.CustomUserControl;

namespace NXTether.Views.LiveViewComponents {
    /// <summary>
    /// Interaction logic for Infobar.xaml
    /// </summary>
    public partial class Infobar : Border {
        #region first define widht
        /// <summary>
        /// Fixed pixel widths given to grid columns. CameraInfoWidth is both the full left column
        /// width and the lowest width at which photo-mode narrowing applies.
        /// </summary>
        private const double AudioLevelMeterWidth = 333;
        private const double IndicatorWidth = 172;
        private const double IndicatorPanelWidth = 505;
        private const double CameraInfoWidth = 610;
        private const double TimeIndicatorWidth = 240; //when showing timer only
        #endregion

        #region Possible Mode and its width
        /// <summary>
        /// Movie-mode thresholds compared with the actual width: above MovieFullWidth the full
        /// layout is used, above MovieCompactWidth the compact one, and otherwise the minimal one.
        /// </summary>
        private const double MovieFullWidth = 1355;
        private const double MovieCompactWidth = 1183;
        private const double MovieMinimalWidth = 418 + 155;
        #endregion

        public Infobar() {
            InitializeComponent();
        }

        /// <summary>
        /// The 100 ms delay does not block initialization. If the DataContext is not an LvViewModel
        /// after the delay, no handlers are attached and SetLayout is never called from here.
        /// </summary>
        protected override async void OnInitialized(EventArgs arg) {
            base.OnInitialized(arg);
            await Task.Delay(100);
            var dc = DataContext as LvViewModel;

            if (dc != null) {
                // A change to IsRecording triggers a recompute even though the layout reads only
                // IsMovieMode and CaptureState.
                dc.VMBellerioManager.PropertyChanged += (s, e) => {
                    if (e.PropertyName == nameof(dc.VMBellerioManager.IsMovieMode) || e.PropertyName == nameof(dc.VMBellerioManager.IsRecording) || e.PropertyName == nameof(dc.VMBellerioManager.CaptureState)) {
                        SetLayout();
                    }
                };

                this.SizeChanged += (s, e) => {
                    if (e.WidthChanged) {
                        SetLayout();
                    }
                };

                SetLayout();
                SetLayout(ActualWidth, dc.VMBellerioManager.IsMovieMode, dc.VMBellerioManager.CaptureState);
            }
        }

        /// <summary>
        /// Runs through the application dispatcher before touching controls, so it also works when
        /// PropertyChanged is raised off the UI thread. It rereads the DataContext on each call.
        /// </summary>
        private void SetLayout() {
            Application.Current.Dispatcher.Invoke(() => {
                var dc = DataContext as LvViewModel;
                if (dc != null) {
                    SetLayout(ActualWidth, dc.VMBellerioManager.IsMovieMode, dc.VMBellerioManager.CaptureState);
                }
            });
        }

        /// <summary>
        /// Movie mode picks one of three layouts by width alone. For example, 1200 is above 1183
        /// but not above 1355, so the compact layout is used, and exactly 1355 is also compact.
        /// Photo mode always starts from the full photo layout and then narrows it.
        /// </summary>
        private void SetLayout(double width, bool isMovieMode, CaptureState captureState) {
            var w = width;
            if (isMovieMode) {
                if (width > MovieFullWidth) {
                    SetMovieFullMode();
                } else if (width <= MovieFullWidth && width > MovieCompactWidth) {
                    SetMovieModeCompactMode();
                } else {
                    SetMovieModeMinimalMode();
                }
            } else {
                SetPhotoFullMode();
                if (ShowIndicator(captureState)) {
                    // Bracketing, interval, focus-shift and pixel-shift states get the
                    // column-shrinking treatment. Other indicator states, such as
                    // CameraDisconnected, MovieStandBy or Recording, take the else branch.
                    if (captureState == CaptureState.BracketingWaiting ||
                    captureState == CaptureState.BracketingShooting ||
                    captureState == CaptureState.IntervalShooting ||
                    captureState == CaptureState.FocusShiftShooting ||
                    captureState == CaptureState.PixelShiftWaiting ||
                    captureState == CaptureState.PixelShiftShooting) {
                        // Between 782 and 1022, the left column shrinks by the shortfall from
                        // 1022. At 1000 it becomes 588 and the indicators stay. At 900 it becomes
                        // 488 and indicator columns 1 and 2 collapse. At 850 it becomes 438, the
                        // left and right columns collapse too, and the status panel is centered.
                        if (width < 1022 && width >= 782) {
                            w = (1022 - width);
                            if (CameraInfoWidth - w > 0) {
                                LeftColumn.Width = new GridLength(CameraInfoWidth - w, GridUnitType.Pixel);
                                if (CameraInfoWidth - w <= 540 && CameraInfoWidth - w > 482) {
                                    IndicatorColumn1.Width = new GridLength(0, GridUnitType.Pixel);
                                    IndicatorColumn2.Width = new GridLength(0, GridUnitType.Pixel);
                                    IndicatorColumn3.Width = new GridLength(28, GridUnitType.Pixel);
                                } else if (CameraInfoWidth - w <= 482) {
                                    IndicatorColumn1.Width = new GridLength(0, GridUnitType.Pixel);
                                    IndicatorColumn2.Width = new GridLength(0, GridUnitType.Pixel);
                                    IndicatorColumn3.Width = new GridLength(28, GridUnitType.Pixel);

                                    StatusPanel.HorizontalAlignment = HorizontalAlignment.Center;
                                    // Overrides the width set just above, so the camera info
                                    // column is hidden entirely.
                                    LeftColumn.Width = new GridLength(0, GridUnitType.Pixel);
                                    RightColumn.Width = new GridLength(0, GridUnitType.Pixel);
                                    CameraSettingPanel.SetTertiaryVisible(false);
                                }
                            }
                        } else if (width < 782 && width >= CameraInfoWidth) {
                            IndicatorColumn1.Width = new GridLength(0, GridUnitType.Pixel);
                            IndicatorColumn2.Width = new GridLength(0, GridUnitType.Pixel);
                            IndicatorColumn3.Width = new GridLength(28, GridUnitType.Pixel);

                            StatusPanel.HorizontalAlignment = HorizontalAlignment.Center;
                            LeftColumn.Width = new GridLength(0, GridUnitType.Pixel);
                            RightColumn.Width = new GridLength(0, GridUnitType.Pixel);
                            CameraSettingPanel.SetTertiaryVisible(false);
                        }
                    } else {
                        // Other indicator states between 782 and 1022 hide the tertiary time info
                        // and release the middle column's minimum. Between 610 and 782 they also
                        // collapse indicator columns 1 and 2.
                        if (width < 1022 && width >= 782) {
                            TimeInfoIndicator.SetTertiaryVisible(false);
                            MiddleColumn.MinWidth = 0;
                        } else if (width < 782 && width >= CameraInfoWidth) {
                            TimeInfoIndicator.SetTertiaryVisible(false);
                            IndicatorColumn1.Width = new GridLength(0, GridUnitType.Pixel);
                            IndicatorColumn2.Width = new GridLength(0, GridUnitType.Pixel);
                            IndicatorColumn3.Width = new GridLength(28, GridUnitType.Pixel);
                            MiddleColumn.MinWidth = 0;
                        }
                    }
                } else {
                    // Without an indicator, the middle column's minimum is always released. Below
                    // 782, with no lower bound, indicator columns 1 and 2 collapse and the
                    // tertiary time info is hidden.
                    MiddleColumn.MinWidth = 0;
                    if (width < 782) {
                        IndicatorColumn1.Width = new GridLength(0, GridUnitType.Pixel);
                        IndicatorColumn2.Width = new GridLength(0, GridUnitType.Pixel);
                        IndicatorColumn3.Width = new GridLength(28, GridUnitType.Pixel);
                        TimeInfoIndicator.SetTertiaryVisible(false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only for PhotoStandby, SingleShooting and ContinousShooting. Every other
        /// state, listed or not (BracketingShooting included), falls through to default and returns
        /// true.
        /// </summary>
        private bool ShowIndicator(CaptureState captureState) {
            switch (captureState) {
                case CaptureState.PhotoStandby:
                case CaptureState.SingleShooting:
                case CaptureState.ContinousShooting:
                    return false;
                case CaptureState.CameraDisconnected:
                case CaptureState.MovieStandBy:
                case CaptureState.IntervalShooting:
                case CaptureState.BracketingWaiting:
                case CaptureState.PixelShiftShooting:
                case CaptureState.PixelShiftWaiting:
                case CaptureState.FocusShiftShooting:
                case CaptureState.Recording:
                default:
                    return true;
            }
        }


        /// <summary>
        /// Baseline for every photo-mode pass: no audio meter column, both indicator columns at 72,
        /// full camera info width, a stretched status panel and all tertiary content shown.
        /// </summary>
        private void SetPhotoFullMode() {
            IndicatorColumn0.Width = new GridLength(0, GridUnitType.Pixel);
            IndicatorColumn1.Width = new GridLength(72, GridUnitType.Pixel);
            IndicatorColumn2.Width = new GridLength(72, GridUnitType.Pixel);
            IndicatorColumn3.Width = new GridLength(28, GridUnitType.Pixel);
            RightColumn.Width = new GridLength(IndicatorWidth, GridUnitType.Pixel); //takes 72+ 72 + 28 
            MiddleColumn.MinWidth = TimeIndicatorWidth;
            LeftColumn.Width = new GridLength(CameraInfoWidth, GridUnitType.Pixel);
            StatusPanel.HorizontalAlignment = HorizontalAlignment.Stretch;

            TimeInfoIndicator.SetTertiaryVisible(true);
            CameraSettingPanel.SetTertiaryVisible(true);
        }

        /// <summary>
        /// Baseline for movie mode and the starting point of the compact and minimal layouts. It
        /// adds the audio meter column and widens the right column to IndicatorPanelWidth.
        /// </summary>
        private void SetMovieFullMode() {
            IndicatorColumn0.Width = new GridLength(AudioLevelMeterWidth, GridUnitType.Pixel);
            IndicatorColumn1.Width = new GridLength(72, GridUnitType.Pixel);
            IndicatorColumn2.Width = new GridLength(72, GridUnitType.Pixel);
            IndicatorColumn3.Width = new GridLength(28, GridUnitType.Pixel);
            RightColumn.Width = new GridLength(IndicatorPanelWidth, GridUnitType.Pixel);
            MiddleColumn.MinWidth = TimeIndicatorWidth;
            LeftColumn.Width = new GridLength(CameraInfoWidth, GridUnitType.Pixel);
            StatusPanel.HorizontalAlignment = HorizontalAlignment.Stretch;

            TimeInfoIndicator.SetTertiaryVisible(true);
            CameraSettingPanel.SetTertiaryVisible(true);
        }

        /// <summary>
        /// Starts from the full movie layout, then drops indicator columns 1 and 2 and shrinks the
        /// right column to the audio meter's width. The camera info column keeps its full width.
        /// </summary>
        private void SetMovieModeCompactMode() {
            SetMovieFullMode();
            IndicatorColumn0.Width = new GridLength(AudioLevelMeterWidth, GridUnitType.Pixel);
            IndicatorColumn1.Width = new GridLength(0, GridUnitType.Pixel);
            IndicatorColumn2.Width = new GridLength(0, GridUnitType.Pixel);
            IndicatorColumn3.Width = new GridLength(28, GridUnitType.Pixel);

            RightColumn.Width = new GridLength(AudioLevelMeterWidth, GridUnitType.Pixel);
            CameraSettingPanel.SetTertiaryVisible(true);
        }

        /// <summary>
        /// Same as the compact layout, but it also hides the camera info column and its tertiary
        /// settings and centers the status panel.
        /// </summary>
        private void SetMovieModeMinimalMode() {
            SetMovieFullMode();
            IndicatorColumn0.Width = new GridLength(AudioLevelMeterWidth, GridUnitType.Pixel);
            IndicatorColumn1.Width = new GridLength(0, GridUnitType.Pixel);
            IndicatorColumn2.Width = new GridLength(0, GridUnitType.Pixel);
            IndicatorColumn3.Width = new GridLength(28, GridUnitType.Pixel);


            StatusPanel.HorizontalAlignment = HorizontalAlignment.Center;
            LeftColumn.Width = new GridLength(0, GridUnitType.Pixel);
            RightColumn.Width = new GridLength(AudioLevelMeterWidth, GridUnitType.Pixel);
            CameraSettingPanel.SetTertiaryVisible(false);
        }
    }
}
