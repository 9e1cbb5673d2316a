/*
 * Drives the camera settings popup of the VMBellerioManager view model. It shows one setting panel
 * at a time, turns moves of the aperture, ISO, exposure compensation and flash compensation
 * sliders into SetCapability calls on bellerioManager, and loads and saves setting files. When the
 * camera rejects a value and the matching override flag is off, each slider handler reads the
 * camera's current index back with GetCapability and moves the slider and its text to match. Step
 * buttons move a slider by -3, -1, +1 or +3 and clamp it between 0 and a count field, and the
 * slider handlers then enable or disable those buttons from the new position. Opening the ISO
 * toggle goes through showSettingsMode, which collapses every panel except the chosen one, and
 * unchecks every other setting toggle.
 */
using NkLoginCLI;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region Setting mode
        /// <summary>
        /// Show Setting Panel and hide others if any
        /// </summary>
#pragma warning disable VSTHRD100 // Avoid async void methods
        private void showSettingsMode(CurrentEditToggleStatus mode)
        {
            // Each of the ten panels is first shrunk to 0 by 0, so only the panel picked in the
            // switch below ends up with a size. The visibility loop after the switch depends on
            // this, because it treats any Width of 0 as collapsed.
            sModeDlg.ModePanel.Height = 0;
            sModeDlg.ModePanel.Width = 0;
            sModeDlg.ShutterSpeedPanel.Height = 0;
            sModeDlg.ShutterSpeedPanel.Width = 0;
            sModeDlg.ApeturePanel.Height = 0;
            sModeDlg.ApeturePanel.Width = 0;
            sModeDlg.ISOPanel.Height = 0;
            sModeDlg.ISOPanel.Width = 0;
            sModeDlg.WBPanel.Height = 0;
            sModeDlg.WBPanel.Width = 0;
            sModeDlg.ExposureAdj_Panel.Height = 0;
            sModeDlg.ExposureAdj_Panel.Width = 0;
            sModeDlg.LightAdj_Panel.Height = 0;
            sModeDlg.LightAdj_Panel.Width = 0;
            sModeDlg.ReleaseMode_Panel.Height = 0;
            sModeDlg.ReleaseMode_Panel.Width = 0;
            sModeDlg.AEL_Panel.Width = 0;
            sModeDlg.AEL_Panel.Height = 0;
            sModeDlg.IntervalTimer_Panel.Width = 0;
            sModeDlg.IntervalTimer_Panel.Height = 0;

            // currentMode records which setting is now being edited, including the two connection
            // cases that touch no sModeDlg panel.
            currentMode = mode;

            switch (mode)
            {
                case VMBellerioManager.CurrentEditToggleStatus.Mode:
                    // double.NaN is WPF's Auto size, so the chosen panel sizes to its content;
                    // only Exposure and ReleaseMode get fixed widths instead, 376 and 330.
                    sModeDlg.ModePanel.Height = double.NaN;
                    sModeDlg.ModePanel.Width = double.NaN;
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_EXPOSUREMODEVC_TITLE);
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.ShutterSpeed:
                    sModeDlg.ShutterSpeedPanel.Height = double.NaN;
                    sModeDlg.ShutterSpeedPanel.Width = double.NaN;
                    // The title appends the supported range from MinShutterspeed and
                    // MaxShutterspeed in parentheses after the localized name.
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_SHUTTERSPEEDVC_TITLE) + " (" + MinShutterspeed + " - " + MaxShutterspeed + ")";
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.Aperture:
                    sModeDlg.ApeturePanel.Height = double.NaN;
                    sModeDlg.ApeturePanel.Width = double.NaN;
                    // Aperture limits get an F prefix, so limits of 1.8 and 22 would read "(F1.8 -
                    // F22)" after the localized title.
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_APERTUREVC_TITLE) + " (F" + MinAperture + " - F" + MaxAperture + ")";
                    txt_SettingModeName = _txt_SettingModeName;
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.ISO:
                    sModeDlg.ISOPanel.Height = double.NaN;
                    sModeDlg.ISOPanel.Width = double.NaN;
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_ISOVC_TITLE);
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.Exposure:
                    sModeDlg.ExposureAdj_Panel.Height = double.NaN;
                    sModeDlg.ExposureAdj_Panel.Width = 376; ;
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_EXPOSUREADJVC_TITLE);
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.WhiteBalance:
                    sModeDlg.WBPanel.Height = double.NaN;
                    sModeDlg.WBPanel.Width = double.NaN;
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_TITLE);
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.Light:
                    sModeDlg.LightAdj_Panel.Height = double.NaN;
                    sModeDlg.LightAdj_Panel.Width = double.NaN;
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_EXPOSUREDIMVC_TITLE);
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.ReleaseMode:
                    sModeDlg.ReleaseMode_Panel.Height = double.NaN;
                    sModeDlg.ReleaseMode_Panel.Width = 330;
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_RELEASEMODEVC_TITLE);
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.Interval:
                    sModeDlg.IntervalTimer_Panel.Height = double.NaN;
                    sModeDlg.IntervalTimer_Panel.Width = double.NaN;
                    sModeDlg.txt_SettingModeName.Text = "   " + bellerioManager.getLocalizedString(IDS_ENUM.IDS_INTERVALTIMEVC_TITLE);
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.AEL:
                    sModeDlg.AEL_Panel.Height = double.NaN;
                    sModeDlg.AEL_Panel.Width = double.NaN;
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_AELONVC_TITLE);
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.CameraPanel:
                    // The camera and save-media cases only set a title on connModeDlg, so every
                    // sModeDlg panel keeps width 0 and is collapsed by the loop below.
                    connModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_DEVICESELECTION_TITLE);
                    break;
                case VMBellerioManager.CurrentEditToggleStatus.SaveMediaSelectPanel:
                    connModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(IDS_ENUM.IDS_PCSELECTIONVC_TITLE);
                    break;
                default:
                    break;
            }
            // Width, not Height, decides visibility here. NaN and the fixed widths compare unequal
            // to 0, so only the chosen panel becomes Visible, and the rest are Collapsed and take
            // no layout space.
            foreach (FrameworkElement panel in new FrameworkElement[] { sModeDlg.ModePanel, sModeDlg.ShutterSpeedPanel, sModeDlg.ApeturePanel, sModeDlg.ISOPanel, sModeDlg.WBPanel, sModeDlg.ExposureAdj_Panel, sModeDlg.LightAdj_Panel, sModeDlg.ReleaseMode_Panel, sModeDlg.AEL_Panel, sModeDlg.IntervalTimer_Panel })
            {
                panel.Visibility = panel.Width == 0 ? Visibility.Collapsed : Visibility.Visible;
            }

            // Isvisible_SettingVisible is set to Hidden every time a panel is shown, whichever
            // mode was chosen.
            _Isvisible_SettingVisible = Visibility.Hidden;
            Isvisible_SettingVisible = _Isvisible_SettingVisible;



            // Only on the first show is the dialog placed at left 300 and top 576. The flag is
            // then cleared, so later calls leave sModeDlg_Left and sModeDlg_Top as they are.
            if (_Ischeck_isFirstShow)
            {
                sModeDlg_Left = _sModeDlg_Left;

                Point positionPoint = new Point((double)300, (double)576);
                _sModeDlg_Top = positionPoint.Y;
                sModeDlg_Top = _sModeDlg_Top;
                sModeDlg_Left = positionPoint.X;
                _Ischeck_isFirstShow = false;
                Ischeck_isFirstShow = _Ischeck_isFirstShow;
            }

        }
        #endregion
        #region Connect Setting
        /// <summary>
        /// Height of the camera list grid. The setter raises a change notification so that bound
        /// views pick up the new height.
        /// </summary>
        public int CameraGridHeight
        {
            get
            {
                return _CameraGridHeight;
            }
            set
            {
                _CameraGridHeight = value;
                raisePropertyChange("CameraGridHeight");
            }
        }
        /// <summary>
        /// Set Setting Panel height based on device found
        /// </summary>
        private int SetCameraPanelHeight()
        {
            // Gives 40 units of height per device for one to five devices, so three devices give
            // 120. No devices, or more than five, fall to the default and return 0.
            int height = 0;
            string[] devstr;
            uint[] devid;
            // The device list is fetched fresh from bellerioManager on every call; only the count
            // of names is used, not the ids.
            bellerioManager.EnumDevices(out devstr, out devid);
            switch (devstr.Length)
            {
                case 1:
                    height = 40;
                    break;
                case 2:
                    height = 40 * 2;
                    break;
                case 3:
                    height = 40 * 3;
                    break;
                case 4:
                    height = 40 * 4;
                    break;
                case 5:
                    height = 40 * 5;
                    break;
                default:
                    break;
            }
            return height;

        }
        #endregion

        #region Setting Panel ApertureSpeed
        /// <summary>
        /// Slider ApertureSpeed Selection in Setting Panel
        /// </summary>
        /// <param name="SliderValue">value of selection</param>
        private void Slider_ApertureSpeed_ValueChanged(int SliderValue)
        {
            // When connected, the slider index is sent to the camera as the Aperture capability.
            // If the camera rejects it while ApertureChangedByUser is set, the camera's own index
            // is read back into the slider. Otherwise the F-number text is taken from
            // Aperturevalue at SliderValue. When offline, only the text is updated.
            if (Convert.ToString(_Slider_Aperture_Value) != null && Aperturevalue != null)
            {
                if (cameraConnected)
                {
                    setCapResult = bellerioManager.SetCapability("Aperture", Convert.ToUInt32(_Slider_Aperture_Value), 0);
                    if (setCapResult != BellerioBase.CAPSTE_OK && ApertureChangedByUser)
                    {
                        int index;
                        string[] strs;
                        if (bellerioManager.GetCapability(out index, out strs, "Aperture") == BellerioBase.CAPSTE_OK)
                        {
                            // The flag is cleared before the slider is moved back, so that if this
                            // assignment comes back through this handler, a second rejection does
                            // not start another read-back.
                            ApertureChangedByUser = false;
                            Slider_Aperture_Value = index;
                        }
                    }

                    else
                    {
                        // ApetureValue1 and TxtBlk_ApetureValue2 both show the same entry with an
                        // F prefix, so the two displays stay in step.
                        _ApetureValue1 = Aperturevalue[SliderValue];
                        ApetureValue1 = "F" + _ApetureValue1;

                        TxtBlk_ApetureValue2 = "F" + Aperturevalue[SliderValue];
                    }
                }
                else
                {
                    _ApetureValue1 = Aperturevalue[SliderValue];
                    ApetureValue1 = "F" + _ApetureValue1;

                    TxtBlk_ApetureValue2 = "F" + Aperturevalue[SliderValue];

                }
            }

            // Button enables follow the slider position against ACOUNT. With ACOUNT 10 and the
            // slider at 8, the +3 button is off because 8 + 3 exceeds 10, while the +1, -1 and -3
            // buttons stay on. At 0 both downward buttons are off, and at ACOUNT the +1 button is
            // off.
            if (Slider_Aperture_Value + 3 > ACOUNT)
                IsEnabled_BtnAperture4 = false;
            else
                IsEnabled_BtnAperture4 = true;

            if (Slider_Aperture_Value == ACOUNT)
                IsEnabled_BtnAperture3 = false;
            else
                IsEnabled_BtnAperture3 = true;

            if (Slider_Aperture_Value - 3 < 0)
                IsEnabled_BtnAperture1 = false;
            else
                IsEnabled_BtnAperture1 = true;

            if (Slider_Aperture_Value == 0)
                IsEnabled_BtnAperture2 = false;
            else
                IsEnabled_BtnAperture2 = true;
        }

        /// <summary>
        /// Rounds to a whole number in only two cases, judged from the digits after the first dot
        /// read as an integer: negative values with a fraction of 5 or more, and positive values
        /// with a fraction under 5. "-2.7" gives -3 and "2.3" gives 2, while "2.7", "-2.3" and
        /// "0.5" come back unchanged as 2.7, -2.3 and 0.5. A string without a dot is just parsed.
        /// </summary>
        public double roundOFFDecimal(string value)
        {
            string[] strings = value.Split('.');
            if (strings.Length > 1)
            {
                // The fraction is parsed as a whole integer, so "1.25" counts as 25 rather than
                // 0.25 and is treated as 5 or more.
                if ((Convert.ToInt32(strings[1]) >= 5 && Convert.ToDouble(value) < 0) || (Convert.ToInt32(strings[1]) < 5 && Convert.ToDouble(value) > 0))
                {
                    return Math.Round(Convert.ToDouble(value), 0,MidpointRounding.AwayFromZero);
                }
            }
            return Convert.ToDouble(value);
        }
        #endregion

        #region Exposure Setting:
        /// <summary>
        /// Slider Exposure Selection in Setting Panel
        /// </summary>
        /// <param name="SliderValue">value of selection</param>
        private void Slider_Exposure_ValueChanged(int SliderValue)
        {
            // Parses the list entry at SliderValue as the compensation value and sends both the
            // slider index and that value to the camera as ExposureComp.
            if (Convert.ToString(_Slider_ExposureAdj) != null && ExposureAdjvalue != null)
            {
                if (ExposureAdjvalue.Length >= SliderValue)
                {
                    // If the entry does not parse, TryParse leaves ExposureAdjust at 0, and 0 is
                    // the value SetCapability receives.
                    double.TryParse(ExposureAdjvalue[SliderValue], out double ExposureAdjust);
                    setCapResult = bellerioManager.SetCapability("ExposureComp", Convert.ToUInt32(_Slider_ExposureAdj), ExposureAdjust);
                    // The slider's own entry is displayed when the camera accepts it or when
                    // get_ExposureComp is set. Only in the remaining case does the else branch
                    // fall back to the camera's current state.
                    if (setCapResult == BellerioBase.CAPSTE_OK || (setCapResult != BellerioBase.CAPSTE_OK && get_ExposureComp)) //Detail exposure update
                    {
                        // Positive values get a plus sign and zero gets a leading space, so "0.3"
                        // shows as "+0.3", "-0.7" as "-0.7" and "0" as " 0.0". All three are four
                        // characters wide.
                        string txtValue = Convert.ToDouble(ExposureAdjvalue[SliderValue]).ToString("0.0");
                        if (txtValue.Contains("-"))
                        {

                        }
                        else
                        {
                            if (txtValue != "0.0")
                                txtValue = Convert.ToDouble(ExposureAdjvalue[SliderValue]).ToString("+0.0");
                        }
                        if (txtValue == "0.0")
                        {
                            txtValue = " 0.0";
                        }
                        ExposureValue = txtValue;
                        TxtBlk_ExposureValue = txtValue;
                    }// GetCapability
                    else
                    {
                        string[] exposureCompValues;
                        // The camera's current index and value list are fetched into the shared
                        // CurrentIndex field. The slider is moved only if it differs, and the text
                        // is built from the camera's list rather than from ExposureAdjvalue.
                        getCapResult = bellerioManager.GetCapability(out CurrentIndex, out exposureCompValues, "ExposureComp");
                        if (Slider_ExposureAdj != CurrentIndex)
                            Slider_ExposureAdj = CurrentIndex;
                        string txtValue = Convert.ToDouble(exposureCompValues[CurrentIndex]).ToString("0.0");
                        if (txtValue.Contains("-"))
                        {

                        }
                        else
                        {
                            if (txtValue != "0.0")
                                txtValue = Convert.ToDouble(exposureCompValues[CurrentIndex]).ToString("+0.0");
                        }
                        if (txtValue == "0.0")
                        {
                            txtValue = " 0.0";
                        }
                        ExposureValue = txtValue;
                        TxtBlk_ExposureValue = txtValue;
                    }
                    // Same button rule as for aperture, measured against ExposureCount, and
                    // applied whichever branch ran above.
                    if (Slider_ExposureAdj + 3 > ExposureCount)
                        IsEnabled_BtnExpoComp4 = false;
                    else
                        IsEnabled_BtnExpoComp4 = true;

                    if (Slider_ExposureAdj == ExposureCount)
                        IsEnabled_BtnExpoComp3 = false;
                    else
                        IsEnabled_BtnExpoComp3 = true;

                    if (Slider_ExposureAdj - 3 < 0)
                        IsEnabled_BtnExpoComp1 = false;
                    else
                        IsEnabled_BtnExpoComp1 = true;

                    if (Slider_ExposureAdj == 0)
                        IsEnabled_BtnExpoComp2 = false;
                    else
                        IsEnabled_BtnExpoComp2 = true;
                }
            }
        }
        #endregion

        #region LightAdj
        /// <summary>
        /// Light Selection in Setting Panel
        /// </summary>
        /// <param name="SliderValue">value of selection</param>
        private void Slider_LightAdj_ValueChanged(int SliderValue)
        {
            if (Convert.ToString(Slider_LightAdjValue) != null && LightAdjvalue != null)
            {
                if (LightAdjvalue.Length >= SliderValue)
                {
                    // Same flow as exposure compensation, sent as FlashComp with get_FlashComp as
                    // the override flag. An entry that does not parse sends 0.
                    double.TryParse(LightAdjvalue[SliderValue], out double AdjValue);
                    setCapResult = bellerioManager.SetCapability("FlashComp", Convert.ToUInt32(Slider_LightAdjValue), AdjValue);
                    if (setCapResult == BellerioBase.CAPSTE_OK || (setCapResult != BellerioBase.CAPSTE_OK && get_FlashComp))
                    {
                        // Only values above zero get a "+", so 1 shows "+1.0", -0.3 shows "-0.3",
                        // and zero becomes " 0.0".
                        LightAdjustmentValue = Convert.ToDouble(LightAdjvalue[SliderValue]) > 0 ?
                            "+" + Convert.ToDouble(LightAdjvalue[SliderValue]).ToString("0.0")
                            : Convert.ToDouble(LightAdjvalue[SliderValue]).ToString("0.0");
                        if (LightAdjustmentValue == "0.0")
                        {
                            LightAdjustmentValue = " 0.0";
                        }
                        TxtBlk_LightAdjValue = LightAdjustmentValue;

                    }// GetCapability
                    else
                    {

                        string[] Cap_FlashComp;
                        // On rejection the display follows the camera's reported FlashComp index
                        // and list, as in the exposure handler.
                        getCapResult = bellerioManager.GetCapability(out CurrentIndex, out Cap_FlashComp, "FlashComp");
                        if (Slider_LightAdjValue != CurrentIndex)
                            Slider_LightAdjValue = CurrentIndex;
                        LightAdjustmentValue = Convert.ToDouble(Cap_FlashComp[CurrentIndex]) > 0 ?
                            "+" + Convert.ToDouble(Cap_FlashComp[CurrentIndex]).ToString("0.0")
                            : Convert.ToDouble(Cap_FlashComp[CurrentIndex]).ToString("0.0");
                        if (LightAdjustmentValue == "0.0")
                        {
                            LightAdjustmentValue = " 0.0";
                        }
                        TxtBlk_LightAdjValue = LightAdjustmentValue;
                    }
                    // Enables of the four flash compensation buttons, measured against LACOUNT.
                    if (Slider_LightAdjValue + 3 > LACOUNT)
                        IsEnabled_BtnFlashComp4 = false;
                    else
                        IsEnabled_BtnFlashComp4 = true;

                    if (Slider_LightAdjValue == LACOUNT)
                        IsEnabled_BtnFlashComp3 = false;
                    else
                        IsEnabled_BtnFlashComp3 = true;

                    if (Slider_LightAdjValue - 3 < 0)
                        IsEnabled_BtnFlashComp1 = false;
                    else
                        IsEnabled_BtnFlashComp1 = true;

                    if (Slider_LightAdjValue == 0)
                        IsEnabled_BtnFlashComp2 = false;
                    else
                        IsEnabled_BtnFlashComp2 = true;
                }
            }
        }
        #endregion
        #region Interval Timer Setting

        private void Btn_NumberofDigits_Up(object obj)
        {
            // Raises the digit count by one, up to a ceiling of 8. A value at 8 or above is set to
            // 8, and a negative value is left alone.
            int currentNumberOfDigit = Convert.ToInt32(slider_NumberofDigits);
            if (currentNumberOfDigit >= 0)
            {
                if (currentNumberOfDigit >= 8)
                    slider_NumberofDigits = 8;
                else
                    slider_NumberofDigits = slider_NumberofDigits + 1;
            }

        }
        private void Btn_NumberofDigits_Down(object obj)
        {
            // Lowers the digit count by one but never below 0; at 0 nothing changes.
            int currentNumberOfDigit = Convert.ToInt32(slider_NumberofDigits);
            if (currentNumberOfDigit > 0)
            {
                slider_NumberofDigits = currentNumberOfDigit - 1;
            }
        }
        #endregion
        #region Setting File
        private async void ReadFile(object obj)
        {
            // Runs only while the menu is enabled and a camera is connected. The mode panel is
            // closed before the open dialog is shown.
            if (IsEnabled_Menu && cameraConnected)
            {
                string FilePath = string.Empty;
                btn_Close_ModePanel_Click(null);

                using (System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    string path = "";

                    // The last used file, stored under FilePath in xconfiguration, seeds the
                    // starting folder. Without it, the Personal folder plus a trailing backslash
                    // is used.
                    if (xconfiguration != null)
                    {
                        if (IsContainsKey("FilePath"))
                            path = xconfiguration.AppSettings.Settings["FilePath"].Value;
                    }

                    var folderBold = new System.Windows.Forms.FolderBrowserDialog();
                    folderBold.RootFolder = Environment.SpecialFolder.MyComputer;
                    if (!string.IsNullOrEmpty(path))
                        folderBold.SelectedPath = path;

                    openFileDialog.Filter = "NCC files| *.ncc";
                    openFileDialog.RestoreDirectory = true;
                    openFileDialog.Title = bellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_FILE_OPEN);

                    if (string.IsNullOrEmpty(path))
                    {
                        path = Convert.ToString(Environment.GetFolderPath(Environment.SpecialFolder.Personal)) + "\\";
                    }
                    // GetDirectoryName turns a stored file path into its folder, and for the
                    // Personal path with its trailing backslash it returns that folder itself.
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(path);

                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        FilePath = openFileDialog.FileName;
                        // The chosen file is loaded first, then its path is stored for next time,
                        // and then capabilities that failed to apply during loading are set again.
                        loadSettingFile(FilePath);
                        UpdateSetting("FilePath", FilePath);
                        await UpdateLoadFilecap(FailedFileLoadCap);

                    }
                }
            }

        }

        /// <summary>
        /// Waits 100 ms, then sets each recorded capability to its recorded index, tagged as coming
        /// from the camera or SDK. Finally it empties the FailedFileLoadCap field. ReadFile passes
        /// that same list, so the loop walks the list that is cleared afterwards.
        /// </summary>
        private async Task UpdateLoadFilecap(List<Tuple<ICapabilityBase, int>> failedFileLoadCap)
        {
            await Task.Delay(100);

            foreach (var failedCap in failedFileLoadCap)
            {
                // Item1 is the capability and Item2 the index it was to take.
                failedCap.Item1.SetIndex(failedCap.Item2, CapabilityChangedSource.CameraOrSDK);

            }
            FailedFileLoadCap.Clear();
        }


        private void WriteFile(object obj)
        {
            // Guarded like ReadFile, so saving needs an enabled menu and a connected camera, and
            // the mode panel is closed first.
            if (IsEnabled_Menu && cameraConnected)
            {
                btn_Close_ModePanel_Click(null);
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                string path = "";

                if (xconfiguration != null)
                {
                    if (IsContainsKey("FilePath"))
                        path = xconfiguration.AppSettings.Settings["FilePath"].Value;
                }
                // path is never empty after this point, because a missing stored path falls back
                // to the Personal folder.
                if (string.IsNullOrEmpty(path))
                {
                    path = Convert.ToString(Environment.GetFolderPath(Environment.SpecialFolder.Personal)) + "\\";
                }

                var folderBold = new System.Windows.Forms.FolderBrowserDialog();
                folderBold.RootFolder = Environment.SpecialFolder.MyComputer;
                if (!string.IsNullOrEmpty(path))
                    folderBold.SelectedPath = path;

                // The filter and DefaultExt keep saved files on the .ncc extension. The second
                // Title assignment, the localized one, is the one the dialog shows.
                saveFileDialog.Filter = "NCC files| *.ncc";
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.Title = "Browse .ncc Files";
                saveFileDialog.DefaultExt = ".ncc";
                saveFileDialog.Title = bellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_FILE_SAVE);

                if (string.IsNullOrEmpty(path))
                {
                    path = Convert.ToString(Environment.SpecialFolder.MyComputer);
                }
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(path);

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // Connection is checked again after the modal dialog closes; if the camera
                        // has dropped, the method returns without saving.
                        if (!cameraConnected)
                            return;

                        // The path is stored in configuration only after saveSettingFile returns
                        // without throwing.
                        string FilePath = saveFileDialog.FileName;
                        saveSettingFile(FilePath);
                        UpdateSetting("FilePath", FilePath);
                    }
                    catch (PathTooLongException)
                    {
                        // PathTooLongException derives from IOException, so it has to be caught
                        // before the IOException clause. It maps to message 46, and access denial
                        // maps to message 29.
                        NotificationSound(NotificationType.Warning);
                        ShowErrorMessage(46, ErrorType.Error, NoticeType.Warning, "");
                        return;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        NotificationSound(NotificationType.Warning);
                        ShowErrorMessage(29, ErrorType.Error, NoticeType.Warning, "");
                    }
                    catch (IOException Exception)
                    {
                        string exception = Exception.ToString();
                        // Other IOExceptions are sorted by their text. One carrying the
                        // 260-character path message is reported as 46, any other as 29.
                        if (exception.Contains("The fully qualified file name must be less than 260 characters"))
                        {
                            NotificationSound(NotificationType.Warning);
                            ShowErrorMessage(46, ErrorType.Error, NoticeType.Warning, "");
                        }
                        else
                        {
                            NotificationSound(NotificationType.Warning);
                            ShowErrorMessage(29, ErrorType.Error, NoticeType.Warning, "");
                        }
                    }

                }
            }
        }
        #endregion

        #region ApertureSpeedButtons

        private void Btn_Apeture1_Click(object sender)
        {
            // Each of the four aperture buttons calls BellerioManager.GlogCountUp with the
            // aperture settings key and a count of 1, then steps the slider by -3, -1, +1 or +3 in
            // that order.
            BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_APERTURE), null, 1);
            ApertureSpeed(1, -3);
        }
        private void Btn_Apeture2_Click(object sender)
        {
            BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_APERTURE), null, 1);
            ApertureSpeed(2, -1);
        }
        private void Btn_Apeture3_Click(object sender)
        {
            BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_APERTURE), null, 1);
            ApertureSpeed(3, 1);
        }
        private void Btn_Apeture4_Click(object sender)
        {
            BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_APERTURE), null, 1);
            ApertureSpeed(4, 3);
        }
        private void ApertureSpeed(int selectedApeturebutton, int movelength)
        {
            // Nothing happens without an Aperturevalue list or while the slider is negative.
            if (Aperturevalue != null && Slider_Aperture_Value >= 0)
            {
                int current = Convert.ToInt32(_Slider_Aperture_Value);

                // Moves the aperture slider by movelength and clamps it between 0 and ACOUNT. From
                // 9 with ACOUNT 10, +3 gives 10; from 1, -3 gives 0.
                if (movelength > 0)
                {
                    current = current + movelength;
                    if (current > ACOUNT)
                        current = ACOUNT;
                }
                else
                {
                    current = current + movelength;
                }
                if (current < 0)
                    current = 0;

                // ApertureChangedByUser is true only around this assignment.
                // Slider_ApertureSpeed_ValueChanged reverts a rejected value to the camera's index
                // only while the flag is set.
                ApertureChangedByUser = true;
                _Slider_Aperture_Value = current;
                Slider_Aperture_Value = _Slider_Aperture_Value;
                ApertureChangedByUser = false;
            }
        }
        #endregion
        #region ISO
        private void Slider_ISO_ValueChanged(int SliderValue)
        {
            // When connected, the index goes to the camera as ISO. When disconnected, only the
            // text is updated, and only for indexes above 0.
            if (Convert.ToString(_Slider_ISO_Value) != null && ISOSetting != null)
            {
                //ISO Capability Change
                if (ISOSetting.Length >= SliderValue)
                {
                    if (cameraConnected)
                        setCapResult = bellerioManager.SetCapability("ISO", Convert.ToUInt32(_Slider_ISO_Value), 0);
                    else if (SliderValue > 0 && ISOSetting != null)
                    {
                        TxtBlk_ISOValue2 = ISOSetting[SliderValue];
                        TxtBlk_ISOValue = TxtBlk_ISOValue2;
                    }
                    // setCapResult is tested only together with cameraConnected, since it is not
                    // set here when offline and still holds an earlier result.
                    if (cameraConnected && setCapResult == BellerioBase.CAPSTE_OK)
                    {
                        _ISOValue1 = ISOSetting[SliderValue];
                        ISOValue1 = _ISOValue1;

                        TxtBlk_ISOValue2 = ISOSetting[SliderValue];
                        TxtBlk_ISOValue = TxtBlk_ISOValue2;
                    }
                    // GetCapability
                    else if (cameraConnected)
                    {
                        string[] capArray;
                        // On rejection the camera's state wins. The slider is moved to the
                        // camera's index, ISOSetting is replaced by the camera's list when one
                        // came back, and the text is taken from that index.
                        getCapResult = bellerioManager.GetCapability(out CurrentIndex, out capArray, "ISO");
                        if (getCapResult == BellerioBase.CAPSTE_OK)
                        {
                            if (SliderValue != CurrentIndex)
                                Slider_ISO_Value = CurrentIndex;
                            if (capArray != null)
                                ISOSetting = capArray;
                            if (CurrentIndex >= 0)
                                SliderValue = CurrentIndex;
                            ISOValue1 = ISOSetting[SliderValue];

                            TxtBlk_ISOValue2 = ISOSetting[SliderValue];
                            TxtBlk_ISOValue = TxtBlk_ISOValue2;
                        }
                    }


                    // Same button rule as for aperture, measured against ISOCount.
                    if (Slider_ISO_Value + 3 > ISOCount)
                        IsEnabled_BtnISO4 = false;
                    else
                        IsEnabled_BtnISO4 = true;

                    if (Slider_ISO_Value == ISOCount)
                        IsEnabled_BtnISO3 = false;
                    else
                        IsEnabled_BtnISO3 = true;

                    if (Slider_ISO_Value - 3 < 0)
                        IsEnabled_BtnISO1 = false;
                    else
                        IsEnabled_BtnISO1 = true;

                    if (Slider_ISO_Value == 0)
                        IsEnabled_BtnISO2 = false;
                    else
                        IsEnabled_BtnISO2 = true;
                }
            }
        }

        private void Btn_ISO1_Click(object sender)
        {
            // The four ISO buttons step the ISO slider by -3, -1, +1 and +3.
            ISOButtonClick(1, -3);
        }
        private void Btn_ISO2_Click(object sender)
        {
            ISOButtonClick(2, -1);
        }
        private void Btn_ISO3_Click(object sender)
        {
            ISOButtonClick(3, 1);
        }
        private void Btn_ISO4_Click(object sender)
        {
            ISOButtonClick(4, 3);
        }
        private void Btn_Exposure1_Click(object sender)
        {
            // The four exposure buttons step exposure compensation by -3, -1, +1 and +3.
            ExposureButtonClick(1, -3);
        }

        private void Btn_Exposure2_Click(object sender)
        {
            ExposureButtonClick(1, -1);
        }
        private void Btn_Exposure3_Click(object sender)
        {
            ExposureButtonClick(1, 1);
        }
        private void Btn_Exposure4_Click(object sender)
        {
            ExposureButtonClick(1, 3);
        }
        /// <summary>
        /// Clamps the new index between 0 and ISOCount. With ISOCount 12 and the slider at 11, +3
        /// lands on 12.
        /// </summary>
        private void ISOButtonClick(int selectedApeturebutton, int movelength)
        {
            if (ISOSetting != null && Slider_ISO_Value >= 0)
            {
                int current = Convert.ToInt32(_Slider_ISO_Value);

                if (movelength > 0)
                {
                    current = current + movelength;
                    if (current > ISOCount)
                        current = ISOCount;
                }
                else
                {
                    current = current + movelength;
                }
                if (current < 0)
                    current = 0;

                // Both ISO text fields are written from the clamped index before Slider_ISO_Value
                // changes.
                _ISOValue1 = ISOSetting[current];
                ISOValue1 = _ISOValue1;

                _TxtBlk_ISOValue2 = ISOSetting[current];
                TxtBlk_ISOValue2 = _TxtBlk_ISOValue2;
                Slider_ISO_Value = current;
            }
        }

        private void ExposureButtonClick(int selectedExposurebutton, int movelength)
        {
            // Clamps the new index between 0 and ExposureCount. ExposureValue gets the raw list
            // entry here, while Slider_Exposure_ValueChanged writes the signed, one-decimal form.
            if (ExposureAdjvalue != null && Slider_ExposureAdj >= 0)
            {
                int current = Convert.ToInt32(_Slider_ExposureAdj);

                if (movelength > 0)
                {
                    current = current + movelength;
                    if (current > ExposureCount)
                        current = ExposureCount;
                }
                else
                {
                    current = current + movelength;
                }
                if (current < 0)
                    current = current = 0;

                ExposureValue = ExposureAdjvalue[current];
                Slider_ExposureAdj = current;
            }
        }

        /// <summary>
        /// Light Adjustment Button method
        /// </summary>
        private void LightAdjButtonClick(int selectedLightAdjbutton, int movelength)
        {
            // Clamps the new index between 0 and LACOUNT and moves only the slider; no text is
            // written here.
            if (LightAdjvalue != null && Slider_LightAdjValue >= 0)
            {
                int current = Convert.ToInt32(_Slider_LightAdjValue);

                if (movelength > 0)
                {
                    current = current + movelength;
                    if (current > LACOUNT)
                        current = LACOUNT;
                }
                else
                {
                    current = current + movelength;
                }
                if (current < 0)
                    current = 0;

                Slider_LightAdjValue = current;
            }
        }
        /// <summary>
        /// Light Adjustment Button method
        /// </summary>
        private void BtnLightAdj1_Click(object sender)
        {
            // The four flash compensation buttons step the slider by -3, -1, +1 and +3.
            LightAdjButtonClick(1, -3);
        }
        /// <summary>
        /// Light Adjustment Button method
        /// </summary>
        private void BtnLightAdj2_Click(object sender)
        {
            LightAdjButtonClick(1, -1);
        }
        /// <summary>
        /// Light Adjustment Button method
        /// </summary>
        private void BtnLightAdj3_Click(object sender)
        {
            LightAdjButtonClick(1, 1);
        }
        /// <summary>
        /// Light Adjustment Button method
        /// </summary>
        private void BtnLightAdj4_Click(object sender)
        {
            LightAdjButtonClick(1, 3);
        }
        #endregion
        private void EnableSettingmode()
        {
            // The shutter speed toggle, and the aperture toggle when the lens type is valid, are
            // re-enabled only while the mode toggle is enabled. The shutter, aperture and ISO
            // checks then run either way.
            if (IsEnabled_TglBtn_Mode)
            {
                IsEnabled_TglBtn_ShutterSpeed = true;
                if (ResLensType != BellerioBase.CAST_INVALID_VALUE)
                {
                    IsEnabled_TglBtn_Apeture = true;

                }
            }
            CheckShutterSpeed(null);
            CheckAperture(null);
            CheckISO(null);
        }

        private void btn_Close_Apeture_Panel_Click(object obj)
        {
            // Disables and unchecks the aperture toggle and marks its panel closed and hidden.
            // EnableSettingmode then decides again which toggles come back.
            _IsEnabled_TglBtn_Apeture = false;
            IsEnabled_TglBtn_Apeture = _IsEnabled_TglBtn_Apeture;

            _IsClose_AperaturePanel = true;
            IsClose_AperaturePanel = _IsClose_AperaturePanel;

            _IsVisible_Apeture_Panel = Visibility.Hidden;
            IsVisible_Apeture_Panel = _IsVisible_Apeture_Panel;
            _Ischecked_TglBtn_Apeture = false;
            Ischecked_TglBtn_Apeture = _Ischecked_TglBtn_Apeture;
            EnableSettingmode();
        }

        private void btn_Close_ISO_Panel_Click(object obj)
        {
            // Same sequence for the ISO panel: the toggle is disabled and unchecked, the panel is
            // marked closed and hidden, and the toggles are re-evaluated.
            _IsEnabled_TglBtn_ISO = false;
            IsEnabled_TglBtn_ISO = _IsEnabled_TglBtn_ISO;

            _IsClose_ISOPanel = true;
            IsClose_ISOPanel = _IsClose_ISOPanel;

            _Ischecked_TglBtn_ISO = false;
            Ischecked_TglBtn_ISO = _Ischecked_TglBtn_ISO;

            IsVisible_ISO_Panel = Visibility.Hidden;

            EnableSettingmode();
        }

        #region ISO
        private void TglBtn_ISO_Checked(object obj)
        {
            // The ISO panel opens only when the camera offers ISO values. With an ISOCount of 0,
            // the toggle is disabled instead.
            if (ISOCount > 0)
            {
                // If the setting panel is already shown, it is repositioned as a popup; otherwise
                // it is aligned horizontally to the main window.
                if (CheckPanelVisibility("Setting"))
                {
                    PopupPosition("SetttingWindow");
                }
                else
                {
                    NxTetherLayout.MaintainHorizontalAlignment(sModeDlg, Application.Current.MainWindow);
                }
                setEditToggleStatus(CurrentEditToggleStatus.ISO);
                ShowSettingPanel(CurrentEditToggleStatus.ISO);
                // Comm_ButtonExclusionON is given the ISO setting kind once the panel is set up.
                Comm_ButtonExclusionON(ButtonKind.CameraSettingISO);

                double SliderVal = Convert.ToDouble(Slider_ISO_Value);

                // The old-value marker follows the slider position on a 307-unit track split into
                // ISOCount steps. With ISOCount 10 and the slider at 4, the left margin is 30.7 ×
                // 4 = 122.8. ISOCount is positive in this branch, so the step width is finite.
                Thickness margin = _OldISOValue_Margin;
                double isoStepWidth = Convert.ToDouble(307) / Convert.ToDouble(ISOCount);
                margin.Left = SliderVal * (isoStepWidth);
                OldISOValue_Margin = margin;

                showSettingsMode(CurrentEditToggleStatus.ISO);
                sModeDlg.ShowInTaskbar = false;


                // Every other setting toggle is unchecked, so the ISO toggle is the only one left
                // checked.
                Ischecked_TglBtn_ShutterSpeed = false;
                Ischecked_TglBtn_Mode = false;
                Ischecked_TglBtn_Apeture = false;
                Ischecked_TglBtn_WB = false;
                Ischecked_TglBtn_ExposureAdj = false;
                Ischecked_TglBtn_LightAdj = false;
                Ischecked_TglBtn_ReleaseMode = false;
                Ischecked_TglBtn_Interval = false;
                Ischecked_TglBtn_AEL = false;
                Ischecked_TglBtn_SaveMedia = false;
                Ischecked_TglBtn_Camera = false;
                sModeDlg.Visibility = Visibility.Visible;
            }
            else
            {
                IsEnabled_TglBtn_ISO = false;
            }
            // Both flags are set whether or not the panel opened.
            isCloseConnectionPanel = true;

            isCloseSettingPanel = false;
        }
        private void TglBtn_ISO_Unchecked(object obj)
        {

            // Hides the setting panel, sets the ISO panel height to 0 and re-enables the shutter
            // speed panel.
            _IsVisible_SettingPanel = Visibility.Hidden;
            IsVisible_SettingPanel = _IsVisible_SettingPanel;
            _ISO_Panel_Height = 0;
            ISO_Panel_Height = _ISO_Panel_Height;

            _Isvisible_SettingVisible = Visibility.Hidden;
            Isvisible_SettingVisible = _Isvisible_SettingVisible;

            _IsEnabled_ShutterSpeedPanel = true;
            IsEnabled_ShutterSpeedPanel = _IsEnabled_ShutterSpeedPanel;
            // Aperture availability is checked again only with a valid lens type. ISO is always
            // checked again before the ISO button is reset and the panel is marked closed.
            if (ResLensType != BellerioBase.CAST_INVALID_VALUE)
            {
                CheckAperture(null);
            }
            CheckISO(null);
            ResetSettingbutton(CurrentEditToggleStatus.ISO);
            isCloseSettingPanel = true;
        }
        private void ChkBox_ISO_Checked(object obj)
        {
            // Both checkbox handlers store the new state before calling LoadISO, so LoadISO sees
            // the updated Ischecked_chk_ISO.
            _Ischecked_chk_ISO = true;
            Ischecked_chk_ISO = _Ischecked_chk_ISO;
            LoadISO(null);
        }

        private void ChkBox_ISO_UnChecked(object obj)
        {
            _Ischecked_chk_ISO = false;
            Ischecked_chk_ISO = _Ischecked_chk_ISO;
            LoadISO(null);
        }

        #endregion

    }
}
