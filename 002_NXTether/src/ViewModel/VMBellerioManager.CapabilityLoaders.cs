/*
 * Reads camera capabilities through bellerioManager.GetCapability and turns them into bindable
 * view-model state: shutter speed lists and bulb/time flags, flicker-reduction speed, locks, PC
 * host mode, AE lock, live view selector, HDR, battery, save media, contrast AF and lens type.
 * Each loader stores its camera result in the shared getCapResult or setCapResult field, so these
 * fields always hold only the latest call's outcome. UI-facing work such as dialog titles and
 * radio handlers runs through Application.Current.Dispatcher.Invoke, which blocks until the UI
 * thread finishes. Several loaders only forward to LvViewModel sub-objects. LoadLiveViewMode with
 * "CapChange" drives a fixed reload order across the other loaders while AllowRegister is held
 * false.
 */
using NkLoginCLI;
using System;
using System.Configuration;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NXTether.Model;
using Microsoft.Win32;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region Shutter Speed

        /// <summary>
        /// populating the values in slider control
        /// </summary>
        /// <param name="obj"></param>
        public void LoadShutterSpeed(object obj = null)
        {
            // Cleared on every load so bsetTime is true only when this run finds "Time" as the
            // current value.
            bsetTime = false;
            int nIndex;
            String[] nVal;
            // nIndex receives the camera's current position and nVal the display strings for every
            // selectable speed; both are read together from one call.
            getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, @"ShutterSpeed");
            if (nVal != null)
            {
                if (nVal.Length != 0)
                {
                    // A caller-supplied value (restore or undo) replaces the camera index by
                    // looking its text up in the list after AddorRemovedoublequote with false;
                    // Array.IndexOf yields -1 when the text is not in the list.
                    if (obj != null)
                        nIndex = Array.IndexOf(nVal, AddorRemovedoublequote(obj.ToString(), false));
					if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                    {
                        {
                            // Example: a list {"Bulb","1/4000","1/8000"} gives ssValuewithoutBulb
                            // {"1/4000","1/8000"}, SSCOUNT 2, MaxShutterspeed "1/8000" and
                            // MinShutterspeed "1/4000". The bulb and time filter is
                            // case-insensitive, so the minimum label is always a real exposure
                            // when one exists.
                            Shutterspeed = nVal;
                            ssValuewithoutBulb = Shutterspeed.Where(e => e.ToLower() != "bulb" && e.ToLower() != "time").ToArray();
                            // SSCOUNT is the last valid index, not the count, because it becomes
                            // the slider maximum; three entries give 2.
                            SSCOUNT = Shutterspeed.Length - 1;
                            ShutterSpeedMaximum = SSCOUNT;
							MaxShutterspeed = Shutterspeed[SSCOUNT];
                            // When the list holds only bulb/time entries, the raw first entry is
                            // used so MinShutterspeed is never left unset.
                            if (ssValuewithoutBulb.Length != 0)
                            {
                                MinShutterspeed = ssValuewithoutBulb[0];
                            }
                            else
                            {
                                MinShutterspeed = Shutterspeed[0];
                            }
                        }
                        // The full list, including bulb and time entries, is handed over so bulb
                        // availability reflects what the camera offers.
                        EnableDisableBulbSetting(nVal);
                        if (nVal != null)
                        {
                            if (nVal.Length != 0)
                            {
                                // Enters when the index is valid and either the second label
                                // already shows Bulb (label must be non-null) or the current entry
                                // is Bulb, or when the label or the quote-stripped current entry
                                // is Time. This catches both entering and leaving the bulb/time
                                // states.
                                if ((Convert.ToDouble(nIndex) >= 0 && TxtBlk_ShutterSpeedValue2 != null && ((TxtBlk_ShutterSpeedValue2 == "Bulb" || (Shutterspeed[nIndex]) == "Bulb"))) || (Convert.ToDouble(nIndex) >= 0 && (TxtBlk_ShutterSpeedValue2 == "Time" || AddorRemovedoublequote(Shutterspeed[nIndex], false) == "Time")))
                                {
                                    // Bulb checks the box, Time raises bsetTime and unchecks it,
                                    // and any other entry means the camera left bulb/time, so the
                                    // box is cleared and the slider follows the camera index.
                                    if (Shutterspeed[nIndex] == "Bulb")
                                    {
                                        Ischecked_chk_Bulb = true;
                                    }
                                    else if (Shutterspeed[nIndex] == "Time")
                                    {
                                        bsetTime = true;
                                        Ischecked_chk_Bulb = false;
                                    }
                                    
                                    else
                                    {
                                        if (Ischecked_chk_Bulb == true)
                                        {
                                            Ischecked_chk_Bulb = false;
                                        }
                                        Slider_ShutterSpeed_Value = nIndex;
                                    }
                                    // The AF toggle state is remembered in AF_Prevstate only when
                                    // the current entry is Bulb while AF is on.
                                    if (Ischecked_btn_AF == true && Shutterspeed != null && (Shutterspeed[nIndex]) == "Bulb")
                                    {
                                        AF_Prevstate = Ischecked_btn_AF;
                                    }

                                }
                                else if (TxtBlk_ShutterSpeedValue2 == null && Shutterspeed[nIndex].ToLower() == "bulb")
                                {
                                    // Marks that bulb came from the camera's own setting rather
                                    // than from the user.
                                    IsbulbCheckedfromcamera = true;
                                    Ischecked_chk_Bulb = true;
                                }
                                else if (TxtBlk_ShutterSpeedValue2 == null && Shutterspeed[nIndex] == "Time")
                                {
                                    bsetTime = true;
                                    Ischecked_chk_Bulb = false;
                                }
                                else
                                {
                                    // An ordinary speed: clear any bulb check and move the slider
                                    // to the camera's index.
                                    if (Ischecked_chk_Bulb == true)
                                    {
                                        Ischecked_chk_Bulb = false;
                                    }
                                        Slider_ShutterSpeed_Value = nIndex;

                                    
                                }
                            }
                        }
                        // Runs on the UI thread and only when the settings dialog exists with its
                        // shutter panel visible. The title becomes the localized title plus the
                        // range, e.g. "<title> (1/4000 - 1/8000)" for the example above.
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                                if ((sModeDlg != null) && (sModeDlg.ShutterSpeedPanel.Visibility == Visibility.Visible))
                                {
                                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_SHUTTERSPEEDVC_TITLE) + " (" + this.MinShutterspeed + " - " + this.MaxShutterspeed + ")";
                                }
                        }));
                    }

                    // Cleared whenever a non-empty list was returned, even if the result was an
                    // error; LoadFlickerReductionwithShutterSpeed reassigns it after its own
                    // check.
                    IsFlickerShutterSpeed = false;

                }

            }
        }

        /// <summary>
        /// Refreshes only the cached list, SSCOUNT, slider maximum and min/max labels in the same
        /// way as LoadShutterSpeed, without touching the slider position or bulb flags. The flicker
        /// path relies on it so the dialog title and bulb setting use the current list.
        /// </summary>
        private void SetMaxandMinShutterSpeed()
        {
            {
                int nIndex;
                String[] nVal;
                getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, @"ShutterSpeed");

                if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    Shutterspeed = nVal;
                    ssValuewithoutBulb = Shutterspeed.Where(e => e.ToLower() != "bulb" && e.ToLower() != "time").ToArray();
                    SSCOUNT = Shutterspeed.Length - 1;
                    ShutterSpeedMaximum = SSCOUNT;
                    MaxShutterspeed = Shutterspeed[SSCOUNT];
                    if (ssValuewithoutBulb.Length != 0)
                    {
                        MinShutterspeed = ssValuewithoutBulb[0];
                    }
                    else
                    {
                        MinShutterspeed = Shutterspeed[0];
                    }
                }
            }
        }

        /// <summary>
        /// method to load the flicker reduction shutter speed
        /// </summary>
        /// <param name="obj"></param>
        public void LoadFlickerReductionwithShutterSpeed(object obj = null)
        {
            // Flicker-reduction mode shows a single fixed speed instead of the slider value; when
            // the camera offers none, the normal shutter load runs instead.
            string[] flickerShutterValue = null;
            IsFlickerShutterSpeed = IsFlickerReductionShutterSpeed(out flickerShutterValue);
            if (IsFlickerShutterSpeed == true)
            {
                // The range must be refreshed first because the title and EnableDisableBulbSetting
                // below read Shutterspeed, MinShutterspeed and MaxShutterspeed.
                SetMaxandMinShutterSpeed();
                // Any existing "/\n" break is removed before splitting on '/'. Example: "1/125.3"
                // (7 chars) splits into {"1","125.3"} and is shown as "1/\n125.3" on two lines;
                // "1/60" (4 chars) stays on one line. Only the first two parts are used.
                string[] values = flickerShutterValue[0].Replace("/\n", string.Empty).Split('/');
                if (values.Count() > 1 && flickerShutterValue[0].Length > 5)
                {
                    TxtBlk_ShutterSpeedValue2 = values[0] + "/\n" + values[1];
                }
                else
                {
                    TxtBlk_ShutterSpeedValue2 = flickerShutterValue[0];
                }
                // The first label keeps the unbroken text, unlike the second label.
                ShutterSpeedValue1_Txt = flickerShutterValue[0];
                // Title update and bulb enable state are applied on the UI thread, with the same
                // visibility checks as in LoadShutterSpeed.
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    if ((sModeDlg != null) && (sModeDlg.ShutterSpeedPanel.Visibility == Visibility.Visible))
                    {
                        sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_SHUTTERSPEEDVC_TITLE) + " (" + this.MinShutterspeed + " - " + this.MaxShutterspeed + ")";
                    }
                    EnableDisableBulbSetting(Shutterspeed);
                }));
                // All four shutter buttons are switched on in flicker mode; each setter is only
                // called when the button is currently disabled.
                if (!(this.IsEnabled_BtnShutterSpeed1))
                    this.IsEnabled_BtnShutterSpeed1 = true;
                if (!(this.IsEnabled_BtnShutterSpeed2))
                    this.IsEnabled_BtnShutterSpeed2 = true;
                if (!(this.IsEnabled_BtnShutterSpeed3))
                    this.IsEnabled_BtnShutterSpeed3 = true;
                if (!(this.IsEnabled_BtnShutterSpeed4))
                    this.IsEnabled_BtnShutterSpeed4 = true;
            }
            else
            {
                LoadShutterSpeed();
            }
            // Runs after either path: the bulb setting control stays enabled only while the bulb
            // box is checked.
            if (!Ischecked_chk_Bulb)
            {
                Isenabled_Bulbsetting = false;
            }
        }

        /// <summary>
        /// method to whether flicker reduction shutter speed or not
        /// </summary>
        /// <param name="flickerShutterspeed"></param>
        /// <returns></returns>
        private bool IsFlickerReductionShutterSpeed(out string[] flickerShutterspeed)
        {
            // True only for a successful call that returns exactly one value other than the string
            // "1/0.0". Any other outcome sets the out array to null, so callers can't act on an
            // array from a failed or multi-value result.
            bool isFlickerShutterSpeed = false;
            flickerShutterspeed = null;
            int nIndex;
            getCapResult = bellerioManager.GetCapability(out nIndex, out flickerShutterspeed, @"FlickerReductionShutterSpeed");
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError && flickerShutterspeed != null && flickerShutterspeed.Count() == 1 && flickerShutterspeed[0] != "1/0.0")
            {
                isFlickerShutterSpeed = true;
            }
            else
                flickerShutterspeed = null;
            return isFlickerShutterSpeed;
        }

        #endregion

        #region Shutter Speed Lock

        /// <summary>
        /// Methos to Load Shutter Speed Lock
        /// </summary>
        /// <param name="obj"></param>

        public void LoadShutterLock(object obj = null)
        {
            int nIndex;
            String[] nVal;

            // A current index of 1 hides the settings dialog when its shutter panel is open, so a
            // locked shutter speed can't be edited from it.
            getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, "ShutterSpeedLock");
            if (nIndex == 1 && nIndex == 1)
                if ((sModeDlg != null) && (sModeDlg.ShutterSpeedPanel.Visibility == Visibility.Visible))
                {
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        sModeDlg.Visibility = Visibility.Hidden;

                    }));

                }
            // Without an argument the enable state is recomputed by ValidateMode; with one, the
            // argument is converted by Convert.ToBoolean, so a string must read "True" or "False"
            // (any case) or a FormatException is thrown.
            if (obj == null)
            {
                ValidateMode();
            }
            else
            {
                IsEnabled_TglBtn_ShutterSpeed = Convert.ToBoolean(obj);
            }
        }
        #endregion

        #region Aperture Lock
        /// <summary>
        /// method to Load Aperture Lock
        /// </summary>
        /// <param name="obj"></param>
        public void LoadApertureLock(object obj = null)
        {
            int nIndex;
            String[] nVal;

            // The read updates getCapResult only; the toggle's enable state comes from
            // ValidateMode or from the argument as in LoadShutterLock.
            getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, "ApertureLock");
            if (obj == null)
            {
                ValidateMode();
            }
            else
            {
                IsEnabled_TglBtn_Apeture = Convert.ToBoolean(obj);
            }
        }

        #endregion

        #region Host Mode
        /// <summary>
        /// method to check PC host mode capability is available or not.
        /// </summary>
        /// <param name="obj"></param>
        public void LoadHostMode(object obj = null)
        {
            int nIndex;
            String[] nVal;

            getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, "PCHostMode");
            // Nothing changes when the read fails.
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                // Any index other than 1 is written back to the camera as 1, with 0.0 as the
                // second value. After this step nIndex holds 1, so PcCameraMode_Unchecked runs
                // with the "LoadHostName" tag.
                if (nIndex != 1)
                {
                    nIndex = 1;
                    bellerioManager.SetCapability(@"PCHostMode", Convert.ToUInt32(nIndex), 0.0);
                }

                if (nIndex == 0)
                {
                    Ischecked_bln_PcCameraMode = true;
                    PcCameraMode_Checked("LoadHostName");
                }
                else
                {
                    Ischecked_bln_PcCameraMode = false;
                    PcCameraMode_Unchecked("LoadHostName");
                }
            }
        }
        #endregion

        #region AE Lock
        //Loading AE Option
        /// <summary>
        /// Method to Load AE Lock
        /// </summary>
        /// <param name="obj"></param>
        public void LoadAELock(object obj = null)
        {
            int nIndex;
            String[] nVal;
            // On success, index 0 runs the OFF radio handler and index 1 selects ON; any other
            // index leaves the controls as they are. The UI changes run on the UI thread.
            getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, @"AELock");
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                Application.Current.Dispatcher.Invoke((System.Action)(() =>
                {
                    if (nIndex == 0)
                    {
                        RdiBtn_AEL_OFF_Checked(null);
                        TxtBlk_AELValue = "OFF";
                    }
                    else if (nIndex == 1)
                    {
                        Ischecked_RdiBtn_AEL_OFF = false;
                        Ischecked_RdiBtn_AEL_ON = true;
                        TxtBlk_AELValue = "ON";
                    }
                }));
            }
            else if (getCapResult == eNkMAIDResult.kNkMAIDResult_NotSupported)
            {
                this.IsEnabled_TglBtn_AEL = false;
                TxtBlk_AELValue = "OFF";
            }
            // CheckAELock runs in every case, including failed reads.
            CheckAELock();
        }
        /// <summary>
        /// Method to Load AE Lock original state on undo/redo
        /// </summary>
        /// <param name="obj"></param>
        public void LoadAELockOnUndoRedo(object obj = null)
        {
            // Writes the undone state back to the camera: "OFF" writes 0 and any other text writes
            // 1. The radios and brushes change only when the write returns NoError, so a failed
            // write leaves the UI showing the previous state.
            if (obj != null)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
               {
                   if (obj.ToString().Equals("OFF"))
                   {
                       setCapResult = bellerioManager.SetCapability(@"AELock", Convert.ToUInt32(0), 0.0);
                       if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                       {
                           Ischecked_RdiBtn_AEL_ON = false;
                           Ischecked_RdiBtn_AEL_OFF = true;
                           // The selected option's text gets the opaque black brush and the other
                           // option the #D9FFFFFF white brush; the ON branch below swaps them.
                           TxtBlk_AEL_ON_fgcolor = new
                         SolidColorBrush((Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
                           TxtBlk_AEL_OFF_fgcolor = new
                         SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000000"));
                       }
                   }
                   else
                   {
                       setCapResult = bellerioManager.SetCapability(@"AELock", Convert.ToUInt32(1), 0.0);
                       if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                       {
                           Ischecked_RdiBtn_AEL_OFF = false;
                           Ischecked_RdiBtn_AEL_ON = true;
                           TxtBlk_AEL_OFF_fgcolor = new
                         SolidColorBrush((Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
                           TxtBlk_AEL_ON_fgcolor = new
                         SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000000"));
                       }
                   }
               }));

            }
        }
        #endregion
        #region Live View Mode
        /// <summary>
        /// Loading live view mode
        /// </summary>
        /// <param name="obj"></param>
        public void LoadLiveViewMode(object obj = null)
        {
            int nIndex;
            String[] nVal;
            getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, @"LiveViewSelector");
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                if ((bellerioManager.viewMode != eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_None) && (bellerioManager.viewMode != (eNkMAIDLiveViewSelector)nIndex))
                {
                    IsViewModechanged = true;
                }
                // Leaving Movie for index 0 after a real change sets Ischeckbulbmode, which the
                // "CapChange" reload below clears again unless the camera's speed is Bulb.
                if (IsViewModechanged && nIndex == 0 && bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    Ischeckbulbmode = true;
                }
                bellerioManager.viewMode = (eNkMAIDLiveViewSelector)nIndex;
                // _isMovieMode is set on the backing field, so IsMovieMode change is raised by
                // hand after the capture states and mode switch are refreshed; the save path is
                // then re-read for the new mode.
                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    _isMovieMode = true;
                    RefreshCaptureStates();

                    OnSwitchToMovieMode();
                    raisePropertyChange("IsMovieMode");
                    GetSavePath();
                }
                else
                {
                    _isMovieMode = false;
                    RefreshCaptureStates();

                    OnSwitchToPhotoMode();
                    raisePropertyChange("IsMovieMode");
                    GetSavePath();
                }

            }
            // "CapChange" reloads the dependent settings in a fixed order with AllowRegister held
            // false until the end. LoadShutterSpeed runs before
            // LoadFlickerReductionwithShutterSpeed so the flicker flag is evaluated last.
            if (obj != null && obj.ToString().Equals("CapChange"))
            {
                AllowRegister = false;
                LoadShutterSpeed();
                LoadFlickerReductionwithShutterSpeed();
                SwitchMode(IsMovieMode);
                // Re-reads the camera's current speed; an empty result from a failed read also
                // clears Ischeckbulbmode.
                if (GetCurrentShutterSpeed() != "Bulb")
                {
                    Ischeckbulbmode = false;
                }
                AllowRegister = false;
                LoadAperture();
                LoadISO();
                LoadAutomaticIso();
                LoadWBMode();
                ValidateMode();
                // The slider is moved to its minimum only when the second label shows Bulb, the
                // new mode is index 0, the menu is enabled and a mode change was flagged.
                if (TxtBlk_ShutterSpeedValue2 == "Bulb" && (int)bellerioManager.viewMode == 0 && IsEnabled_Menu && IsViewModechanged)
                {
                    SetMinimumSliderIndex();
                }
                LoadExpouserAndLightAdj();
                LiveView_Statechange();
                AllowRegister = true;
            }
        }

        /// <summary>
        /// Method  to get current shutter speed
        /// </summary>
        /// <returns></returns>
        private string GetCurrentShutterSpeed()
        {
            // Returns the entry at the camera's current index, or the empty string when the read
            // fails, the list is null or any exception (such as an index out of range) is thrown
            // and swallowed.
            string shutterSpeed = string.Empty;
            try
            {
                int nIndex;
                String[] nVal;
                getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, @"ShutterSpeed");
                if ((getCapResult == eNkMAIDResult.kNkMAIDResult_NoError) && nVal != null)
                {
                    shutterSpeed = nVal[nIndex];
                }
            }
            catch (Exception)
            {

            }
            return shutterSpeed;
        }
        #endregion

        /// <summary>
        /// load HDR mode
        /// </summary>
        /// <param name="obj"></param>
        #region HDR Interval Mode
        public void LoadHDRMode(object obj = null)
        {
            int nIndex;
            if (Convert.ToString(obj) != "EnableDisableButtons")
            {
                AllowRegister = false;
            }
            String[] nVal;
            getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, @"HDRMode");
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // A non-zero HDR index disables the Interval toggle and forces the time-lapse
                    // OFF radio.
                    if (nIndex != 0)
                    {
                        _IsEnabled_TglBtn_Interval = false;
                        IsEnabled_TglBtn_Interval = _IsEnabled_TglBtn_Interval;
                        Ischecked_RdiBtn_Timelapme_OFF = true;
                    }
                    else
                    {
                        // With HDR off, Interval is enabled; an argument that is neither tag
                        // string is parsed as a bool and becomes the Interval ON state.
                        IsEnabled_TglBtn_Interval = true;
                        if (obj != null)
                        {
                            if (Convert.ToString(obj) != "EnableDisableButtons")
                            {
                                if (obj?.ToString().Equals("MirrorUpStatus") == false)
                                {
                                    Ischecked_RdiBtn_Interval_ON = Convert.ToBoolean(obj);
                                }
                            }
                        }
                    }
                    // Whichever state results, its radio handler runs, so the interval text and
                    // related state match the radios.
                    if (Ischecked_RdiBtn_Interval_ON)
                    {
                        RdiBtn_Interval_ON_Checked(null);
                    }
                    else
                    {
                        TxtBlk_IntervalValue = "OFF";
                        Ischecked_RdiBtn_Timelapme_OFF = true;
                        RdiBtn_Timelapme_OFF_Checked(null);
                    }
                }));

            }

            if (Convert.ToString(obj) != "EnableDisableButtons")
            {
                AllowRegister = true;
            }
        }
        #endregion

        #region Battery

        /// <summary>
        /// Load Battery indicator level
        /// </summary>
        /// <param name="obj"></param>
        public void LoadBatteryLevel(object obj = null)
        {
            String[] nVal;
            // The level is written straight into the Batterylevel field through the out parameter.
            getCapResult = bellerioManager.GetCapability(out Batterylevel, out nVal, @"BatteryLevel");

            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                // A level of -1 is treated as full (100).
                if (Batterylevel == -1)
                    Batterylevel = 100;
                // Five bands pick one visible canvas: 0–20, 21–40, 41–60, 61–80 and above 80.
                // Example: 55 shows canvas 3; 15 shows canvas 1 and, being 10 or less would also,
                // raises warning 6 only at 10 or below.
                if (Batterylevel >= 0 && Batterylevel <= 20)
                {
                    cnv_Battery_1 = Visibility.Visible;
                    cnv_Battery_2 = Visibility.Hidden;
                    cnv_Battery_3 = Visibility.Hidden;
                    cnv_Battery_4 = Visibility.Hidden;
                    cnv_Battery_5 = Visibility.Hidden;
                    if (Batterylevel <= 10)
                        ShowErrorMessage(6, ErrorType.Warning, NoticeType.Warning, "");
                }
                else if (Batterylevel >= 21 && Batterylevel <= 40)
                {
                    cnv_Battery_1 = Visibility.Hidden;
                    cnv_Battery_2 = Visibility.Visible;
                    cnv_Battery_3 = Visibility.Hidden;
                    cnv_Battery_4 = Visibility.Hidden;
                    cnv_Battery_5 = Visibility.Hidden;


                }
                else if (Batterylevel >= 41 && Batterylevel <= 60)
                {
                    cnv_Battery_1 = Visibility.Hidden;
                    cnv_Battery_2 = Visibility.Hidden;
                    cnv_Battery_3 = Visibility.Visible;
                    cnv_Battery_4 = Visibility.Hidden;
                    cnv_Battery_5 = Visibility.Hidden;
                }
                else if (Batterylevel >= 61 && Batterylevel <= 80)
                {
                    cnv_Battery_1 = Visibility.Hidden;
                    cnv_Battery_2 = Visibility.Hidden;
                    cnv_Battery_3 = Visibility.Hidden;
                    cnv_Battery_4 = Visibility.Visible;
                    cnv_Battery_5 = Visibility.Hidden;
                }
                else if (Batterylevel > 80)
                {
                    cnv_Battery_1 = Visibility.Hidden;
                    cnv_Battery_2 = Visibility.Hidden;
                    cnv_Battery_3 = Visibility.Hidden;
                    cnv_Battery_4 = Visibility.Hidden;
                    cnv_Battery_5 = Visibility.Visible;
                }
            }
            // Copied even when the read failed, using whatever value the call left in
            // Batterylevel.
            batrylevel = Batterylevel;
            LvViewModel.Infobar.RemainingBattery = Batterylevel;
        }
        #endregion

        #region Zoom Area
        /// <summary>
        /// Method to Check Zoom Area Capablitly
        /// </summary>
        /// <param name="obj"></param>
        public void CheckZoomArea(object obj = null)
        {
            // Capability checks and loads in these regions are forwarded to LvViewModel
            // sub-objects, which hold the actual logic.
            LvViewModel.ZoomCommand.CheckCapability();
        }


        /// <summary>
        /// Method to Load Zoom Area Capablitly
        /// </summary>
        /// <param name="obj"></param>
        public void LoadZoomArea(object obj = null)
        {
            LvViewModel.ZoomCommand.LoadCapability();
        }
        #endregion

        #region AF Tracking
        /// <summary>
        /// Method to Check AF Tracking Capability
        /// </summary>
        /// <param name="obj"></param>
        public void CheckAFTracking(object obj = null)
        {
            LvViewModel.EndAutoFocusCommand.CheckCapability();
        }
        #endregion

        #region ContrastAF
        /// <summary>
        /// Method to Check Contrast Capability
        /// </summary>
        /// <param name="obj"></param>
        public void CheckContrastAF(object obj = null)
        {
            LvViewModel.AutoFocusCommand.CheckCapability();
        }

        /// <summary>
        /// Method to Load Contrast capability
        /// </summary>
        /// <param name="obj"></param>
        public void LoadContrastAF(object obj = null)
        {
            LvViewModel.AutoFocusCommand.LoadCapability();
        }
        #endregion

        #region SpotWB
        public void CheckSpotWB(object obj = null)
        {
            // Checks the capability through the touch navigation object; LoadSpotWbMode refreshes
            // its spot white balance state.
            LvViewModel.TouchNavigation.CheckCapability();
        }


        public void LoadSpotWbMode(object obj = null)
        {
            LvViewModel.TouchNavigation.UpdateSpotWbState();
        }

        #endregion
        #region Focus Adjustment
        /// <summary>
        /// Method to Check Focus Adjustment
        /// </summary>
        /// <param name="obj"></param>
        public void CheckFocusAdjustment(object obj = null)
        {
            LvViewModel.ChangeFocusCommand.CheckCapability();
        }
        #endregion
        #region Highlight
        /// <summary>
        /// Method to Load Threshold Setting value
        /// </summary>
        /// <param name="obj"></param>
        public void LoadHighlight(object obj = null)
        {
            // Refreshes the threshold brightness shown on the live image.
            LvViewModel.LiveImageProps.UpdateThresholdBrightness();
        }
        #endregion
        #region Number of Slots
        /// <summary>
        /// Method to Load Number Of Slots value
        /// </summary>
        /// <param name="obj"></param>
        public void LoadNumberOfSlots(object obj = null)
        {
            LvViewModel.Infobar.LoadNumberOfSlots();
        }
        #endregion

        #region Save Media
        /// <summary>
        /// Method to Load Save Media Capability
        /// </summary>
        /// <param name="obj"></param>
        public void LoadSaveMedia(object obj = null)
        {
            string SelectedMedia = string.Empty;
            int nIndex;
            String[] nVal;
            // A caller-supplied media name replaces the camera index by its position in
            // SaveMediaValue (-1 when absent).
            getCapResult = bellerioManager.GetCapability(out nIndex, out nVal, "SaveMedia");
            if (obj != null)
                nIndex = Array.IndexOf(SaveMediaValue, obj.ToString());
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                // The configuration is re-read here, while ConfigurationManager.AppSettings below
                // gives the settings as loaded by the process.
                Configuration _dynamicConfig = Dynamic_GetConfigData();
                

                // When a "SaveMedia" key exists and the camera's media differs from the configured
                // one, the saved value wins and is written to the camera.
                if (IsContainsKey("SaveMedia") && SaveMediaValue[nIndex] != ConfigurationManager.AppSettings["SaveMedia"].ToString())
                {

                    {
                        // If the saved name isn't in SaveMediaValue, the localized PC-and-card
                        // entry is chosen instead; a caller-supplied value still overrides the
                        // index before the write.
                        string sSaveMedia = _dynamicConfig.AppSettings.Settings["SaveMedia"].Value.ToString();
                        nIndex = Array.FindIndex(SaveMediaValue, m => m == sSaveMedia);
                        if (nIndex >= 0)
                            SelectedMedia = sSaveMedia;
                        else
                        {
                            SelectedMedia = bellerioManager.getLocalizedString(IDS_ENUM.IDS_PCSELECTIONVC_PCCARD);
                            nIndex = Array.FindIndex(SaveMediaValue, m => m == SelectedMedia);
                        }
                        if (obj != null)
                            nIndex = Array.IndexOf(SaveMediaValue, obj.ToString());
                        setCapResult = bellerioManager.SetCapability("SaveMedia", Convert.ToUInt32(nIndex), 0.0);
                    }
                }
                else
                {
                    if (obj != null)
                        nIndex = Array.IndexOf(SaveMediaValue, obj.ToString());
                    SelectedMedia = SaveMediaValue[nIndex];
                }
                // The index selects the matching radio by eNkMAIDSaveMediaValues; indexes outside
                // the three cases set no radio.
                switch (nIndex)
                {
                    case (int)eNkMAIDSaveMediaValues.XQD:
                        IsChecked_RdiBtn_Card = true;
                        break;
                    case (int)eNkMAIDSaveMediaValues.PC:
                        IsChecked_RdiBtn_Pc = true;
                        break;
                    case (int)eNkMAIDSaveMediaValues.Both:
                        IsChecked_RdiBtn_Pc_Card = true;
                        break;
                }
                // Movie mode in the full version shows the PC-and-card text when the PC radio is
                // checked; VideoSettings.IsPcTransfer follows that text unless a
                // "TransferMovieToPC" key exists. Other versions always show the card text, and
                // photo mode shows SelectedMedia.
                if (IsMovieMode)
                {
                    if (Layout.IsFullVersion)
                    {
                        TxtBlk_SaveMedia = IsChecked_RdiBtn_Pc ? bellerioManager.getLocalizedString(IDS_ENUM.IDS_PCSELECTIONVC_PCCARD) : SelectedMedia;
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                          {
                              if (IsContainsKey("TransferMovieToPC") == false)
                              {
                                  VideoSettings.IsPcTransfer = (TxtBlk_SaveMedia == bellerioManager.getLocalizedString(IDS_ENUM.IDS_PCSELECTIONVC_PCCARD));

                              }
                          }));
                    }
                    else
                    {
                        TxtBlk_SaveMedia = bellerioManager.getLocalizedString(IDS_ENUM.IDS_PCSELECTIONVC_CARD);
                    }
                }
                else
                    TxtBlk_SaveMedia = SelectedMedia;
            }
        }
        #endregion
        #region Transfer Destination
        /// <summary>
        /// Method to Load Transfer Destination Path
        /// </summary>
        /// <param name="obj"></param>
        public void LoadTransferDestination(object obj = null)
        {
            // The argument must not be null, since ToString is called on it; the path is shown and
            // persisted under "SavePath".
            TxtBlk_PcSavePath = obj.ToString();
            UpdateSetting("SavePath", TxtBlk_PcSavePath);
        }
        #endregion
        #region Save Media original state On Undo/Redo
        /// <summary>
        /// Method to Set Save Media Original state on undo/redo
        /// </summary>
        /// <param name="obj"></param>
        public void LoadSaveMediaOnUndoRedo(object obj = null)
        {
            // Runs the button handler first and then sets the radio; a name not in SaveMediaValue
            // gives -1 and falls to default, changing nothing.
            if (obj != null)
                switch (Array.IndexOf(SaveMediaValue, obj.ToString()))
                {
                    case (int)eNkMAIDSaveMediaValues.XQD:
                        btn_Card_Checked();
                        IsChecked_RdiBtn_Card = true;
                        break;
                    case (int)eNkMAIDSaveMediaValues.PC:
                        btn_PC_Checked();
                        IsChecked_RdiBtn_Pc = true;
                        break;
                    case (int)eNkMAIDSaveMediaValues.Both:
                        btn_PC_Card_Checked();
                        IsChecked_RdiBtn_Pc_Card = true;
                        break;
                    default:
                        break;
                }
        }
        #endregion


        #region Interval Capability
        /// <summary>
        /// Method to Load Interval
        /// </summary>
        /// <param name="obj"></param>
        public void LoadInterval(object obj = null)
        {
            TxtNumberofshots = Convert.ToDouble(obj);
        }
        /// <summary>
        /// Method to Load Seconds value for Bulb Interval
        /// </summary>
        /// <param name="obj"></param>
        public void LoadBulbSeconds(object obj = null)
        {
            Txt_BulbSecondValue = Convert.ToDouble(obj);

        }
        /// <summary>
        /// Method to Load Minutes Value for Bulb Interval
        /// </summary>
        /// <param name="obj"></param>
        public void LoadBulbMinutes(object obj = null)
        {
            Txt_BulbMinuteValue = Convert.ToDouble(obj);

        }
        /// <summary>
        /// Method to Load Auto Focus Checkbox status for Interval
        /// </summary>
        /// <param name="obj"></param>
        public void LoadIntervalCheckAutoFocus(object obj = null)
        {
            // ToString is called on the argument, so null throws; the text must read "True" or
            // "False" in any case.
            Ischecked_Interval_autofocus = Convert.ToBoolean(obj.ToString());
        }
        /// <summary>
        /// Method to Load Cancel Focus Checkbox status for Interval
        /// </summary>
        /// <param name="obj"></param>
        public void LoadIntervalCheckShootCancelFocus(object obj = null)
        {
            Ischecked_Shootuntilcancelled = Convert.ToBoolean(obj.ToString());
        }
        /// <summary>
        /// Method to Load Auto ISO Options
        /// </summary>
        /// <param name="obj"></param>
        public void LoadAutomaticIso(object obj = null)
        {
            // Both photo and movie auto-ISO capabilities are told to refresh their state.
            PhotoAutoISOCapability.OnCapabilityStateChange();
            MovieAutoISOCapability.OnCapabilityStateChange();
        }
        #endregion Interval Capability
        #region Self - Timer Option
        /// <summary>
        /// Load the Self - Timer value 
        /// </summary>
        /// <param name="obj"></param>
        public void LoadSelfSeconds(object obj = null)
        {
            // The argument must be non-null text that parses as a whole number.
            Release_TopValue = (Convert.ToInt64(obj.ToString()));
        }
        #endregion
        #region Interval Release
        /// <summary>
        /// Method to returns the Seconds for Interval Release
        /// </summary>
        /// <param name="obj"></param>
        public void LoadIntervalSeconds(object obj = null)
        {
            TxtIntervalSeconds = Convert.ToDouble(obj);
        }
        /// <summary>
        /// Method to returns the Hours for Interval Release
        /// </summary>
        /// <param name="obj"></param>
        public void LoadIntervalHours(object obj = null)
        {
            TxtIntervalHour = Convert.ToDouble(obj);
        }
        /// <summary>
        /// Method to returns the Minutes for Interval Release
        /// </summary>
        /// <param name="obj"></param>
        public void LoadIntervalMinutes(object obj = null)
        {
            TxtIntervalMinutes = Convert.ToDouble(obj);
        }
        /// <summary>
        /// Method to returns the Time for Interval Release
        /// </summary>
        /// <param name="obj"></param>
        public void LoadIntervalTime(object obj = null)
        {
            // Expects "hours:minutes:seconds"; fewer than three parts throws
            // IndexOutOfRangeException when the missing part is read.
            string[] arrIntervalTime = obj.ToString().Split(':');
            TxtIntervalTime = TxtIntervalHour.ToString() + ":" + TxtIntervalMinutes.ToString() + ":" + TxtIntervalSeconds.ToString();
            TxtIntervalHour = Convert.ToDouble(arrIntervalTime[0]);
            TxtIntervalMinutes = Convert.ToDouble(arrIntervalTime[1]);
            TxtIntervalSeconds = Convert.ToDouble(arrIntervalTime[2]);
        }
        /// <summary>
        /// Method to returns the Time the for Bulb Interval
        /// </summary>
        /// <param name="obj"></param>
        public void LoadBulbIntervalTime(object obj = null)
        {
            // Expects "minutes:seconds"; a string without ':' throws IndexOutOfRangeException.
            string[] arrIntervalTime = obj.ToString().Split(':');
            TxtBulbIntervalTime = Txt_BulbMinuteValue.ToString() + ":" + Txt_BulbSecondValue.ToString();
            Txt_BulbMinuteValue = Convert.ToDouble(arrIntervalTime[0]);
            Txt_BulbSecondValue = Convert.ToDouble(arrIntervalTime[1]);
        }
        /// <summary>
        /// Method to Load Bulb setting value
        /// </summary>
        /// <param name="obj"></param>
        public void LoadBulb(object obj = null)
        {
            Ischecked_chk_Bulb = Convert.ToBoolean(obj.ToString());
        }
        /// <summary>
        /// Method to load interval setting
        /// </summary>
        /// <param name="obj"></param>
        public void LoadIntervalSetting(object obj = null)
        {
            // Only the exact text "OFF" selects time-lapse off; any other text runs the Interval
            // ON handler.
            if (obj.ToString().Equals("OFF"))
            {
                RdiBtn_Timelapme_OFF_Checked(null);
            }
            else
            {
                RdiBtn_Interval_ON_Checked(null);
            }
        }
        #endregion
        #region properties
        /// <summary>
        /// Updated the system setting dialog window position
        /// </summary>
        public double PanelX
        {
            get
            {
                return _panelX;
            }
            set
            {
                // The equality check skips redundant PropertyChanged events; the same pattern is
                // used by the other guarded setters below.
                if (value.Equals(_panelX))
                {
                    return;
                }
                _panelX = value;
                raisePropertyChange("PanelX");
            }
        }

        public double PanelY
        {
            get
            {
                return _panelY;
            }
            set
            {
                if (value.Equals(_panelY))
                {
                    return;
                }
                _panelY = value;
                raisePropertyChange("PanelY");
            }
        }

        public double ImgHeight
        {
            get
            {
                return _imgHeight;
            }
            set
            {
                if (value.Equals(_imgHeight))
                {
                    return;
                }
                _imgHeight = value;
                raisePropertyChange("ImgHeight");
            }
        }

        public double ImgWidth
        {
            get
            {
                return _imgWidth;
            }
            set
            {
                if (value.Equals(_imgWidth))
                {
                    return;
                }
                _imgWidth = value;
                raisePropertyChange("ImgWidth");
            }
        }
        /// <summary>
        /// Updated the Contrast AF Point
        /// </summary>
        public System.Windows.Point ContranstAFAreaPoint
        {
            get
            {
                return _contranstAFAreaPoint;
            }
            set
            {
                if (value.Equals(_contranstAFAreaPoint))
                {
                    return;
                }
                // Besides notifying, a changed point is converted and sent to the camera by
                // ContrastAF_Area_ValueChanged.
                _contranstAFAreaPoint = value;
                raisePropertyChange("ContranstAFAreaPoint");
                ContrastAF_Area_ValueChanged(ContranstAFAreaPoint);
            }
        }

        public int DispAreaW
        {
            get
            {
                return _DispAreaW;
            }
            set
            {
                // Unlike the guarded setters, this one raises PropertyChanged on every assignment,
                // even for the same value.
                _DispAreaW = value;
                raisePropertyChange("DispAreaW");
            }
        }

        public int DispAreaH
        {
            get
            {
                return _DispAreaH;
            }
            set
            {
                _DispAreaH = value;
                raisePropertyChange("DispAreaH");
            }
        }
        public string ExpModeSubText
        {
            get
            {
                return _ExpModeSubText;
            }
            set
            {
                if (value == _ExpModeSubText)
                {
                    return;
                }
                _ExpModeSubText = value;
                raisePropertyChange("ExpModeSubText");
            }
        }
        public string ReleaseModeSubText
        {
            get
            {
                return _ReleaseModeSubText;
            }
            set
            {
                if (value == _ReleaseModeSubText)
                {
                    return;
                }
                _ReleaseModeSubText = value;
                raisePropertyChange("ReleaseModeSubText");
            }
        }

        public Visibility IsPrefixVisible
        {
            get
            {
                return _IsPrefixVisible;
            }
            set
            {
                if (IsPrefixVisible == value)
                {
                    return;
                }
                _IsPrefixVisible = value;
                raisePropertyChange("IsPrefixVisible");
            }

        }
        public Visibility IsSuffixVisible
        {
            get
            {
                return _isSuffixVisible;
            }
            set
            {

                if (IsSuffixVisible == value)
                {
                    return;
                }
                _isSuffixVisible = value;
                raisePropertyChange("IsSuffixVisible");
            }
        }

        public bool IsAutomaticConnectionExecuting
        {
            get
            {
                return isAutomaticConnectionExecuting;
            }

            set
            {
                if (isAutomaticConnectionExecuting == value)
                {
                    return;
                }
                // Stores the flag only; no PropertyChanged is raised for it.
                isAutomaticConnectionExecuting = value;
            }
        }

        public bool IsTimeShootingOnCamera
        {
            get
            {
                return isTimeShootingOnCamera;
            }

            set
            {
                if (isTimeShootingOnCamera == value)
                {
                    return;
                }
                isTimeShootingOnCamera = value;
                raisePropertyChange("IsTimeShootingOnCamera");
            }
        }
        #endregion

        #region ContrastAF

        /// <summary>
        /// Method to update contrast AF area
        /// </summary>
        /// <param name="cordinate"></param>
        public void ContrastAF_Area_ValueChanged(System.Windows.Point cordinate)
        {

            double dispAreaW = Convert.ToDouble(DispAreaW);
            double dispAreaH = Convert.ToDouble(DispAreaH);

            System.Windows.Point temp;
            temp = new System.Windows.Point();

            // Scales the point from image pixels to the camera's display area. Example: DispAreaW
            // 640 and ImgWidth 320 map x = 100 to 200. A zero image size gives an infinite or NaN
            // value, which Convert.ToUInt32 rejects with OverflowException.
            double x = ((dispAreaW / ImgWidth) * cordinate.X);
            double y = ((dispAreaH / ImgHeight) * cordinate.Y);
            temp.X = x;
            temp.Y = y;

            // The area is written only while cameraConnected; X goes as a rounded UInt32 and Y as
            // a double.
            if (Convert.ToString(cordinate) != null && cameraConnected)
            {
                setCapResult = bellerioManager.SetCapability(@"ContrastAFArea",
                                                                Convert.ToUInt32(temp.X),
                                                                Convert.ToDouble(temp.Y));
            }
        }
        /// <summary>
        /// Method to set contrast AF
        /// </summary>
        /// <param name="obj"></param>
        public void setContrastAF(object obj = null)
        {
            int ContrastAFCapInd;
            // Only a boxed bool true writes index 0 with 0.0; every other value, including the
            // string "True", writes index 1 with 1.0. A null argument throws.
            if (obj.Equals(true))
            {
                ContrastAFCapInd = 0;
                setCapResult = bellerioManager.SetCapability(@"ContrastAF", Convert.ToUInt32(ContrastAFCapInd), 0.0);
            }
            else
            {
                ContrastAFCapInd = 1;
                setCapResult = bellerioManager.SetCapability(@"ContrastAF", Convert.ToUInt32(ContrastAFCapInd), 1.0);
            }
        }
        /// <summary>
        /// Method to get contrast AF
        /// </summary>
        /// <param name="obj"></param>
        public void GetContrastAF(object obj = null)
        {
            String[] nVal;
            // The result lands in the shared CurrentIndex field, which GetLiveViewZoomArea also
            // overwrites.
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out nVal, @"ContrastAF");
        }
        /// <summary>
        /// Method to get LV zoom area
        /// </summary>
        /// <param name="obj"></param>
        public void GetLiveViewZoomArea(object obj = null)
        {
                String[] nVal;
                getCapResult = bellerioManager.GetCapability(out CurrentIndex, out nVal, @"LiveViewZoomArea");
                if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    // The zoom slider range mirrors the shutter slider: the maximum is the last
                    // index, and the labels are the first and last entries. Example: four zoom
                    // entries give a maximum index of 3.
                    LViewZoomValue = nVal;
                    if (nVal.Length != 0)
                    {

                        ZoomValueCount = nVal.Length - 1;
                        Slider_Zoom_SpeedMaximum = ZoomValueCount;
                        Slider_Zoom_Maximum = nVal[nVal.Length - 1];
                        Slider_Zoom_Minimum = nVal[0];
                        Slider_Zoom_Value = CurrentIndex;
                    }
                }
        }
        #endregion

        #region Lens Information

        /// <summary>
        /// Load the lens type Capability
        /// </summary>
        /// <param name="obj"></param>
        public void LoadLensType(object obj = null)
        {
            int _index;
            string[] _value;
            getCapResult = bellerioManager.GetCapability(out _index, out _value, @"LensType");
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                // A positive index is read as a bit mask: starting from
                // kNkMAIDLensType_NonCpuOrNoLens, every enum value whose bits overlap the mask is
                // ORed into ResLensType.
                if (_index > 0)
                {
                    ResLensType = eNkMAIDLensType.kNkMAIDLensType_NonCpuOrNoLens;
                    foreach (eNkMAIDLensType ELensType in Enum.GetValues(typeof(eNkMAIDLensType)))
                    {
                        if ((_index & (int)ELensType) != 0)
                        {

                            ResLensType = (ELensType) | ResLensType;
                        }
                    }
                }
                else
                {
                    // A zero or negative index means no CPU lens, and the settings dialog is
                    // hidden if its aperture panel is open.
                    ResLensType = eNkMAIDLensType.kNkMAIDLensType_NonCpuOrNoLens;
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        if ((sModeDlg != null) && (sModeDlg.ApeturePanel.Visibility == Visibility.Visible))
                        {
                            sModeDlg.Visibility = Visibility.Hidden;
                        }
                    }));
                }
            }
        }
       
        #endregion
    }
}
