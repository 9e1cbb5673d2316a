/*
 * Keeps the main view model in step with the camera. On connection it clears the saving flags,
 * notifies the live view and its info bar, has each camera capability re-read its support and
 * publish its state, and restores the movie save destination. On disconnection it closes dialogs,
 * clears mode, recording and focus shift state and has each capability read again. Interval and
 * bulb-interval shooting runs from
 * the Ischecked_CaptureInterval toggle, whose setter calls StartIntervalShooting (save folder and
 * disk checks, then bellerioManager.Capture) or IntervalCancelShooting. Capability_StateChanged
 * records each user change as a script keyed by "###" plus the capability's property name; Undo,
 * Redo and its redo path pass a stored entry to RevertCapability, which strips that prefix and finds
 * the capability again by reflection.
 */
using System.Windows.Controls;
using NXTether.Common;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using NXTether.Model;
using NXTether.CustomClass;



namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        /// <summary>
        /// Runs after the camera connects and rebuilds the whole UI state from the device. Most
        /// capabilities are refreshed as a pair: CheckForCapability first, so the capability knows
        /// whether the camera supports it, then OnCapabilityStateChange, so bound controls pick up
        /// the new state. A few entries make only one of the two calls. The save destination, focus
        /// shift and raw PC transfer adjustments come after the capability pass because they read
        /// states it has just refreshed.
        /// </summary>
        public void OnCamera_Connected()
        {
            // After connection we need to reset this values to false. So they will be adjusted correctly after the capabilities reload.
            SavingMovie = false;
            SavingFocusShiftShots = false;

            // The live view and its info bar are notified before any capability is re-read, so
            // they are already in connected mode when capability state changes reach them.
            LvViewModel.OnCamera_Connected();
            LvViewModel.Infobar.OnCamera_Connected();

            CheckLiveViewMode();
            CheckFocusShift();
            RefreshShooting();
            CheckSpotWB();
            ReadCapabilities();

            // In movie mode the save destination radio buttons are restored on the UI thread with
            // a blocking Invoke. If full function is supported and the PC button was checked, the
            // destination becomes PC plus card with PC transfer on. If full function is not
            // supported, it is forced to card only with PC transfer off. If full function is
            // supported but PC was not checked, nothing changes.
            if (IsMovieMode)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    if (IsFullFuctionSupported)
                    {
                        if (IsChecked_RdiBtn_Pc)
                        {
                            this.btn_PC_Card_Checked("OnCamera_Connected");
                            IsChecked_RdiBtn_Pc_Card = true;
                            VideoSettings.IsPcTransfer = true;
                        }
                    }
                    else
                    {
                        btn_Card_Checked("OnCamera_Connected");
                        IsChecked_RdiBtn_Card = true;
                        VideoSettings.IsPcTransfer = false;
                    }
                });
            }

            // In focus shift special shooting the destination is forced to the card. The
            // null-conditional chain skips this when the capability or its state is missing.
            if (SpecialShootingCapability?.CurrentState?.State == SpecialShootingMode.FocusShift)
            {
                IsChecked_RdiBtn_Card = true;
                btn_Card_Checked("CameraFocusShiftShoot");
            }

            // Re-reads the focus area mode once the focus area capabilities above have their new
            // state.
            GetFocusAreaMode();

            // We will read the raw PC transfer state again to adjust the RawPcTransfer capability after the reconnection.
            // The RawPcTransfer state will not fire if the state already was set to that state, but we need to take the
            // device state adjustments into account.
            RawPCTransferCapability.CurrentState = !IsRawPCTransfer;

            // Update the app icon according to the current connection state
            UpdateAppIcon();
        }

        /// <summary>
        /// Has each capability read its support and its state from the camera layer again. Without
        /// a camera the layer answers none, so each one is left as at a start without a camera:
        /// not functional and with no values.
        /// </summary>
        private void ReadCapabilities()
        {
            AutoISOSensitivityCapability.CheckForCapability();
            AutoISOSensitivityCapability.OnCapabilityStateChange();
            PhotoVibrationReductionCapability.CheckForCapability();
            PhotoVibrationReductionCapability.OnCapabilityStateChange();
            MovieVibrationReductionCapability.CheckForCapability();
            MovieVibrationReductionCapability.OnCapabilityStateChange();
            PhotoFocusModeCapability.CheckForCapability();
            PhotoFocusModeCapability.OnCapabilityStateChange();
            MovieFocusModeCapability.CheckForCapability();
            MovieFocusModeCapability.OnCapabilityStateChange();
            ElectronicVRCapability.CheckForCapability();
            ElectronicVRCapability.OnCapabilityStateChange();
            SilentModeCapability.CheckForCapability();
            SilentModeCapability.OnCapabilityStateChange();
            PhotoMeteringCapability.CheckForCapability();
            PhotoMeteringCapability.OnCapabilityStateChange();
            MovieMeteringCapability.CheckForCapability();
            MovieMeteringCapability.OnCapabilityStateChange();
            PhotoActiveDLightingCapability.CheckForCapability();
            PhotoActiveDLightingCapability.OnCapabilityStateChange();
            MovieActiveDLightingCapability.CheckForCapability();
            MovieActiveDLightingCapability.OnCapabilityStateChange();
            MicroPhoneSensitivityCapability.CheckForCapability();
            MicroPhoneSensitivityCapability.OnCapabilityStateChange();
            ManualMicroPhoneCapability.CheckForCapability();
            ManualMicroPhoneCapability.OnCapabilityStateChange();
            WindNoiseReductionCapability.CheckForCapability();
            WindNoiseReductionCapability.OnCapabilityStateChange();
            RecordingBandCapability.CheckForCapability();
            RecordingBandCapability.OnCapabilityStateChange();
            AttenuatorCapability.CheckForCapability();
            AttenuatorCapability.OnCapabilityStateChange();
            VoiceInputCapability.CheckForCapability();
            VoiceInputCapability.OnCapabilityStateChange();
            RawPCTransferCapability.CheckForCapability();
            RawPCTransferCapability.OnCapabilityStateChange();
            PhotoImagingRangeCapability.CheckForCapability();
            PhotoImagingRangeCapability.OnCapabilityStateChange();
            RecordingTypeCapability.CheckForCapability();
            RecordingTypeCapability.OnCapabilityStateChange();
            ColorSpaceCapability.CheckForCapability();
            ColorSpaceCapability.OnCapabilityStateChange();
            JpgImageSizeCapability.CheckForCapability();
            JpgImageSizeCapability.OnCapabilityStateChange();
            RawImageSizeCapability.CheckForCapability();
            RawImageSizeCapability.OnCapabilityStateChange();
            CompressionLevelCapability.CheckForCapability();
            CompressionLevelCapability.OnCapabilityStateChange();
            RawImageQualityCapability.CheckForCapability();
            RawImageQualityCapability.OnCapabilityStateChange();
            RecordingBitCapability.CheckForCapability();
            RecordingBitCapability.OnCapabilityStateChange();
            PhotoPictureControlCapability.CheckForCapability();
            PhotoPictureControlCapability.OnCapabilityStateChange();
            PictureControlHLGCapability.CheckForCapability();
            PictureControlHLGCapability.OnCapabilityStateChange();
            JpgSlotTwoSizeCapability.CheckForCapability();
            JpgSlotTwoSizeCapability.OnCapabilityStateChange();
            MoviePictureControlCapability.CheckForCapability();
            MoviePictureControlCapability.OnCapabilityStateChange();
            AutoBracketingCapability.CheckForCapability();
            AutoBracketingCapability.OnCapabilityStateChange();
            BracketingTypeCapability.CheckForCapability();
            BracketingTypeCapability.OnCapabilityStateChange();
            BracketingFramesCapability.CheckForCapability();
            BracketingFramesCapability.OnCapabilityStateChange();
            ADLBracketingFramesCapability.CheckForCapability();
            ADLBracketingFramesCapability.OnCapabilityStateChange();
            BracketingShootCountCapability.CheckForCapability();
            BracketingShootCountCapability.OnCapabilityStateChange();
            BracketingStepsCapability.CheckForCapability();
            BracketingStepsCapability.OnCapabilityStateChange();
            WBBracketingStepsCapability.CheckForCapability();
            WBBracketingStepsCapability.OnCapabilityStateChange();
            ADLBracketingStepsCapability.CheckForCapability();
            ADLBracketingStepsCapability.OnCapabilityStateChange();
            BracketingOrderCapability.CheckForCapability();
            BracketingOrderCapability.OnCapabilityStateChange();
            PhotoWBPresetCommentsCapability.CheckForCapability();
            PhotoWBPresetCommentsCapability.OnCapabilityStateChange();
            MovieWBPresetCommentsCapability.CheckForCapability();
            MovieWBPresetCommentsCapability.OnCapabilityStateChange();
            PhotoFocusAreaModeCapability.CheckForCapability();
            PhotoFocusAreaModeCapability.OnCapabilityStateChange();
            MovieFocusAreaModeCapability.CheckForCapability();
            MovieFocusAreaModeCapability.OnCapabilityStateChange();
            PhotoFocusAreaSubjectCapability.CheckForCapability();
            PhotoFocusAreaSubjectCapability.OnCapabilityStateChange();
            MovieFocusAreaSubjectCapability.CheckForCapability();
            MovieFocusAreaSubjectCapability.OnCapabilityStateChange();
            PhotoISOCapability.CheckForCapability();
            PhotoISOCapability.OnCapabilityStateChange();
            MovieISOCapability.CheckForCapability();
            MovieISOCapability.OnCapabilityStateChange();
            PhotoAutoISOCapability.CheckForCapability();
            PhotoAutoISOCapability.OnCapabilityStateChange();
            MovieAutoISOCapability.CheckForCapability();
            MovieAutoISOCapability.OnCapabilityStateChange();
            PhotoMaxAutoSensitivityCapability.CheckForCapability();
            PhotoMaxAutoSensitivityCapability.OnCapabilityStateChange();
            MovieMaxAutoSensitivityCapability.CheckForCapability();
            MovieMaxAutoSensitivityCapability.OnCapabilityStateChange();
            PhotoLowAutoSensitivityCapability.CheckForCapability();
            PhotoLowAutoSensitivityCapability.OnCapabilityStateChange();
            PhotoFlashMaxAutoSensitivityCapability.CheckForCapability();
            PhotoFlashMaxAutoSensitivityCapability.OnCapabilityStateChange();
            PhotoToneModeCapability.CheckForCapability();
            PhotoToneModeCapability.OnCapabilityStateChange();
            MovieFileTypeCapability.CheckForCapability();
            MovieFileTypeCapability.OnCapabilityStateChange();
            MovieImageQualityCapability.CheckForCapability();
            MovieImageQualityCapability.OnCapabilityStateChange();
            MovieImagingRangeCapability.CheckForCapability();
            MovieImagingRangeCapability.OnCapabilityStateChange();
            MovieH265ToneModeCapability.CheckForCapability();
            MovieH265ToneModeCapability.OnCapabilityStateChange();
            MovieNRaw12bitToneModeCapability.CheckForCapability();
            MovieNRaw12bitToneModeCapability.OnCapabilityStateChange();
            MovieProResToneModeCapability.CheckForCapability();
            MovieProResToneModeCapability.OnCapabilityStateChange();
            MovieProResRawHq12BitToneModeCapability.CheckForCapability();
            MovieProResRawHq12BitToneModeCapability.OnCapabilityStateChange();
            MovieScreenSizeCapability.CheckForCapability();
            MovieScreenSizeCapability.OnCapabilityStateChange();
            PhotoSkinSofteningCapability.CheckForCapability();
            PhotoSkinSofteningCapability.OnCapabilityStateChange();
            MovieSkinSofteningCapability.CheckForCapability();
            MovieSkinSofteningCapability.OnCapabilityStateChange();
            PhotoPortraitImpressionBalanceCapability.CheckForCapability();
            PhotoPortraitImpressionBalanceCapability.OnCapabilityStateChange();
            MoviePortraitImpressionBalanceCapability.CheckForCapability();
            MoviePortraitImpressionBalanceCapability.OnCapabilityStateChange();
            PortraitImpressionBalanceDataSetCapability.CheckForCapability();
            PortraitImpressionBalanceDataSetCapability.OnCapabilityStateChange();
            MonitorStatusCapability.CheckForCapability();
            MonitorStatusCapability.OnCapabilityStateChange();
            ExternalHdmiCapability.CheckForCapability();
            ExternalHdmiCapability.OnCapabilityStateChange();
            // The card slot capability has its own connect handler instead of the check and notify
            // pair. SelectedCardSlotCapability is refreshed right after it.
            CardSlotCapability.OnCamera_Connected();
            SelectedCardSlotCapability.CheckForCapability();
            SelectedCardSlotCapability.OnCapabilityStateChange();
            MirrorUpStatusCapability.CheckForCapability();
            MirrorUpStatusCapability.OnCapabilityStateChange();
            FocalLengthCapability.CheckForCapability();
            FocalLengthCapability.OnCapabilityStateChange();
            PowerZoomCapability.CheckForCapability();
            PowerZoomCapability.OnCapabilityStateChange();
            LensIdCapability.CheckForCapability();
            LensIdCapability.OnCapabilityStateChange();
            PowerZoomPositionCapability.CheckForCapability();
            PowerZoomPositionCapability.OnCapabilityStateChange();
            // Builds the zoom position text from the focal length that was refreshed just above; a
            // FocalLength of 50 gives "50mm". The change notification is raised on this view model
            // so bindings here update as well.
            PowerZoomViewModel.CurrentPowerZoomPosition = FocalLengthCapability.FocalLength + "mm";
            raisePropertyChange("CurrentPowerZoomPosition");
            PixelShiftShootingModeCapability.CheckForCapability();
            PixelShiftShootingModeCapability.OnCapabilityStateChange();
            PixelShiftStatusCapability.CheckForCapability();
            PixelShiftStatusCapability.OnCapabilityStateChange();
            PixelShiftIntervalCapability.CheckForCapability();
            PixelShiftIntervalCapability.OnCapabilityStateChange();
            PixelShiftDelayCapability.CheckForCapability();
            PixelShiftDelayCapability.OnCapabilityStateChange();
            PixelShiftShotsCapability.CheckForCapability();
            PixelShiftShotsCapability.OnCapabilityStateChange();
            U1ExposureCapability.OnCapabilityStateChange();
            U1ExposureCapability.CheckForCapability();
            U2ExposureCapability.OnCapabilityStateChange();
            U2ExposureCapability.CheckForCapability();
            U3ExposureCapability.OnCapabilityStateChange();
            U3ExposureCapability.CheckForCapability();
            U4ExposureCapability.OnCapabilityStateChange();
            U4ExposureCapability.CheckForCapability();
            SpecialShootingCapability.CheckForCapability();
            SpecialShootingCapability.OnCapabilityStateChange();
            ContinuousShootCountCapability.OnCapabilityStateChange();
            PhotoFocusPointLockCapability.OnCapabilityStateChange();
            MovieFocusPointLockCapability.OnCapabilityStateChange();
            PhotoFlickerReductionCapability.OnCapabilityStateChange();
            MovieFlickerReductionCapability.OnCapabilityStateChange();
            DropFrameCapability.OnCapabilityStateChange();
            ViewModeCapability.CheckForCapability();
            ViewModeCapability.OnCapabilityStateChange();
            MovieShutterModeCapability.CheckForCapability();
            MovieShutterModeCapability.OnCapabilityStateChange();
            DehazeModeCapability.CheckForCapability();
            DehazeModeCapability.OnCapabilityStateChange();
            SelfTimerStatusCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// Runs when the camera goes away and returns every camera-driven flag and panel to its
        /// disconnected state. UpdateSuppression is called last, so it sees the fully reset state.
        /// </summary>
        public void OnCamera_Disconnected()
        {
            // Cleared first so that nothing below treats a movie or focus shift save as still
            // running.
            SavingMovie = false;
            SavingFocusShiftShots = false;

            // Open dialogs are closed only while a user is logged in.
            if (loggedIn)
            {
                DialogHelper.CloseAllDialogs();
            }

            // OnPopupRequested is raised for every disconnect, whether or not a user is logged in.
            OnPopupRequested();

            // The backing fields are written directly and the change is raised by hand, so any
            // logic in the property setters does not run against a camera that is gone.
            _isMovieMode = false;
            raisePropertyChange(nameof(IsMovieMode));

            _isRecording = false;
            raisePropertyChange(nameof(IsRecording));

            // Treated as the end of recording, so capture states and suppression are recomputed as
            // if a recording had just stopped.
            OnCamera_RecordingStopped();

            LvViewModel.OnCamera_Disconnected();
            LvViewModel.Infobar.OnCamera_Disconnected();
            // The info bar's recording display is refreshed after _isRecording was cleared above,
            // so it shows not recording.
            LvViewModel.Infobar.OnIsRecordingChanged();
            
            // The shooting title, focus shift parameters and ISO display are reset so no stale
            // values stay visible.
            ShootingName = string.Empty;
            ResetFocusShiftParameters();
            UpdateISOValue();

            // Null-conditional, so a disconnect is still handled if the card slot capability was
            // never created.
            CardSlotCapability?.OnCamera_Disconnected();

            // Without the camera every capability reads as not functional and with no values, so
            // the setting toggles are disabled as at a start without a camera.
            ReadCapabilities();

            // After disconnection we need to reset this properties correctly.
            RefreshCaptureStates();

            // Calls IsFocusShiftShooting get property
            raisePropertyChange(nameof(IsFocusShiftShooting));
            
            // If Focus Shift interface(Focus Shift Settings) was in use and focus shift is acquired before then that interface should be closed
            IsFocusShiftOpen = false;

            // Called after the capture states and focus shift panel are reset, so it works from
            // the final disconnected state.
            UpdateSuppression();
        }

        /// <summary>
        /// Start and stop of recording run the same refresh: capture states first, then
        /// suppression, which reads them.
        /// </summary>
        public void OnCamera_RecordingStarted()
        {
            RefreshCaptureStates();
            UpdateSuppression();
        }

        public void OnCamera_RecordingStopped()
        {
            RefreshCaptureStates();
            UpdateSuppression();
        }

        #region IntervalShooting
        
        // Is Simple interval shooting or Bulb and Interval shooting
        public bool IsIntervalShooting
        {
            // True only while a camera is connected and the capture state is IntervalShooting, but
            // the camera's own special interval mode is not active. This separates PC-driven
            // interval shooting from the camera-side mode.
            get
            {
                return cameraConnected && ((CaptureState == CustomUserControl.CaptureState.IntervalShooting &&
                    !SpecialShootingCapability.IsIntervalShooting));
            }
        }
        // To identify the sequence of shots is getting captured which was initiated through simple interval shooting
        public bool IsIntervalShootingApplied
        {
            get
            {
                // True unless the release mode is self-timer, the shutter is on Time, or dehaze is
                // on.
                return !IsSelfTimerReleaseMode && !IsTimeShooting && !IsDehazeModeOn;
            }
        }

        public bool IsSelfTimerReleaseMode
        {
            get
            {
                // The release mode text holds an image file name. It is lowercased and ".png" is
                // removed before the compare, so "ReleaseSelfTimer.png" becomes "releaseselftimer"
                // and matches. A null text gives null, which matches neither value.
                var releaseMode = Txt_ReleaseModeNon?.ToLower()?.Replace(".png", string.Empty);
                return releaseMode == "releaseselftimer" || releaseMode == "selftimer";//checking SelfTimer And SelfTimer_NOF release modes
            }
        }

        public bool IsTimeShooting
        {
            get
            {
                // The shutter speed text is compared case-insensitively with "time". A null text
                // gives false.
                return (ShutterSpeedValue1_Txt?.ToLower() == "time");
            }
        }

        public bool Ischecked_CaptureInterval
        {
            get { return _Ischecked_CaptureInterval; }
            set
            {
                // Setting the current value again does nothing, so a repeated binding update
                // cannot start or cancel shooting twice.
                if (value == _Ischecked_CaptureInterval) return;

                if (value == true)
                {
                    // The backing field becomes true only if StartIntervalShooting returns true.
                    // On failure it stays false, and UpdateIntervalproperty below raises the
                    // change again so the bound toggle snaps back.
                    if (StartIntervalShooting() == true)
                    {
                        _Ischecked_CaptureInterval = true;
                    }

                }
                else
                {
                    // IntervalCancelShooting is async void and clears the backing field only after
                    // its cancel call returns. The UpdateIntervalproperty call below can therefore
                    // run first, and the method raises the change again itself when it finishes.
                    IntervalCancelShooting();
                }
                UpdateIntervalproperty();
            }
        }

        public string TxtbuttonIntervalCaption
        {
            get
            {
                // Shows the localized Stop caption while interval shooting is checked, and the
                // Interval caption otherwise.
                return BellerioManager.GetLocalizedString(Ischecked_CaptureInterval ? IDS_ENUM.IDS_STR_STOP : IDS_ENUM.IDS_INTERVAL_STR);
            }
        }

        /// <summary>
        /// Validates the save location and disk space, works out the shooting type, timings and
        /// shot count, and starts capture only if the camera reports that no shooting is running.
        /// Returns true only when bellerioManager.Capture succeeded. That return value decides
        /// whether Ischecked_CaptureInterval becomes true.
        /// </summary>
        private bool StartIntervalShooting()
        {
            // Clears the cancel mark that IntervalCancelShooting sets, so a new run does not start
            // out marked as cancelled.
            IsCancelBtnClk = false;
            uint bulbTotalSeconds = 0, bulbIntervalSeconds = 0;
            NumberOfshots = 0; // we need to give a note we dont need any number of shoots when we select bulb. So make it as zero;
            bool bFocusForEachShot = false;
            bool bretvalue = false;
            int folderpathlength1 = 0;
            // Returns false before any check or message while another shooting is already running.
            if (IsShootingStarted || IsSingleShootingStarted) return false;

            // The PC folder checks run only when the save media is not card only.
            if (TxtBlk_SaveMedia != TxtBlk_Card)
            {
                // The save path is passed to bellerioManager only the first time the folder passes
                // all checks. directoryExistEarlier then suppresses later calls.
                if (Directory.Exists(TxtBlk_PcSavePath) && IsDirectoryWritable(TxtBlk_PcSavePath, false) && ValidateFolderpathlength(out folderpathlength1, false))
                {
                    if (!(directoryExistEarlier))
                    {
                        bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                    }
                    directoryExistEarlier = true;
                }
                // A folder path that fails the length check is handled by its length. Over 259
                // characters the start is aborted with an error. At 259 or less there is only a
                // warning, and the save path falls back to the user's Pictures folder, updated
                // both in the view and in bellerioManager.
                if (Directory.Exists(TxtBlk_PcSavePath) && !ValidateFolderpathlength(out folderpathlength1, false))
                {
                    NotificationSound(NotificationType.Warning);
                    if (folderpathlength1 > 259)
                    {
                        ShowErrorMessage((int)IDS_ENUM.IDS_FolderPathMaxReached_ShootingFailed, ErrorType.Error, NoticeType.Warning);
                        return false;
                    }
                    else
                    {
                        ShowErrorMessage((int)IDS_ENUM.IDS_FolderPathMaxReached, ErrorType.Warning, NoticeType.Warning);
                        TxtBlk_PcSavePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                        UpdateSavePath("");
                        bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                    }
                }
                else if (TxtBlk_SaveMedia.Contains(TxtBlk_Pc) && !System.IO.Directory.Exists(TxtBlk_PcSavePath))
                {

                    // Reached when the save media includes the PC but the folder does not exist.
                    // The user is warned and the same Pictures folder fallback is applied, and
                    // shooting continues.
                    NotificationSound(NotificationType.Warning);
                    ShowErrorMessage((int)IDS_ENUM.IDS_DIRECTORY_NOT_EXIST, ErrorType.Warning, NoticeType.Error);

                    TxtBlk_PcSavePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                    UpdateSavePath("");
                    bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);

                }
                else if (Directory.Exists(TxtBlk_PcSavePath) && !IsDirectoryWritable(TxtBlk_PcSavePath, false))
                {
                    // The folder exists but is not writable. The same message is shown as for a
                    // missing folder, and the Pictures folder fallback is used.
                    NotificationSound(NotificationType.Warning);
                    ShowErrorMessage((int)IDS_ENUM.IDS_DIRECTORY_NOT_EXIST, ErrorType.Warning, NoticeType.Error);

                    TxtBlk_PcSavePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                    UpdateSavePath("");
                    bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                }
            }

            // Blocks the start when the save media includes the PC and GetDirectorySize reports
            // 100 or less. This runs after any fallback above, so it checks the folder that will
            // actually be used.
            if (TxtBlk_SaveMedia.Contains(TxtBlk_Pc) && System.IO.Directory.Exists(TxtBlk_PcSavePath) && GetDirectorySize() <= 100)
            {
                NotificationSound(NotificationType.Warning);
                ShowErrorMessage((int)IDS_ENUM.IDS_NOT_ENOUGH_DISK_SPACE_TO_SHOOT, ErrorType.Error, NoticeType.Warning);
                return false;
            }

            // The shooting status is read once here. Both capture branches below start shooting
            // only when it is kNkSDKShootingFinishedOrNotStarted.
            eNkMAIDShootingStatus stateValue = bellerioManager.checkShootingStaus();
            // Bulb interval: the exposure length comes from the bulbTotalSeconds field and the
            // interval from IntervalTotalSeconds. Both are passed to Capture as separate values.
            if (Ischecked_chk_Bulb)
            {
                shootingType = eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval;
                bulbTotalSeconds = Convert.ToUInt32(this.bulbTotalSeconds);
                bulbIntervalSeconds = Convert.ToUInt32(IntervalTotalSeconds);

                // An interval shorter than the exposure only produces a warning and does not stop
                // the start. With a 30 s exposure and a 20 s interval the user is warned and
                // shooting still begins.
                if (bulbIntervalSeconds < bulbTotalSeconds)
                {
                    NotificationSound(NotificationType.Warning);
                    ShowErrorMessage((int)IDS_ENUM.IDS_MSG_INTERVAL_SHUTTER_SPEED_ALERT, ErrorType.Warning, NoticeType.Warning);
                }
                if (Ischecked_Shootuntilcancelled == true)
                {
                    // hard coded to 9999 since set-cap takes only known values
                    NumberOfshots = 9999;
                }
                else
                {
                    // The shot count is multiplied by the bracketing frames when auto bracketing
                    // is on. For example, 10 shots with 3 bracketing frames are sent as 30. With
                    // shoot until cancelled the fixed 9999 is used and is not multiplied.
                    NumberOfshots = Convert.ToUInt32(TxtNumberofshots);

                    // Calculate the actual number of shots if the auto bracketing is turned on.
                    if (AutoBracketingCapability.CurrentState)
                    {
                        NumberOfshots *= Bracketing.BracketingShots;
                    }
                }

                // Per-shot autofocus follows the interval autofocus checkbox. The interval shot
                // counter starts again at zero.
                bFocusForEachShot = Ischecked_Interval_autofocus;
                iIntervalShootCnt = 0;
            }
            else
            {
                // Plain interval: bulbTotalSeconds is reused to carry the interval length, and
                // bulbIntervalSeconds stays 0.
                shootingType = eNkMAIDShootingType.kNkSDKShootingTypeInterval;
                bulbTotalSeconds = Convert.ToUInt32(IntervalTotalSeconds);
                
                //Interval time should be shutterspeed + AEL
                if (bulbTotalSeconds < Validateintervaltimer())
                {
                    // When the interval is shorter than the minimum from Validateintervaltimer,
                    // the user is warned and PredictionIntervalTimer is started to tick at that
                    // minimum. The expected run time is shots times the minimum; for example, 10
                    // shots with a 5 s minimum give 50.
                    NotificationSound(NotificationType.Warning);
                    ShowErrorMessage((int)IDS_ENUM.IDS_MSG_INTERVAL_SHUTTER_SPEED_ALERT, ErrorType.Warning, NoticeType.Warning);
                    iIntervalShootCnt = 0;
                    predictedCompletionTime = (Convert.ToInt32(TxtNumberofshots) * Convert.ToInt32(Validateintervaltimer()));
                    double ReduceIntervalseconds = Validateintervaltimer();
                    PredictionIntervalTimer.Interval = new TimeSpan(0, 0, 0, Convert.ToInt32(ReduceIntervalseconds), 0);
                    PredictionIntervalTimer.Start();
                }
                if (Ischecked_Shootuntilcancelled == true)
                {
                    // hard coded to 9999 since set-cap takes only known values
                    NumberOfshots = 9999;
                }
                else
                {
                    NumberOfshots = Convert.ToUInt32(TxtNumberofshots);

                    // Calculate the actual number of shots if the auto bracketing is turned on.
                    if (AutoBracketingCapability.CurrentState)
                    {
                        // The same bracketing multiplication as in the bulb branch: 10 shots with
                        // 3 frames become 30.
                        NumberOfshots *= Bracketing.BracketingShots;
                    }
                }

                bFocusForEachShot = Ischecked_Interval_autofocus;
                iIntervalShootCnt = 0;

                // Because shootingType was set to the interval type just above, this expression
                // reduces to Ischecked_Interval_autofocus, the same value assigned two lines
                // earlier.
                bFocusForEachShot = (
                    (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeInterval || shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval) && Ischecked_Interval_autofocus ||
                    !(shootingType == eNkMAIDShootingType.kNkSDKShootingTypeInterval || shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval) && Ischecked_btn_AF
                    ) ? true : false;
            }

            // In the bulb branch the buttons, menu and transfer flag are locked before the status
            // check. In the plain branch they are locked only when the camera is idle.
            if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval)
            {
                EnableDisableButtons(false, true);
                IsEnabled_Menu = false;
                IsImgTransferring = true;
                SetTrayIcon("Warning");

                if (stateValue == eNkMAIDShootingStatus.kNkSDKShootingFinishedOrNotStarted)
                {
                    // IsShootingStarted is set before Capture, so a second start during the call
                    // returns false at the early guard.
                    IsShootingStarted = true;
                    IsIntervalShootingInProgress = true;
                    // shootingType is passed by reference, so Capture can change it. The title
                    // check below reads it after the call.
                    bretvalue = bellerioManager.Capture(ref shootingType, bFocusForEachShot, bulbTotalSeconds, bulbIntervalSeconds, NumberOfshots, maidASync);
                    if (bretvalue == true)
                    {
                        // The status message is cleared only when Capture succeeded. The shutter
                        // area and interval settings are disabled here, and given back below if it failed.
                        txt_StatusMessage = string.Empty;
                    }
                    IsShutterAreaVisible = true;
                    IsEnabled_ShutterArea = false;
                    Isenabled_Intervalsetting = false;
                    Isenabled_IntervalNumberofShots = false;
                    Isenabled_ChkShootuntilcancelled = false;
                    // Force AF should not be operational at the time of shooting
                    DisableForceAF();
                    // The bulb title is shown only if Capture changed the type to plain bulb.
                    // Otherwise the interval timer title is used.
                    if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULB)
                    {
                        ShootingName = bellerioManager.getLocalizedString(IDS_ENUM.IDS_BULB_SHOOTING_TITLE);
                    }
                    else
                    {
                        ShootingName = bellerioManager.getLocalizedString(IDS_ENUM.IDS_INTERVAL_TIMER_SHOOTING_TITLE);
                    }
                    // The backing field is written directly and the change is raised by hand,
                    // hiding the status icon while shooting runs.
                    _IsStatusIconVisisibility = System.Windows.Visibility.Collapsed;
                    raisePropertyChange(nameof(IsStatusIconVisisibility));
                    OnShootingChanged();
                }
            }
            else if (stateValue == eNkMAIDShootingStatus.kNkSDKShootingFinishedOrNotStarted)
            {
                // Plain interval start: the same lock, capture and panel disable sequence as the
                // bulb branch, but done only after the status check passed.
                IsIntervalShootingInProgress = true;
                EnableDisableButtons(false, true);
                IsEnabled_Menu = false;
                IsImgTransferring = true;
                SetTrayIcon("Warning");
                IsShootingStarted = true;
                bretvalue = bellerioManager.Capture(ref shootingType, bFocusForEachShot, bulbTotalSeconds, bulbIntervalSeconds, NumberOfshots, maidASync);
                if (bretvalue == true)
                {
                    txt_StatusMessage = string.Empty;
                }
                IsShutterAreaVisible = true;
                IsEnabled_ShutterArea = false;
                Isenabled_Intervalsetting = false;
                Isenabled_IntervalNumberofShots = false;
                Isenabled_ChkShootuntilcancelled = false;
                // Force AF should not be operational at the time of shooting
                DisableForceAF();
                if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULB)
                {
                    ShootingName = bellerioManager.getLocalizedString(IDS_ENUM.IDS_BULB_SHOOTING_TITLE);
                }
                else
                {
                    ShootingName = bellerioManager.getLocalizedString(IDS_ENUM.IDS_INTERVAL_TIMER_SHOOTING_TITLE);
                }
                _IsStatusIconVisisibility = System.Windows.Visibility.Collapsed;
                raisePropertyChange(nameof(IsStatusIconVisisibility));
                OnShootingChanged();
            }
            // A start that locked the controls without starting a capture returns them to the
            // ready state.
            if (!bretvalue && (Ischecked_chk_Bulb || stateValue == eNkMAIDShootingStatus.kNkSDKShootingFinishedOrNotStarted))
            {
                IsIntervalShootingInProgress = false;
                ResetIntervalShootingParameters();
                SetAFOnOff(Ischecked_btn_AF);
                SetTrayIcon("Connected");
            }
            // False when the camera was not idle or Capture failed.
            return bretvalue;
        }

        /// <summary>
        /// Works out how many frames one bracketing burst takes from the current bracketing type.
        /// The type text is trimmed and lowercased before matching. AE, flash and white balance
        /// types read the normal frames capability, and ADL bracketing reads the ADL frames
        /// capability. Any other or null type gives 0.
        /// </summary>
        private void ParseBracketingShots(out uint bracketingShots)
        {
            int frames = 0;
            string autoBracketingType = BracketingTypeCapability?.CurrentState?.State?.Trim()?.ToLower();
            switch (autoBracketingType)
            {
                case "ae & flash":
                case "ae only":
                case "flash only":
                case "white balance":
                    string dummy;
                    // ParseNonAdlFrames also returns a second value, which is not needed here.
                    BracketingViewModel.ParseNonAdlFrames(BracketingFramesCapability.CurrentState.State, out frames, out dummy);
                    break;
                case "adl bracketing":
                    BracketingViewModel.ParseAdlFrames(ADLBracketingFramesCapability.CurrentState.State, out frames);
                    break;
            }
            bracketingShots = (uint)frames;
        }
        /// <summary>
        /// Returns the UI to its idle state after interval shooting ends: status message, buttons,
        /// menu, shutter area, interval settings and Force AF are restored, and continuous focus is
        /// switched off. The toggle's backing field is cleared directly and the change is raised by
        /// hand, so the Ischecked_CaptureInterval setter does not call IntervalCancelShooting.
        /// </summary>
        private void ResetIntervalShootingParameters()
        {
            UpdatestatusMessage();
            IsImgTransferring = false;
            IsEnabled_Connected_Camera = true;
            IsEnabled_Menu = true;
            EnableDisableButtons(true, true);
            IsShootingStarted = false;
            IsSingleShootingStarted = false;
            if (!IsEnabled_ShutterArea)
            {
                IsEnabled_ShutterArea = true;
            }
            IsStopButtonVisible = false;
            IsShutterAreaVisible = true;
            Isenabled_BtnStop = true;
            _Ischecked_CaptureInterval = false;
            raisePropertyChange(nameof(TxtbuttonIntervalCaption)); //start inverval button caption change in Infoline
            _IsStatusIconVisisibility = System.Windows.Visibility.Visible;
            raisePropertyChange(nameof(IsStatusIconVisisibility));
            // Raised after the backing fields change, so the toggle, its caption and the status
            // icon all show the idle state together.
            UpdateIntervalproperty();

            Isenabled_Intervalsetting = true;
            Isenabled_IntervalNumberofShots = true;
            Isenabled_ChkShootuntilcancelled = true;
            // Enable Force AF
            IsEnabled_btn_AFRelease = true;
            TxtOnOff = "OFF";

            // Disable Continuous Focus for interval shooting
            SetAFOnOff(false);
        }

        /// <summary>
        /// Cancels interval shooting from the toggle. iIntervalShootCnt is set to -1 and
        /// IsCancelBtnClk to true before the await, so code running while the cancel is pending can
        /// see that shooting was cancelled. If CancelShootingAsync reports failure, the camera
        /// status is read again, and an idle camera still counts as cancelled.
        /// </summary>
        private async void IntervalCancelShooting()
        {
            iIntervalShootCnt = -1;
            SetTrayIcon("Connected");
            IsCancelBtnClk = true;
            bool bRet = await bellerioManager.CancelShootingAsync();
            if (!bRet)
            {
                eNkMAIDShootingStatus stateValue = bellerioManager.checkShootingStaus();
                bRet = (stateValue == eNkMAIDShootingStatus.kNkSDKShootingFinishedOrNotStarted);
            }

            // On success the UI is reset much as in ResetIntervalShootingParameters. In addition,
            // the interval progress and mirror up flags are cleared and suppression is updated.
            if (bRet)
            {
                IsIntervalShootingInProgress = false;
                UpdatestatusMessage();
                IsImgTransferring = false;
                IsEnabled_Connected_Camera = true;
                IsEnabled_Menu = true;
                EnableDisableButtons(true, true);
                IsShootingStarted = false;
                IsSingleShootingStarted = false;
                isMirrorUp = false;
                UpdateSuppression();
                if (!IsEnabled_ShutterArea)
                {
                    IsEnabled_ShutterArea = true;
                }
                IsStopButtonVisible = false;
                IsShutterAreaVisible = true;
                Isenabled_BtnStop = true;
                _Ischecked_CaptureInterval = false;
                raisePropertyChange(nameof(TxtbuttonIntervalCaption)); //start inverval button caption change in Infoline
                _IsStatusIconVisisibility = System.Windows.Visibility.Visible;
                raisePropertyChange(nameof(IsStatusIconVisisibility));
                UpdateIntervalproperty();
                Isenabled_Intervalsetting = true;
                Isenabled_IntervalNumberofShots = true;
                Isenabled_ChkShootuntilcancelled = true;
                //Enable Force AF
                IsEnabled_btn_AFRelease = true;
                TxtOnOff = "OFF";
                // Disable Continuous Focus for interval shooting
                SetAFOnOff(false);
            }
            else
            {
                // The cancel failed and the camera is still shooting. Only the toggle, status
                // icon, interval settings and Force AF are restored. IsShootingStarted and the
                // disabled buttons stay as they are.
                _Ischecked_CaptureInterval = false;
                _IsStatusIconVisisibility = System.Windows.Visibility.Visible;
                UpdateIntervalproperty();
                Isenabled_Intervalsetting = true;
                Isenabled_IntervalNumberofShots = true;
                Isenabled_ChkShootuntilcancelled = true;
                //Enable Force AF
                IsEnabled_btn_AFRelease = true;
                TxtOnOff = "OFF";
                // Disable Continuous Focus for interval shooting
                SetAFOnOff(false);
            }
        }

        /// <summary>
        /// Method to update the intervalproperty
        /// </summary>
        public void UpdateIntervalproperty()
        {
            raisePropertyChange(nameof(Ischecked_CaptureInterval));
            raisePropertyChange(nameof(TxtbuttonIntervalCaption));
            raisePropertyChange(nameof(IsStatusIconVisisibility));
        }

        /// <summary>
        /// Force-closes every open IntervalShootingPopup. This runs through the dispatcher, so it
        /// can be called from outside the UI thread.
        /// </summary>
        private void CloseIntervalPanel()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                foreach (Window currentWindow in Application.Current.Windows)
                {
                    if (currentWindow is Views.CapabilityPopups.IntervalShootingPopup intervalShootingPopupWindow)
                    {
                        intervalShootingPopupWindow.ForcedClose();
                    }
                
                }
            });
        }

        /// <summary>
        /// While auto bracketing is on during single or continuous shooting, the status line shows
        /// the burst progress, for example "   BKT 2/5" with CurrentFrame 2 and TotalFrames 5. In
        /// every other case the normal status message is rebuilt.
        /// </summary>
        private void BracketingShootCountCapability_StateChanged(NXTether.ViewModel.CameraCapabilities.CapabilityBase.ICapabilityBase capability, ViewModel.CameraCapabilities.CapabilityBase.CapabilityChangedEventArgs args)
        {
            if(AutoBracketingCapability.CurrentState && IsShooting && ((shootingType == eNkMAIDShootingType.kNkSDKShootingTypeContinuous) || (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSingle)))
            {
                txt_StatusMessage = string.Format("   BKT {0}/{1}", CurrentFrame, TotalFrames);
            }
            else
            {
                UpdatestatusMessage();
            }
        }

        #endregion
        #region Recording Command
        /// <summary>
        /// Returns the movie or photo ISO change command depending on the current mode. Returns
        /// null when that capability does not exist, so a bound control gets no command.
        /// </summary>
        public ICommand ChangeISOCommand
        {
            get
            {
                NXTether.ViewModel.CameraCapabilities.ISOCapability isoCapability = IsMovieMode ? MovieISOCapability : PhotoISOCapability;
                if (isoCapability == null) return null;

                return isoCapability.ChangeValueCommand;
            }
        }
        /// <summary>
        /// Get-only, so it is set only during construction.
        /// </summary>
        public NXTether.ViewModel.ShortcutCommands.RecordingCommand RecordingCommand { get; }
        public ShortCutSettings RecordingShortcutSettings { get; }
        /// <summary>
        /// Handles capability changes for undo and redo. A change from the UI is stored as a
        /// script: the key is "###" plus the property name and the value is the state text. For
        /// example, PhotoISOCapability set to 400 gives ("###PhotoISOCapability", "400"). Undo
        /// applies only when GetSwitchingState is true and entries exist; it drops the newest entry
        /// from the settings manager and leaves the capability at the undone state. Redo applies
        /// only when the switching state is false; it pops the _backup stack, adds the entry back as
        /// a script and applies it. The undo and redo stacks themselves are kept by
        /// CapabilityValueChanged.
        /// </summary>
        private async void Capability_StateChanged(NXTether.ViewModel.CameraCapabilities.CapabilityBase.ICapabilityBase capability, ViewModel.CameraCapabilities.CapabilityBase.CapabilityChangedEventArgs args)
        {
            /* Enabling the user interface again, after the changing of the
               capability setting has been completed. Therefor the setting
               manager will queue the set request from the capability and
               raise the SettingsChanged event after the event has been queued.
               The SettingsChanged event will flush the UI thread, so that the 
               enabling method will be executed after the user interface will
               be disabled. */
            if (SettingsManager != null)
            {
                // FindPropertyName is a reflection scan and runs again below for the UI case. A
                // capability that is not a property of this class gives the key "###" with nothing
                // after it.
                _backupCapabilityKey = "###" + FindPropertyName(capability);
                string capValue = "*#*";
                switch (args.Source)
                {
                    case CameraCapabilities.CapabilityBase.CapabilityChangedSource.UserInteraction:
                        // A null state is stored as a null value rather than as text.
                        capValue = CapabilityStateText(capability);          /* Get the state of the capability and search for it's state value. */
                        SettingsManager.AddScript(new Tuple<string, string>("###" + FindPropertyName(capability), capValue));     /* Add a settings script for this capability. */
                        _changedCapabilites.Add(FindPropertyName(capability));
                        break;
                    case CameraCapabilities.CapabilityBase.CapabilityChangedSource.Undo:
                        if (SettingsManager.GetSwitchingState() == true)
                        {
                            if (SettingsManager.Count > 0)
                            {
                                AddAction ad = SettingsManager[SettingsManager.Count - 1];
                                capValue = ad.GetValue();
                                // Only the newest script is dropped: the capability already holds
                                // the state the undo set, which setting the script again would
                                // take back.
                                await SettingsManager.RevertSettings();
                            }
                        }
                        break;
                    case CameraCapabilities.CapabilityBase.CapabilityChangedSource.Redo:
                        if (SettingsManager.GetSwitchingState() == false)
                        {
                            if (_backup.Count > 0)
                            {
                                AddAction ad = _backup.Pop();
                                capValue = ad.GetValue();
                                SettingsManager.AddScript(new Tuple<string, string>(ad.GetKey(), ad.GetValue()));
                                // Applying with the Redo source sets the state without recording
                                // it as a new user change.
                                RevertCapability(ad, false);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Find the name of the capability state
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>

        private string FindPropertyName(object property)
        {
            // Scans the public properties of VMBellerioManager and returns the name of the first
            // ICapabilityBase property that holds this exact object. The == compares object
            // references, so an equal but different instance does not match. Returns null if no
            // property holds it. Every capability getter is invoked during the scan.
            PropertyInfo[] propInfo = typeof(VMBellerioManager).GetProperties();
            foreach (PropertyInfo prop in propInfo)
            {
                if (typeof(NXTether.ViewModel.CameraCapabilities.CapabilityBase.ICapabilityBase).IsAssignableFrom(prop.PropertyType) && property == prop.GetValue(this, null))  /* proceed only if the property is assignable from ICapability type*/
                {
                    return prop.Name;
                }
            }
            return null;
        }

        private void RevertCapability(AddAction action, bool isUndo = true)
        {
            // The key must start with "###" and have a name after it. "###PhotoISOCapability"
            // becomes "PhotoISOCapability", while "###" alone or a key without the prefix returns
            // without any change.
            string key = action.GetKey();
            if (key == null) return;
            if (key.Length <= 3 || key.Substring(0, 3) != "###") return;
            key = key.Substring(3, key.Length - 3);
            NXTether.ViewModel.CameraCapabilities.CapabilityBase.ICapabilityBase revertCapability = FindCapabilityByName(key);
            string revertValue = action.GetValue();
            // Passing Undo or Redo as the source lets Capability_StateChanged handle the change on
            // its undo or redo path, not as a new user edit.
            var source = (isUndo ? CameraCapabilities.CapabilityBase.CapabilityChangedSource.Undo : CameraCapabilities.CapabilityBase.CapabilityChangedSource.Redo); // Change UI settings silent by using the private SetState function.
            revertCapability.SetState(revertValue, source);
        }

        /// <summary>
        /// Find the capability
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>

        private NXTether.ViewModel.CameraCapabilities.CapabilityBase.ICapabilityBase FindCapabilityByName(string propertyName)
        {
            // Looks up a public property by name and returns its value as a capability. An unknown
            // name makes GetProperty return null, so GetValue throws, and the catch returns null.
            // A property of another type also gives null through the as cast.
            try
            {
                return (typeof(VMBellerioManager).GetProperty(propertyName).GetValue(this, null) as NXTether.ViewModel.CameraCapabilities.CapabilityBase.ICapabilityBase);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
        #region Properties
        private bool LiveViewStopped => !LvViewModel.IsLiveViewOn;
        private bool NoCamera => !cameraConnected;
        /// <summary>
        /// True during the camera's interval or focus shift special shooting even when no capture
        /// is active. Otherwise it follows IsCapturing.
        /// </summary>
        private bool Shooting
        {
            get
            {
                switch (SpecialShootingCapability?.CurrentState?.State)
                {
                    case SpecialShootingMode.IntervalShooting:
                    case SpecialShootingMode.FocusShift:
                        return true;  /* return true if the camera is not in Single shooting and Time shooting state. */
                }
                return IsCapturing;  /* return with the current capture state of the camera. */
            }
        }
        private bool Recording => IsRecording;
        /// <summary>
        /// Images count as being saved while a transfer runs or while focus shift shots are being
        /// saved.
        /// </summary>
        private bool SavingCapturedImages => IsImgTransferring || SavingFocusShiftShots;
        #endregion
    }
}
