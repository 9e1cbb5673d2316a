/*
 * Partial view-model members that hold the camera window's bindable state: exposure ranges, save
 * path and save media, window and live-view geometry, bulb and interval timing, release-mode shot
 * counts, autofocus styling and power-zoom availability. Most setters store a backing field and
 * announce it through raisePropertyChange. Many also announce dependent display properties, so
 * bindings re-read values computed elsewhere. Out-of-range input is clamped by assigning the
 * property again from inside its own setter, which runs the whole setter a second time. Several
 * setters first copy the old value into a matching "Current" property, whose setter can record it
 * with RegisterAction for undo unless ActionUndoRedo is set or AllowRegister is off. Release-mode
 * rules depend on the ReleaseImage file name, and status text depends on cameraConnected.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;
using NkLoginCLI;
using NXTether.Model;
using Action = System.Action;
using Application = System.Windows.Application;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged,IPopupHost
    {
        /// <summary>
        /// Continuous-shoot flag; it only notifies the status and slot-indicator properties that
        /// are derived from it, not its own name.
        /// </summary>
        public bool IsCameraContinousShoot
        {
            get
            {
                return isCameraContinousShoot;
            }
            set
            {
                // Repeated assignments of the same value return early, so dependents are not
                // re-notified.
                if (value == isCameraContinousShoot)
                {
                    return;
                }

                isCameraContinousShoot = value;
                raisePropertyChange("ShowLongStatus");
                raisePropertyChange("ShowNormalStatus");
                raisePropertyChange("ShowSlotIndicator");
            }
        }
        /// <summary>
        /// Backing count for iContinuousShootCnt; it is compared against Maxcontinuouscount to
        /// report how many shots remain.
        /// </summary>
        uint _iContinuousShootCnt;

        /// <summary>
        /// Shots counted so far in a continuous burst; each assignment notifies, and a positive
        /// count also posts the remaining-shots notice.
        /// </summary>
        public uint iContinuousShootCnt
        {
            get
            {
                return _iContinuousShootCnt;
            }
            set
            {
                _iContinuousShootCnt = value;
                raisePropertyChange("iContinuousShootCnt");

                if (iContinuousShootCnt > 0)
                {
                    // The burst length comes from the bracketing shot count while auto bracketing
                    // is on, otherwise from Release_TopValue, whose getter blocks on the UI
                    // dispatcher.
                    uint maxSize = AutoBracketingCapability.CurrentState ? Bracketing.BracketingShots : Convert.ToUInt32(Release_TopValue);

                    // Maxcontinuouscount is lowered to the current burst length so a limit left
                    // from an earlier, longer mode does not inflate the remaining count.
                    if (Maxcontinuouscount > (long)maxSize)
                    {
                        Maxcontinuouscount = (int)maxSize;
                    }

                    // Example: Maxcontinuouscount 10 and iContinuousShootCnt 3 give 7 remaining,
                    // and since 7 is below 10 notice 27 is posted with the text "7".
                    uint currContiPhotoValue = Convert.ToUInt32(Maxcontinuouscount) - iContinuousShootCnt;

                    if (currContiPhotoValue < Maxcontinuouscount)
                    {
                        ShowErrorMessage(27, ErrorType.Info, NoticeType.Info, iContinuousShootCnt <= 0 ? "" : Convert.ToString(currContiPhotoValue));
                    }
                }
                // LongStatus and ShowLongStatus are notified on every assignment, including when
                // the count is reset to zero.
                raisePropertyChange("LongStatus");
                raisePropertyChange("ShowLongStatus");
            }
        }

        public int AperatureMaximum
        {
            get
            {
                return _AperatureMaximum;
            }
            set
            {
                _AperatureMaximum = value;
                raisePropertyChange("AperatureMaximum");
            }
        }
        public string MaxAperture
        {
            get
            {
                return _MaxAperture;
            }
            set
            {
                _MaxAperture = value;
                raisePropertyChange("MaxAperture");
            }
        }

        public string MinAperture
        {
            get
            {
                return _MinAperture;
            }
            set
            {
                _MinAperture = value;
                raisePropertyChange("MinAperture");
            }
        }
        public string MaxISO
        {
            get
            {
                return _MaxISO;
            }
            set
            {
                _MaxISO = value;
                raisePropertyChange("MaxISO");
            }
        }
        public string MaxExposure
        {
            get
            {
                return _MaxExposure;
            }
            set
            {
                _MaxExposure = value;
                raisePropertyChange("MaxExposure");
            }
        }

        public string MinExposure
        {
            get
            {
                return _MinExposure;
            }
            set
            {
                _MinExposure = value;
                raisePropertyChange("MinExposure");
            }
        }

        public string MaxLightAdj
        {
            get
            {
                return _MaxLightAdj;
            }
            set
            {
                _MaxLightAdj = value;
                raisePropertyChange("MaxLightAdj");
            }
        }

        public string MinLightAdj
        {
            get
            {
                return _MinLightAdj;
            }
            set
            {
                _MinLightAdj = value;
                raisePropertyChange("MinLightAdj");
            }
        }
        public string MinISO
        {
            get
            {
                return _MinISO;
            }
            set
            {
                _MinISO = value;
                raisePropertyChange("MinISO");
            }
        }
        public int ISOMaximum
        {
            get
            {
                return _ISOMaximum;
            }
            set
            {
                _ISOMaximum = value;
                raisePropertyChange("ISOMaximum");
            }
        }
        public int ExposureMaximum
        {
            get
            {
                return _ExposureMaximum;
            }
            set
            {
                _ExposureMaximum = value;
                raisePropertyChange("ExposureMaximum");
            }
        }
        public int LighAdjMaximum
        {
            get
            {
                return _LighAdjMaximum;
            }
            set
            {
                _LighAdjMaximum = value;
                raisePropertyChange("LighAdjMaximum");
            }
        }

        public string Slider_Zoom_Maximum
        {
            get
            {
                return _Slider_Zoom_Maximum;
            }
            set
            {
                _Slider_Zoom_Maximum = value;
                raisePropertyChange("Slider_Zoom_Maximum");
            }
        }

        public string Slider_Zoom_Minimum
        {
            get
            {
                return _Slider_Zoom_Minimum;
            }
            set
            {
                _Slider_Zoom_Minimum = value;
                raisePropertyChange("Slider_Zoom_Minimum");
            }
        }

        /// <summary>
        /// Folder on the PC where captured images are written; the setter records the previous
        /// folder for undo and pushes the new one to the manager.
        /// </summary>
        public string TxtBlk_PcSavePath
        {
            get
            {
                return _TxtBlk_PcSavePath;
            }
            set
            {
                // The old value is kept in TxtBlk_PcSavePathCurrent before overwriting, so both
                // the undo entry and the change checks below compare old against new.
                TxtBlk_PcSavePathCurrent = _TxtBlk_PcSavePath;
                _TxtBlk_PcSavePath = value;
                // No undo entry is made on the first assignment (no previous folder), while an
                // undo or redo is being applied, or while registration is disabled.
                if (AllowRegister && !ActionUndoRedo && TxtBlk_PcSavePathCurrent != null)
                {
                    RegisterAction(new AddAction("TxtBlk_PcSavePath", TxtBlk_PcSavePathCurrent));
                }
                raisePropertyChange("TxtBlk_PcSavePath");

                // A null path skips the manager update and persistence, leaving only the
                // notification.
                if (_TxtBlk_PcSavePath != null)
                {

                    // UpdateSavePath runs only on a real change from an existing folder, so the
                    // initial load does not trigger it.
                    if (TxtBlk_PcSavePathCurrent != null && TxtBlk_PcSavePathCurrent != value)
                    {
                        UpdateSavePath();
                    }

                    // ここで保存先を変更
                    bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, VideoSettings.IsPcTransfer ? TxtBlk_PcSavePath : null);
                    // The usage counter is bumped only for a user change while a camera is
                    // connected, not for the initial value.
                    if (cameraConnected && (TxtBlk_PcSavePathCurrent != null && TxtBlk_PcSavePathCurrent != value))
                    {
                        BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_SAVEFOLDER));
                    }

                    // The folder is persisted on every non-null assignment, including the first
                    // one.
                    SaveDestinationPathInReg(TxtBlk_PcSavePath);
                }

            }
        }

        /// <summary>
        /// Previous save folder captured by the TxtBlk_PcSavePath setter; it raises no
        /// notification.
        /// </summary>
        public string TxtBlk_PcSavePathCurrent
        {
            get
            {
                return _TxtBlk_PcSavePathCurrent;
            }
            set
            {
                _TxtBlk_PcSavePathCurrent = value;
            }
        }

        public string TxtBlk_ConnectedCName
        {
            get
            {
                return _TxtBlk_ConnectedCName;
            }
            set
            {
                _TxtBlk_ConnectedCName = value;
                raisePropertyChange("TxtBlk_ConnectedCName");
            }
        }

        public Double Height_Mode_Panel
        {
            get
            {
                return _Height_Mode_Panel;
            }
            set
            {
                _Height_Mode_Panel = value;
                raisePropertyChange("Height_Mode_Panel");
            }
        }

        public Double Apeture_Panel_Height
        {
            get
            {
                return _Apeture_Panel_Height;
            }
            set
            {
                _Apeture_Panel_Height = value;
                raisePropertyChange("Apeture_Panel_Height");
            }
        }

        public string ISOValue1
        {
            get
            {
                return _ISOValue1;
            }
            set
            {
                _ISOValue1 = value;
                raisePropertyChange("ISOValue1");
            }
        }

        /// <summary>
        /// Displayed ISO value; changing it also rebuilds the status message through
        /// UpdatestatusMessage.
        /// </summary>
        public string TxtBlk_ISOValue2
        {
            get
            {
                return _TxtBlk_ISOValue2;
            }
            set
            {
                _TxtBlk_ISOValue2 = value;
                raisePropertyChange("TxtBlk_ISOValue2");

                UpdatestatusMessage();
            }
        }

        public string TxtBlk_ISOPrevValue
        {
            get
            {
                return _TxtBlk_ISOPrevValue;
            }
            set
            {
                _TxtBlk_ISOPrevValue = value;
                raisePropertyChange("TxtBlk_ISOPrevValue");
            }
        }

        public Double ISO_Panel_Height
        {
            get
            {
                return _ISO_Panel_Height;
            }
            set
            {
                _ISO_Panel_Height = value;
                raisePropertyChange("ISO_Panel_Height");
            }
        }

        public WindowState WindowState
        {
            get { return _WindowState; }
            set
            {
                _WindowState = value;
                raisePropertyChange("WindowState");
            }
        }

        /// <summary>
        /// Live-view window state; besides notifying, it tells LiveViewWindowSize_Changed which
        /// size to apply.
        /// </summary>
        public WindowState LiveViewWindowState
        {
            get { return _LiveViewWindowState; }
            set
            {
                _LiveViewWindowState = value;
                raisePropertyChange("LiveViewWindowState");

                // Maximized passes 2, while Minimized and Normal both pass 1.
                if (LiveViewWindowState == WindowState.Maximized) { LiveViewWindowSize_Changed(2); }
                else if (LiveViewWindowState == WindowState.Minimized || LiveViewWindowState == WindowState.Normal) { LiveViewWindowSize_Changed(1); }
            }

        }
        public Double sModeDlg_Left
        {
            get
            {
                return _sModeDlg_Left;
            }
            set
            {
                _sModeDlg_Left = value;
                raisePropertyChange("sModeDlg_Left");
            }
        }

        public Double mainDlg_Left
        {
            get
            {
                return _mainDlg_Left;
            }
            set
            {
                _mainDlg_Left = value;
                raisePropertyChange("mainDlg_Left");
            }
        }

        public Double sModeDlg_Top
        {
            get
            {
                return _sModeDlg_Top;
            }
            set
            {
                _sModeDlg_Top = value;
                raisePropertyChange("sModeDlg_Top");
            }
        }

        public string txt_SettingModeName
        {
            get
            {
                return _txt_SettingModeName;
            }
            set
            {
                _txt_SettingModeName = value;
                raisePropertyChange("txt_SettingModeName");
            }
        }

        public bool Ischeck_isFirstShow
        {
            get
            {
                return _Ischeck_isFirstShow;
            }
            set
            {
                _Ischeck_isFirstShow = value;
                raisePropertyChange("Ischeck_isFirstShow");
            }
        }
        /// <summary>
        /// Status-bar text; while no camera is connected the stored value is replaced with a
        /// placeholder of dashes, whatever was assigned.
        /// </summary>
        public string txt_StatusMessage
        {
            get
            {
                return _txt_StatusMessage;
            }
            set
            {
                _txt_StatusMessage = value;
                 // The infobar is refreshed before the disconnected placeholder is applied.
                 this.LvViewModel.Infobar.RefreshValues();
                if (!cameraConnected)
                {
                    _txt_StatusMessage = "\t--\tF --\tISO:--";

                }
                raisePropertyChange("txt_StatusMessage");
            }
        }

        /// <summary>
        /// Backing text for TimeOrSlot; the setter ignores repeats of the same string.
        /// </summary>
        private string _timeOrSlot;
        public string TimeOrSlot
        {
            get
            {
                return _timeOrSlot;
            }
            set
            {
                if (value == _timeOrSlot)
                {
                    return;
                }

                _timeOrSlot = value;
                raisePropertyChange("TimeOrSlot");
            }
        }
        #region タブバー ＆ ボタン
        //
        // タブバー ＆ ボタン
        //

        public string TxtBlk_Pc
        {
            get
            {
                return _TxtBlk_Pc;
            }
            set
            {
                _TxtBlk_Pc = value;
                raisePropertyChange("TxtBlk_Pc");
                // The save-media destination and the PC plus card label are built from these tab
                // texts, so both are re-notified with each one.
                raisePropertyChange("SaveMediaDestination");
                raisePropertyChange("PcPlusCard");
            }
        }

        public string TxtBlk_Pc_Card
        {
            get
            {
                return _TxtBlk_Pc_Card;
            }
            set
            {
                _TxtBlk_Pc_Card = value;
                raisePropertyChange("TxtBlk_Pc_Card");
                raisePropertyChange("SaveMediaDestination");
                raisePropertyChange("PcPlusCard");
            }
        }

        /// <summary>
        /// Card tab text; besides the shared destination properties it also re-notifies IsCard and
        /// HideIndicator, which depend on it.
        /// </summary>
        public string TxtBlk_Card
        {
            get
            {
                return _TxtBlk_Card;
            }
            set
            {
                _TxtBlk_Card = value;
                raisePropertyChange("TxtBlk_Card");
                raisePropertyChange("SaveMediaDestination");
                raisePropertyChange("PcPlusCard");
                raisePropertyChange("IsCard");
                raisePropertyChange(nameof(HideIndicator));

            }
        }

        /// <summary>
        /// Transfer-in-progress flag that locks the file-read, camera-connect and save-media
        /// controls while images are copied to the PC.
        /// </summary>
        public bool IsImgTransferring
        {
            get
            {
                return _IsImgTransferring;
            }
            set
            {
                // When the selected save media is the card alone, the flag and button states are
                // left untouched; only the shooting and suppression updates below run.
                if (TxtBlk_SaveMedia != TxtBlk_Card)
                {
                    // A disconnected camera forces the flag to false whatever value was assigned.
                    if (!IsDisconnected)
                    {
                        _IsImgTransferring = value;
                    }
                    else
                    {
                        _IsImgTransferring = false;
                    }

                    raisePropertyChange("ShowSavingProgress");
                    raisePropertyChange("IsImgTransferring");

                    if (IsImgTransferring)
                    {
                        IsEnabled_ReadFile = false;
                        IsEnabled_Connected_Camera = false;
                        IsEnabled_TglBtn_SaveMedia = false;

                    }
                    else
                    {
                        IsEnabled_ReadFile = true;
                        IsEnabled_Connected_Camera = true;
                        // The save-media toggle is re-enabled only when a camera is still
                        // connected, whereas the other two controls are re-enabled
                        // unconditionally.
                        if (cameraConnected && !IsDisconnected)
                        {
                            IsEnabled_TglBtn_SaveMedia = true;
                        }
                    }

                }
                // These two updates run on every assignment, including the card-only case.
                OnShootingChanged();
                UpdateSuppression();
            }
        }
        public bool IsStopButtonVisible
        {
            get
            {
                return _IsStopButtonVisible;
            }
            set
            {
                _IsStopButtonVisible = value;
                raisePropertyChange("IsStopButtonVisible");
            }


        }

        public string ShootingName
        {
            get
            {
                return _ShootingName;
            }
            set
            {
                _ShootingName = value;
                raisePropertyChange("ShootingName");
            }
        }

        public bool IsShutterAreaVisible
        {
            get
            {
                return _IsShutterAreaVisible;
            }
            set
            {
                _IsShutterAreaVisible = value;
                raisePropertyChange("IsShutterAreaVisible");
            }
        }
        #endregion
        #region バルブ撮影
        //
        // バルブ撮影
        //
        #region Bulb Minute value 
        public double Txt_BulbMinuteValue
        {
            get
            {
                return _Txt_BulbMinuteValue;
            }
            set
            {
                // The old minute value is saved first, so Txt_BulbMinuteValueCurrent holds what
                // was shown before this assignment.
                this.Txt_BulbMinuteValueCurrent = this._Txt_BulbMinuteValue;
                _Txt_BulbMinuteValue = value;
                raisePropertyChange("Txt_BulbMinuteValue");
                // Values over 59 are clamped by assigning 59, which re-runs this setter, so
                // BulbCalculation runs in the nested call and again after it returns.
                if (Txt_BulbMinuteValue > 59)//added as bulb can't take more than 59 min
                {
                    Txt_BulbMinuteValue = 59;
                }
                else if (Txt_BulbMinuteValue == 0)//added as bulb can't take 00:00
                {
                    if(Convert.ToInt32(Txt_BulbSecondValue) < 5)
                    {
                        Txt_BulbSecondValue = 5;
                    }
                   
                }
                // Reset to the default value
                else if (string.IsNullOrEmpty(Convert.ToString(Txt_BulbMinuteValue)))
                {
                    Txt_BulbMinuteValue = 0;
                }

                // BulbCalculation runs after every minute change, clamped or not.
                BulbCalculation();
            }
        }

        /// <summary>
        /// Minute value held just before the last assignment to Txt_BulbMinuteValue; it raises no
        /// notification.
        /// </summary>
        public double Txt_BulbMinuteValueCurrent
        {
            get
            {
                return _Txt_BulbMinuteValueCurrent;
            }
            set
            {
                _Txt_BulbMinuteValueCurrent = value;
            }
        }
        #endregion


        #region インターバル撮影
        //
        // インターバル撮影
        //
        #region Shots の枚数

        public double TxtNumberofshots
        {
            // Interval shot count; RefreshShooting sees the raw value first, then clamping
            // re-enters the setter and refreshes again with the fixed value.
            get
            {
                return _TxtNumberofshots;
            }
            set
            {
                // The previous count is stored before overwrite so it is available in
                // TxtShotsCurrent.
                TxtShotsCurrent = _TxtNumberofshots;    // 更新直前の Shots の枚数を保存

                _TxtNumberofshots = value;
                raisePropertyChange("TxtNumberofshots");

                RefreshShooting();

                // Example: 10000 becomes 9999; 0 or a negative number becomes 2; 1 is kept as a
                // single shot; 1.5 also becomes 2.
                if (TxtNumberofshots > 9999)
                {
                    TxtNumberofshots = 9999;
                }
                else if ((TxtNumberofshots < 2) && (TxtNumberofshots != 1))
                {
                    TxtNumberofshots = 2;
                }

            }
        }

        public double TxtShotsCurrent               // 更新直前の Shots の枚数
        {
            get
            {
                return _TxtShotsCurrent;
            }
            set
            {
                _TxtShotsCurrent = value;
            }
        }
        #endregion

        #region 撮影間隔
        /// <summary>
        /// Interval hours, capped at 99; every change reruns IntervalCalculation.
        /// </summary>
        public double TxtIntervalHour
        {
            get
            {
                return _TxtIntervalHour;
            }
            set
            {
                TxtIntervalHourCurrent = _TxtIntervalHour;  // 時間を保存
                _TxtIntervalHour = value;
                raisePropertyChange("TxtIntervalHour");

                if (TxtIntervalHour > 99)
                {
                    TxtIntervalHour = 99;
                }

                // An all-zero interval is not allowed, so the seconds field is forced to 1, giving
                // a minimum interval of one second.
                if (TxtIntervalSeconds == 0 && TxtIntervalMinutes == 0 && TxtIntervalHour == 0)
                {
                    TxtIntervalSeconds = 1;
                }

                IntervalCalculation();
            }
        }

        /// <summary>
        /// Interval minutes, capped at 59, with the same all-zero guard as hours and seconds.
        /// </summary>
        public double TxtIntervalMinutes
        {
            get
            {
                return _TxtIntervalMinutes;
            }
            set
            {
                TxtIntervalMinutesCurrent = _TxtIntervalMinutes;          // 分を保存
                _TxtIntervalMinutes = value;
                raisePropertyChange("TxtIntervalMinutes");

                if (TxtIntervalMinutes > 59)
                {
                    TxtIntervalMinutes = 59;
                }

                if (TxtIntervalSeconds == 0 && TxtIntervalMinutes == 0 && TxtIntervalHour == 0)
                {
                    TxtIntervalSeconds = 1;
                }

                IntervalCalculation();
            }

        }

        public double TxtIntervalHourCurrent
        {
            get
            {
                return _TxtIntervalHourCurrent;
            }
            set
            {
                _TxtIntervalHourCurrent = value;
            }
        }

        public double TxtIntervalMinutesCurrent
        {
            get
            {
                return _TxtIntervalMinutesCurrent;
            }
            set
            {
                _TxtIntervalMinutesCurrent = value;
            }
        }

        /// <summary>
        /// Interval seconds, capped at 59; 0 is accepted only while hours or minutes are non-zero.
        /// </summary>
        public double TxtIntervalSeconds
        {
            get
            {
                return _TxtIntervalSeconds;
            }
            set
            {
                TxtIntervalSecondsCurrent = _TxtIntervalSeconds;            // 秒を保存
                _TxtIntervalSeconds = value;
                raisePropertyChange("TxtIntervalSeconds");

                if (TxtIntervalSeconds > 59)
                {
                    TxtIntervalSeconds = 59;
                }
                else if (TxtIntervalSeconds == 0 && TxtIntervalMinutes == 0 && TxtIntervalHour == 0)
                {
                    TxtIntervalSeconds = 1;
                }

                IntervalCalculation();
            }

        }

        /// <summary>
        /// Seconds value held before the last assignment; like the other Current properties it
        /// raises no notification.
        /// </summary>
        public double TxtIntervalSecondsCurrent
        {
            get
            {
                return _TxtIntervalSecondsCurrent;
            }
            set
            {
                _TxtIntervalSecondsCurrent = value;
            }
        }

        /// <summary>
        /// Interval text holder with no change notification, so bindings do not refresh when it
        /// alone is assigned.
        /// </summary>
        public string TxtIntervalTime
        {
            get { return _TxtIntervalTime; }
            set { _TxtIntervalTime = value; }
        }

        public string TxtBulbIntervalTime
        {
            get { return _TxtBulbIntervalTime; }
            set { _TxtBulbIntervalTime = value; }
        }
        #endregion
        #endregion 

        #region Bulb Seconds value 
        /// <summary>
        /// Bulb seconds, capped at 59; the 5-second minimum at zero minutes is applied by the
        /// minute setter, not here.
        /// </summary>
        public double Txt_BulbSecondValue
        {
            get
            {
                return _Txt_BulbSecondValue;
            }
            set
            {
                // The old seconds value is kept in Txt_BulbSecondValueCurrent before the new one
                // replaces it.
                this.Txt_BulbSecondValueCurrent = this._Txt_BulbSecondValue;
                _Txt_BulbSecondValue = value;
                raisePropertyChange("Txt_BulbSecondValue");
                if (Txt_BulbSecondValue > 59)//added as bulb can't take more than 59 sec
                {
                    Txt_BulbSecondValue = 59;
                }
                BulbCalculation();
            }
        }

        public double Txt_BulbSecondValueCurrent
        {
            get
            {
                return _Txt_BulbSecondValueCurrent;
            }
            set
            {
                _Txt_BulbSecondValueCurrent = value;
            }
        }
        #endregion
        #endregion
        #region パワーズーム
        //
        // パワーズーム
        //
        #region novalue
        public string PZId
        {
            // Power-zoom identifier kept as text; PZUndoRedoCurrent converts it to an integer to
            // find the matching saved entry.
            get
            {
                return _PZId;
            }
            set
            {
                _PZId = value;
            }
        }

        /// <summary>
        /// Looks up the saved power-zoom state whose id matches PZId among the JSON strings in the
        /// JsonString application setting.
        /// </summary>
        public string PZUndoRedoCurrent
        {
            get
            {
                if (((StringCollection)NXTether.Properties.Settings.Default["JsonString"]).Count > 0)
                {
                    // Each entry is deserialised as a PowerZoomType, and the first one whose id
                    // equals PZId returns its PZUndoRedoCurrent value.
                    foreach (string json in (StringCollection)NXTether.Properties.Settings.Default["JsonString"])
                    {
                        PowerZoomType result = JsonConvert.DeserializeObject<PowerZoomType>(json);
                        count++;
                        // Convert.ToInt32 turns a null PZId into 0 and throws FormatException for
                        // non-numeric text.
                        if (result.id.Equals(Convert.ToInt32(PZId)))
                        {
                            return result.PZUndoRedoCurrent;
                        }

                    }
                    // No entry matched, so the value from PowerZoomType is returned, the same
                    // result as when the collection is empty.
                    return PowerZoomType.PZUndoRedoCurrent;
                }
                else
                {
                    return PowerZoomType.PZUndoRedoCurrent;
                }
            }
        }
        #endregion
        #endregion
        #region AF設定
        //
        // AF設定
        //

        public double fWidth
        {
            get { return _fWidth; }
            set
            {
                _fWidth = value;
                raisePropertyChange("fWidth");
            }
        }

        public double fHeight
        {
            get { return _fHeight; }
            set
            {
                _fHeight = value;
                raisePropertyChange("fHeight");
            }
        }

        public double xCordinate
        {
            get { return _xCordinate; }
            set
            {
                _xCordinate = value;
                raisePropertyChange("xCordinate");
            }
        }

        public double yCordinate
        {
            get {  return _yCordinate;}
            set
            {
                _yCordinate = value;
                raisePropertyChange("yCordinate");
            }
        }

        /// <summary>
        /// Focus state of the live-view AF area; each assignment also restyles the rectangle border
        /// through SetLvRectBorder.
        /// </summary>
        public double Focused
        {
            get { return _Focused; }
            set
            {
                _Focused = value;
                raisePropertyChange("Focused");

                SetLvRectBorder(Focused);
            }
        }

        public string RectBorderColor
        {
            get { return _RectBorderColor; }
            set
            {
                _RectBorderColor = value;
                raisePropertyChange("RectBorderColor");
            }
        }
        #endregion 
        /// <summary>
        /// BarControlのステータスメッセージリフレシュ
        /// </summary>
        private void UpdatestatusMessage()
        {
            // The infobar is refreshed even when the rest of the method exits early for an active
            // shoot.
            this.LvViewModel.Infobar.RefreshValues();

            // While a shoot is starting or running, the status message is left as it is.
            if (IsShootingStarted || Iscamerashooting) { return; }
            
            if (!IsIntervalShootingInProgress)
            {
                string secondsMark = "";
                string space = " ";

                // The message is rebuilt only while the battery level is above 10.
                if (batrylevel != 0 && batrylevel > 10)
                {

                    // Shutter texts already carrying their own unit (Bulb, Time, a fraction such
                    // as "1/250", or '' marks) get no suffix; a plain "2" becomes "2''".
                    if (!string.IsNullOrEmpty(_ShutterSpeedValue1_Txt))
                    {
                        if (_ShutterSpeedValue1_Txt.Contains("Bulb") || _ShutterSpeedValue1_Txt.Contains("Time") || _ShutterSpeedValue1_Txt.Contains("/") || _ShutterSpeedValue1_Txt.Contains("''"))
                        {
                            secondsMark = "";
                        }
                        else
                        {
                            secondsMark = "''";
                        }
                    }

                    if (!IsDisconnected)
                    {
                        // The candidate text is built from exposure compensation, shutter speed
                        // (or "Bulb" when bulb is checked, newlines stripped), aperture and ISO,
                        // separated by runs of three spaces.
                        string exposurechange = GetExposure();
                        txt_StatusMessage = space + space + space + exposurechange
                           + space + space + space
                           + (Ischecked_chk_Bulb ? "Bulb" : (string.IsNullOrEmpty(_ShutterSpeedValue1_Txt) ?
                           "" : _ShutterSpeedValue1_Txt.Replace("\n", "")))
                            + secondsMark + space + space + space
                           + _TxtBlk_ApetureValue2?.Replace("F", "F") + space + space + space + "ISO " + _TxtBlk_ISOValue2;
                        txt_StatusMessage = "";

                    }



                    // Disconnected cameras always end with the dash placeholder, which the
                    // txt_StatusMessage setter would also substitute.
                    if (!cameraConnected)
                    {
                        
                        txt_StatusMessage = "\t--\tF --\tISO:--";

                    }
                    
                    
                }

            }
        }

        /// <summary>
        /// Sizes the camera list rectangle and canvas from the number of detected devices.
        /// </summary>
        public void SetCameraAvailablityHeight(int noofdevices)
        {
            if (noofdevices <= 10)
            {

                // Each device adds 50 units on top of 65: 3 devices give 215, and 10 give 565.
                _gridrectangle_height = 50 * noofdevices + 65;

                gridrectangle_height = this._gridrectangle_height;
                _gridcanvasheight = 50 * noofdevices + 65;
                gridcanvasheight = this._gridcanvasheight;
                
            }
            else
            {
              
                    // More than 10 devices use a fixed height of 340 for both the rectangle and
                    // the canvas.
                    _gridrectangle_height = 340;

                    gridrectangle_height = this._gridrectangle_height;
                    _gridcanvasheight = 340;
                    gridcanvasheight = this._gridcanvasheight;
                
                
            }
        }

        /// <summary>
        /// Version text; equal assignments are ignored to avoid extra notifications.
        /// </summary>
        public string VersionName
        {
            get { return _versionName; }
            set
            {
                if (_versionName == value)
                {
                    return;
                }

                this._versionName = value;
                raisePropertyChange("VersionName");
            }
        }

        public bool IsClose_ModePanel
        {
            get
            {
                return _IsClose_ModePanel;
            }
            set
            {
                _IsClose_ModePanel = value;
                raisePropertyChange("IsClose_ModePanel");
            }
        }
        /// <summary>
        /// Connection flag; every assignment, even of an unchanged value, reruns the connect or
        /// disconnect handling.
        /// </summary>
        public bool cameraConnected
        {
            get
            {
                return _cameraConnected;
            }
            set
            {
                _cameraConnected = value;
                raisePropertyChange("cameraConnected");

                if (value)
                {
                    OnCamera_Connected();
                }
                else
                {
                    OnCamera_Disconnected();
                }

                // Suppression state is recomputed after the connect or disconnect handler has run.
                UpdateSuppression();

                // Power-zoom availability depends on the connection, so bindings must re-read it
                // after every change.
                raisePropertyChange(nameof(IsPowerZoomAvailable));
            }
        }

        public bool IsClose_ShutterPanel
        {
            get
            {
                return _IsClose_ShutterPanel;
            }
            set
            {
                _IsClose_ShutterPanel = value;
                raisePropertyChange("IsClose_ShutterPanel");
            }
        }
        public bool Ischecked_TglBtn_Mode
        {
            get
            {
                return _Ischecked_TglBtn_Mode;
            }
            set
            {
                _Ischecked_TglBtn_Mode = value;
                raisePropertyChange("Ischecked_TglBtn_Mode");
            }
        }

        public bool Ischecked_Mute
        {
            get
            {
                return _Ischecked_Mute;
            }
            set
            {
                _Ischecked_Mute = value;
                raisePropertyChange("Ischecked_Mute");
            }
        }

        public string NoOfShots
        {
            get
            {
                return _NoOfShots;
            }
            set
            {
                _NoOfShots = value;
                raisePropertyChange("NoOfShots");
            }
        }

        /// <summary>
        /// Self-timer seconds; the previous value passes through SelfRelease_TopValueCurrent, which
        /// can record an undo entry, and no notification is raised here.
        /// </summary>
        public double selfTimerSeconds
        {
            get
            {
                return _selfTimerSeconds;
            }
            set
            {
                SelfRelease_TopValueCurrent = _selfTimerSeconds;
                _selfTimerSeconds = value;
            }
        }

        /// <summary>
        /// Continuous-shot count; the previous count is recorded for undo only while
        /// Release_TopValue is above zero.
        /// </summary>
        public double continuousshots
        {
            get
            {
                return _continuousshots;
            }
            set
            {
                if (Release_TopValue > 0)
                {
                    ContinuousRelease_TopValueCurrent = _continuousshots;
                }
                _continuousshots = value;
            }
        }

        /// <summary>
        /// Count or delay shown beside the release mode: shots for continuous modes, seconds for
        /// the self-timer.
        /// </summary>
        public double Release_TopValue
        {
            get
            {
                string releasemode = string.Empty;
                // The release mode is read from ReleaseImage on the UI thread via
                // Dispatcher.Invoke, which blocks the caller until it finishes;
                // ".../ReleaseL_Black.png" yields "ReleaseL".
                System.Windows.Application.Current.Dispatcher.Invoke(() => 
                { 
                    releasemode = Path.GetFileName(Convert.ToString(ReleaseImage).Replace(".png", ""));
                    releasemode = releasemode.Replace("_Black", "");
                });

                if (releasemode != null)
                {
                    // In the ReleaseL and ReleaseH modes with auto bracketing on, the bracketing
                    // shot count is reported instead of the stored value.
                    if ((releasemode) == "ReleaseL" || (releasemode) == "ReleaseH")
                    {
                        if(AutoBracketingCapability.CurrentState)
                        {
                            return Bracketing.BracketingShots;
                        }
                    }
                } 

                return _Release_TopValue;
            }
            set
            {
                // Unlike the getter, the setter reads ReleaseImage on the calling thread, so
                // assignments are expected from the UI thread.
                string releasemode = Path.GetFileName(Convert.ToString(ReleaseImage).Replace(".png", ""));
                releasemode = releasemode.Replace("_Black", "");
                if (releasemode != null)
                {
                    if ((releasemode) == "ReleaseL" || (releasemode) == "ReleaseH")
                    {
                        // Continuous modes allow 1 or 2 to 100 shots: 150 becomes 100, 0 becomes
                        // 2, and 1 is kept.
                        if(value > 100)
                        {
                            value = 100;
                        }
                        else if((value <2)&&(value !=1))
                        {
                            value =2;
                        }
                        // continuousshots is written only when it differs, so an unchanged value
                        // does not create an undo entry.
                        if(!(continuousshots == value))
                        {
                            continuousshots = value;
                        }
                        
                    }
                    
                }

                // The self-timer delay is capped at 59 seconds; a 0 is always forwarded to
                // selfTimerSeconds, while other values are forwarded only when they differ.
                if ((releasemode) == "ReleaseSelfTimer")
                {
                    if (value > 59)
                    {
                        value = 59;
                    }
                    if ((value==0) || !(selfTimerSeconds == value))
                    {
                        selfTimerSeconds = value;
                    }
                }

                // The clamped value is stored and the long-status texts that display it are
                // re-notified.
                _Release_TopValue = value;
                raisePropertyChange("Release_TopValue");
                raisePropertyChange("LongStatus");
                raisePropertyChange("ShowLongStatus");
            }
        }

        /// <summary>
        /// Self-timer delay before the latest change; writing it registers an undo entry, but only
        /// while the release image names the self-timer mode.
        /// </summary>
        public double SelfRelease_TopValueCurrent
        {
            get
            {
                return _SelfRelease_TopValueCurrent;
            }
            set
            {
                string releasemode = Convert.ToString(ReleaseImage).Replace(".png", "");
                releasemode = Path.GetFileName(releasemode);
                releasemode = releasemode.Replace("_Black", "");
                if (releasemode == "ReleaseSelfTimer")
                {
                    if (!ActionUndoRedo && AllowRegister)
                    {
                        RegisterAction(new AddAction("SelfSeconds", value.ToString()));
                    }
                }
                _SelfRelease_TopValueCurrent = value;

            }
        }

        /// <summary>
        /// Continuous shot count before the latest change; it registers an undo entry only in the
        /// ReleaseL or ReleaseH modes.
        /// </summary>
        public double ContinuousRelease_TopValueCurrent
        {
            get
            {
                return _ContinuousRelease_TopValueCurrent;
            }
            set
            {
                string releasemode = Path.GetFileName(Convert.ToString(ReleaseImage).Replace(".png", ""));
                releasemode = releasemode.Replace("_Black", "");
                if (releasemode != null)
                {
                    if ((releasemode) == "ReleaseL" || (releasemode) == "ReleaseH")
                    {
                        if(!ActionUndoRedo && AllowRegister)
                        {
                            RegisterAction(new AddAction("ContinuousSeconds", value.ToString()));
                        }    
                    }
                }
                _ContinuousRelease_TopValueCurrent = value;
            }
        }

        /// <summary>
        /// The shot or delay count is meaningful in self-timer mode or whenever auto bracketing is
        /// off, since bracketing otherwise supplies the count.
        /// </summary>
        public bool IsReleaseModeNoOfShotsFunctional
        {
            get
            {
                return IsSelfTimerReleaseMode || !AutoBracketingCapability.CurrentState;
            }
        }

        public double WindowLeft
        {
            get
            {
                return _WindowLeft;
            }
            set
            {
                _WindowLeft = value;
                raisePropertyChange("WindowLeft");
            }
        }

        public double WindowTop
        {
            get
            {
                return _WindowTop;
            }
            set
            {
                _WindowTop = value;
                raisePropertyChange("WindowTop");
            }
        }

        public double WindowWidth
        {
            get
            {
                return _WindowWidth;
            }
            set
            {
                _WindowWidth = value;
                raisePropertyChange("WindowWidth");
            }
        }

        public double WindowMinWidth
        {
            get
            {
                return _WindowMinWidth;
            }
            set
            {
                _WindowMinWidth = value;
                raisePropertyChange("WindowMinWidth");
            }
        }

        public double Optionwidth
        {
            get
            {

                return _Optionwidth;
            }
            set
            {
                _Optionwidth = value;
                raisePropertyChange("Optionwidth");
            }
        }

        public double OptionHeight
        {
            get
            {

                return _OptionHeight;
            }
            set
            {
                _OptionHeight = value;
                raisePropertyChange("OptionHeight");
            }
        }

        public double WindowHeight
        {
            get
            {
                return _WindowHeight;
            }
            set
            {
                _WindowHeight = value;
                raisePropertyChange("WindowHeight");
            }
        }

        public double WindowMinHeight
        {
            get
            {
                return _WindowMinHeight;
            }
            set
            {
                _WindowMinHeight = value;
                raisePropertyChange("WindowMinHeight");
            }
        }

        public double LiveViewWidth
        {
            get
            {
                return _LiveViewWidth;
            }
            set
            {
                _LiveViewWidth = value;
                raisePropertyChange("LiveViewWidth");
            }
        }

        public double LiveViewHeight
        {
            get
            {
                return _LiveViewHeight;
            }
            set
            {
                _LiveViewHeight = value;
                raisePropertyChange("LiveViewHeight");
            }
        }


        /// <summary>
        /// Lens type reported by the camera; changing it reloads aperture limits and resets the
        /// autofocus controls to match the lens.
        /// </summary>
        public eNkMAIDLensType ResLensType
        {
            get
            {
                return _ResLensType;
            }
            set
            {
                _ResLensType = value;
                raisePropertyChange("ResLensType");
                raisePropertyChange("IsPowerZoomAvailable");

                LoadAperture();
                // A lens type of 0 disables the AF release button and unchecks AF.
                if ((int)ResLensType == 0)
                {
                    IsEnabled_btn_AFRelease = false;
                    Ischecked_btn_AF = false;
                }
                else
                {
                    // With a lens, the AF state follows TxtOnOff, and bulb mode with AF off runs
                    // the full DisableAF.
                    if (TxtOnOff == "ON")
                    {
                        SetAFOnOff(true);
                    }
                    else if ((TxtOnOff == "OFF") && (Ischecked_chk_Bulb))
                    {
                        DisableAF();
                    }
                    else
                    {
                        SetAFOnOff(false);
                    }
                    // This runs after DisableAF returns, so the AF release button ends enabled
                    // whenever a lens is present.
                    IsEnabled_btn_AFRelease = true;
                }

            }
        }

        /// <summary>
        /// Power zoom is offered only when a camera is connected, the lens flags power zoom, and
        /// both capabilities report support; a null capability counts as unsupported.
        /// </summary>
        public bool IsPowerZoomAvailable
        {
            get
            {
                if (cameraConnected && CheckPowerZoomLens((int)ResLensType))
                {
                    return PowerZoomPositionCapability?.CapabilityIsSupported == true && PowerZoomCapability?.CameraHasCapability == true;
                }
                return false;
            }
        }


        /// <summary>
        /// Asks the login component for its state on every read, so the value is not cached or
        /// notified.
        /// </summary>
        public bool IsBellerioIdOffline
        {
            get
            {
                LoginState state = cBellerioIDLoginCLI.GetLoginState();

                // Both offline variants, with or without history, count as offline.
                if (state == LoginState.LOGIN_STATE_LOGGED_IN_OFFLINE || state == LoginState.LOGIN_STATE_LOGGED_IN_OFFLINE_WITH_HISTORY)
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Login flag; repeated equal values are ignored.
        /// </summary>
        public bool loggedIn
        {
            get
            {
                return _loggedIn;
            }
            set
            {
                if (_loggedIn == value)
                {
                    return;
                }

                _loggedIn = value;
                raisePropertyChange("loggedIn");
            }
        }

        /// <summary>
        /// Tests bit 15 of the lens type: 0x8001 gives true, 0x0001 gives false.
        /// </summary>
        public bool CheckPowerZoomLens(int lensType)
        {
            return Convert.ToBoolean(lensType & 0x00008000);
        }

        /// <summary>
        /// Greys out the AF control on the UI thread, with the dispatcher call waiting until the
        /// change is applied.
        /// </summary>
        public void DisableAF(string sender = "")
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                IsEnabled_btn_AFRelease = false;
                // When called for the start of movie recording, the AF checked state is kept and
                // only the control is disabled and recoloured.
                if (sender != "MovieRecordingStarted")
                {
                    Ischecked_btn_AF = false;
                }
                TxtOnOff = "OFF";
                // New brushes are created from fixed colour literals on each call.
                AF_fg_Color = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#565656"));
                AF_EllipseColor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#333333"));
                AF_EllipseStrok = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#565656"));
                AF_EllipseOpacity = 1.0;
            }));
        }

        /// <summary>
        /// Same visual reset as DisableAF, but the sender is ignored and Ischecked_btn_AF is never
        /// changed.
        /// </summary>
        public void DisableForceAF(string sender = "")
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                IsEnabled_btn_AFRelease = false;
                TxtOnOff = "OFF";
                AF_fg_Color = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#565656"));
                AF_EllipseColor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#333333"));
                AF_EllipseStrok = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#565656"));
                AF_EllipseOpacity = 1.0;
            }));
        }

        #region Animation Flicker ON/OFF and multicolor  

        public double ScaleValue
        {
            get { return _ScaleValue; }
            set
            {
                _ScaleValue = value;
                raisePropertyChange("ScaleValue");
            }
        }
        #endregion

        #region Animation Flicker ShutterSpeed

        public bool IsFlickerShutterSpeed
        {
            get { return _IsFlickerShutterSpeed; }
            set
            {
                _IsFlickerShutterSpeed = value;
                raisePropertyChange("IsFlickerShutterSpeed");
            }
        }
        #endregion

        #region XDisplay 
        /// <summary>
        /// True when the manager reports the capability as settable, that is, when CheckCapability
        /// with the Set operation returns a non-zero result.
        /// </summary>
        public bool CheckCap(eNkMAIDCapability cap)
        {
            if (bellerioManager.CheckCapability(cap, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != 0)
            { return true; }
            else
            { return false; }
        }
        #endregion

    }




}
