/*
 * Handles the camera-settings controls for the white balance Kelvin and G-M sliders, the white
 * balance mode, auto and fluorescent choices, the shutter speed step buttons, the aperture toggle
 * and the sound/mute buttons. When the camera is connected, a change is sent through
 * bellerioManager.SetCapability, and the outcome is kept in the shared setCapResult field. Display
 * text is updated only after a successful set, or straight from the slider when no camera is
 * connected. After each slider move the step buttons are enabled or disabled by comparing the
 * slider position with 0 and the maximum. Shutter speed moves hold ShutterspeedChangedByUser true
 * while they update Slider_ShutterSpeed_Value.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using System.Windows.Controls;
using NXTether.Model;
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged,IPopupHost
    {
        /// <summary>
        /// This Will Change The ColorTemperaturGMe Value in Camera and Based On it the Slider value will Change
        /// </summary>
        private void Slider_ColorTempreatureGM_ValueChanged(int SliderValue)
        {
            // Convert.ToString of an int does not return null, so entry here depends on whether
            // the ColorTemperatureGMValue table is loaded.
            if (((Convert.ToString(SliderValue) != null) && (ColorTemperatureGMValue != null)))
            {
                if (cameraConnected)
                {
                    // The capability index comes from the Slider_ColorTemperatureGM_Value
                    // property, and the numeric value comes from the table entry at the
                    // SliderValue argument.
                    setCapResult = bellerioManager.SetCapability("GMDirection", System.Convert.ToUInt32(Slider_ColorTemperatureGM_Value), System.Convert.ToDouble(ColorTemperatureGMValue[SliderValue]));
                    // The displayed G-M text changes only when the camera accepts the value, so
                    // the text keeps showing the last accepted setting after a rejection.
                    if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                    {
                        _ColorTemperatureValueGM1_Txt = ColorTemperatureGMValue[SliderValue];
                        ColorTemperatureValueGM1_Txt = _ColorTemperatureValueGM1_Txt;
                    }
                }
                else
                {
                    // With no camera there is nothing to confirm, so the label follows the slider
                    // directly.
                    _ColorTemperatureValueGM1_Txt = ColorTemperatureGMValue[SliderValue];
                    ColorTemperatureValueGM1_Txt = _ColorTemperatureValueGM1_Txt;
                }
            }
            // The buttons are enabled from the slider position alone, whether or not the camera
            // accepted the value. Button 4 needs three positions of headroom below the maximum:
            // with a maximum of 12, a value of 9 gives 12 and stays enabled, while 10 gives 13 and
            // disables it.
            if ((Slider_ColorTemperatureGM_Value + 3) > System.Convert.ToInt32(WBColorGMSpeedMaximum))
            {
                IsEnabled_BtnWBGMColor4 = false;
            }
            else
            {
                IsEnabled_BtnWBGMColor4 = true;
            }
            // Button 3 is disabled only at the maximum itself.
            if (Slider_ColorTemperatureGM_Value == System.Convert.ToInt32(WBColorGMSpeedMaximum))
            {
                IsEnabled_BtnWBGMColor3 = false;

            }
            else
            {
                IsEnabled_BtnWBGMColor3 = true;

            }
            // Button 1 needs three positions above zero, so it is disabled for values 0 to 2.
            if ((Slider_ColorTemperatureGM_Value - 3) < 0)
            {
                IsEnabled_BtnWBGMColor1 = false;

            }
            else
            {
                IsEnabled_BtnWBGMColor1 = true;

            }
            // Button 2 is disabled only at the bottom position.
            if (Slider_ColorTemperatureGM_Value == 0)
            {
                IsEnabled_BtnWBGMColor2 = false;

            }
            else
            {
                IsEnabled_BtnWBGMColor2 = true;

            }
        }
        /// <summary>
        /// This Will Change the ColorTemperature Value in camera and Based On it Slider value Will Change.
        /// </summary>
        private void Slider_ColorTempreature_ValueChanged(int SliderValue)
        {
            // Mirrors the G-M handler, but uses the ColorTemperatureValue table and the
            // WhiteBalanceKelvin capability.
            if (((Convert.ToString(SliderValue) != null) && (ColorTemperatureValue != null)))
            {
                if (cameraConnected)
                {
                    // The index comes from Slider_ColorTemperature_Value, and the double comes
                    // from the table entry at SliderValue.
                    setCapResult = bellerioManager.SetCapability("WhiteBalanceKelvin", System.Convert.ToUInt32(Slider_ColorTemperature_Value), System.Convert.ToDouble(ColorTemperatureValue[SliderValue]));
                    if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                    {
                        // Two labels show the Kelvin value, and both get the same table entry so
                        // they stay in step.
                        _ColorTemperatureValue1_Txt = ColorTemperatureValue[SliderValue];
                        ColorTemperatureValue1_Txt = _ColorTemperatureValue1_Txt;
                        _TxtBlk_ColorTemperature_Value2 = ColorTemperatureValue[SliderValue];
                        TxtBlk_ColorTemperature_Value2 = _TxtBlk_ColorTemperature_Value2;
                    }
                }
                else
                {
                    _ColorTemperatureValue1_Txt = ColorTemperatureValue[SliderValue];
                    ColorTemperatureValue1_Txt = _ColorTemperatureValue1_Txt;
                    _TxtBlk_ColorTemperature_Value2 = ColorTemperatureValue[SliderValue];
                    TxtBlk_ColorTemperature_Value2 = _TxtBlk_ColorTemperature_Value2;
                }
            }

            // Same headroom rules as the G-M buttons, measured against WBColorSpeedMaximum: button
            // 4 needs three positions below the maximum, button 3 is off at the maximum, button 1
            // needs three above zero and button 2 is off at zero.
            if ((Slider_ColorTemperature_Value + 3) > System.Convert.ToInt32(WBColorSpeedMaximum))
            {
                IsEnabled_BtnWBColor4 = false;
            }
            else
            {
                IsEnabled_BtnWBColor4 = true;
            }


            if (Slider_ColorTemperature_Value == System.Convert.ToInt32(WBColorSpeedMaximum))
            {
                IsEnabled_BtnWBColor3 = false;

            }
            else
            {
                IsEnabled_BtnWBColor3 = true;

            }
            if ((Slider_ColorTemperature_Value - 3) < 0)
            {
                IsEnabled_BtnWBColor1 = false;

            }
            else
            {
                IsEnabled_BtnWBColor1 = true;

            }
            if (Slider_ColorTemperature_Value == 0)
            {
                IsEnabled_BtnWBColor2 = false;

            }
            else
            {
                IsEnabled_BtnWBColor2 = true;

            }
        }
        /// <summary>
        /// Based on index shows WB Img and WBMode Text In settings mode window and setting the WB totthe camera.
        /// </summary>
        private Boolean WB_ValueChanged(object newIndex, int currentIndex)
        {
            // Returns false only when the camera rejects the new mode and the new index differs
            // from currentIndex. In every other case, including a disconnected camera, it returns
            // true.
            Boolean isValid = true;
            // An exception thrown inside the try block is caught and discarded, and the method
            // then returns the isValid value reached so far.
            try
            {
                if (Convert.ToString(newIndex) != null)
                {
                    if (cameraConnected)
                    {
                        // The usage counter is incremented before the set, so rejected attempts
                        // are counted too.
                        BellerioManager.GlogCountUp((uint)GlogKeys.GLOG_U1940_SETTINGS_WB, null, 1u);
                        // The mode index goes in as the integer argument, and 0 is passed as the
                        // double value.
                        setCapResult = bellerioManager.SetCapability("WhiteBalance", Convert.ToUInt32(newIndex), 0);

                        // A rejected set to the index that is already current needs no rollback,
                        // so nothing is reloaded in that case.
                        if (setCapResult != eNkMAIDResult.kNkMAIDResult_NoError)
                        {
                            if (Convert.ToInt32(newIndex) != currentIndex)
                            {
                                // LoadWBMode runs before the array is built, so WBImgPath and
                                // Txt_WBModeText are read after the reload and WBMode_Checked
                                // receives the refreshed image path and mode text.
                                LoadWBMode(null);

                                string[] myStrings = { WBImgPath, Txt_WBModeText };
                                WBMode_Checked(myStrings);
                                isValid = false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }
            return isValid;
        }
        /// <summary>
        /// Sets the auto white balance mode on the camera based on the given index.
        /// </summary>
        private void WBAuto_ValueChanged(object Index)
        {
            // Only the three keys "A0", "A1" and "A2" lead to a call. Any other string leaves the
            // camera untouched, and setCapResult keeps its earlier value.
            if (Convert.ToString(Index) != null)
            {
                if (cameraConnected)
                {
                    // The key-to-value mapping is not in index order: A0 sends 2, A1 sends 3 and
                    // A2 sends 1.
                    switch (Convert.ToString(Index))
                    {
                        case "A0":
                            {
                                setCapResult = bellerioManager.SetCapability("WhiteBalanceAuto", Convert.ToUInt32(2), 0);
                                break;
                            }
                        case "A1":
                            {
                                setCapResult = bellerioManager.SetCapability("WhiteBalanceAuto", Convert.ToUInt32(3), 0);
                                break;
                            }
                        case "A2":
                            {
                                setCapResult = bellerioManager.SetCapability("WhiteBalanceAuto", Convert.ToUInt32(1), 0);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Set wb based on new index value
        /// </summary>
        private void WBFlourescent_ValueChanged(object Index)
        {
            if (Convert.ToString(Index) != null)
            {
                if (cameraConnected)
                {
                    BellerioManager.GlogCountUp((uint)GlogKeys.GLOG_U1940_SETTINGS_WB, null, 1u);
                    // The index is passed through unchanged as the capability value. The result is
                    // stored in setCapResult but not checked here.
                    setCapResult = bellerioManager.SetCapability("WhiteBalanceFluorescent", Convert.ToUInt32(Index), 0);

                }
            }
        }

        /// <summary>
        /// Selects shutter speed based on the user button index value
        /// updates the index value of the shutterspeed indexed value list
        /// </summary>
        private void Btn_ShutterSpeed1_Click(object obj)
        {
            // All four step buttons follow the same pattern. In flicker-reduction mode they send
            // FlickerReductionShutterSpeed, with a first argument of 1 for buttons 1 and 2 and 0
            // for buttons 3 and 4. On success the flicker values are reloaded. Otherwise the
            // button calls ShutterSpeed with a move of -3, -1, +1 or +3.
            BellerioManager.GlogCountUp((uint)GlogKeys.GLOG_U1940_SETTINGS_SHUTTERSPEED, null, 1u);
            if (IsFlickerShutterSpeed)
            {
                // Button 1 sends 1 with 3.0.
                setCapResult = bellerioManager.SetCapability("FlickerReductionShutterSpeed", 1, (double)3);

                if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    LoadFlickerReductionwithShutterSpeed(null);
                }
            }
            else
            {
                ShutterSpeed(1, -3);
            }
        }
        /// <summary>
        /// Same as button 1, but sends 1 with 1.0 in flicker mode and a move of -1 otherwise.
        /// </summary>
        private void Btn_ShutterSpeed2_Click(object obj)
        {
            BellerioManager.GlogCountUp((uint)GlogKeys.GLOG_U1940_SETTINGS_SHUTTERSPEED, null, 1u);
            if (IsFlickerShutterSpeed)
            {
                setCapResult = bellerioManager.SetCapability("FlickerReductionShutterSpeed", 1, (double)1);
                if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    LoadFlickerReductionwithShutterSpeed(null);
                }
            }
            else
            {
                ShutterSpeed(2, -1);
            }
        }
        /// <summary>
        /// Sends 0 with 1.0 in flicker mode and a move of +1 otherwise.
        /// </summary>
        private void Btn_ShutterSpeed3_Click(object obj)
        {
            BellerioManager.GlogCountUp((uint)GlogKeys.GLOG_U1940_SETTINGS_SHUTTERSPEED, null, 1u);
            if (IsFlickerShutterSpeed)
            {
                setCapResult = bellerioManager.SetCapability("FlickerReductionShutterSpeed", 0, (double)1);
                if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    LoadFlickerReductionwithShutterSpeed(null);
                }
            }
            else
            {
                ShutterSpeed(3, 1);
            }
        }
        /// <summary>
        /// Sends 0 with 3.0 in flicker mode and a move of +3 otherwise.
        /// </summary>
        private void Btn_ShutterSpeed4_Click(object obj)
        {
            BellerioManager.GlogCountUp((uint)GlogKeys.GLOG_U1940_SETTINGS_SHUTTERSPEED, null, 1u);
            if (IsFlickerShutterSpeed)
            {
                setCapResult = bellerioManager.SetCapability("FlickerReductionShutterSpeed", 0, (double)3);
                if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    LoadFlickerReductionwithShutterSpeed(null);
                }
            }
            else
            {
                ShutterSpeed(4, 3);
            }
        }

        /// <summary>
        /// updates the index value of shutterspeed based on selected user movelenth
        /// </summary>
        /// <param name="selectedshutterbutton">user selected shutterspeed </param>
        /// <param name="movelength">positive or negative value of shutterspeed movelenth left or right based on user selection</param>
        private void ShutterSpeed(int selectedshutterbutton, int movelength)
        {
            try
            {
                // Does nothing until the Shutterspeed list exists and the slider holds a
                // non-negative position.
                if ((Shutterspeed != null) && (Slider_ShutterSpeed_Value >= 0))
                {
                    // The flag stays true for the whole move and is cleared at the end, or in the
                    // catch block, so the slider updates below happen while it is set.
                    ShutterspeedChangedByUser = true;

                    // The target starts from the slider position, while currentIndex is the
                    // position the camera reports.
                    int newValueIndex = System.Convert.ToInt32(Slider_ShutterSpeed_Value);
                    int currentIndex;
                    string[] shutterSpeeds;

                    bellerioManager.GetCapability(out currentIndex, out shutterSpeeds, "ShutterSpeed");

                    // For forward moves, each Bulb or Time entry among the next movelength entries
                    // after the camera's position lengthens the move by one. For example, with
                    // currentIndex 5, a move of 3 and entry 7 equal to "bulb", the move becomes 4.
                    // Backward moves skip this loop. If an index passes the end of the list, the
                    // indexer throws and the catch block ends the move.
                    int tMovelength = movelength;
                    for (int i = 1; i <= movelength; i++)
                    {
                        if (((Shutterspeed[currentIndex + i].ToLower() == "bulb")) || ((Shutterspeed[currentIndex + i].ToLower() == "time")))
                        {
                            tMovelength = tMovelength + 1;
                        }
                    }
                    movelength = tMovelength;

                    if (movelength > 0)
                    {
                        // An unadjusted move of 1 or 3 is added to the slider position. Any other
                        // forward value, which only arises after skipping Bulb or Time entries, is
                        // added to the camera's position instead. For example, a move of 1
                        // stretched to 2 from currentIndex 10 targets 12.
                        switch (movelength)
                        {
                            case 1:
                            case 3:
                                {
                                    newValueIndex = newValueIndex + movelength;
                                    break;
                                }
                            default:
                                {
                                    newValueIndex = currentIndex + movelength;
                                    break;
                                }
                        }
                        // Forward moves are capped at SSCOUNT.
                        if (newValueIndex > SSCOUNT)
                        {
                            newValueIndex = SSCOUNT;
                        }
                    }
                    else if (newValueIndex > 0)
                    {
                        // Backward moves from position 0 leave the target at 0.
                        newValueIndex = newValueIndex + movelength;
                    }

                    // If the target lands on Bulb or Time, a backward move steps down past
                    // consecutive such entries while the index is above 0, and a forward move
                    // steps up past them.
                    if ((Shutterspeed[newValueIndex] == "Bulb") || (Shutterspeed[newValueIndex] == "Time"))
                    {
                        switch (movelength)
                        {
                            case -1:
                            case -3:
                                {
                                    while (newValueIndex > 0)
                                    {
                                        if ((Shutterspeed[newValueIndex] == "Bulb") || (Shutterspeed[newValueIndex] == "Time"))
                                        {
                                            newValueIndex--;
                                        }
                                        else
                                            break;
                                    }
                                    break;
                                }
                            default:
                                {
                                    if (movelength > 0)
                                    {
                                        while ((Shutterspeed[newValueIndex] == "Bulb") || (Shutterspeed[newValueIndex] == "Time"))
                                        {
                                            newValueIndex++;
                                        }
                                    }
                                    break;
                                }
                        }

                    }
                    // Keeps the target from going below the first entry.
                    if (newValueIndex < 0)
                    {
                        newValueIndex = 0;

                    }

                    // When the list does not start with Time or Bulb, the target is committed
                    // directly. The else branch instead recalculates the step buttons and decides
                    // whether to commit.
                    if (Shutterspeed[0] != "Time" && Shutterspeed[0] != "Bulb")
                    {
                        Slider_ShutterSpeed_Value = newValueIndex;

                    }
                    else
                    {
                        Boolean IsChecked = false;

                        // Buttons 3 and 4 are judged from the slider value before this move is
                        // committed, using the same headroom rule as the white balance buttons.
                        if ((Slider_ShutterSpeed_Value + 3) > SSCOUNT)
                        {
                            IsEnabled_BtnShutterSpeed4 = false;

                        }
                        else
                        {
                            IsEnabled_BtnShutterSpeed4 = true;
                        }

                        if (Slider_ShutterSpeed_Value == SSCOUNT)
                        {
                            IsEnabled_BtnShutterSpeed3 = false;
                        }
                        else
                        {
                            IsEnabled_BtnShutterSpeed3 = true;
                        }
                        // Array.IndexOf returns -1 when MinShutterspeed is not in the list, so
                        // every non-negative target then counts as above the minimum.
                        int MinShutterSpeed = System.Convert.ToInt32(Array.IndexOf(Shutterspeed, MinShutterspeed));

                        // Button 1 is disabled within two entries of the minimum. For example,
                        // with a minimum of 2, targets 2 to 4 disable it and 5 enables it.
                        if (((MinShutterSpeed + 2) >= newValueIndex) || newValueIndex == 0)
                        {
                            IsEnabled_BtnShutterSpeed1 = false;
                        }
                        else
                        {
                            IsEnabled_BtnShutterSpeed1 = true;
                            IsChecked = true;
                        }

                        // At the minimum itself, both backward buttons are disabled.
                        if (MinShutterSpeed == newValueIndex)
                        {
                            IsEnabled_BtnShutterSpeed2 = false;
                            if (IsEnabled_BtnShutterSpeed1 == true)
                            {
                                IsEnabled_BtnShutterSpeed1 = false;
                            }
                            IsChecked = true;
                        }
                        else
                        {
                            // Button 2 stays enabled only when the target is above the minimum.
                            if (MinShutterSpeed <= newValueIndex)
                            {
                                IsEnabled_BtnShutterSpeed2 = true;
                            }
                            else
                            {
                                IsEnabled_BtnShutterSpeed2 = false;
                            }
                            IsChecked = true;
                        }

                        if (IsChecked == true)
                        {
                            // The slider is moved only to an ordinary speed, and bsetTime is
                            // cleared first. A target of 0 or less instead disables both backward
                            // buttons. A Bulb or Time target above 0 leaves the slider where it
                            // was.
                            if (newValueIndex >= 0 && (Shutterspeed[newValueIndex] != "Time" && Shutterspeed[newValueIndex] != "Bulb"))
                            {
                                bsetTime = false;

                                Slider_ShutterSpeed_Value = newValueIndex;
                            }
                            else if (newValueIndex <= 0)
                            {
                                IsEnabled_BtnShutterSpeed1 = false;
                                IsEnabled_BtnShutterSpeed2 = false;

                            }
                        }
                    }

                    ShutterspeedChangedByUser = false;


                }
            }
            catch (Exception e)
            {
                // The flag is cleared here as well, so it does not remain set after a failed move.
                Console.WriteLine("shutter Speed button exception" + e.Message);
                ShutterspeedChangedByUser = false;

            }


        }
        /// <summary>
        /// Hides the shutter speed panel and hands control back to setting mode through
        /// EnableSettingmode.
        /// </summary>
        private void btn_Close_ShutterSpeedPanel_Click(object obj)
        {
            IsVisible_SutterSpeed_Panel = Visibility.Hidden;
            EnableSettingmode();


        }
        /// <summary>
        /// Hides the settings panel and collapses the shutter speed panel to zero height.
        /// </summary>
        private void ShutterSpeed_Checked()
        {
            _IsVisible_SettingPanel = Visibility.Hidden;
            IsVisible_SettingPanel = _IsVisible_SettingPanel;
            _SutterSpeed_Panel_Height = 0;
            SutterSpeed_Panel_Height = _SutterSpeed_Panel_Height;
        }

        /// <summary>
        /// Switches input from the shutter speed panel to the bulb/time panel, shows that panel at
        /// full opacity and sets the shutter text to "Bulb".
        /// </summary>
        private void Chk_Bulb_Checked(object obj)
        {
            _IsEnabled_ShutterSpeedPanel = false;
            IsEnabled_ShutterSpeedPanel = _IsEnabled_ShutterSpeedPanel;

            _IsEnabled_BluBTimePanel = true;
            IsEnabled_BluBTimePanel = _IsEnabled_BluBTimePanel;
            _BluBTimePanel_Opacity = 1.0;
            BluBTimePanel_Opacity = _BluBTimePanel_Opacity;

            _TxtBlk_ShutterSpeedValue2 = "Bulb";
            TxtBlk_ShutterSpeedValue2 = _TxtBlk_ShutterSpeedValue2;
        }
        /// <summary>
        /// Opens the aperture settings dialog only when ACOUNT is positive, which also gives the
        /// marker calculation a positive divisor. Otherwise the toggle is reset to unchecked.
        /// </summary>
        private void TglBtn_Aperture_Checked(object obj)
        {
            if (ACOUNT > 0)
            {
                // The popup is placed relative to the settings window when that panel is visible,
                // and aligned to the main window otherwise.
                if (CheckPanelVisibility("Setting"))
                {
                    PopupPosition("SetttingWindow");
                }
                else
                {
                    NxTetherLayout.MaintainHorizontalAlignment(sModeDlg, System.Windows.Application.Current.MainWindow);
                }
                setEditToggleStatus(CurrentEditToggleStatus.Aperture);
                ShowSettingPanel(VMBellerioManager.CurrentEditToggleStatus.Aperture);
                showSettingsMode(VMBellerioManager.CurrentEditToggleStatus.Aperture);
                Comm_ButtonExclusionON(VMBellerioManager.ButtonKind.CameraSettingApeture);

                // Each aperture position gets an equal share of 325 units. For example, with
                // ACOUNT 13 each step is 25, so slider value 4 puts the old-value marker at left
                // 100, top 10.
                Double ApetureSliderValue = Convert.ToDouble(Slider_Aperture_Value), SliderWidth = (Convert.ToDouble(325) / Convert.ToDouble(ACOUNT)), Top = 10;
                // Thickness is a struct, so the copy is edited and then assigned back. Right and
                // Bottom keep their old values.
                Thickness apertureMargin = _OldApetureValue_Margin;
                Double Left = ApetureSliderValue * SliderWidth;
                apertureMargin.Left = Left;
                apertureMargin.Top = Top;
                OldApetureValue_Margin = apertureMargin;
                sModeDlg.ShowInTaskbar = false;
                // Unchecks every other settings toggle, so only the aperture toggle stays checked.
                Ischecked_TglBtn_ShutterSpeed = false;
                Ischecked_TglBtn_Mode = false;
                Ischecked_TglBtn_ISO = false;
                Ischecked_TglBtn_WB = false;
                Ischecked_TglBtn_ExposureAdj = false;
                Ischecked_TglBtn_LightAdj = false;
                Ischecked_TglBtn_ReleaseMode = false;
                Ischecked_TglBtn_Interval = false;
                Ischecked_TglBtn_AEL = false;
                Ischecked_TglBtn_SaveMedia = false;
                Ischecked_TglBtn_Camera = false;
                Focusable_TglBtn_Apeture = true;
                sModeDlg.Visibility = Visibility.Visible;

            }
            else
            {
                Ischecked_TglBtn_Apeture = false;
            }
            // These flags are set whether or not the dialog opened.
            IscheckedAperature = true;
            isCloseConnectionPanel = true;
            isCloseSettingPanel = false;


        }
        /// <summary>
        /// Toggles IsRowHide on each click.
        /// </summary>
        private void btn_OpenClose_Click(object obj)
        {
            IsRowHide = !IsRowHide;
        }
        /// <summary>
        /// Switches from the sound button to the mute button and saves MuteStatus as "True", the
        /// string form of IsVisible_MuteButton.
        /// </summary>
        private void btn_SoundButton_Click(object obj)
        {
            IsVisible_SoundButton = false;
            IsVisible_MuteButton = true;
            Ischecked_Mute = true;
            UpdateSetting("MuteStatus", Convert.ToString(IsVisible_MuteButton));
        }
        /// <summary>
        /// Does the reverse of the sound click and saves MuteStatus as "False".
        /// </summary>
        private void btn_MuteButton_Click(object obj)
        {
            IsVisible_SoundButton = true;
            IsVisible_MuteButton = false;
            Ischecked_Mute = false;
            UpdateSetting("MuteStatus", Convert.ToString(IsVisible_MuteButton));
        }
        /// <summary>
        /// Updates the aperture panel and the settings window visibility when the aperture toggle is unchecked
        /// </summary>
        private void TglBtn_Aperture_Unchecked(object obj)
        {
            // The flag is cleared before the UI work, and isCloseSettingPanel is set only after
            // Invoke returns.
            IscheckedAperature = false;
            // Dispatcher.Invoke runs the block synchronously on the UI thread, so sModeDlg is
            // touched there even when this method is called from another thread.
            System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                // A null argument additionally greys out the aperture text.
                if (obj == null)
                {
                    TextDisableColor("Aperature");
                }
                if (sModeDlg != null)
                {
                    // When the aperture reads "F--", the panel is disabled, and the dialog is
                    // collapsed if the toggle is still checked.
                    if (ApetureValue1 == "F--")
                    {
                        if (sModeDlg.ApeturePanel.IsEnabled == true)
                        {
                            sModeDlg.ApeturePanel.IsEnabled = false;
                        }
                        if (Ischecked_TglBtn_Apeture == true)
                        {
                            sModeDlg.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        sModeDlg.ApeturePanel.IsEnabled = true;
                        // Passing "Load" skips the camera query and leaves the dialog's visibility
                        // unchanged.
                        if (Convert.ToString(obj) != "Load")
                        {
                            int CurrentIndex; string[] apertureValues;
                            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out apertureValues, "Aperture");
                            // The dialog is hidden when the camera's current aperture is not "--",
                            // or when the list holds a single entry.
                            if (apertureValues != null && (apertureValues[CurrentIndex] != "--" || apertureValues.Length == 1))
                            {
                                sModeDlg.Visibility = Visibility.Hidden;

                            }
                        }
                    }
                }
            }));
            isCloseSettingPanel = true;
        }
    }
}
