/*
 * Holds the view-model state for focus shift shooting: start, cancel, shot counters and the panel
 * that shows number of shots and step width. It also holds pixel shift start and finish, and
 * delayed bracketing and pixel shift setting updates. Other parts block all window input,
 * coordinate the settings popups with the mode dialog, and provide localized titles and small
 * bindable flags. The focus shift toggle does not store its value through its setter.
 * StartFocuShiftshooting sets the backing field on a successful capture, and CancelShooting clears
 * it, each raising the notifications themselves. Most camera work goes through bellerioManager. UI
 * changes made from callbacks are marshalled with Application.Current.Dispatcher.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using NXTether.Common;
using NXTether.CustomUserControl;
using NXTether.Model;
using NXTether.Views;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        /// <summary>
        /// Waits 500 ms, sets auto bracketing, then applies each index that is 0 or more; a
        /// negative index leaves that setting unchanged. Frame counts are set 50 ms after type and
        /// steps, so they follow the step change. As an async void method, it returns to the caller
        /// at the first await and cannot be awaited.
        /// </summary>
        private async void UpdateBracketing(bool autobracketing, int steps, int adlsteps, int wbsteps, int frames, int adlframes, int bracketingtype)
        {
            await Task.Delay(500);
            AutoBracketingCapability.CurrentState = autobracketing;

            if (bracketingtype >= 0)
                BracketingTypeCapability.SelectedStateIndex = bracketingtype;
            if (steps >= 0)
                BracketingStepsCapability.SelectedStateIndex = steps;
            if (wbsteps >= 0)
                WBBracketingStepsCapability.SelectedStateIndex = wbsteps;
            if (adlsteps >= 0)
                ADLBracketingStepsCapability.SelectedStateIndex = adlsteps;
            await Task.Delay(50);
            if (frames >= 0)
                BracketingFramesCapability.SelectedStateIndex = frames;
            if (adlframes >= 0)
                ADLBracketingFramesCapability.SelectedStateIndex = adlframes;
        }

        /// <summary>
        /// Waits one second, then applies each pixel shift index that is 0 or more. Negative
        /// arguments skip that setting.
        /// </summary>
        private async void UpdatePixelSetting(int mode, int shots, int delay, int interval)
        {
            await Task.Delay(1000);

            if (mode >= 0)
                PixelShiftShootingModeCapability.SelectedStateIndex = mode;
            if (shots >= 0)
                PixelShiftShotsCapability.SelectedStateIndex = shots;
            if (delay >= 0)
                PixelShiftDelayCapability.SelectedStateIndex = delay;
            if (interval >= 0)
                PixelShiftIntervalCapability.SelectedStateIndex = interval;
        }

        /// <summary>
        /// Blocks keyboard and mouse input in every window open at the time of the call. A window
        /// opened later is not blocked. Each call adds one more set of handlers, and UnlockGui
        /// removes one set per call, so calls should be paired.
        /// </summary>
        public void LockGui()
        {
            foreach (Window w in Application.Current.Windows)
            {
                w.PreviewKeyDown += Window_PreviewKey;
                w.PreviewKeyUp += Window_PreviewKey;
                w.PreviewMouseDown += Window_PreviewMouse;
                w.PreviewMouseUp += Window_PreviewMouse;
            }
        }

        public void UnlockGui()
        {
            foreach (Window w in Application.Current.Windows)
            {
                w.PreviewKeyDown -= Window_PreviewKey;
                w.PreviewKeyUp -= Window_PreviewKey;
                w.PreviewMouseDown -= Window_PreviewMouse;
                w.PreviewMouseUp -= Window_PreviewMouse;
            }
        }

        /// <summary>
        /// Marking the preview event handled keeps the click or key press from reaching the
        /// controls of the window.
        /// </summary>
        void Window_PreviewMouse(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        void Window_PreviewKey(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        public string FocusShiftTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSSHFITSHOOTINGVC_TITLE); }
        }

        public bool IsFocusShiftShooting
        {
            get { return cameraConnected && CaptureState == CaptureState.FocusShiftShooting; }

        }

        /// <summary>
        /// Opening the panel starts the refresh loop. The equality check keeps a repeated true from
        /// starting a second loop.
        /// </summary>
        public bool IsFocusShiftOpen
        {
            get { return _isFocusShiftOpen; }
            set
            {
                if (value == _isFocusShiftOpen) return;
                _isFocusShiftOpen = value;
                raisePropertyChange("IsFocusShiftOpen");
                if (value == true)
                    KeepUpdatingFocusShiftTotalShots();
            }
        }

        /// <summary>
        /// Every 900 ms while the panel is open and no focus shift is running, shot count and step
        /// width are reread from the camera. The loop ends at the first check after the panel
        /// closes.
        /// </summary>
        private async void KeepUpdatingFocusShiftTotalShots()
        {
            while (IsFocusShiftOpen == true)
            {
                await Task.Delay(900);
                if (CaptureState != CaptureState.FocusShiftShooting)
                {
                    Btn_FocusShift_Click(null);
                    raisePropertyChange("FocusShiftLable");
                }
            }
        }
        /// <summary>
        /// No equality check, so every assignment notifies. FocusShiftLable is raised as well so
        /// the counter text is redrawn.
        /// </summary>
        public string TxtBlk_FS_NoofShots
        {
            get { return _TxtBlk_FS_NoofShots; }
            set
            {
                _TxtBlk_FS_NoofShots = value;
                raisePropertyChange("TxtBlk_FS_NoofShots");
                raisePropertyChange("FocusShiftLable");
            }
        }
        public string TxtBlk_FS_StepWidth
        {
            get { return _TxtBlk_FS_StepWidth; }
            set
            {
                _TxtBlk_FS_StepWidth = value;
                raisePropertyChange("TxtBlk_FS_StepWidth");
            }
        }

        /// <summary>
        /// Every assignment, even of the same count, raises the counter notifications and calls
        /// RefreshShooting.
        /// </summary>
        public uint iFocusShiftShootCnt
        {
            get { return _iFocusShiftShootCnt; }
            set
            {
                _iFocusShiftShootCnt = value;

                raisePropertyChange("iFocusShiftShootCnt");
                raisePropertyChange("FocusShiftLable");
                RefreshShooting();

            }

        }

        public uint FocusShiftShotsSavedInCard
        {
            get { return _focusShiftShotsSavedInCard; }
            set
            {
                if (value == _focusShiftShotsSavedInCard)
                    return;
                _focusShiftShotsSavedInCard = value;
                raisePropertyChange("FocusShiftShotsSavedInCard");
            }
        }

        /// <summary>
        /// The setter never writes the backing field. Checking runs StartFocuShiftshooting and
        /// unchecking runs CancelShooting, both synchronously on the UI dispatcher. Those methods
        /// update the field and raise the change. Setting the current value again does nothing.
        /// </summary>
        public bool Ischecked_CaptureFocusShift
        {
            get { return _Ischecked_CaptureFocusShift; }
            set
            {
                if (value == _Ischecked_CaptureFocusShift) return;
                {
                    if (value)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            StartFocuShiftshooting();
                        });
                    }
                    else
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            CancelShooting();
                        });
                    }
                }
            }
        }

        public string TxtbuttonFocusShiftCaption
        {
            get
            {
                return BellerioManager.GetLocalizedString(Ischecked_CaptureFocusShift ? IDS_ENUM.IDS_SHOOTINGSETTINGSPANEVC_CANCEL : IDS_ENUM.IDS_CAMERASETTINGSPANEVC_FOCUSSHIFT);
            }
        }

        /// <summary>
        /// The assigned value is ignored. The icon is collapsed while focus shift, any shooting or
        /// camera shooting is active, and visible otherwise.
        /// </summary>
        public Visibility IsStatusIconVisisibility
        {
            get { return _IsStatusIconVisisibility; }
            set
            {
                if (Ischecked_CaptureFocusShift || IsShootingStarted || Iscamerashooting)
                    _IsStatusIconVisisibility = Visibility.Collapsed;
                else
                    _IsStatusIconVisisibility = Visibility.Visible;
                raisePropertyChange("IsStatusIconVisisibility");
            }
        }

        public bool IsFocusShootingEnabled
        {
            get
            {
                return isFocusShootingEnabled;
            }
            set
            {
                if (value == isFocusShootingEnabled)
                    return;
                isFocusShootingEnabled = value;
                raisePropertyChange("IsFocusShootingEnabled");
            }
        }

        /// <summary>
        /// Counters and flags are reset first, even when the method returns early. Nothing starts
        /// while another shooting is running. When saving goes beyond the card alone, the PC folder
        /// is checked; a missing, unwritable or too long folder falls back to My Pictures with a
        /// warning. A path longer than 259 characters, or a free space value of 100 or less, stops
        /// the start with an error.
        /// </summary>
        private void StartFocuShiftshooting()
        {

            iFocusShiftShootCnt = 0;
            FocusShiftShotsSavedInCard = 0;
            IsCancelBtnClk = false;
            uint bulbTime = 0;
            uint interval = 0;
            NumberOfshots = 0;
            bool isAFKeyON = false;
            int pathlength = 0;

            if (IsShootingStarted == true || IsSingleShootingStarted == true)
                return;
            if (TxtBlk_SaveMedia != TxtBlk_Card)
            {
                // A usable folder is passed to the camera manager only the first time.
                // directoryExistEarlier then suppresses repeated calls.
                if (System.IO.Directory.Exists(TxtBlk_PcSavePath) && IsDirectoryWritable(TxtBlk_PcSavePath) && ValidateFolderpathlength(out pathlength))
                {
                    if (!directoryExistEarlier)
                        bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                    directoryExistEarlier = true;
                }

                if (System.IO.Directory.Exists(TxtBlk_PcSavePath) && !ValidateFolderpathlength(out pathlength))
                {
                    NotificationSound(NotificationType.Warning);
                    if (pathlength > 259)
                    {
                        ShowErrorMessage(ERROR_ID.FolderPathTooLongMessage, ErrorType.Error, NoticeType.Warning);
                        return;
                    }
                    ShowErrorMessage(ERROR_ID.FolderPathTooLong, ErrorType.Warning, NoticeType.Warning);
                    TxtBlk_PcSavePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                    UpdateSavePath();
                    bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                }
                else if (TxtBlk_SaveMedia.Contains(TxtBlk_Pc) == true && !System.IO.Directory.Exists(TxtBlk_PcSavePath))
                {
                    NotificationSound(NotificationType.Warning);
                    ShowErrorMessage(ERROR_ID.PCDoesNotExistMessage, ErrorType.Warning, NoticeType.Error);
                    TxtBlk_PcSavePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                    UpdateSavePath();
                    bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                }
                else if (System.IO.Directory.Exists(TxtBlk_PcSavePath) && !IsDirectoryWritable(TxtBlk_PcSavePath))
                {
                    NotificationSound(NotificationType.Warning);
                    ShowErrorMessage(ERROR_ID.PCDoesNotExistMessage, ErrorType.Warning, NoticeType.Error);
                    TxtBlk_PcSavePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                    UpdateSavePath();
                    bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                }
            }
            if (TxtBlk_SaveMedia.Contains(TxtBlk_Pc) == true && System.IO.Directory.Exists(TxtBlk_PcSavePath) && GetDirectorySize() <= 100f)
            {
                NotificationSound(NotificationType.Warning);
                ShowErrorMessage(ERROR_ID.DiskFull, ErrorType.Error, NoticeType.Warning);
                return;
            }

            // The status is read before buttons are disabled. Because of the && below, Capture is
            // attempted only when no shooting is running or pending.
            var MAIDstatus = bellerioManager.checkShootingStaus();
            shootingType = eNkMAIDShootingType.kNkSDKShootingTypeFocusShift;
            isAFKeyON = Ischecked_btn_AF;
            EnableDisableButtons(false, true);
            IsEnabled_Menu = false;
            SetTrayIcon("Warning");
            if (MAIDstatus == eNkMAIDShootingStatus.kNkSDKShootingFinishedOrNotStarted && bellerioManager.Capture(ref shootingType, isAFKeyON, interval, bulbTime, NumberOfshots, maidASync))
            {
                txt_StatusMessage = string.Empty;
                // The backing field is set directly. Going through the property would call
                // StartFocuShiftshooting again.
                _Ischecked_CaptureFocusShift = true;
                raisePropertyChange("Ischecked_CaptureFocusShift");
                raisePropertyChange("TxtbuttonFocusShiftCaption");
                IsShootingStarted = true;
                IsShutterAreaVisible = true;
                IsStopButtonVisible = false;
                IsImgTransferring = true;
                DisableForceAF();
                if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeFocusShift)
                    ShootingName = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUS_SHIFT_SHOOTING_TITLE);
                _IsStatusIconVisisibility = Visibility.Collapsed;
                raisePropertyChange("IsStatusIconVisisibility");


            }
            else
            {
                // On failure, the controls and tray icon are restored. The toggle notification is
                // raised so the bound button shows unchecked again.
                IsEnabled_Connected_Camera = true;
                IsEnabled_Menu = true;
                EnableDisableButtons(true, true);
                SetTrayIcon("Connected");
                raisePropertyChange("Ischecked_CaptureFocusShift");
            }
        }

        /// <summary>
        /// The focus shift button is disabled while the cancel request runs. If CancelShootingAsync
        /// reports failure, a finished or not-started status still counts as cancelled. Only a
        /// confirmed cancel restores the shutter controls and clears the toggle. The finally block
        /// re-enables the button and refreshes the toggle and caption in every case.
        /// </summary>
        private async void CancelShooting()
        {
            try
            {
                IsFocusShootingEnabled = false;
                iIntervalShootCnt = -1;
                SetTrayIcon("Connected");
                IsCancelBtnClk = true;

                var isCancelled = await bellerioManager.CancelShootingAsync();
                if (!isCancelled)
                {
                    isCancelled = bellerioManager.checkShootingStaus() == eNkMAIDShootingStatus.kNkSDKShootingFinishedOrNotStarted;
                }

                if (isCancelled)
                {
                    IsIntervalShootingInProgress = false;
                    UpdatestatusMessage();
                    IsImgTransferring = false;
                    IsEnabled_Connected_Camera = true;
                    IsEnabled_Menu = true;
                    IsShootingStarted = false;
                    IsSingleShootingStarted = false;
                    isMirrorUp = false;
                    UpdateSuppression();

                    if (!IsEnabled_ShutterArea)
                        IsEnabled_ShutterArea = true;
                    IsStopButtonVisible = false;
                    IsShutterAreaVisible = true;
                    Isenabled_BtnStop = true;
                    if (Ischecked_CaptureFocusShift)
                    {
                        // The field is cleared before ResetFocusShiftParameters runs. The property
                        // set there therefore stops at its equality check and does not start a
                        // second cancel.
                        _Ischecked_CaptureFocusShift = false;
                        ResetFocusShiftParameters();
                    }
                    _IsStatusIconVisisibility = Visibility.Visible;
                    UpdateFocusShiftproperty();
                }
            }
            finally
            {
                IsFocusShootingEnabled = true;
                raisePropertyChange("Ischecked_CaptureFocusShift");
                raisePropertyChange("TxtbuttonFocusShiftCaption");
            }
        }

        public void UpdateFocusShiftproperty()
        {
            raisePropertyChange("Ischecked_CaptureFocusShift");
            raisePropertyChange("TxtbuttonFocusShiftCaption");
            raisePropertyChange("IsStatusIconVisisibility");
        }

        public bool IsFocusShiftFunctional
        {
            get { return _isFocusShiftFunctional; }
            set
            {
                if (value == _isFocusShiftFunctional) return;
                _isFocusShiftFunctional = value;
                raisePropertyChange("IsFocusShiftFunctional");
            }
        }

        private void ResetFocusShiftParameters()
        {
            ShootingName = "";
            Ischecked_CaptureFocusShift = false;
        }

        /// <summary>
        /// Asks the camera whether the async focus shift capture can start. Any result other than
        /// NoError marks focus shift as unavailable and closes open focus shift windows.
        /// </summary>
        public void CheckFocusShift(object obj = null)
        {
            eNkMAIDResult status = bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_CaptureFocusShiftAsync, eNkMAIDCapOperation.kNkMAIDCapOperation_Start);

            IsFocusShiftFunctional = (status == eNkMAIDResult.kNkMAIDResult_NoError) ? true : false;


            if (status != eNkMAIDResult.kNkMAIDResult_NoError)
                CloseFocusShiftPanel();

        }

        /// <summary>
        /// To Close FocusShift Panel if it is open
        /// </summary>
        private void CloseFocusShiftPanel()
        {
            // The window list is read on the UI dispatcher, because the call may come from another
            // thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                foreach (Window w in Application.Current.Windows)
                {
                    if (w is FocusShift)
                    {
                        (w as FocusShift).ForcedClose();
                    }

                }
            });
        }

        public uint FocusShift_Numberofshots
        {
            get { return _focusShift_Numberofshots; }
            // Refreshes the counter text and the shooting state only when the total actually
            // changes.
            set
            {
                if (value == _focusShift_Numberofshots)
                    return;
                _focusShift_Numberofshots = value;
                raisePropertyChange("TxtBlk_FS_NoofShots");
                raisePropertyChange("FocusShiftLable");
                RefreshShooting();
            }
        }

        /// <summary>
        /// Shows taken over total shots, for example 3 of 10 gives "3/10".
        /// </summary>
        public string FocusShiftLable
        {
            get { return string.Format("{0}/{1}", iFocusShiftShootCnt, FocusShift_Numberofshots); }
        }

        /// <summary>
        /// Reads shot count and step width from the camera and writes each as label, full-width
        /// colon and value. A count of 0 leaves FocusShift_Numberofshots unchanged and shows the
        /// label with no number. A negative step shows the step label alone. An error result clears
        /// both values.
        /// </summary>
        public void Btn_FocusShift_Click(object obj)
        {
            uint focused_number;
            int step;

            var result = bellerioManager.GetSpecialShootingInfo(eNkMAIDShootingType.kNkSDKShootingTypeFocusShift, out focused_number, out step);

            if (result == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                if (focused_number > 0)
                {
                    FocusShift_Numberofshots = focused_number;
                    TxtBlk_FS_NoofShots = (string.Format("{0}：{1}", BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSSHFITSHOOTINGVC_NUMBEROFSHOTS), focused_number));
                }
                else
                {
                    TxtBlk_FS_NoofShots = (BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSSHFITSHOOTINGVC_NUMBEROFSHOTS) + "：");
                }
                if (step >= 0)
                    TxtBlk_FS_StepWidth = (string.Format("{0}：{1}", BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSSHFITSHOOTINGVC_FOCUSSTEPWIDTH), step));
                else
                    TxtBlk_FS_StepWidth = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSSHFITSHOOTINGVC_FOCUSSTEPWIDTH) + "：";
            }
            else
            {
                TxtBlk_FS_NoofShots = (BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSSHFITSHOOTINGVC_NUMBEROFSHOTS) + "：");
                TxtBlk_FS_StepWidth = (BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSSHFITSHOOTINGVC_FOCUSSTEPWIDTH) + "：");
            }
        }

        public string AELockTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AELONVC_TITLE); }
        }

        public string AELockButtonHeader
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SHOOTINGSETTINGSPANEVC_AEL); }
        }

        public string ExposureModeTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_EXPOSUREMODEVC_TITLE); }
        }

        public string ExposureCompensationTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_EXPOSUREADJVC_TITLE); }
        }

        public string FlashCompensationTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_EXPOSUREDIMVC_TITLE); }
        }

        public string ShutterSpeedTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SHUTTERSPEEDVC_TITLE); }
        }

        public string BulbPhotographyTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SHUTTERSPEEDVC_CHECK_BOX_TITLE); }
        }

        public string ApertureTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_APERTUREVC_TITLE); }
        }

        public string ReleaseModeTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_RELEASEMODEVC_TITLE); }
        }

        public string IntervalShootingTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_TITLE); }
        }

        public string IntervalShootingShotCountTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_NUM_SHOTS_TITLE); }
        }

        public string IntervalShootingIntervalTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_SHOOT_INTREVAL_TITLE); }
        }

        public string IntervalShootingAutoFocusTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_SHOOT_PERFORM_AUTOFOCUS_TITLE); }
        }

        public string IntervalShootingKeepShootingTitle
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_SHOOT_CANCEL_TITLE); }
        }

        public string WhiteBalanceTitle
        {
            get
            {
                // Movie mode uses the video title, otherwise the photo title.
                return BellerioManager.GetLocalizedString(IsMovieMode ? IDS_ENUM.IDS_WHITEBALANCEVC_TITLE_VIDEO : IDS_ENUM.IDS_WHITEBALANCEVC_TITLE);
            }
        }

        public string WhiteBalanceButtonLable
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SHOOTINGSETTINGSPANEVC_WB); }
        }

        public bool ShowShutterSpeed
        {
            get { return _showShutterSpeed; }
            set
            {
                if (value == _showShutterSpeed)
                    return;
                _showShutterSpeed = value;
                raisePropertyChange("ShowShutterSpeed");
            }
        }

        public bool ShowIntervalShooting
        {
            get { return _showIntervalShooting; }
            set
            {
                if (value == _showIntervalShooting)
                    return;
                _showIntervalShooting = value;
                raisePropertyChange("ShowIntervalShooting");
            }
        }

        public string WhiteBalanceState
        {
            get { return _whiteBalanceState; }
            set
            {
                if (value == _whiteBalanceState)
                    return;
                _whiteBalanceState = value;
                raisePropertyChange("WhiteBalanceState");
                raisePropertyChange("ShowAutoWBStateItems");
                raisePropertyChange("ShowFluorescentWBStateItems");
                raisePropertyChange("ShowKelvinWBStateItems");
            }
        }

        /// <summary>
        /// These three flags compare the state text in lower case, for example "Auto" shows the
        /// auto items. A null state makes all three false.
        /// </summary>
        public bool ShowAutoWBStateItems
        {
            get { return WhiteBalanceState?.ToLower() == "auto"; }
        }

        public bool ShowFluorescentWBStateItems
        {
            get { return WhiteBalanceState?.ToLower() == "fluorescent"; }
        }

        public bool ShowKelvinWBStateItems
        {
            get { return WhiteBalanceState?.ToLower() == "color temperature"; }
        }

        public bool ShowPixelShooting
        {
            get { return _showPixelShooting; }
            set
            {
                if (value == _showPixelShooting)
                    return;
                _showPixelShooting = value;
                raisePropertyChange("ShowPixelShooting");
            }
        }

        public bool PixelShootingInProgress => this.CaptureState == CaptureState.PixelShiftShooting;

        /// <summary>
        /// A change refreshes the capture states; assigning the same frame number does nothing.
        /// </summary>
        private int PixelShootingCurrentFrame
        {
            get { return _pixelShootingCurrentFrame; }
            set
            {
                if (value == _pixelShootingCurrentFrame)
                    return;

                _pixelShootingCurrentFrame = value;
                RefreshCaptureStates();
            }
        }

        #region Pixel Shift Shooting
        /// <summary>
        /// Starts pixel shift with interval, bulb time and shot count all 0. Only a successful
        /// Capture swaps the shutter area for the stop button. On failure nothing in the UI
        /// changes.
        /// </summary>
        public void StartPixelShooting()
        {
            shootingType = eNkMAIDShootingType.kNkSDKShootingTypePixelShift;
            if (bellerioManager.Capture(ref shootingType, Ischecked_btn_AF, 0, 0, 0, maidASync))
            {
                OnPixelShootingStarted();
                IsShutterAreaVisible = false;
                IsStopButtonVisible = true;
                IsImgTransferring = true;
            }
        }

        private void OnPixelShootingStarted()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The frame setter refreshes only on a change. The explicit RefreshCaptureStates
                // call below also covers the case where the frame was already 0.
                PixelShootingCurrentFrame = 0;
                ShootingName = bellerioManager.getLocalizedString(IDS_ENUM.IDS_PIXEL_SHIFT_SHOOTING_TITLE);
                RefreshCaptureStates();
                SetTrayIcon("Warning");
            });
        }

        private void OnPixelShootingCompleted()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                IsShutterAreaVisible = true;
                IsStopButtonVisible = false;
                IsImgTransferring = false;
                ShootingName = string.Empty;
                PixelShootingCurrentFrame = 0;
                RefreshCaptureStates();
                SetTrayIcon("Connected");
            });
        }

        #endregion Pixel Shift Shooting

        #region Setting Popups

        /// <summary>
        /// SettingWindowType and SettingWindowDataContext both depend on IsMovieMode. They must be
        /// read in the same mode so the popup matches its data.
        /// </summary>
        public Type SettingWindowType
        {
            get
            {
                if (IsMovieMode)
                {
                    return typeof(Views.CapabilityPopups.MovieSettingsPopup);
                }
                else
                {
                    return typeof(Views.CapabilityPopups.PhotoSettingsPopup);
                }
            }
        }

        public object SettingWindowDataContext
        {
            get
            {
                if (IsMovieMode)
                {
                    return VideoSettings;
                }
                else
                {
                    return PhotoSettings;
                }
            }
        }

        /// <summary>
        /// Moves the settings window into place. Hooking Loaded and IsVisibleChanged rechecks,
        /// whenever the window appears or hides, whether the parent should hide its popups. Each
        /// call adds another pair of handlers to the window.
        /// </summary>
        public void SyncPopup(Window window)
        {
            PopupPosition("SetttingWindow");
            if (window != null)
            {
                window.Loaded += (s, e) => { OnShouldHideChange(); };
                window.IsVisibleChanged += (s, e) => { OnShouldHideChange(); };
            }
        }

        public event EventHandler HidePopup;

        /// <summary>
        /// Falls back to an empty rectangle at 0,0 when the mode dialog does not exist.
        /// </summary>
        public Rect ParentPopupBoundingBox => new Rect(
            sModeDlg?.Left ?? 0, sModeDlg?.Top ?? 0,
            sModeDlg?.ActualWidth ?? 0, sModeDlg?.ActualHeight ?? 0
        );

        public bool AnyPopupOpen =>
                Ischecked_TglBtn_Mode ||
                Ischecked_TglBtn_Apeture ||
                Ischecked_TglBtn_ISO ||
                Ischecked_TglBtn_WB ||
                Ischecked_TglBtn_ExposureAdj ||
                Ischecked_TglBtn_LightAdj ||
                Ischecked_TglBtn_ReleaseMode ||
                Ischecked_TglBtn_Interval ||
                Ischecked_TglBtn_AEL ||
                Ischecked_TglBtn_Camera ||
                Ischecked_TglBtn_ShutterSpeed;

        /// <summary>
        /// Task.Delay(1) defers the check until the current event has finished, so toggle states
        /// are settled. The parent then gets true when no setting popup is open.
        /// </summary>
        public async void OnShouldHideChange()
        {
            await Task.Delay(1);
            NotifyParentToHidePopups?.Invoke(!AnyPopupOpen);
        }

        /// <summary>
        /// Only differing coordinates are assigned, so an unchanged position does not move the
        /// dialog.
        /// </summary>
        public void UpdateSettingWindowPosition(double left, double top)
        {
            if (sModeDlg != null)
            {
                if (sModeDlg.Left != left) sModeDlg.Left = left;
                if (sModeDlg.Top != top) sModeDlg.Top = top;
            }
        }

        public void OnPopupClosed()
        {
            _positionLocked = false;
        }

        /// <summary>
        /// _positionLocked stays true from this request until OnPopupClosed. If the mode dialog is
        /// showing, it is collapsed and every setting toggle, plus the shutter and panel close
        /// flags, is cleared on the UI dispatcher.
        /// </summary>
        public void OnPopupRequested()
        {
            _positionLocked = true;
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (sModeDlg != null && sModeDlg.Visibility == Visibility.Visible)
                {
                    sModeDlg.Visibility = Visibility.Collapsed;
                    Ischecked_TglBtn_Mode = false;
                    Ischecked_TglBtn_Apeture = false;
                    Ischecked_TglBtn_ISO = false;
                    Ischecked_TglBtn_WB = false;
                    Ischecked_TglBtn_ExposureAdj = false;
                    Ischecked_TglBtn_LightAdj = false;
                    Ischecked_TglBtn_ReleaseMode = false;
                    Ischecked_TglBtn_Interval = false;
                    Ischecked_TglBtn_AEL = false;
                    Ischecked_TglBtn_SaveMedia = false;
                    Ischecked_TglBtn_Camera = false;
                    Ischecked_TglBtn_ShutterSpeed = false;
                    IscheckedShutter = false;
                    Focusable_TglBtn_ShutterSpeed = false;
                    isCloseConnectionPanel = false;
                    isCloseSettingPanel = false;
                }
            });
        }

        /// <summary>
        /// Static, so it finds the view model through the main window's DataContext. After a 1 ms
        /// yield it focuses and activates the options window, but only if that window exists and is
        /// visible.
        /// </summary>
        public static async void ActivateVisibleOptionsWindow()
        {
            await Task.Delay(1);

            VMBellerioManager parent = Application.Current.MainWindow.DataContext as VMBellerioManager;
            if (parent != null)
            {
                if (parent.option != null && parent.option.IsVisible)
                {
                    parent.option.Focus();
                    parent.option.Activate();
                    parent.option.ShowActivated = true;
                }
            }
        }

        #endregion Setting Popups

        public bool IsAvailablePowerZoomOne
        {
            get { return isAvailablePowerZoomOne; }
            set
            {
                if (isAvailablePowerZoomOne == value)
                    return;
                isAvailablePowerZoomOne = value;
                raisePropertyChange("IsAvailablePowerZoomOne");
            }
        }

        /// <summary>
        /// The spot white balance cursor is shown only while guide lines are off, and is switched
        /// on every change.
        /// </summary>
        public bool IsGuideLineActive
        {
            get
            {
                return _isGuideLineActive;
            }
            set
            {
                if (_isGuideLineActive == value)
                    return;
                _isGuideLineActive = value;
                raisePropertyChange(nameof(IsGuideLineActive));
                LvViewModel.CameraDataManager.ShowSpotWBCursor = !_isGuideLineActive;
            }
        }

        public bool IsAvailablePowerZoomTwo
        {
            get { return isAvailablePowerZoomTwo; }
            set
            {
                if (isAvailablePowerZoomTwo == value)
                    return;
                isAvailablePowerZoomTwo = value;
                raisePropertyChange("IsAvailablePowerZoomTwo");
            }
        }

        public bool IsAvailablePowerZoomThree
        {
            get { return isAvailablePowerZoomThree; }
            set
            {
                if (isAvailablePowerZoomThree == value)
                    return;
                isAvailablePowerZoomThree = value;
                raisePropertyChange("IsAvailablePowerZoomThree");
            }
        }

        public string PowerZoomTopValue
        {
            // While no value has been set, the aperture text is shown. Setting null brings that
            // fallback back.
            get { return _powerZoomTopValue?? TxtBlk_ApetureValue2; }
            set
            {
                if (_powerZoomTopValue == value)
                    return;
                _powerZoomTopValue = value;
                raisePropertyChange("PowerZoomTopValue");
            }
        }
        public string PowerZoomValueOne
        {
            get { return powerZoomValueOne; }
            set
            {
                if (powerZoomValueOne == value)
                    return;
                powerZoomValueOne = value;
                raisePropertyChange("PowerZoomValueOne");
            }
        }

        public string PowerZoomValueTwo
        {
            get { return powerZoomValueTwo; }
            set
            {
                if (powerZoomValueTwo == value)
                    return;
                powerZoomValueTwo = value;
                raisePropertyChange("PowerZoomValueTwo");
            }
        }

        public string PowerZoomValueThree
        {
            get { return powerZoomValueThree; }
            set
            {
                if (powerZoomValueThree == value)
                    return;
                powerZoomValueThree = value;
                raisePropertyChange("PowerZoomValueThree");
            }
        }

        public bool IsDehazeModeOn
        {
            get
            {
                // OFF (0) is the only "off" value
                return
                    DehazeModeCapability.CapabilityIsSupported &&
                    DehazeModeCapability.AvailableStates.Count > 0 &&
                    (DehazeModeCapability?.CurrentState?.State).Value != 0;
            }
        }

        public IDS_ENUM WhiteBalanceTooltipId
        {
            get { return IsMovieMode ? IDS_ENUM.IDS_WHITEBALANCEVC_TITLE_VIDEO : IDS_ENUM.IDS_WHITEBALANCEVC_TITLE; }
        }

        public bool IsFullFuctionSupported => bellerioManager.IsFullFuctionSupported();

        /// <summary>
        /// Photo mode always allows PC plus card saving. Movie mode allows it only when the camera
        /// supports full function.
        /// </summary>
        public bool IsPcPlusCardApplicable 
        {
            get { return !IsMovieMode || IsFullFuctionSupported; }
        }

        public string RecordingBitMainDisplay 
        {
            get 
            {
                // The recording bit text is shown only when the raw image quality capability has
                // states. Otherwise null is returned.
                return RawImageQualityCapability?.AvailableStates?.Count > 0
                    ? RecordingBitCapability?.CurrentState?.State
                    : null;
            }
        }

        /// <summary>
        /// True only when the camera has the pixel shift mode capability and it is switched on.
        /// </summary>
        public bool IsPixelOn => PixelShiftShootingModeCapability.CameraHasCapability && PixelShiftShootingModeCapability.On;
    }
}
