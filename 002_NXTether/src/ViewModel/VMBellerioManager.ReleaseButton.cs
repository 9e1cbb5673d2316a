/*
 * Drives the shutter-release workflow. A click first checks the PC save folder and free space. It
 * then derives a shooting type from the release-mode image name and the bulb, interval and
 * capability settings, and either starts a capture through bellerioManager or, on a second click
 * during a bulb or timer run, stops it. Throughout, UI enable flags and the tray icon are
 * switched. The shooting type, IsShootingStarted, IsCancelBtnClk and iIntervalShootCnt (0 at an
 * interval start, -1 after a stop or error) are shared with the stop and cancel handlers. The
 * power-zoom handlers save, clear and recall lens positions in PowerZoomType rows. They record
 * undo steps as "id#row#json" strings, which LoadPowerZoom applies either to the current type or
 * to a copy kept in the JsonString setting.
 */
using NXTether.Common;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.Properties;
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using NXTether.Model;
using System.Windows.Controls;
using static NXTether.Model.BellerioManager;
using static NXTether.ViewModel.VMBellerioManager;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;
using System.Windows.Threading;
using Newtonsoft.Json;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        /// <summary>
        /// A non-null sender is converted to a bool and overrides the autofocus choice. With a null
        /// sender, autofocus comes from the interval or AF check boxes. Any exception thrown inside
        /// the try block, including a FormatException from a bad number, ends in the catch block,
        /// which restores the idle UI without a message.
        /// </summary>
        private void Btn_ReleaseButton_Click(object sender)
        {
            //Exit when camera is in shooting
            if (this.Iscamerashooting == true)
            {
                // A click during a running shot returns before any flag or panel is touched.
                return;
            }

            //Update IsCancelBtnClk flag here as we are inside next click event
            IsCancelBtnClk = false;

            //Close open panels
            btn_Close_ModePanel_Click(null);

            // Both values stay 0 unless a branch below sets them. All three Capture calls receive
            // them, so modes that do not use them pass zeros.
            uint BulbSeconds = 0, IntervalSeconds = 0;

            // Stays -1 unless the release mode is mirror-up. Because -1 <= 1, the "normal" display
            // branches at the visibility checks below are taken for every other mode.
            int interval = -1;

            // Reset on every click so a count left by an earlier continuous or interval run is not
            // sent with a single shot.
            NumberOfshots = 0;
            bool AutoFocus = false;
            iContinuousShootCnt = 0;
            int filenameLength = 0;

            try
            {
                //Input parameters validation
                if (TxtBlk_SaveMedia != TxtBlk_Card)
                {                    
                    //Set the Image and Video path
                    if (System.IO.Directory.Exists(TxtBlk_PcSavePath) == true && IsDirectoryWritable(TxtBlk_PcSavePath, false) == true && ValidateFolderpathlength(out filenameLength, false))
                    {
                        // The save path is sent to bellerioManager only on the first click after
                        // the folder became valid. Later clicks with the flag still true skip the
                        // call.
                        if (true == directoryExistEarlier)
                        {
                            
                        }

                        else
                        {
                            bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                        }
                        // Cleared again in the missing or unwritable branch below, so the next
                        // valid click re-sends the path.
                        directoryExistEarlier = true;
                    }

                    // The folder exists but the length check failed. filenameLength, filled by
                    // that check, decides how the failure is handled.
                    if ((System.IO.Directory.Exists(TxtBlk_PcSavePath) == true) && (ValidateFolderpathlength(out filenameLength, false) == false))
                    {
                        NotificationSound(NotificationType.Warning);
                        // Windows paths are limited to 260 characters including the terminator.
                        // For example, a length of 270 shows an error and returns without
                        // shooting, while a failing length of 200 falls through to the
                        // invalid-name case.
                        if (filenameLength > 259)
                        {
                            ShowErrorMessage((int)Model.IDS_ENUM.IDS_FILE_FOLDER_PATH_ERROR, ErrorType.Error, NoticeType.Warning);
                            return;
                        }
                        else
                        {
                            ShowErrorMessage((int)Model.IDS_ENUM.IDS_INVALID_PATH_NAME, ErrorType.Warning, NoticeType.Warning);
                            // Unlike the over-length case, this one falls back to the user's
                            // Pictures folder and carries on shooting.
                            TxtBlk_PcSavePath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                            UpdateSavePath("");
                            bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                        }
                    }
                    else if (System.IO.Directory.Exists(TxtBlk_PcSavePath) == false || (System.IO.Directory.Exists(TxtBlk_PcSavePath) && IsDirectoryWritable(TxtBlk_PcSavePath, false) == false))
                    {
                        // Reached when the folder is missing or exists but cannot be written. The
                        // path is reset to Pictures, and the flag is cleared so the path is sent
                        // again later.
                        directoryExistEarlier = false;
                        NotificationSound(NotificationType.Warning);                 
                        ShowErrorMessage((int)Model.IDS_ENUM.IDS_INVALID_FILE_FOLDER, ErrorType.Warning, NoticeType.Error);
                        TxtBlk_PcSavePath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                        UpdateSavePath("");
                        bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, TxtBlk_PcSavePath);
                    }
                }
                // The GetDirectorySize() > 100 check applies only when the save media contains the
                // PC entry. Card-only saving skips it. When it fails, the final else reports full
                // media and nothing is shot.
                if ((TxtBlk_SaveMedia.Contains(TxtBlk_Pc) && GetDirectorySize() > 100) || TxtBlk_SaveMedia.Contains(TxtBlk_Pc) == false)
                {
                    //Pixel Shift
                    if (PixelShiftShootingModeCapability.On == true)
                    {
                        // Pixel-shift shooting takes priority over every other release setting and
                        // returns before any shooting type is chosen.
                        StartPixelShooting();
                        return;
                    }

                    // Reduces the image path to a mode name. For example, ".../ReleaseH_Black.png"
                    // becomes "ReleaseH_Black" and then "ReleaseH". A null image gives an empty
                    // string, which matches none of the names below.
                    string ReleaseImageName = System.IO.Path.GetFileName(Convert.ToString(ReleaseImage).Replace(".png", ""));
                    ReleaseImageName = Convert.ToString(ReleaseImageName).Replace("_Black", "");

                    int index;
                    string[] sCapabilities;
                    // The call's result is not checked. The later uses of sCapabilities and index
                    // therefore guard against null and a negative index themselves.
                    bellerioManager.GetCapability(out index, out sCapabilities, "ReleaseMode");

                    // The branch order matters. Continuous (L/H) applies only with bulb and
                    // interval both off, and bulb+interval is tested before bulb-only or
                    // interval-only.
                    if ((ReleaseImageName == "ReleaseL" || ReleaseImageName == "ReleaseH") && Ischecked_chk_Bulb == false && Ischecked_RdiBtn_Interval_ON == false)
                    {
                        // Raises the shot count to at least 2 before Release_TopValue is read on
                        // the next lines.
                        ValidateTextBoxValue("ContinousShooting");
                        shootingType = eNkMAIDShootingType.kNkSDKShootingTypeContinuous;
                        NumberOfshots = Convert.ToUInt32(Release_TopValue);
                        // With auto-bracketing on, the bracketing shot count replaces the typed
                        // count.
                        if (AutoBracketingCapability.CurrentState)
                        {
                            //Shooting time set as per value to Bracketing shots
                            NumberOfshots = Bracketing.BracketingShots;
                        }

                        int _maxcontinuouscount = 0;
                        string[] Capabilities;
                        // The camera's remaining-continuous value is used only when the query
                        // succeeds and returns more than 0. Otherwise the requested count is used,
                        // for example 5 typed shots gives Maxcontinuouscount 5.
                        getCapResult = bellerioManager.GetCapability(out _maxcontinuouscount, out Capabilities, "RemainContinuousShooting");
                        if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError && _maxcontinuouscount > 0)
                        {
                            Maxcontinuouscount = _maxcontinuouscount;
                        }
                        else
                        {
                            Maxcontinuouscount = AutoBracketingCapability.CurrentState == true ? (int)Bracketing.BracketingShots : Convert.ToInt32(Release_TopValue);
                        }
                    }
                    else if (Ischecked_chk_Bulb == true && Ischecked_RdiBtn_Interval_ON == true)
                    {
                        shootingType = eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval;
                        BulbSeconds = Convert.ToUInt32(bulbTotalSeconds);
                        IntervalSeconds = Convert.ToUInt32(IntervalTotalSeconds);

                        // Only a warning is shown; shooting still goes ahead. For example, a 30 s
                        // bulb with a 20 s interval warns and then starts.
                        if (IntervalSeconds < BulbSeconds)
                        {
                            NotificationSound(NotificationType.Warning);
                            ShowErrorMessage((int)Model.IDS_ENUM.IDS_INVALID_VALUE, ErrorType.Warning, NoticeType.Warning);
                        }

                        // Shoot-until-cancelled sends a count of 9999 instead of the text-box
                        // value.
                        if (Ischecked_Shootuntilcancelled == true)
                            NumberOfshots = 9999;
                        else
                            NumberOfshots = Convert.ToUInt32(TxtNumberofshots);

                        AutoFocus = Ischecked_Interval_autofocus;
                        // The interval counter restarts at 0 for a new run; stop, cancel and error
                        // paths set it to -1.
                        iIntervalShootCnt = 0;
                    }
                    else if (Ischecked_chk_Bulb == true ) //Bulb
                    {
                        // Clamps the bulb minutes and seconds text boxes before the total is read.
                        ValidateTextBoxValue("ShutterSpeedBulb");
                        shootingType = eNkMAIDShootingType.kNkSDKShootingTypeBULB;
                        BulbSeconds = Convert.ToUInt32(bulbTotalSeconds);
                    }                    
                    else if (Ischecked_RdiBtn_Interval_ON == true) //Interval
                    {
                        shootingType = eNkMAIDShootingType.kNkSDKShootingTypeInterval;
                        IntervalSeconds = Convert.ToUInt32(IntervalTotalSeconds);

                        // When the interval is shorter than the value Validateintervaltimer
                        // returns, the code warns and refreshes the status bar but does not stop
                        // the shot.
                        if (IntervalSeconds < Validateintervaltimer())
                        {
                            NotificationSound(NotificationType.Warning);
                            ShowErrorMessage((int)Model.IDS_ENUM.IDS_INVALID_VALUE, ErrorType.Warning, NoticeType.Warning);
                            iIntervalShootCnt = 0;
                            UpdateIntervalTime_Statusbar();

                            // The counter was just set to 0, so this is true only when
                            // TxtNumberofshots is 0.
                            if (iIntervalShootCnt == TxtNumberofshots)
                            {
                                UpdatestatusMessage();
                            }
                        }

                        if (Ischecked_Shootuntilcancelled == true)
                            NumberOfshots = 9999;
                        else
                            NumberOfshots = Convert.ToUInt32(TxtNumberofshots);

                        AutoFocus = Ischecked_Interval_autofocus;
                        iIntervalShootCnt = 0;
                    }
                    else if (ReleaseImage != null && ReleaseImageName == "ReleaseSelfTimer" && Ischecked_chk_Bulb == false && Ischecked_RdiBtn_Interval_ON == false) //Self timer; no BULB, no interval
                    {
                            // The self-timer delay, Release_TopValue, travels to Capture in the
                            // BulbSeconds argument.
                            shootingType = eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer;
                            BulbSeconds = Convert.ToUInt32(Release_TopValue);
                    }
                    else if (ReleaseImage != null && ReleaseImageName == "ReleaseS" && IsStopButtonVisible == true && Ischecked_chk_Bulb == false && Ischecked_RdiBtn_Interval_ON == false)
                    {
                        // A click on "ReleaseS" while the stop button shows is typed as
                        // self-timer, so it reaches the self-timer cancel path below when the
                        // camera is executing.
                        shootingType = eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer;
                    }
                    else
                    {
                        // The QuietC and CHPriorityFrame release modes shoot continuously with
                        // continuousshots as the count; any other mode gives a single shot.
                        if (sCapabilities != null && index >= 0 && (sCapabilities[index] == "QuietC" || sCapabilities[index] == "CHPriorityFrame"))
                        {
                            shootingType = eNkMAIDShootingType.kNkSDKShootingTypeContinuous;
                            NumberOfshots = (uint)continuousshots;
                        }
                        else
                        {
                            shootingType = eNkMAIDShootingType.kNkSDKShootingTypeSingle;
                        }
                    }

                    // This overwrites the AutoFocus values set in the interval branches above.
                    // Convert.ToBoolean accepts a bool or a "True"/"False" string; any other
                    // string throws and ends in the catch block.
                    if (sender != null)
                        AutoFocus = Convert.ToBoolean(sender);
                    else
                        AutoFocus = ((shootingType == eNkMAIDShootingType.kNkSDKShootingTypeInterval || shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval) && Ischecked_Interval_autofocus) || (shootingType != eNkMAIDShootingType.kNkSDKShootingTypeInterval && shootingType != eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval && Ischecked_btn_AF);

                    // The status is read once, and every branch below decides on this snapshot.
                    eNkMAIDShootingStatus shootingStatus = bellerioManager.checkShootingStaus();

                    // In mirror-up mode, interval takes the camera's mirror-up release count. A
                    // value above 1 keeps the shutter area visible instead of switching to the
                    // stop button.
                    if (sCapabilities != null && index >= 0 && sCapabilities[index].ToLower() == "mirrorup")
                    {
                        int _mirrorupreleasecnt = 0;
                        string[] Capabilities;
                        bellerioManager.GetCapability(out _mirrorupreleasecnt, out Capabilities, "MirrorUpReleaseShootingCount");
                        interval = _mirrorupreleasecnt;
                    }

                    // This branch covers both BULB and BULBInterval, because both are chosen only
                    // while the bulb box is checked.
                    if (Ischecked_chk_Bulb == true) //Bulb
                    {
                        //Double tap buttons
                        if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULB && IsShootingStarted && isMirrorUp == false)
                        {
                            IsMirrorShooting = true;
                            return;
                        }
                        // The UI is locked for both ready and executing states, before the code
                        // decides whether to start or stop.
                        if (eNkMAIDShootingStatus.kNkSDKShootingReady == shootingStatus || eNkMAIDShootingStatus.kNkSDKShootingExecuting == shootingStatus)  //Shooting idle or executing
                        {
                            IntervalSeconds = 0;
                            EnableDisableButtons(false, true);
                            IsEnabled_Menu = false;
                            IsImgTransferring = true;
                            SetTrayIcon("Warning");
                        }
                        if (eNkMAIDShootingStatus.kNkSDKShootingReady == shootingStatus)  //Shooting idle
                        {   
                            IsShootingStarted = true;
                            // shootingType is passed by ref, so the checks after the call see
                            // whatever value Capture leaves in it.
                            if (bellerioManager.Capture(ref shootingType, AutoFocus, BulbSeconds, IntervalSeconds, NumberOfshots, maidASync))
                            {

                                IsIntervalShootingInProgress = true;

                                // interval is -1 outside mirror-up mode, so this is the usual
                                // path: hide the shutter area and show the stop button.
                                if (interval <= 1 || shootingType == eNkMAIDShootingType.kNkSDKShootingTypeInterval)  // if normal mirrorup mode
                                {
                                    IsShutterAreaVisible = false;
                                    IsStopButtonVisible = true;
                                }
                                else   // if double mirrorup mode
                                {

                                    IsShutterAreaVisible = true;
                                }
                                if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULB)
                                {
                                    ShootingName = bellerioManager.getLocalizedString(IDS_ENUM.IDS_BULB_SHOOTING_TITLE);
                                }
                            }
                            else
                            {
                                // A failed capture rolls back every flag set at the lock step
                                // above and returns the tray to "Connected".
                                IsShootingStarted = false;
                                IsImgTransferring = false;
                                IsEnabled_Connected_Camera = true;
                                IsEnabled_Menu = true;
                                EnableDisableButtons(true, true);
                                SetTrayIcon("Connected");
                            }
                            // Raised after both success and failure so listeners see the final
                            // IsShootingStarted.
                            OnShootingChanged();
                        }
                        else if (eNkMAIDShootingStatus.kNkSDKShootingExecuting == shootingStatus && (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeInterval || shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval)) //Interval mode if clicked twice
                        {
                            // Set before the stop call, so the cancel state is already visible
                            // while the stop runs. Btn_Stop_Click sets it again.
                            IsCancelBtnClk = true;

                            // Btn_Stop_Click ignores this argument and itself passes
                            // "Stopbtnclick" on. btn_CancelShooting then leaves the connect and
                            // setting areas as they are, and the lines below restore the menu and
                            // buttons here.
                            Btn_Stop_Click("Stopbtnclick"); //Used for double release

                            if (Ischecked_btn_AF)
                                Ischecked_btn_AF = false;
                            IsImgTransferring = false;

                            IsEnabled_Menu = true;
                            EnableDisableButtons(true, true);
                            iIntervalShootCnt = -1;

                            IsStopButtonVisible = false;
                            IsShutterAreaVisible = true;
                            SetTrayIcon("Connected");
                        }
                        else if (eNkMAIDShootingStatus.kNkSDKShootingExecuting == shootingStatus && shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULB)
                        {
                            // A second click while a plain bulb exposure runs stops it through the
                            // same stop path.
                            IsCancelBtnClk = true;
                            Btn_Stop_Click("Stopbtnclick");
                        }
                    }
                    else if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeContinuous || shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer) //Release mode(HIGH , LOW)
                    {
                        if (eNkMAIDShootingStatus.kNkSDKShootingReady == shootingStatus)  //Shooting idle
                        {
                            IntervalSeconds = 0;
                            IsImgTransferring = true;
                            EnableDisableButtons(false, true);

                            IsEnabled_Menu = false;

                            // Here OnShootingChanged fires before Capture, unlike the bulb branch,
                            // where it fires after.
                            IsShootingStarted = true;
                            OnShootingChanged();
                            bool isCaptureSuccessful = bellerioManager.Capture(ref shootingType, AutoFocus, BulbSeconds, IntervalSeconds, NumberOfshots, maidASync);

                            if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeContinuous)
                            {
                                // The shutter area is disabled even if the capture failed; the
                                // failure block below re-enables it.
                                IsEnabled_ShutterArea = false;
                            }                            

                            if (isCaptureSuccessful == false)
                            {
                                IsImgTransferring = false;
                                IsEnabled_Menu = true;
                                IsEnabled_ShutterArea = true;
                                EnableDisableButtons(true, true);
                            }

                            if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer)
                            {
                                // The tray shows "Warning" after a self-timer attempt whether or
                                // not it succeeded.
                                if (false == isCaptureSuccessful)
                                {
                                    ShootingName = bellerioManager.getLocalizedString(IDS_ENUM.IDS_SELF_TIMER_SHOOTING_TITLE);
                                    IsStopButtonVisible = false;
                                    IsShutterAreaVisible = true;
                                    SetTrayIcon("Warning");
                                }
                                else
                                {
                                    ShootingName = bellerioManager.getLocalizedString(IDS_ENUM.IDS_SELF_TIMER_SHOOTING_TITLE);

                                    // Same rule as the bulb branch: interval -1 or 1 shows the
                                    // stop button, and above 1 the shutter stays visible.
                                    if (interval <= 1)
                                    {                                     
                                        IsShutterAreaVisible = false;
                                        IsStopButtonVisible = true;
                                    }
                                    else
                                    {
                                        IsShutterAreaVisible = true;
                                    }
                                    SetTrayIcon("Warning");
                                }
                            }                            
                        }
                        else if (eNkMAIDShootingStatus.kNkSDKShootingExecuting == shootingStatus && shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer)
                        {                    
                            // A self-timer run is cancelled synchronously on this thread, without
                            // the stop handler or the Isenabled_BtnStop guard.
                            IsCancelBtnClk = true;
                            bellerioManager.CancelShooting();
                            IsImgTransferring = false;
                            IsEnabled_Menu = true;
                            EnableDisableButtons(true, true);
                            iIntervalShootCnt = -1;
                            IsStopButtonVisible = false;
                            IsShutterAreaVisible = true;
                            IsIntervalShootingInProgress = false;

                            UpdatestatusMessage();
                            SetTrayIcon("Connected");
                            OnShootingChanged();
                        }
                    }
                    else if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSingle || shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer)
                    {
                        // A repeat click on a started single shot before the mirror is up only
                        // sets IsMirrorShooting and returns.
                        if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSingle && IsSingleShootingStarted && isMirrorUp == false)
                        {
                            IsMirrorShooting = true;
                            return;
                        }
                        // This branch does not check shootingStatus; Capture is attempted in any
                        // state.
                        IntervalSeconds = 0;
                        EnableDisableButtons(false, true);

                        IsShootingStarted = true;

                        if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSingle)
                        {
                            IsSingleShootingStarted = true;
                        }
                        
                        bool isCaptureSuccessful = bellerioManager.Capture(ref shootingType, AutoFocus, BulbSeconds, IntervalSeconds, NumberOfshots, maidASync);

                        if (isCaptureSuccessful == false)
                        {
                            // On failure the started flags are cleared so the next click is not
                            // taken for a repeat click.
                            IsShootingStarted = false;
                            if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSingle)
                            {
                                IsSingleShootingStarted = false;
                            }
                        }

                        OnShootingChanged();

                        if ((shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSingle) || (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer))
                        {
                            // The in-progress message is shown after the attempt whatever its
                            // result. The menu is locked only when Capture succeeded.
                            ShowErrorMessage((int)Model.IDS_ENUM.IDS_SHOOTING_IN_PROGRESS, ErrorType.Info, NoticeType.Info);
                            if (isCaptureSuccessful)
                            {
                                IsEnabled_Menu = false;
                                IsImgTransferring = true;
                            }

                            if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer)
                                SetTrayIcon("Warning");
                        }                        
                    }
                }
                else
                {
                    // Reached when saving to the PC and the directory-size check fails.
                    NotificationSound(NotificationType.Warning);
                    ShowErrorMessage((int)Model.IDS_ENUM.IDS_MEDIA_FULL, ErrorType.Warning, NoticeType.Error);
                }
            }
            catch (Exception)
            {
                // Returns the UI to the idle, connected state and clears the shooting and mirror
                // flags, so the next click starts afresh.
                IsEnabled_Menu = true;
                EnableDisableButtons(true, true);
                iIntervalShootCnt = -1;
                SetTrayIcon("Connected");
                isMirrorUp = false;
                Iscamerashooting = false;
                IsShootingStarted = false;
            }
        }

        /// <summary>
        /// Replaces the first saved PowerZoomType whose id matches with the serialised current
        /// PowerZoomType. i counts the items visited, so i-1 is the matching index. The settings
        /// are saved even when no entry matched.
        /// </summary>
        public void UpdateJson(int id)
        {
            // The setting is stored as a StringCollection of JSON strings, one PowerZoomType per
            // entry; an empty collection skips the search.
            if (((StringCollection)Settings.Default["JsonString"]).Count > 0)
            {
                int i = 0;
                foreach (var item in (StringCollection)Settings.Default["JsonString"])
                {
                    var savedPowerZoom = JsonConvert.DeserializeObject<PowerZoomType>(item);
                    i++;
                    if (savedPowerZoom.id.Equals(id))
                    {
                        ((StringCollection)Settings.Default["JsonString"])[i-1] = JsonConvert.SerializeObject(this.PowerZoomType);
                        // The break right after the write ends the enumeration, so the loop never
                        // continues over a collection it has just changed.
                        break;
                    }
                }
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// obj is "id#row#rowJson" with a 0-based row; for example "3#1#{...}" targets row 1 of id
        /// 3. If the id matches the current type, that type is changed and persisted through
        /// UpdateJson. Otherwise the saved copy with that id is changed and saved directly. In both
        /// cases PZUndoRedo is set twice, first from the row before the copy and then from the row
        /// after it.
        /// </summary>
        public void LoadPowerZoom(object obj = null)
        {
            //Powerzoom 
            var undoParts = obj.ToString().Split('#');
            var PZrow = Convert.ToInt32(undoParts[1]);
            var PZRowObj = JsonConvert.DeserializeObject<PowerZoomRow>(undoParts[2]);
            // PZId takes the id string in either case, before the id is compared.
            PZId = undoParts[0];
            if (this.PowerZoomType.id.Equals(Convert.ToInt32(undoParts[0])))
            {
                this.PowerZoomType.PZUndoRedo = undoParts[0] + "#" + PZrow.ToString() + "#" + JsonConvert.SerializeObject(this.PowerZoomType.PZRow[PZrow]);
                this.PowerZoomType.PZRow[PZrow].IsInitialized = PZRowObj.IsInitialized;
                this.PowerZoomType.PZRow[PZrow].SavedZoomValue = PZRowObj.SavedZoomValue;
                this.PowerZoomType.PZRow[PZrow].SavedFocusValue = PZRowObj.SavedFocusValue;
                this.PowerZoomType.PZUndoRedo = undoParts[0] + "#" + PZrow.ToString() + "#" + JsonConvert.SerializeObject(this.PowerZoomType.PZRow[PZrow]);                
                // Notifies the view that the whole PowerZoomType changed, so bindings on its rows
                // refresh.
                raisePropertyChange("PowerZoomType");
                UpdateJson(Convert.ToInt32(undoParts[0]));
            }
            else if (((StringCollection)Settings.Default["JsonString"]).Count > 0)
            {
                int i = 0;
                foreach (var item in (StringCollection)Settings.Default["JsonString"])
                {
                    var savedPowerZoom = JsonConvert.DeserializeObject<PowerZoomType>(item);
                    i++;
                    if (savedPowerZoom.id.Equals(Convert.ToInt32(undoParts[0])))
                    {
                        savedPowerZoom.PZUndoRedo = undoParts[0] + "#" + PZrow.ToString() + "#" + JsonConvert.SerializeObject(savedPowerZoom.PZRow[PZrow]);
                        savedPowerZoom.PZRow[PZrow].IsInitialized = PZRowObj.IsInitialized;
                        savedPowerZoom.PZRow[PZrow].SavedZoomValue = PZRowObj.SavedZoomValue;
                        savedPowerZoom.PZRow[PZrow].SavedFocusValue = PZRowObj.SavedFocusValue;
                        savedPowerZoom.PZUndoRedo = undoParts[0] + "#" + PZrow.ToString() + "#" + JsonConvert.SerializeObject(savedPowerZoom.PZRow[PZrow]);
                        ((StringCollection)Settings.Default["JsonString"])[i-1] = JsonConvert.SerializeObject(savedPowerZoom);
                        // Saved only when a matching entry was found; no match leaves the settings
                        // untouched.
                        Settings.Default.Save();
                        break;
                    }
                }

            }
        }
        /// <summary>
        /// sender is a 1-based row number, so "2" edits PZRow[1] and records "id#1#json". The zoom
        /// value gets "mm" appended, for example 35 gives "35mm". The undo action is registered
        /// under "PowerZoom" with PZUndoRedoCurrent, and this method does not write the setting.
        /// </summary>
        public void powerZoomPlusButton(object sender)
        {
            var i = Convert.ToInt32(sender);
            // The position and focal length (CurrentPowerZoomPosition follows it) are read again, so the
            // row holds where the lens is now.
            LoadPowerZoomPosition();
            LoadFocalLength();
            this.PowerZoomType.PZUndoRedo = this.PowerZoomType.id.ToString() + "#" + (i-1).ToString() + "#" + JsonConvert.SerializeObject(this.PowerZoomType.PZRow[i - 1]);
            this.PowerZoomType.PZRow[i - 1].IsInitialized = true;
            this.PowerZoomType.PZRow[i - 1].SavedZoomValue = this.PowerZoomViewModel.PowerZoomPositionCapability.CurrentValue + "mm";
            this.PowerZoomType.PZRow[i - 1].SavedFocusValue = this.PowerZoomViewModel.CurrentPowerZoomPosition;
            raisePropertyChange("PowerZoomType");
            this.PowerZoomType.PZUndoRedo = this.PowerZoomType.id.ToString() + "#" + (i - 1).ToString() + "#" + JsonConvert.SerializeObject(this.PowerZoomType.PZRow[i - 1]);
            RegisterAction(new AddAction("PowerZoom", this.PowerZoomType.PZUndoRedoCurrent));
        }
        /// <summary>
        /// Clears the row identified by the 1-based sender to "-- mm" and uninitialised, recording
        /// undo strings before and after the change as the save button does.
        /// </summary>
        public void powerZoomDeleteButton(object sender)
        {
            var i = Convert.ToInt32(sender);
            this.PowerZoomType.PZUndoRedo = this.PowerZoomType.id.ToString() + "#" + (i-1).ToString() + "#" + JsonConvert.SerializeObject(this.PowerZoomType.PZRow[i - 1]);
            this.PowerZoomType.PZRow[i - 1].IsInitialized = false;
            this.PowerZoomType.PZRow[i - 1].SavedZoomValue = "-- mm";
            this.PowerZoomType.PZRow[i - 1].SavedFocusValue = "-- mm";
            raisePropertyChange("PowerZoomType");
            this.PowerZoomType.PZUndoRedo = this.PowerZoomType.id.ToString() + "#" + (i - 1).ToString() + "#" + JsonConvert.SerializeObject(this.PowerZoomType.PZRow[i - 1]);
            RegisterAction(new AddAction("PowerZoom", this.PowerZoomType.PZUndoRedoCurrent));
        }

        /// <summary>
        /// Strips "mm" from the saved zoom, so "35mm" becomes "35" and the command string
        /// "1,3,0,35" is sent to PowerZoomCapability.
        /// </summary>
        public void powerZoomToggleButton(object sender)
        {
            var i = Convert.ToInt32(sender);
            var zoomValue = this.PowerZoomType.PZRow[i - 1].SavedZoomValue.Replace("mm", "");
            object val = String.Format("1,3,0,{0}", zoomValue);
            PowerZoomCapability.Execute(val);
            // The lens has moved: the position and focal length (CurrentPowerZoomPosition follows it)
            // are read again.
            LoadPowerZoomPosition();
            LoadFocalLength();
        }
        /// <summary>
        /// Empty text boxes count as 0, while non-numeric text makes Convert.ToInt32 throw.
        /// </summary>
        private void ValidateTextBoxValue(string sPanelName)
        {
            if (sPanelName == "ShutterSpeedBulb")
            {                
                int minutes =  Convert.ToInt32(String.IsNullOrEmpty(sModeDlg.ExpMintText.Text.Trim()) ? "0" : sModeDlg.ExpMintText.Text.Trim());
                int seconds =  Convert.ToInt32(String.IsNullOrEmpty(sModeDlg.ExpSecText.Text.Trim()) ? "0" : sModeDlg.ExpSecText.Text.Trim());
                if (minutes == 0)
                {
                    sModeDlg.ExpMintText.Text = "0";
                    Txt_BulbMinuteValue = Convert.ToDouble(sModeDlg.ExpMintText.Text);
                }
                
                // With 0 minutes the bulb time is at least 5 s; for example 0 min 3 s becomes 0
                // min 5 s. Minutes above 0 with seconds above 0 are left unchanged.
                if (minutes == 0 && seconds < 5)
                {
                    sModeDlg.ExpSecText.Text = "5";
                    Txt_BulbSecondValue = Convert.ToDouble(sModeDlg.ExpSecText.Text);

                }
                else if (minutes > 0 && seconds == 0)
                {
                    sModeDlg.ExpSecText.Text = "0";
                    Txt_BulbSecondValue = Convert.ToDouble(sModeDlg.ExpSecText.Text);
                }
                

            }
            else if (sPanelName == "ContinousShooting")
            {
                int noofshots = Convert.ToInt32(String.IsNullOrEmpty(sModeDlg.ReleaseModeNoOfShots.Text.Trim()) ? "0" : sModeDlg.ReleaseModeNoOfShots.Text.Trim());

                string ReleaseImageName = System.IO.Path.GetFileName(Convert.ToString(ReleaseImage).Replace(".png", ""));
                ReleaseImageName = ReleaseImageName.Replace("_Black", "");
                if (ReleaseImageName == "ReleaseL" || ReleaseImageName == "ReleaseH")
                {
                    // Continuous L/H needs at least 2 shots; for example 1 or an empty box becomes
                    // 2, and the method returns at once.
                    if (noofshots < 2)
                    {
                        sModeDlg.ReleaseModeNoOfShots.Text = "2";
                        Release_TopValue = 2;
                        return;
                    }
                }

                // For the self timer an empty shot box is written back as 0.
                if (ReleaseImage != null && ReleaseImageName == "ReleaseSelfTimer" && String.IsNullOrEmpty(Convert.ToString(sModeDlg.ReleaseModeNoOfShots.Text)) )
                {
                    sModeDlg.ReleaseModeNoOfShots.Text = "0";
                    Release_TopValue = 0;
                }
            }
        }

        /// <summary>
        /// Does nothing while the interval caption reads "Stop". Otherwise it stops the prediction
        /// timer, marks a cancel, and cancels only the BULB, interval, self-timer, BULB-interval
        /// and pixel-shift types; continuous and single shots are not cancelled here.
        /// </summary>
        private void Btn_Stop_Click(object sender)
        {
            if (TxtbuttonIntervalCaption == "Stop")
            {
                return;
            }
            PredictionIntervalTimer.Stop();
            //Update the flag to cancel Btn is cliked true
            IsCancelBtnClk = true;

            eNkMAIDShootingStatus shootingStatus = bellerioManager.checkShootingStaus();

            if (eNkMAIDShootingStatus.kNkSDKShootingExecuting == shootingStatus)  //Shooting executing
            {
                if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULB ||
                    shootingType == eNkMAIDShootingType.kNkSDKShootingTypeInterval ||
                    shootingType == eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer ||
                    shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval ||
                    shootingType == eNkMAIDShootingType.kNkSDKShootingTypePixelShift)
                {
                    // Dispatcher.Invoke runs the delegate on the application's UI thread and waits
                    // until it finishes.
                    System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() =>
                     {
                         iIntervalShootCnt = -1;
                        
                         SetTrayIcon("Connected");
                     }));

                    // Isenabled_BtnStop is set to false before cancelling and back to true at the
                    // end of btn_CancelShooting, so repeat clicks during a cancel start no second
                    // one.
                    if (Isenabled_BtnStop == true)
                    {
                        Isenabled_BtnStop = false;
                        btn_CancelShooting("Stopbtnclick");
                    }
                }
            }         
        }

        /// <summary>
        /// CancelShooting runs on a thread-pool thread. UI flags are reset only when it returns
        /// true, but the stop button is re-enabled in every case. An argument other than
        /// "Stopbtnclick" also re-enables the connect area, setting area and menu.
        /// </summary>
        private async void btn_CancelShooting(string Stopbtnclick = "")
        {
            await Task.Run(() =>
            {
                if (bellerioManager.CancelShooting() == true)
                {
                    IsImgTransferring = false;
                    IsEnabled_Connected_Camera = true;
                    IsEnabled_TglBtn_SaveMedia = true;
                    IsStopButtonVisible = false;
                    IsShutterAreaVisible = true;
                }
                Isenabled_BtnStop = true;

                if (Stopbtnclick != "Stopbtnclick")   //Used for double release
                {
                    IsEnabled_ConnectArea = true;
                    IsEnabled_SettingArea = true;
                    IsEnabled_Menu = true;
                }
                iIntervalShootCnt = -1;
                SetTrayIcon("Connected");
            });
        }

        private void RotateImageDynamically()
        {
            System.Windows.Controls.Image imgDummy = new System.Windows.Controls.Image();
            TransformedBitmap tb = new System.Windows.Media.Imaging.TransformedBitmap();
            BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();
            bitmap.BeginInit();

            bitmap.UriSource = new System.Uri(@"C:\Images\Dock.jpg", UriKind.RelativeOrAbsolute);
            bitmap.EndInit();
            // Set the image source.
            tb.BeginInit();
            tb.Source = bitmap;

            // Set image rotation.
            RotateTransform transform = new System.Windows.Media.RotateTransform(90);
            tb.Transform = transform;
            tb.EndInit();
            // Set the Image source.
            imgDummy.Source = tb;
        }

        /// <summary>
        /// Closes all Panel
        /// </summary>
        private void CloseAllPanel()
        {
            IsVisible_Apeture_Panel = Visibility.Hidden;
            IsVisible_SutterSpeed_Panel = Visibility.Hidden;
            IsVisible_SettingPanel = Visibility.Hidden;
            IsVisible_SaveMediaSelectPanel = Visibility.Hidden;
            IsVisible_Mode_Panel = Visibility.Hidden;
            IsVisible_ISO_Panel = Visibility.Hidden;
            IsVisible_GridCameraSelectPanel = Visibility.Hidden;
        }

        /// <summary>
        /// Total bulb time in seconds; for example 2 minutes and 15 seconds gives 120 + 15 = 135.
        /// The release click converts this double with Convert.ToUInt32, which rounds a fraction.
        /// </summary>
        private void BulbCalculation()
        {
            TimeSpan fromMinutes = TimeSpan.FromMinutes(Txt_BulbMinuteValue);
            bulbTotalSeconds = fromMinutes.TotalSeconds;
            bulbTotalSeconds += Txt_BulbSecondValue;        
        }
        /// <summary>
        /// Total interval in seconds; for example 1 h, 2 min and 30 s gives 3600 + 120 + 30 = 3750.
        /// </summary>
        private void IntervalCalculation()
        {
            TimeSpan WaitingHour = TimeSpan.FromHours(TxtIntervalHour);
            TimeSpan WaitingMinutes = TimeSpan.FromMinutes(TxtIntervalMinutes);
            IntervalTotalSeconds = WaitingHour.TotalSeconds + WaitingMinutes.TotalSeconds + TxtIntervalSeconds;            
        }
    }    
}
