/*
 * Forwards capability checks and loads to per-feature capability objects, and derives one
 * CaptureState from the connection, recording, special-shooting, capture, bracketing and
 * pixel-shift inputs. The status texts, frame counters, visibility flags, exit permission and tray
 * icon all switch on that derived state. They are computed on every read and never cached, so the
 * UI only sees new values when a change notification is raised. The start and completion handlers
 * set the underlying flags first and then call RefreshCaptureStates. That method raises the
 * notifications for the derived properties, rebuilds the status message, and updates suppression
 * and the tray icon.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using NXTether.CustomUserControl;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using System.Collections.Concurrent;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        public void CheckPhotoFlashMaxAutoSensitivity(object obj = null)
        {
            PhotoFlashMaxAutoSensitivityCapability.CheckForCapability();
        }

        public void LoadPhotoFlashMaxAutoSensitivity(object obj = null)
        {
            PhotoFlashMaxAutoSensitivityCapability.OnCapabilityStateChange();
        }

        public void CheckPhotoWBPresetComments(object obj = null)
        {
            PhotoWBPresetCommentsCapability.CheckForCapability();
        }

        public void LoadPhotoWBPresetComments(object obj = null)
        {
            PhotoWBPresetCommentsCapability.OnCapabilityStateChange();
        }

        public void CheckMovieWBPresetComments(object obj = null)
        {
            MovieWBPresetCommentsCapability.CheckForCapability();
        }

        public void LoadMovieWBPresetComments(object obj = null)
        {
            MovieWBPresetCommentsCapability.OnCapabilityStateChange();
        }

        public void CheckPhotoSkinSoftening(object obj = null)
        {
            PhotoSkinSofteningCapability.CheckForCapability();
        }

        public void LoadPhotoSkinSoftening(object obj = null)
        {
            PhotoSkinSofteningCapability.OnCapabilityStateChange();
        }

        public void CheckMovieSkinSoftening(object obj = null)
        {
            MovieSkinSofteningCapability.CheckForCapability();
        }

        public void LoadMovieSkinSoftening(object obj = null)
        {
            MovieSkinSofteningCapability.OnCapabilityStateChange();
        }

        public void CheckPhotoPortraitImpression(object obj = null)
        {
            PhotoPortraitImpressionBalanceCapability.CheckForCapability();
        }

        public void LoadPhotoPortraitImpression(object obj = null)
        {
            PhotoPortraitImpressionBalanceCapability.OnCapabilityStateChange();
        }

        public void CheckMoviePortraitImpression(object obj = null)
        {
            MoviePortraitImpressionBalanceCapability.CheckForCapability();
        }

        public void LoadMoviePortraitImpression(object obj = null)
        {
            MoviePortraitImpressionBalanceCapability.OnCapabilityStateChange();
        }

        public void CheckMoviePortraitImpressionDataSet(object obj = null)
        {
            PortraitImpressionBalanceDataSetCapability.CheckForCapability();
        }

        public void LoadMoviePortraitImpressionDataSet(object obj = null)
        {
            PortraitImpressionBalanceDataSetCapability.OnCapabilityStateChange();
        }

        public void CheckMonitorStatus(object obj = null)
        {
            MonitorStatusCapability.CheckForCapability();
        }

        public void LoadMonitorStatus(object obj = null)
        {
            MonitorStatusCapability.OnCapabilityStateChange();
        }

        public void CheckExternalHdmi(object obj = null)
        {
            ExternalHdmiCapability.CheckForCapability();
        }

        public void LoadExternalHdmi(object obj = null)
        {
            ExternalHdmiCapability.OnCapabilityStateChange();
        }

        public void CheckCardSlot(object obj = null)
        {
            CardSlotCapability.CheckForCapability();
        }

        public void LoadCardSlot(object obj = null)
        {
            CardSlotCapability.OnCapabilityStateChange();
        }

        public void CheckSelectedCardSlot(object obj = null)
        {
            SelectedCardSlotCapability.CheckForCapability();
        }

        public void LoadSelectedCardSlot(object obj = null)
        {
            SelectedCardSlotCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// Power zoom exposes only the check step here. Its position has a separate Check/Load pair
        /// on PowerZoomPositionCapability further down.
        /// </summary>
        public void CheckPowerZoom(object obj = null)
        {
            PowerZoomCapability.CheckForCapability();
        }

        public void CheckFocalLength(object obj = null)
        {
            FocalLengthCapability.CheckForCapability();
        }

        public void LoadFocalLength(object obj = null)
        {
            FocalLengthCapability.OnCapabilityStateChange();
        }

        public void LoadU1(object obj = null)
        {
            U1ExposureCapability.OnCapabilityStateChange();
        }

        public void CheckU1(object obj = null)
        {
            U1ExposureCapability.CheckForCapability();
        }

        public void LoadU2(object obj = null)
        {
            U2ExposureCapability.OnCapabilityStateChange();
        }

        public void CheckU2(object obj = null)
        {
            U2ExposureCapability.CheckForCapability();
        }

        public void LoadU3(object obj = null)
        {
            U3ExposureCapability.OnCapabilityStateChange();
        }

        public void CheckU3(object obj = null)
        {
            U3ExposureCapability.CheckForCapability();
        }

        public void LoadU4(object obj = null)
        {
            U4ExposureCapability.OnCapabilityStateChange();
        }

        public void CheckU4(object obj = null)
        {
            U4ExposureCapability.CheckForCapability();
        }

        public void LoadSpecialShooting(object obj = null)
        {
            SpecialShootingCapability.OnCapabilityStateChange();
        }

        public void CheckSpecialShooting(object obj = null)
        {
            SpecialShootingCapability.CheckForCapability();
        }

        public void LoadMirrorUpStatus(object obj = null)
        {
            MirrorUpStatusCapability.OnCapabilityStateChange();
        }

        public void CheckMirrorUpStatus(object obj = null)
        {
            MirrorUpStatusCapability.CheckForCapability();
        }

        /// <summary>
        /// The continuous shoot count feeds ContinuousRemainingShots. Reloading it changes what
        /// ShowLongStatus and LongStatus compute, but they are only re-read after
        /// RefreshCaptureStates raises ShowLongStatus.
        /// </summary>
        public void LoadContinousShooting(object obj = null)
        {
            ContinuousShootCountCapability.OnCapabilityStateChange();
        }

        public void LoadPhotoFocusPointLock(object obj = null)
        {
            PhotoFocusPointLockCapability.OnCapabilityStateChange();
        }

        public void LoadMovieFocusPointLock(object obj = null)
        {
            MovieFocusPointLockCapability.OnCapabilityStateChange();
        }

        public void LoadPhotoFlickerReduction(object obj = null)
        {
            PhotoFlickerReductionCapability.OnCapabilityStateChange();
        }

        public void LoadMovieFlickerReduction(object obj = null)
        {
            MovieFlickerReductionCapability.OnCapabilityStateChange();
        }

        public void LoadDropFrame(object obj = null)
        {
            DropFrameCapability.OnCapabilityStateChange();
        }

        public void CheckViewMode(object obj = null)
        {
            ViewModeCapability.CheckForCapability();
        }

        public void LoadViewMode(object obj = null)
        {
            ViewModeCapability.OnCapabilityStateChange();
        }

        public void CheckMovieShutterMode(object obj = null)
        {
            MovieShutterModeCapability.CheckForCapability();
        }

        public void LoadMovieShutterMode(object obj = null)
        {
            MovieShutterModeCapability.OnCapabilityStateChange();
        }

        public void CheckMovieShutterAngle(object obj = null)
        {
            MovieShutterAngleCapability.CheckForCapability();
        }

        public void LoadMovieShutterAngle(object obj = null)
        {
            MovieShutterAngleCapability.OnCapabilityStateChange();
        }

        public void LoadPixelShiftStatus(object obj = null)
        {
            PixelShiftStatusCapability.OnCapabilityStateChange();
        }

        public void CheckPixelShiftStatus(object obj = null)
        {
            PixelShiftStatusCapability.CheckForCapability();
        }

        public void LoadPixelShiftMode(object obj = null)
        {
            PixelShiftShootingModeCapability.OnCapabilityStateChange();
        }

        public void CheckPixelShiftMode(object obj = null)
        {
            PixelShiftShootingModeCapability.CheckForCapability();
        }

        public void LoadPixelShiftDelay(object obj = null)
        {
            PixelShiftDelayCapability.OnCapabilityStateChange();
        }

        public void CheckPixelShiftDelay(object obj = null)
        {
            PixelShiftDelayCapability.CheckForCapability();
        }

        public void LoadPixelShiftShots(object obj = null)
        {
            PixelShiftShotsCapability.OnCapabilityStateChange();
        }

        public void CheckPixelShiftShots(object obj = null)
        {
            PixelShiftShotsCapability.CheckForCapability();
        }

        public void LoadPixelShiftInterval(object obj = null)
        {
            PixelShiftIntervalCapability.OnCapabilityStateChange();
        }

        public void CheckPixelShiftInterval(object obj = null)
        {
            PixelShiftIntervalCapability.CheckForCapability();
        }

        public void LoadLensId(object obj = null)
        {
            LensIdCapability.OnCapabilityStateChange();
        }

        public void CheckLensId(object obj = null)
        {
            LensIdCapability.CheckForCapability();
        }

        public void LoadPowerZoomPosition(object obj = null)
        {
            PowerZoomPositionCapability.OnCapabilityStateChange();
        }

        public void CheckPowerZoomPosition(object obj = null)
        {
            PowerZoomPositionCapability.CheckForCapability();
        }

        public void LoadDehazeMode(object obj = null)
        {
            DehazeModeCapability.OnCapabilityStateChange();
        }

        public void CheckDehazeMode(object obj = null)
        {
            DehazeModeCapability.CheckForCapability();
        }

        public void LoadSelfTimerStatus(object obj = null)
        {
            SelfTimerStatusCapability.OnCapabilityStateChange();
        }

        public void CheckSelfTimerStatus(object obj = null)
        {
            SelfTimerStatusCapability.CheckForCapability();
        }

        /// <summary>
        /// Clamps the camera's reported count to Release_TopValue. For example, with a top value of
        /// 100, a state of 250 yields 100, while a state of 37 yields 37 unchanged.
        /// </summary>
        public int ContinuousRemainingShots
        {
            get { return (ContinuousShootCountCapability.CurrentState >= (int)Release_TopValue) ? (int)Release_TopValue : (int)ContinuousShootCountCapability.CurrentState; }
        }

        /// <summary>
        /// All four conditions must hold. The save media must not be the card, the camera must not
        /// run its own continuous shoot, the remaining count must not go below the shots counted so
        /// far, and the state must be ContinousShooting. With 20 remaining and iContinuousShootCnt
        /// 5, the difference is 15, which passes the check.
        /// </summary>
        public bool ShowLongStatus
        {
            get
            {
                return (TxtBlk_SaveMedia != TxtBlk_Card && !IsCameraContinousShoot &&
                   (ContinuousRemainingShots - (int)iContinuousShootCnt) >= 0 && CaptureState == CaptureState.ContinousShooting);
            }
        }

        /// <summary>
        /// Shows the same difference that ShowLongStatus tests, between two localized strings, for
        /// example transfer text, then 15, then remaining text. It does not clamp the value itself,
        /// so it relies on ShowLongStatus to keep a negative number off screen.
        /// </summary>
        public string LongStatus
        {
            get
            {
                return String.Format("{0} {1} {2}", BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INFO_TRANSFER), (ContinuousRemainingShots - (int)iContinuousShootCnt), BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INFO_REMAINING));
            }
        }

        /// <summary>
        /// Decides whether the frame counter area is shown. Interval, bracketing and pixel-shift
        /// states show it, and ContinousShooting does not. Focus shift shows it only when saving to
        /// the computer rather than the card. This roughly mirrors ShowSlotIndicator below.
        /// </summary>
        public bool ShowStatusPartOne
        {
            get
            {
                switch (CaptureState)
                {
                    case CaptureState.ContinousShooting:
                        return false;
                    case CaptureState.IntervalShooting:
                    case CaptureState.BracketingShooting:
                    case CaptureState.BracketingWaiting:
                    case CaptureState.PixelShiftShooting:
                    case CaptureState.PixelShiftWaiting:
                        return true;
                    case CaptureState.FocusShiftShooting:
                        return !IsCard;
                    case CaptureState.CameraDisconnected:
                    case CaptureState.Recording:
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Interval, bracketing and pixel-shift states hide the slot indicator because the frame
        /// counter takes its place. Focus shift shows it only for card saving. Continuous shooting
        /// shows it for card saving or camera-side continuous shooting. Every other state,
        /// including standby and SingleShooting, shows it.
        /// </summary>
        public bool ShowSlotIndicator
        {
            get
            {
                switch (CaptureState)
                {
                    case CaptureState.IntervalShooting:
                    case CaptureState.BracketingShooting:
                    case CaptureState.BracketingWaiting:
                    case CaptureState.PixelShiftShooting:
                    case CaptureState.PixelShiftWaiting:
                        return false;
                    case CaptureState.FocusShiftShooting:
                        return IsCard;
                    case CaptureState.ContinousShooting:
                        return IsCard || IsCameraContinousShoot;
                    case CaptureState.CameraDisconnected:
                    case CaptureState.Recording:
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// The second status part appears only for an interval run with a fixed shot count. A
        /// shoot-until-cancelled run has no total to display.
        /// </summary>
        public bool ShowStatusPartTwo
        {
            get
            {
                return !Ischecked_Shootuntilcancelled && CaptureState == CaptureState.IntervalShooting;
            }
        }

        /// <summary>
        /// Continuous shooting returns txt_StatusMessage, which RefreshCaptureStates sets through
        /// UpdatestatusMessage. Interval frame 3 of 10 gives "3/10", or just "3" when shooting
        /// until cancelled. Pixel-shift and focus-shift states give "n/total". Bracketing gives
        /// "BKT 2/5". Standby states, SingleShooting and Recording fall to the default and return
        /// an empty string.
        /// </summary>
        public string ShootingStatus
        {
            get
            {
                switch (CaptureState)
                {
                    case CaptureState.ContinousShooting:
                        return txt_StatusMessage;
                    case CaptureState.IntervalShooting:
                        return Ischecked_Shootuntilcancelled ?
                            String.Format("{0}", CurrentFrame) :
                            String.Format("{0}/{1}", CurrentFrame, TotalFrames);
                    case CaptureState.PixelShiftShooting:
                    case CaptureState.PixelShiftWaiting:
                    case CaptureState.FocusShiftShooting:
                        return String.Format("{0}/{1}", CurrentFrame, TotalFrames);
                    case CaptureState.BracketingShooting:
                    case CaptureState.BracketingWaiting:
                        return String.Format("BKT {0}/{1}", CurrentFrame, TotalFrames);
                    case CaptureState.CameraDisconnected:
                    case CaptureState.Recording:
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Recording shows normal status only while SavingMovie is true. Focus shift and continuous
        /// states follow the same card and camera-continuous tests as ShowSlotIndicator. Standby
        /// and SingleShooting reach the default and return true.
        /// </summary>
        public bool ShowNormalStatus
        {
            get
            {
                switch (CaptureState)
                {
                    case CaptureState.IntervalShooting:
                    case CaptureState.BracketingShooting:
                    case CaptureState.BracketingWaiting:
                        return false;
                    case CaptureState.Recording:
                        return SavingMovie;
                    case CaptureState.FocusShiftShooting:
                        return IsCard;
                    case CaptureState.ContinousShooting:
                        return IsCard || IsCameraContinousShoot;
                    case CaptureState.PixelShiftShooting:
                    case CaptureState.PixelShiftWaiting:
                        return false;
                    case CaptureState.CameraDisconnected:
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// The save destination is judged by comparing the displayed save-media value to the card
        /// value, so IsCard changes only when TxtBlk_SaveMedia changes.
        /// </summary>
        public bool IsCard
        {
            get
            {
                return TxtBlk_SaveMedia == TxtBlk_Card;
            }
        }

        /// <summary>
        /// True only in the one case where focus shift shooting saves to the card.
        /// </summary>
        public bool HideIndicator
        {
            get
            {
                return CaptureState == CaptureState.FocusShiftShooting && IsCard;
            }
        }

        /// <summary>
        /// The order of the checks matters. A disconnected camera always allows exit, even if
        /// recording flags are still set. Spot white-balance standby, active recording and movie
        /// saving each block exit before the state is examined. Shooting states block exit, while
        /// waiting and standby states fall to the default and allow it.
        /// </summary>
        public bool CanExitApplication
        {
            get
            {
                if (!cameraConnected)
                    return true;
                if (SpotWhiteBalanceAccuititionStandBy)
                    return false;
                if (ActualRecording || SavingMovie)
                    return false;
                switch (CaptureState)
                {
                    case CaptureState.SingleShooting:
                    case CaptureState.ContinousShooting:
                    case CaptureState.IntervalShooting:
                    case CaptureState.BracketingShooting:
                    case CaptureState.PixelShiftShooting:
                    case CaptureState.FocusShiftShooting:
                    case CaptureState.Recording:
                        return false;
                    case CaptureState.CameraDisconnected:
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// The setter raises a notification on every assignment, even when the value is unchanged.
        /// RefreshCaptureStates assigns it on every refresh.
        /// </summary>
        public bool ShowBracketing
        {
            get { return _showBracketing; }
            set
            {
                _showBracketing = value;
                raisePropertyChange("ShowBracketing");
            }
        }

        /// <summary>
        /// The setter has no equality guard, so every assignment triggers a full
        /// RefreshCaptureStates. That refresh raises IsCapturing itself and re-derives CaptureState
        /// from the new value. Clearing the flag also clears IsMirrorShooting, so mirror shooting
        /// never outlives a capture.
        /// </summary>
        public bool IsCapturing
        {
            get { return _isCapturing; }
            set
            {
                _isCapturing = value;
                RefreshCaptureStates();
                UpdateSuppression();
                if (!IsCapturing)
                {
                    IsMirrorShooting = false;
                }
            }
        }

        /// <summary>
        /// The guard means repeated assignments of the same value raise no notification and skip
        /// UpdateSuppression.
        /// </summary>
        public bool IsMirrorShooting
        {
            get
            {
                return _isMirrorShooting;
            }
            set
            {
                if (value == _isMirrorShooting)
                {
                    return;
                }
                _isMirrorShooting = value;
                raisePropertyChange("IsMirrorShooting");
                UpdateSuppression();
            }
        }

        /// <summary>
        /// The raw frame comes from the local function and is then clamped to the range 0 to
        /// totalFrames. The exception is a shoot-until-cancelled interval run, which has no real
        /// upper bound. For example, with a total of 10 and a count of 12, the result is 12 when
        /// shooting until cancelled and 10 otherwise.
        /// </summary>
        public int CurrentFrame
        {
            get
            {
                int GetCurrentFrame(int totalFrames, CaptureState state)
                {
                    switch (state)
                    {
                        case CaptureState.IntervalShooting:
                            return iIntervalShootCnt;
                        case CaptureState.BracketingShooting:
                        case CaptureState.BracketingWaiting:
                            // When it is completed, bracketing frames(TotalFrames) will be displayed.
                            switch (BracketingTypeCapability?.CurrentState?.Value)
                            {
                                case "AE & Flash":
                                case "AE Only":
                                case "Flash Only":
                                case "ADL bracketing":
                                    return totalFrames - Convert.ToInt32(BracketingShootCountCapability.LazyDisplayValue) + 1;
                            }
                            return totalFrames;
                        case CaptureState.PixelShiftWaiting:
                            // While pixel shift is only waiting, the configured shot count is
                            // shown as the current frame. This equals TotalFrames in that state,
                            // so the display reads, for example, 16/16.
                            return PixelShiftShotsCapability?.CurrentState?.State ?? 0;
                        case CaptureState.PixelShiftShooting:
                            // During pixel shift shooting, the frame is the total minus
                            // PixelShootingCurrentFrame. A total of 16 with
                            // PixelShootingCurrentFrame 12 gives 4.
                            return totalFrames - PixelShootingCurrentFrame;
                        case CaptureState.FocusShiftShooting:
                            return Convert.ToInt32(iFocusShiftShootCnt);
                        case CaptureState.CameraDisconnected:
                        case CaptureState.Recording:
                        default:
                            return 0;
                    }
                }

                var totalFrames = TotalFrames;
                var state = CaptureState;
                var currentFrame = GetCurrentFrame(totalFrames, state);
                // A negative raw value, for example from a LazyDisplayValue larger than the total,
                // is shown as 0.
                if (currentFrame < 0)
                    return 0;
                if (currentFrame > totalFrames)
                    return state == CaptureState.IntervalShooting && Ischecked_Shootuntilcancelled ?
                        currentFrame : totalFrames;
                return currentFrame;
            }
        }

        /// <summary>
        /// TotalFrames must be read with the same CaptureState as CurrentFrame, because
        /// CurrentFrame clamps against it. When auto bracketing is on, an interval run's total is
        /// the bracketing shots times the number of shots. For example, 3 bracketing shots with 10
        /// shots gives 30.
        /// </summary>
        public int TotalFrames
        {
            get
            {
                switch (CaptureState)
                {
                    case CaptureState.IntervalShooting:
                        return Convert.ToInt32(AutoBracketingCapability?.CurrentState == true ?
                            Bracketing.BracketingShots * TxtNumberofshots : TxtNumberofshots);
                    case CaptureState.BracketingShooting:
                    case CaptureState.BracketingWaiting:
                        return Convert.ToInt32(Bracketing?.BracketingShots ?? 0);
                    case CaptureState.PixelShiftShooting:
                    case CaptureState.PixelShiftWaiting:
                        return PixelShiftShotsCapability?.CurrentState?.State ?? 0;
                    case CaptureState.FocusShiftShooting:
                        return Convert.ToInt32(FocusShift_Numberofshots);
                    case CaptureState.CameraDisconnected:
                    case CaptureState.Recording:
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Raises IntervalTimeDisplay along with the property itself, because that string is
        /// derived from this value and has no setter of its own.
        /// </summary>
        public TimeSpan IntervalShootingRemainingTime
        {
            get
            {
                return _intervalShootingRemainingTime;
            }
            set
            {
                if (value == _intervalShootingRemainingTime)
                {
                    return;
                }
                _intervalShootingRemainingTime = value;
                raisePropertyChange("IntervalShootingRemainingTime");
                raisePropertyChange("IntervalTimeDisplay");
            }
        }

        /// <summary>
        /// The custom TimeSpan format "hh" gives the hours component without days. So 1:02:03 shows
        /// as "01:02:03", and 25 hours shows as "01:00:00".
        /// </summary>
        public string IntervalTimeDisplay { get { return IntervalShootingRemainingTime.ToString("hh\\:mm\\:ss"); } }

        /// <summary>
        /// The branches are tried in precedence order. Disconnected comes first, then recording,
        /// then the special-shooting mode. Next comes active capture, where bracketing is checked
        /// before pixel shift and then the shooting type. Last come the idle states. A
        /// special-shooting mode of Interval reports SingleShooting whether or not a capture is
        /// running. Off or a null state falls through to the later checks.
        /// </summary>
        public CaptureState CaptureState
        {
            get
            {
                if (!cameraConnected)
                {
                    return CaptureState.CameraDisconnected;
                }
                if (IsRecording)
                {
                    return CaptureState.Recording;
                }
                switch (SpecialShootingCapability?.CurrentState?.State)
                {
                    case SpecialShootingMode.Off:
                        break;
                    case SpecialShootingMode.Interval:
                        return CaptureState.SingleShooting;
                    case SpecialShootingMode.FocusShift:
                        return CaptureState.FocusShiftShooting;
                }
                if (IsCapturing)
                {
                    // With auto bracketing on, interval and focus-shift types keep their own
                    // states. Every other type, including continuous and single, reports
                    // BracketingShooting so that the bracketing counters are shown.
                    if (AutoBracketingCapability.CurrentState)
                    {
                        switch (shootingType)
                        {
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeInterval:
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval:
                                return CaptureState.IntervalShooting;
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeFocusShift:
                                return CaptureState.FocusShiftShooting;
                            default:
                                return CaptureState.BracketingShooting;
                        }
                    }
                    else if (PixelShiftShootingModeCapability.On && shootingType == NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypePixelShift)
                    {
                        return CaptureState.PixelShiftShooting;
                    }
                    else
                    {
                        switch (shootingType)
                        {
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeContinuous:
                                return CaptureState.ContinousShooting;
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeInterval:
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval:
                                return CaptureState.IntervalShooting;
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeFocusShift:
                                return CaptureState.FocusShiftShooting;
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypePixelShift:
                                return CaptureState.PixelShiftShooting;
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer:
                            case NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeSingle:
                            default:
                                return CaptureState.SingleShooting;
                        }
                    }
                }
                // Idle condition
                if (IsMovieMode)
                {
                    return CaptureState.MovieStandBy;
                }
                if (AutoBracketingCapability.CurrentState)
                {
                    return CaptureState.BracketingWaiting;
                }
                if (PixelShiftShootingModeCapability.On)
                {
                    return CaptureState.PixelShiftWaiting;
                }
                // nothing else? we must be photo.
                return CaptureState.PhotoStandby;
            }
        }

        /// <summary>
        /// The backing field is set and raised before RefreshCaptureStates runs, so the refresh
        /// already derives CaptureState.Recording. ActualRecording is set only afterwards.
        /// CanExitApplication is still false during the refresh, because the Recording state alone
        /// blocks exit.
        /// </summary>
        private void OnRecordingStarted()
        {
            _isRecording = true;
            raisePropertyChange("IsRecording");
            RefreshCaptureStates();
            ActualRecording = true;
        }
        /// <summary>
        /// Raises a notification for every property derived from CaptureState. Any new property
        /// that reads CaptureState needs its name added here, or the UI will keep showing its old
        /// value. In photo mode, bracketing states build their own padded "BKT n/total" message
        /// from the current counters. Other states delegate the message to UpdatestatusMessage.
        /// Suppression and the tray icon are updated last, against the new state.
        /// </summary>
        private void RefreshCaptureStates()
        {
            raisePropertyChange("IsCapturing");
            raisePropertyChange("CaptureState");
            RefreshShooting();
            raisePropertyChange("IsShooting");
            raisePropertyChange("IsShootingAreaEnabled");
            raisePropertyChange("IsFocusShiftShooting");
            raisePropertyChange("IsIntervalShooting");
            raisePropertyChange("ShowNormalStatus");
            raisePropertyChange("ShowStatusPartOne");
            raisePropertyChange("ShowStatusPartTwo");
            raisePropertyChange("ShowLongStatus");
            raisePropertyChange("CurrentFrame");
            raisePropertyChange("TotalFrames");
            raisePropertyChange("ShowSlotIndicator");
            raisePropertyChange("HideIndicator");
            raisePropertyChange("CanExitApplication");
            raisePropertyChange("PixelShootingInProgress");

            if (!IsMovieMode && (CaptureState == CaptureState.BracketingShooting || CaptureState == CaptureState.BracketingWaiting))
            {
                txt_StatusMessage = String.Format("   BKT {0}/{1}", CurrentFrame, TotalFrames);
                ShowBracketing = true;
            }
            else
            {
                UpdatestatusMessage();
                ShowBracketing = false;
            }

            UpdateSuppression();
            UpdateAppIcon();
        }
        /// <summary>
        /// Raises only the frame counters and the status text. RefreshCaptureStates calls it, and
        /// it can also be called on its own when just the counts move during a run.
        /// </summary>
        private void RefreshShooting() { raisePropertyChange("CurrentFrame"); raisePropertyChange("TotalFrames"); raisePropertyChange("ShootingStatus"); }
        /// <summary>
        /// Mirrors OnRecordingStarted. IsRecording is cleared and refreshed first, and
        /// ActualRecording is cleared after that.
        /// </summary>
        private void OnRecordingCompletion()
        {
                _isRecording = false;
                raisePropertyChange("IsRecording");
                RefreshCaptureStates();
                ActualRecording = false;
        }


        /// <summary>
        /// The shooting type must be stored before IsCapturing is set. The IsCapturing setter
        /// refreshes immediately, and CaptureState reads shootingType while capturing, so reversing
        /// the order would derive the state from the previous run's type.
        /// </summary>
        private void OnShootingStarted(NXTether.Common.eNkMAIDShootingType shootingType)
        {
            this.shootingType = shootingType;

            IsCapturing = true;
        }

        /// <summary>
        /// For interval shooting, the calling thread is blocked for 250 ms before any state is
        /// reset. Everything up to the first await runs synchronously on the caller.
        /// </summary>
        private async void OnShootingCompletion()
        {
            if (shootingType == NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeInterval)
            {
                Thread.Sleep(250);
            }

            // Every shooting the camera reports over, finished or cancelled, returns the controls
            // to the ready state, as a cancelled interval shooting does.
            IsIntervalShootingInProgress = false;
            // Mirror, interval and AF settings are reset before IsCapturing is cleared. The
            // refresh triggered by clearing it then sees these values already reset.
            isMirrorUp = false;
            ResetIntervalShootingParameters();
            SetAFOnOff(Ischecked_btn_AF);
            // The focus-shift flag is cleared through its backing field. Its parameters are reset
            // and UpdateFocusShiftproperty is then called to publish the change.
            if (_Ischecked_CaptureFocusShift)
            {
                _Ischecked_CaptureFocusShift = false;
                ResetFocusShiftParameters();
                UpdateFocusShiftproperty();
            }

            IsCapturing = false;
            // Pixel-shift completion runs only after capture is cleared. At that point
            // CaptureState already reports a waiting or standby state.
            if (shootingType == NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypePixelShift)
            {
                OnPixelShootingCompleted();
            }

            // Every type except interval falls back to Single. After an interval run, the
            // remembered Interval type stays in place until the next OnShootingStarted replaces
            // it.
            if (shootingType != NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeInterval)
            {
                shootingType = NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeSingle;
            }
            // After a one-second delay, the bracketing frames capability reloads its state.
            // Because the method is async void, nothing waits for this step, and any exception it
            // raises cannot be caught by the caller.
            await Task.Delay(1000);
            BracketingFramesCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// An active pixel-shift status always shows the Warning icon, whatever the capture state.
        /// SingleShooting shows Warning only for a self-timer shot. Long-running shooting states
        /// and recording show Warning. Standby, continuous, bracketing and pixel-shift waiting
        /// states show Connected.
        /// </summary>
        private void UpdateAppIcon()
        {
            if (PixelShiftStatusCapability.CurrentState)
            {
                SetTrayIcon("Warning");
                return;
            }
            switch (CaptureState)
            {
                case CaptureState.CameraDisconnected:
                    SetTrayIcon("Error");
                    break;
                case CaptureState.SingleShooting:
                    bool selfTimer = shootingType == NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer;
                    SetTrayIcon(selfTimer ? "Warning" : "Connected");
                    break;
                case CaptureState.IntervalShooting:
                case CaptureState.PixelShiftShooting:
                case CaptureState.FocusShiftShooting:
                case CaptureState.Recording:
                    SetTrayIcon("Warning");
                    break;
                case CaptureState.PhotoStandby:
                case CaptureState.MovieStandBy:
                case CaptureState.ContinousShooting:
                case CaptureState.BracketingShooting:
                case CaptureState.BracketingWaiting:
                case CaptureState.PixelShiftWaiting:
                default:
                    SetTrayIcon("Connected");
                    break;
            }
        }
    }
}
