/*
 * Exposes the view model's camera settings as bindable WPF properties. Most setters store the new
 * value, copy the old one into a matching "Current" or "Previous" property, and raise
 * PropertyChanged so the view refreshes. Slider setters for ISO, exposure compensation, flash
 * compensation and GM direction read the camera's capability list through bellerioManager, pass
 * the value through ValidateSilderValue, and then call that slider's ValueChanged handler and
 * UpdatestatusMessage. The bulb checkbox setter is the most involved: it moves the camera to its
 * "Bulb" shutter entry, saves the previous position so unchecking can restore it, and switches
 * shutter, bulb-timer and AF controls on or off. AllowRegister is cleared while that setter works,
 * which makes TxtBlk_ShutterSpeedValueCurrent and the GlogCountUp calls in the slider setters
 * ignore the changes it causes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using NXTether.Model;
using Timer = System.Timers.Timer;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        /// <summary>
        /// Bulb checkbox state. Checking it stores the current shutter position and text, selects
        /// the camera's bulb entry, locks the shutter step buttons and AF, and enables the bulb
        /// minute and second inputs. Unchecking reverses this: it selects "Time" when bsetTime is
        /// set, or otherwise returns to the saved shutter position, and then restores AF from
        /// AF_Prevstate.
        /// </summary>
        public Boolean Ischecked_chk_Bulb
        {
            get { return _Ischecked_chk_Bulb; }
            set
            {
                int index;
                string[] elements;

                // GetCapability returns the camera's current index and its list of shutter-speed
                // labels. The index can be negative when the camera reports no current entry, so
                // it is range-checked before use.
                bellerioManager.GetCapability(out index, out elements, "ShutterSpeed");

                if (elements != null)
                {
                    //IrrorAtCameraSide:IMMREQ-2877
                    if (index >= 0 && elements[index]?.ToLower() == "time")
                    {
                        if (TxtBlk_ShutterSpeedValue2?.ToLower() == "time")
                        {
                            // Single-quote characters are removed from MinShutterspeed before the
                            // lookup. As a result, a value written with quote marks, such as 30'',
                            // matches a plain entry like 30 in Shutterspeed.
                            int i = Array.IndexOf(Shutterspeed, this.MinShutterspeed.Replace("'", ""));
                            // The position found in the view model's Shutterspeed array is sent to
                            // the camera unchanged. This only works if that array is in the same
                            // order as the camera's ShutterSpeed elements.
                            if (i < 0 || nxError.Success != (nxError)bellerioManager.SetCapability("ShutterSpeed", (uint)i, 0d))
                            {
                                // If the minimum entry is missing or the camera rejects it, the
                                // camera's original index is written back. The setter then returns
                                // without changing the checkbox value or raising any notification.
                                bellerioManager.SetCapability("ShutterSpeed", Convert.ToUInt32(index),
                                    0d);
                                return;
                            }
                        }
                    }
                }
                // Ischecked_chk_BulbCurrent holds the state from before the last real change.
                // Assigning the same value again leaves it untouched.
                if (_Ischecked_chk_Bulb != value)
                {
                    _Ischecked_chk_BulbCurrent = _Ischecked_chk_Bulb;
                }
                _Ischecked_chk_Bulb = value;
                raisePropertyChange("Ischecked_chk_Bulb");
                // While AllowRegister is false, TxtBlk_ShutterSpeedValueCurrent ignores writes and
                // the slider setters skip their GlogCountUp calls. This keeps the cascade of
                // shutter changes below from counting as user edits. It is turned back on just
                // before UpdatestatusMessage at the end of the setter.
                AllowRegister = false;
                if (Ischecked_chk_Bulb)
                {
                    // If the display already shows "Bulb", the camera is left alone and the
                    // remaining bulb setup in this branch is not run.
                    if (TxtBlk_ShutterSpeedValue2 == "Bulb")
                    {
                        return;
                    }
                    int index1;
                    string[] cameraElements;
                    bellerioManager.GetCapability(out index1, out cameraElements,
                        "ShutterSpeed");

                    if (cameraElements != null)
                    {
                        int IndexOfBulb = 0;
                        // The search ignores case. If the camera offers no bulb entry, IndexOfBulb
                        // is -1: no SetCapability call is made, but -1 is still handed to the
                        // slider further down.
                        IndexOfBulb = Array.FindIndex(cameraElements, m => (m.ToLower() == "bulb"));

                        // Saves where the shutter was before bulb so unchecking can go back to it.
                        // Example: if the camera is at index 5, ShutterPreviousIndex becomes 5; if
                        // it reports -1, it becomes 0. This comparison with "Bulb" is
                        // case-sensitive, unlike the search above.
                        if (cameraElements != null && (index1 < 0 || cameraElements[index1] != "Bulb"))
                        {
                          
                            if (index1 < 0)
                            {
                                this.ShutterPreviousIndex = 0;
                            }
                            else
                            {
                                this.ShutterPreviousIndex = index1;
                            }
                        }

                        if (IndexOfBulb >= 0)
                        {
                            // The return code of this SetCapability call is not checked.
                            bellerioManager.SetCapability("ShutterSpeed", Convert.ToUInt32(IndexOfBulb),
                                0d);
                        }

                        // An ordinary speed text is kept, after AddorRemovedoublequote(...,
                        // false), as the value to return to later. If the text is "Time", only
                        // IsbulbCheckedfromcamera is raised and the previous text stays as it was.
                        if (!string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2) &&
                            TxtBlk_ShutterSpeedValue2 != "Time" && TxtBlk_ShutterSpeedValue2.ToLower() != "bulb")
                        {
                            TxtBlk_ShutterSpeedValuePrevious =
                                AddorRemovedoublequote(TxtBlk_ShutterSpeedValue2, false);
                        }
                        else if (!string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2) &&
                                 TxtBlk_ShutterSpeedValue2 == "Time")
                        {
                            IsbulbCheckedfromcamera = true;
                        }

                        // The four step buttons and the main shutter button stay disabled while
                        // bulb is active. The unchecked branch turns them back on.
                        IsEnabled_BtnShutterSpeed1 = false;
                        IsEnabled_BtnShutterSpeed2 = false;
                        IsEnabled_BtnShutterSpeed3 = false;
                        IsEnabled_BtnShutterSpeed4 = false;
                        Isenabled_shutterbutton = false;

                        // When the display text is empty, the slider property is set; that also
                        // calls Slider_ShutterSpeed_ValueChanged and UpdateShutterSpeedTxtBlk.
                        // Otherwise only the handler is called, and Slider_ShutterSpeed_Value
                        // keeps its old number.
                        if (!string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2))
                        {
                            Slider_ShutterSpeed_ValueChanged(Convert.ToInt32(IndexOfBulb));
                        }
                        else
                        {
                            Slider_ShutterSpeed_Value = Convert.ToInt32(IndexOfBulb);
                        }

                        // AF_Prevstate is only ever set to true here, so unchecking bulb can turn
                        // AF back on. DisableAF runs whether or not AF was on.
                        if (Ischecked_btn_AF)
                        {
                            AF_Prevstate = Ischecked_btn_AF;
                        }

                        DisableAF("");
                    }
                    // These bulb controls are enabled even when the camera returned no element
                    // list. BulbCalculation then recomputes the bulb values.
                    IsEnabled_BulbMinuteValue = true;
                    IsEnabled_BulbSecondValue = true;
                    Isenabled_Bulbsetting = true;
                    BulbCalculation();
                }
                else
                {
                    // Unchecking hides the bulb inputs and re-enables the shutter panel and every
                    // shutter button.
                    IsEnabled_BulbMinuteValue = false;
                    IsEnabled_BulbSecondValue = false;
                    Isenabled_Bulbsetting = false;
                    IsEnabled_ShutterSpeedPanel = true;
                    Isenabled_shutterbutton = true;
                    IsEnabled_BtnShutterSpeed1 = true;
                    IsEnabled_BtnShutterSpeed2 = true;
                    IsEnabled_BtnShutterSpeed3 = true;
                    IsEnabled_BtnShutterSpeed4 = true;

                    // When bsetTime is set, the slider goes to the "Time" entry instead of the
                    // saved position. That entry is written to the camera only while
                    // cameraConnected is false.
                    if (bsetTime)
                    {
                        int IndexOfTime = 0;
                        // Exact, case-sensitive match on "Time" in the view model's list. If there
                        // is no match, -1 reaches the slider call below.
                        IndexOfTime = Array.FindIndex(this.Shutterspeed, m => (m == "Time"));
                        if (IndexOfTime >= 0 && cameraConnected == false)
                        {
                            bellerioManager.SetCapability("ShutterSpeed", Convert.ToUInt32(IndexOfTime),
                                0d);
                        }
                        if (!string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2))
                        {
                            Slider_ShutterSpeed_ValueChanged(Convert.ToInt32(IndexOfTime));
                        }
                        else
                        {
                            Slider_ShutterSpeed_Value = Convert.ToInt32(IndexOfTime);
                        }
                    }
                    else
                    {
                        // The saved position is restored only if a previous shutter text was
                        // recorded when bulb was checked.
                        if (!string.IsNullOrEmpty(TxtBlk_ShutterSpeedValuePrevious))
                        {
                            int Index = ShutterPreviousIndex;

                            // The inner condition is the actual bounds check: the index must be
                            // from 0 up to Length - 1 and must not point at "Time". Example: with
                            // 50 entries and ShutterPreviousIndex 50, the outer test passes, the
                            // inner one fails, and the code falls back to MinShutterspeed.
                            if (Index <= Shutterspeed.Length)
                            {
                                if (Index >= 0 && Shutterspeed != null && Shutterspeed.Count() >
                                    ShutterPreviousIndex && Shutterspeed[ShutterPreviousIndex] != "Time")
                                {
                                    Slider_ShutterSpeed_Value = Index;
                                }
                                else
                                {
                                    // Fallback path. It asks the camera again, which overwrites
                                    // the shared CurrentIndex field, and moves the slider to
                                    // MinShutterspeed's position in the camera's list. That
                                    // position is -1 if the list does not contain it.
                                    string[] cameraElements;
                                    bellerioManager.GetCapability(out CurrentIndex, out cameraElements,
                                        "ShutterSpeed");
                                    if (cameraElements != null)
                                    {
                                        Slider_ShutterSpeed_Value =
                                            Convert.ToInt32(Array.IndexOf(cameraElements, MinShutterspeed));
                                    }
                                }
                            }
                        }
                    }
                    // If AF was on before bulb, it is switched back on and the saved flag is
                    // cleared. If AF is off now, "OFF" is sent explicitly. If AF is on without a
                    // saved state, nothing is sent.
                    IsEnabled_btn_AFRelease = true;
                    if (AF_Prevstate)
                    {
                        Ischecked_btn_AF = true;
                        TxtOnOff = "ON";
                        SetAFOnOff(true);
                        AF_Prevstate = false;
                    }
                    else if (Ischecked_btn_AF == false)
                    {
                        TxtOnOff = "OFF";
                        SetAFOnOff(false);
                    }
                }

                AllowRegister = true;
                UpdatestatusMessage();
            }
        }

        /// <summary>
        /// Moves the shutter slider to MinShutterspeed's position in Shutterspeed. While bulb is
        /// checked, it also makes that text the value to restore later. If the minimum is not in
        /// the list, the slider goes to 0 only when at least one entry other than bulb or time
        /// exists. Example: {"Bulb","Time"} leaves the slider unchanged. IsViewModechanged is
        /// cleared whenever both arrays are non-null.
        /// </summary>
        private void SetMinimumSliderIndex()
        {
            if (Shutterspeed != null && MinShutterspeed != null)
            {
                int indexOfMinimum = Convert.ToInt32(Array.IndexOf(Shutterspeed, MinShutterspeed));

                if (indexOfMinimum >= 0)
                {
                    if (Ischecked_chk_Bulb)
                    {
                        TxtBlk_ShutterSpeedValuePrevious = Shutterspeed[indexOfMinimum];
                    }
                    Slider_ShutterSpeed_Value = indexOfMinimum;
                    if (Ischeckbulbmode)
                    {
                        Ischeckbulbmode = false;
                    }
                }
                else
                {
                    var filteredShutterstring = Shutterspeed
                        .Where(e => e.ToLower() != "bulb" & e.ToLower() != "time")
                        .ToArray();
                    if (filteredShutterstring.Length != 0 && filteredShutterstring[0] != "Bulb" &&
                        filteredShutterstring[0] != "Time")
                    {
                        Slider_ShutterSpeed_Value = 0;
                    }
                }
                IsViewModechanged = false;
            }
        }

        /// <summary>
        /// Raises no notification. Its value is written by the Ischecked_chk_Bulb setter, and only
        /// when the bulb state actually changes.
        /// </summary>
        public Boolean Ischecked_chk_BulbCurrent
        {
            get { return _Ischecked_chk_BulbCurrent; }
            set { _Ischecked_chk_BulbCurrent = value; }
        }

        public Boolean Ischecked_chk_ISO
        {
            get { return _Ischecked_chk_ISO; }
            set
            {
                _Ischecked_chk_ISO = value;
                raisePropertyChange("Ischecked_chk_ISO");
            }
        }

        /// <summary>
        /// The AEL ON and OFF properties are independent. Setting one never clears the other, so
        /// callers must set both.
        /// </summary>
        public Boolean Ischecked_RdiBtn_AEL_ON
        {
            get { return _Ischecked_RdiBtn_AEL_ON; }
            set
            {
                _Ischecked_RdiBtn_AEL_ON = value;
                raisePropertyChange("Ischecked_RdiBtn_AEL_ON");
            }
        }

        public Boolean Ischecked_RdiBtn_AEL_OFF
        {
            get { return _Ischecked_RdiBtn_AEL_OFF; }
            set
            {
                _Ischecked_RdiBtn_AEL_OFF = value;
                raisePropertyChange("Ischecked_RdiBtn_AEL_OFF");
            }
        }

        /// <summary>
        /// Property: Shootuntilcancelled
        /// </summary>
        public Boolean Ischecked_Shootuntilcancelled
        {
            get { return _Ischecked_Shootuntilcancelled; }
            // Records the old value on every assignment, even when it does not change. The new
            // value is stored before the enable flags are touched, because
            // Isenabled_IntervalNumberofShots reads it to decide whether to accept true.
            set
            {
                IsChecked_ShootUntilCancelledCurrent = _Ischecked_Shootuntilcancelled;
                _Ischecked_Shootuntilcancelled = value;
                raisePropertyChange("Ischecked_Shootuntilcancelled");
                // Checked: the shot count is locked and the interval settings are available.
                // Unchecked with the interval set to "ON": the count, this checkbox and the
                // interval settings are re-enabled. Unchecked without "ON": the enable flags are
                // left as they are.
                if (Ischecked_Shootuntilcancelled)
                {
                    Isenabled_IntervalNumberofShots = false;
                    Isenabled_Intervalsetting = true;
                }
                else if (TxtBlk_IntervalValue == "ON")
                {
                    Isenabled_IntervalNumberofShots = true;
                    Isenabled_ChkShootuntilcancelled = true;
                    Isenabled_Intervalsetting = true;
                }
                // After the shooting state is refreshed, the four status-text properties are
                // announced so the status bar re-reads them.
                RefreshShooting();
                raisePropertyChange("ShowNormalStatus");
                raisePropertyChange("ShowStatusPartOne");
                raisePropertyChange("ShowStatusPartTwo");
                raisePropertyChange("ShowLongStatus");
            }
        }

        public Boolean IsChecked_ShootUntilCancelledCurrent
        {
            get { return _IsChecked_ShootUntilCancelledCurrent; }
            set { _IsChecked_ShootUntilCancelledCurrent = value; }
        }
        public Boolean Isenabled_IntervalNumberofShots
        {
            get { return _Isenabled_IntervalNumberofShots; }
            // False is always accepted. True is accepted only while shoot-until-cancelled is
            // unchecked; otherwise the write is dropped silently with no notification.
            set
            {
                if (value == false || value && !Ischecked_Shootuntilcancelled)
                {
                    _Isenabled_IntervalNumberofShots = value;
                    raisePropertyChange("Isenabled_IntervalNumberofShots");
                }
            }
        }

        public BitmapImage ModeImage
        {
            get { return _ModeImage; }
            set { _ModeImage = value; raisePropertyChange("ModeImage"); }
        }


        Geometry modeIcon;
        /// <summary>
        /// An assignment of the same instance returns before notifying. This holds for the other
        /// Geometry icon properties below as well.
        /// </summary>
        public Geometry ModeIcon
        {
            get
            {
                return modeIcon;
            }
            set
            {
                if (modeIcon == value) return;
                modeIcon = value;
                raisePropertyChange(nameof(ModeIcon));
            }
        }

        public BitmapImage WBImage
        {
            get { return _WBImage; }
            set { _WBImage = value; raisePropertyChange("WBImage"); }
        }


        Geometry _whiteBalanceIcon;
        public Geometry WhiteBalanceIcon
        {
            get
            {
                return _whiteBalanceIcon;
            }
            // A non-null icon clears Txt_WBModeText, so the icon replaces the mode text. A null
            // icon leaves the text in place. UpdateWhiteBalanceDisplay runs only when the icon
            // actually changes.
            set
            {
                if (value == _whiteBalanceIcon) return;
                _whiteBalanceIcon = value;
                raisePropertyChange(nameof(WhiteBalanceIcon));
                if (value != null) Txt_WBModeText = string.Empty;
                UpdateWhiteBalanceDisplay();
            }
        }

        public BitmapImage ReleaseImage
        {
            get { return _ReleaseImage; }
            set { _ReleaseImage = value; raisePropertyChange("ReleaseImage"); }
        }

        Geometry _releaseIcon;
        public Geometry ReleaseIcon
        {
            get
            {
                return _releaseIcon;
            }
            set
            {
                if (value == _releaseIcon) return;
                _releaseIcon = value;
                raisePropertyChange(nameof(ReleaseIcon));
            }
        }

        public string ShutterSpeedValue1_Txt
        {
            get { return _ShutterSpeedValue1_Txt; }
            // Besides its own name, it announces IsTimeShooting and IsIntervalShootingApplied so
            // bindings on those properties re-read them. It then refreshes the status message.
            set
            {
                _ShutterSpeedValue1_Txt = value;
                raisePropertyChange("ShutterSpeedValue1_Txt");
                raisePropertyChange("IsTimeShooting");
                raisePropertyChange("IsIntervalShootingApplied");
                UpdatestatusMessage();
            }
        }

        public double Ground_Panel_Opacity
        {
            get { return _Ground_Panel_Opacity; }
            set { _Ground_Panel_Opacity = value; raisePropertyChange("Ground_Panel_Opacity"); }
        }

        public double TglBtn_Info_Opacity
        {
            get { return _TglBtn_Info_Opacity; }
            set { _TglBtn_Info_Opacity = value; raisePropertyChange("TglBtn_Info_Opacity"); }
        }

        public double AF_EllipseOpacity
        {
            get { return _AF_EllipseOpacity; }
            set { _AF_EllipseOpacity = value; raisePropertyChange("AF_EllipseOpacity"); }
        }

        public double SettingPanel_Height
        {
            get { return _SettingPanel_Height; }
            set { _SettingPanel_Height = value; raisePropertyChange("SettingPanel_Height"); }
        }

        public double SutterSpeed_Panel_Height
        {
            get { return _SutterSpeed_Panel_Height; }
            set { _SutterSpeed_Panel_Height = value; raisePropertyChange("SutterSpeed_Panel_Height"); }
        }

        public double ShutterArea_Opacity
        {
            get { return _ShutterArea_Opacity; }
            set { _ShutterArea_Opacity = value; raisePropertyChange("ShutterArea_Opacity"); }
        }

        public double BluBTimePanel_Opacity
        {
            get { return _BluBTimePanel_Opacity; }
            set { _BluBTimePanel_Opacity = value; raisePropertyChange("BluBTimePanel_Opacity"); }
        }

        public string txt_WarningMessage
        {
            get { return _txt_WarningMessage; }
            set { _txt_WarningMessage = value; raisePropertyChange("txt_WarningMessage"); }
        }

        public string txt_InfoMessage
        {
            get { return _txt_InfoMessage; }
            set { _txt_InfoMessage = value; raisePropertyChange("txt_InfoMessage"); }
        }

        public string lbl_StatusMessage_Content
        {
            get { return _lbl_StatusMessage_Content; }
            set { _lbl_StatusMessage_Content = value; raisePropertyChange("lbl_StatusMessage_Content"); }
        }

        public string ConnetedCameraName
        {
            get { return _ConnetedCameraName; }
            set { _ConnetedCameraName = value; raisePropertyChange("ConnetedCameraName"); }
        }

        public string txt_ErrorMessage
        {
            get { return _txt_ErrorMessage; }
            set { _txt_ErrorMessage = value; raisePropertyChange("txt_ErrorMessage"); }
        }

        /// <summary>
        /// The margin properties below store the value and notify, with no other logic.
        /// </summary>
        public Thickness OldShutterSpeedValue_Margin
        {
            get { return _OldShutterSpeedValue_Margin; }
            set { _OldShutterSpeedValue_Margin = value; raisePropertyChange("OldShutterSpeedValue_Margin"); }
        }
        public Thickness OldApetureValue_Margin
        {
            get { return _OldApetureValue_Margin; }
            set { _OldApetureValue_Margin = value; raisePropertyChange("OldApetureValue_Margin"); }
        }
        public Thickness OldISOValue_Margin
        {
            get { return _OldISOValue_Margin; }
            set { _OldISOValue_Margin = value; raisePropertyChange("OldISOValue_Margin"); }
        }
        public Thickness OldExposureValue_Margin
        {
            get { return _OldExposureValue_Margin; }
            set { _OldExposureValue_Margin = value; raisePropertyChange("OldExposureValue_Margin"); }
        }
        public Thickness OldLightAdjValue_Margin
        {
            get { return _OldLightAdjValue_Margin; }
            set { _OldLightAdjValue_Margin = value; raisePropertyChange("OldLightAdjValue_Margin"); }
        }
        public Thickness OldWBColorTempValue_Margin
        {
            get { return _OldWBColorTempValue_Margin; }
            set { _OldWBColorTempValue_Margin = value; raisePropertyChange("OldWBColorTempValue_Margin"); }
        }
        public Thickness OldWBColorTempGMValue_Margin
        {
            get { return _OldWBColorTempGMValue_Margin; }
            set { _OldWBColorTempGMValue_Margin = value; raisePropertyChange("OldWBColorTempGMValue_Margin"); }
        }

        public string TxtBlk_ShutterSpeedValue2
        {
            get { return _TxtBlk_ShutterSpeedValue2; }
            // Before the text is replaced, the old non-empty text, with newlines removed, goes to
            // TxtBlk_ShutterSpeedValueCurrent. This is skipped for flicker shutter speeds.
            // Example: "1/\n60" becomes "1/60". That setter itself ignores the write while
            // AllowRegister is false.
            set
            {
                if (!string.IsNullOrEmpty(_TxtBlk_ShutterSpeedValue2) && !IsFlickerShutterSpeed)
                {
                    TxtBlk_ShutterSpeedValueCurrent = _TxtBlk_ShutterSpeedValue2.Replace("\n", string.Empty);
                }
                _TxtBlk_ShutterSpeedValue2 = value;
                raisePropertyChange("TxtBlk_ShutterSpeedValue2");

                // The "--" placeholder is not copied, so ShutterSpeedWithoutDash keeps the last
                // real speed text.
                if (value != "--")
                {
                    ShutterSpeedWithoutDash = value;
                }

                // Release is disabled only while the text is "time" in any letter case. A null or
                // empty text enables it.
                if (!string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2) && TxtBlk_ShutterSpeedValue2.ToLower() == "time")
                {
                    IsEnabled_btn_Release = false;
                }
                else
                {
                    IsEnabled_btn_Release = true;
                }
            }
        }

        string _shutterSpeedWithoutDash;
        public string ShutterSpeedWithoutDash
        {
            get
            {
                return _shutterSpeedWithoutDash;
            }
            set
            {
                if (value == _shutterSpeedWithoutDash) return;
                _shutterSpeedWithoutDash = value;
                raisePropertyChange(nameof(ShutterSpeedWithoutDash));

            }
        }

        public string TxtBlk_ShutterSpeedValueCurrent
        {
            get { return _TxtBlk_ShutterSpeedValueCurrent; }
            // Writes are ignored while AllowRegister is false, and no change notification is
            // raised.
            set
            {
                if (AllowRegister)
                {
                    _TxtBlk_ShutterSpeedValueCurrent = value;
                }
            }
        }

        public string TxtBlk_ShutterSpeedValuePrevious
        {
            get { return _TxtBlk_ShutterSpeedValuePrevious; }
            set { _TxtBlk_ShutterSpeedValuePrevious = value; }
        }

        public string TxtBlk_ApetureValueCurrent
        {
            get { return _TxtBlk_ApetureValueCurrent; }
            set { _TxtBlk_ApetureValueCurrent = value; }
        }

        public string TxtBlk_ApetureValue2
        {
            get { return _TxtBlk_ApetureValue2; }
            // The previous non-empty value is written straight to the backing field with every 'F'
            // trimmed from both ends. Example: "F5.6" becomes "5.6". PowerZoomTopValue is also
            // announced, so its binding re-reads.
            set
            {
                if (!string.IsNullOrEmpty(_TxtBlk_ApetureValue2))
                {
                    _TxtBlk_ApetureValueCurrent = _TxtBlk_ApetureValue2.Trim(new char[] { 'F' });
                }
                _TxtBlk_ApetureValue2 = value;
                raisePropertyChange("TxtBlk_ApetureValue2");
                raisePropertyChange("PowerZoomTopValue");
            }
        }

        public string ApetureValue1
        {
            get { return _ApetureValue1; }
            set { _ApetureValue1 = value; raisePropertyChange("ApetureValue1"); }
        }

        public string TxtBlk_ISOValue
        {
            get { return _TxtBlk_ISOValue; }
            set
            {
                // The old value is copied before the new one is stored. This happens even when the
                // value is unchanged, and on the first assignment it copies null.
                // TxtBlk_ExposureValue and TxtBlk_LightAdjValue follow the same pattern.
                TxtBlk_ISOValueCurrent = _TxtBlk_ISOValue;
                _TxtBlk_ISOValue = value;
                raisePropertyChange("TxtBlk_ISOValue");
            }
        }

        public string TxtBlk_ISOValueCurrent
        {
            get { return _TxtBlk_ISOValueCurrent; }
            set { _TxtBlk_ISOValueCurrent = value; }
        }

        public string ExposureValue
        {
            get { return _ExposureValue; }
            // Equal values return early. Otherwise the value is always stored, but the view is
            // notified only for " 0.0" or a signed value with exactly one digit after the point.
            // Example: "+1.3" notifies, while "+1.33" and "+1" are stored silently.
            set
            {
                if (_ExposureValue == value) return;

                _ExposureValue = value;
                if (_ExposureValue.Equals(" 0.0") || _ExposureValue.Contains("+") ||
                    _ExposureValue.Contains("-"))
                {
                    // Skips the characters up to and including the first '.', then counts the
                    // rest. A text with no '.' counts 0.
                    var afterDecimalCount = _ExposureValue.SkipWhile(c => c != '.').Skip(1).Count();

                    if (afterDecimalCount == 1)
                    {
                        raisePropertyChange("ExposureValue");
                    }
                }
            }
        }

        public string LightAdjustmentValue
        {
            get { return _LightAdjustmentValue; }
            set { _LightAdjustmentValue = value; raisePropertyChange("LightAdjustmentValue"); }
        }

        public string TxtBlk_ExposureValue
        {
            get { return _TxtBlk_ExposureValue; }
            set
            {
                TxtBlk_ExposureValueCurrent = _TxtBlk_ExposureValue;
                _TxtBlk_ExposureValue = value;
                raisePropertyChange("TxtBlk_ExposureValue");
            }
        }

        public string TxtBlk_ExposureValueCurrent
        {
            get { return _TxtBlk_ExposureValueCurrent; }
            set { _TxtBlk_ExposureValueCurrent = value; }
        }

        public string TxtBlk_LightAdjValue
        {
            get { return _TxtBlk_LightAdjValue; }
            set
            {
                TxtBlk_LightAdjValueCurrent = _TxtBlk_LightAdjValue;
                _TxtBlk_LightAdjValue = value;
                raisePropertyChange("TxtBlk_LightAdjValue");
            }
        }

        public string TxtBlk_LightAdjValueCurrent
        {
            get { return _TxtBlk_LightAdjValueCurrent; }
            set { _TxtBlk_LightAdjValueCurrent = value; }
        }

        public string TxtBlk_IntervalValue
        {
            get { return _TxtBlk_IntervalValue; }
            // Unlike its neighbours, this setter raises no change notification; it only keeps the
            // previous value in TxtBlk_IntervalValueCurrent.
            set
            {
                TxtBlk_IntervalValueCurrent = _TxtBlk_IntervalValue;
                _TxtBlk_IntervalValue = value;
            }
        }

        public string TxtBlk_IntervalValueCurrent
        {
            get { return _TxtBlk_IntervalValueCurrent; }
            set { _TxtBlk_IntervalValueCurrent = value; }
        }

        public Int32 gridcanvasheight
        {
            get { return _gridcanvasheight; }
            set { _gridcanvasheight = value; raisePropertyChange("gridcanvasheight"); }
        }

        public Int32 gridrectangle_height
        {
            get { return _gridrectangle_height; }
            set { _gridrectangle_height = value; raisePropertyChange("gridrectangle_height"); }
        }

        public Int32 Slider_ShutterSpeed_Value
        {
            get { return _Slider_ShutterSpeed_Value; }
            // Every assignment, even of the same value, runs the shutter handler and then
            // UpdateShutterSpeedTxtBlk. The bulb checkbox setter relies on this to push a shutter
            // change.
            set
            {
                _Slider_ShutterSpeed_Value = value;
                raisePropertyChange("Slider_ShutterSpeed_Value");
                Slider_ShutterSpeed_ValueChanged(Slider_ShutterSpeed_Value);
                UpdateShutterSpeedTxtBlk();
            }
        }

        public Int32 Slider_ColorTemperature_Value
        {
            get { return _Slider_ColorTemperature_Value; }
            // A use is counted only for a real change while AllowRegister is on. The old value
            // goes to the Current property, and BrokenSliderColorTempTimer is started with this
            // property's name as its Tag.
            set
            {
                if (AllowRegister && _Slider_ColorTemperature_Value != value)
                {
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_WB));
                }

                Slider_ColorTemperature_ValueCurrent = _Slider_ColorTemperature_Value;
                _Slider_ColorTemperature_Value = value;
                raisePropertyChange("Slider_ColorTemperature_Value");
                BrokenSliderColorTempTimer.Tag = "Slider_ColorTemperature_Value";
                BrokenSliderColorTempTimer.Start();
            }
        }

        public Int32 Slider_ColorTemperature_ValueCurrent
        {
            get { return _Slider_ColorTemperature_ValueCurrent; }
            set { _Slider_ColorTemperature_ValueCurrent = value; }
        }

        public int Slider_ColorTemperatureGM_Value
        {
            get { return _Slider_ColorTemperatureGM_Value; }
            set
            {
                if (AllowRegister && _Slider_ColorTemperatureGM_Value != value)
                {
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_WB));
                }

                int index;
                string[] cameraElements;

                // Reads the camera's GMDirection list so ValidateSilderValue can check the
                // requested value against it. getCapResult is stored but not checked here.
                getCapResult = bellerioManager.GetCapability(out index, out cameraElements,
                    "GMDirection");
                Slider_ColorTemperatureGM_ValueCurrent = _Slider_ColorTemperatureGM_Value;
                _Slider_ColorTemperatureGM_Value = ValidateSilderValue(cameraElements, value);
                raisePropertyChange("Slider_ColorTemperatureGM_Value");
                BrokenSliderColorGMTimer.Tag = "Slider_ColorTemperatureGM_Value";
                BrokenSliderColorGMTimer.Start();
            }
        }

        public int Slider_ColorTemperatureGM_ValueCurrent
        {
            get { return _Slider_ColorTemperatureGM_ValueCurrent; }
            set { _Slider_ColorTemperatureGM_ValueCurrent = value; }
        }

        public int slider_NumberofDigits
        {
            get { return _slider_NumberofDigits; }
            set
            {
                // Also copies the number into Display_NumberofDigits as text;
                // Display_NumberofDigits does its own notification, if any.
                _slider_NumberofDigits = value;
                raisePropertyChange("slider_NumberofDigits");
                Display_NumberofDigits = slider_NumberofDigits.ToString();
            }
        }

        public int WBColorSpeedMaximum
        {
            get { return _WBColorSpeedMaximum; }
            set
            {
                _WBColorSpeedMaximum = value;
                raisePropertyChange("WBColorSpeedMaximum");
            }
        }


        public string MaxColorTemperature
        {
            get { return _MaxColorTemperature; }
            set { _MaxColorTemperature = value; raisePropertyChange("MaxColorTemperature"); }
        }

        public string MinColorTempreture
        {
            get { return _MinColorTemperature; }
            set
            {
                _MinColorTemperature = value;
                raisePropertyChange("MinColorTempreture");
            }
        }

        public string TxtBlk_ColorTemperature_Value2
        {
            get { return _TxtBlk_ColorTemperature_Value2; }
            set
            {
                _TxtBlk_ColorTemperature_Value2 = value;
                raisePropertyChange("TxtBlk_ColorTemperature_Value2");
            }
        }

        public string ColorTemperatureValue1_Txt
        {
            get { return _ColorTemperatureValue1_Txt; }
            set { _ColorTemperatureValue1_Txt = value; raisePropertyChange("ColorTemperatureValue1_Txt"); }
        }

        public string ColorTemperatureValueGM1_Txt
        {
            get { return _ColorTemperatureValueGM1_Txt; }
            set { _ColorTemperatureValueGM1_Txt = value; raisePropertyChange("ColorTemperatureValueGM1_Txt"); }
        }

        public string TxtBlk_ColorTemperatureGM_Value2
        {
            get { return _TxtBlk_ColorTemperatureGM_Value2; }
            set
            {
                _TxtBlk_ColorTemperatureGM_Value2 = value;
                raisePropertyChange("TxtBlk_ColorTemperatureGM_Value2");
            }
        }

        public string MaxColorTemperatureGM
        {
            get { return _MaxColorTemperatureGM; }
            set { _MaxColorTemperatureGM = value; raisePropertyChange("MaxColorTemperatureGM"); }
        }


        public string MinColorTempretureGM
        {
            get { return _MinColorTemperatureGM; }
            set
            {
                _MinColorTemperatureGM = value;
                raisePropertyChange("MinColorTempretureGM");
            }
        }

        public int WBColorGMSpeedMaximum
        {
            get { return _WBColorGMSpeedMaximum; }
            set
            {
                _WBColorGMSpeedMaximum = value;
                raisePropertyChange("WBColorGMSpeedMaximum");
            }
        }

        public Int32 Slider_Zoom_Value
        {
            get { return _Slider_Zoom_Value; }
            // Unlike the ISO and compensation sliders, this value and the aperture slider below
            // are not checked against a capability list before the handler runs.
            set
            {
                _Slider_Zoom_Value = value;
                raisePropertyChange("Slider_Zoom_Value");
                Slider_Zoom_ValueChanged(Slider_Zoom_Value);
            }
        }

        public Int32 Slider_Zoom_SpeedMaximum
        {
            get { return _Slider_Zoom_SpeedMaximum; }
            set
            {
                _Slider_Zoom_SpeedMaximum = value;
                raisePropertyChange("Slider_Zoom_SpeedMaximum");
            }
        }

        public Int32 Slider_Aperture_Value
        {
            get { return _Slider_Aperture_Value; }
            set
            {
                _Slider_Aperture_Value = value;
                raisePropertyChange("Slider_Aperture_Value");
                Slider_ApertureSpeed_ValueChanged(Slider_Aperture_Value);
                UpdatestatusMessage();
            }
        }

        public Int32 Slider_ISO_Value
        {
            get { return _Slider_ISO_Value; }
            set
            {
                // Counts a use only for a real change while AllowRegister is on. The capability
                // query also overwrites the shared CurrentIndex field, and the value is then
                // passed through ValidateSilderValue before it is stored. The exposure and flash
                // compensation setters below follow the same steps with "ExposureComp" and
                // "FlashComp".
                if (AllowRegister && _Slider_ISO_Value != value)
                {
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_ISO));
                }

                string[] cameraElements;

                getCapResult = bellerioManager.GetCapability(out CurrentIndex, out cameraElements, "ISO");


                _Slider_ISO_Value = ValidateSilderValue(cameraElements, value);

                raisePropertyChange("Slider_ISO_Value");
                Slider_ISO_ValueChanged(Slider_ISO_Value);
                UpdatestatusMessage();
            }
        }

        public Int32 Slider_ExposureAdj
        {
            get { return _Slider_ExposureAdj; }
            set
            {
                if (AllowRegister && _Slider_ExposureAdj != value)
                {
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_EXPOSURECOMPENSATION));
                }

                string[] cameraElements;

                getCapResult = bellerioManager.GetCapability(out CurrentIndex, out cameraElements,
                    "ExposureComp");
                _Slider_ExposureAdj = ValidateSilderValue(cameraElements, value);
                raisePropertyChange("Slider_ExposureAdj");
                Slider_Exposure_ValueChanged(Slider_ExposureAdj);
                UpdatestatusMessage();
            }
        }

        public Int32 Slider_LightAdjValue
        {
            get { return _Slider_LightAdjValue; }
            set
            {
                if (AllowRegister && _Slider_LightAdjValue != value)
                {
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_LIGHTCOMPENSATION));
                }

                string[] cameraElements;

                getCapResult = bellerioManager.GetCapability(out CurrentIndex, out cameraElements,
                    "FlashComp");
                _Slider_LightAdjValue = ValidateSilderValue(cameraElements, value);
                raisePropertyChange("Slider_LightAdjValue");
                Slider_LightAdj_ValueChanged(Slider_LightAdjValue);
                UpdatestatusMessage();
            }
        }

        public Int32 ShutterSpeedMaximum
        {
            get { return _ShutterSpeedMaximum; }
            set { _ShutterSpeedMaximum = value; raisePropertyChange("ShutterSpeedMaximum"); }
        }

        public string MaxShutterspeed
        {
            get { return _MaxShutterspeed; }
            set { _MaxShutterspeed = value; raisePropertyChange("MaxShutterspeed"); }
        }

        public string MinShutterspeed
        {
            get { return _MinShutterspeed; }
            // A value without "/" is treated as whole seconds and gets '' added to it for display.
            // Example: "30" gives "30''", while "1/250" is copied unchanged. Both names are
            // announced.
            set
            {
                _MinShutterspeed = value;
                if (!value.Contains("/"))
                {
                    _MinShutterspeedWithDash = value + "''";
                }
                else
                {
                    _MinShutterspeedWithDash = _MinShutterspeed;
                }
                raisePropertyChange("MinShutterspeed");
                raisePropertyChange("MinShutterspeedWithDash");
            }
        }

        string _MinShutterspeedWithDash;

        public string MinShutterspeedWithDash
        {
            get { return _MinShutterspeedWithDash; }
            // Can be set on its own, but the next assignment to MinShutterspeed overwrites it.
            set
            {
                if (_MinShutterspeedWithDash == value) return;
                _MinShutterspeedWithDash = value;
                raisePropertyChange("MinShutterspeedWithDash");
            }
        }

        public bool IsIntervalShootingInProgress
        {
            get { return _IsIntervalShootingInProgress; }
            set
            {
                _IsIntervalShootingInProgress = value;
                raisePropertyChange(nameof(IsIntervalShootingInProgress));
            }
        }

        public Int32 predictedCompletionTime
        {
            get
            {
                return _predictedCompletionTime;
            }
            // Stores the value without raising a change notification.
            set
            {
                _predictedCompletionTime = value;
            }
        }

        public int iIntervalShootCnt
        {
            get
            {
                return _iIntervalShootCnt;
            }
            // Each assignment notifies, refreshes the shooting state, and recomputes the interval
            // time shown in the status bar.
            set
            {
                _iIntervalShootCnt = value;
                raisePropertyChange("iIntervalShootCnt");

                RefreshShooting();
                UpdateIntervalTime_Statusbar();
            }
        }
    }
}
