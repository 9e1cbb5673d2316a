/*
 * Touch on the live image. A click on the image, without a drag, picks a point: while spot white
 * balance is on, the camera measures white balance there; otherwise the live-view setting
 * FocusTouch decides whether the point only moves the AF area, also starts autofocus, or starts
 * autofocus and then releases the shutter. The point is converted from the image's own
 * coordinates to the camera's display area. IsSpotWhiteBalance switches the camera's spot white
 * balance mode on and off; the camera reports back through UpdateSpotWbState and the live-view
 * header.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NXTether.Model;

namespace NXTether.ViewModel
{
    public sealed class TouchNavigation : NavigationBase
    {
        private bool _isSpotWhiteBalance;

        /// <summary>
        /// True while the camera allows spot white balance mode to be set.
        /// </summary>
        private bool _spotWbOperable;

        public TouchNavigation(LvViewModel lvViewModel) : base(lvViewModel) { }

        /// <summary>
        /// A move of more than 5 units between press and release is a drag and picks no point.
        /// </summary>
        protected override double MinimumMovement => 5;

        /// <summary>
        /// Touch acts while live view is on and either spot white balance is on or a touch
        /// action is chosen.
        /// </summary>
        public override bool IsNavigationEnabled =>
            LvViewModel.IsLiveViewOn && (IsSpotWhiteBalance || LvViewModel.FocusTouch != FocusTouch.NoAction);

        /// <summary>
        /// Spot white balance mode. Setting a new value switches the camera's mode when the camera
        /// allows it; the camera's own reports go through <see cref="UpdateSpotWbState"/>.
        /// </summary>
        public bool IsSpotWhiteBalance
        {
            get => _isSpotWhiteBalance;
            set
            {
                if (value == _isSpotWhiteBalance)
                {
                    return;
                }
                if (_spotWbOperable && LvViewModel.IsConnected)
                {
                    LvViewModel.BellerioManager.SetCapability("SpotWBMode", value ? 1u : 0u);
                }
                SetSpotWhiteBalance(value);
            }
        }

        /// <summary>
        /// Asks the camera whether spot white balance mode can be set now.
        /// </summary>
        public void CheckCapability()
        {
            _spotWbOperable = LvViewModel.BellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_SpotWBMode, eNkMAIDCapOperation.kNkMAIDCapOperation_Set)
                == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        /// <summary>
        /// Reads the camera's spot white balance mode without writing it back.
        /// </summary>
        public void UpdateSpotWbState()
        {
            if (LvViewModel.BellerioManager.GetCapability(out int mode, out string[] values, "SpotWBMode") == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                SetSpotWhiteBalance(mode != 0);
            }
        }

        public void OnCamera_Connected()
        {
            CheckCapability();
            UpdateSpotWbState();
        }

        public void OnCamera_Disconnected()
        {
            _spotWbOperable = false;
            SetSpotWhiteBalance(false);
        }

        /// <summary>
        /// Moves the AF area to the camera display point (<paramref name="x"/>, <paramref name="y"/>)
        /// and, unless FocusTouch is MoveFocus, starts autofocus there; with
        /// MoveAutoFocusAndCapture the shutter is then released. <paramref name="position"/> is
        /// the same point in the view's coordinates and is not sent to the camera.
        /// </summary>
        public void ExecuteAutoFocus(uint x, uint y, Point position)
        {
            if (!LvViewModel.IsConnected)
            {
                return;
            }
            LvViewModel.BellerioManager.SetCapability("ContrastAFArea", x, (double)y);
            if (LvViewModel.FocusTouch == FocusTouch.MoveFocus)
            {
                return;
            }
            if (LvViewModel.AutoFocusCommand.CanExecute(null))
            {
                LvViewModel.AutoFocusCommand.Execute(null);
            }
            if (LvViewModel.FocusTouch == FocusTouch.MoveAutoFocusAndCapture)
            {
                var release = LvViewModel.VMBellerioManager.Cmd_Btn_Release_Click;
                if (release != null && release.CanExecute(null))
                {
                    release.Execute(null);
                }
            }
        }

        private void SetSpotWhiteBalance(bool value)
        {
            if (value == _isSpotWhiteBalance)
            {
                return;
            }
            _isSpotWhiteBalance = value;
            OnPropertyChanged(nameof(IsSpotWhiteBalance));
            OnPropertyChanged(nameof(IsNavigationEnabled));
        }

        protected override void OnMouseDown(Image image, Point position) { }

        protected override void OnMouseMove(Image image, Point position) { }

        protected override void OnMouseLeave() { }

        /// <summary>
        /// A release without a drag picks the point under the pointer.
        /// </summary>
        protected override void OnMouseUp(Image image, Point position)
        {
            if (ShowAsDragged || image.ActualWidth <= 0 || image.ActualHeight <= 0)
            {
                return;
            }
            Rect display = CameraDataManager.DisplayRectangle;
            double x = display.Left + position.X / image.ActualWidth * display.Width;
            double y = display.Top + position.Y / image.ActualHeight * display.Height;
            if (x <= 0 || y <= 0)
            {
                return;
            }

            if (IsSpotWhiteBalance)
            {
                LvViewModel.BellerioManager.SetCapability("SpotWBChangeArea", Convert.ToUInt32(x), Math.Round(y));
            }
            else if (LvViewModel.FocusTouch != FocusTouch.NoAction)
            {
                ExecuteAutoFocus(Convert.ToUInt32(x), Convert.ToUInt32(y), position);
            }
        }
    }
}
