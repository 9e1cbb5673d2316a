/*
 * Reads the camera's capability lists for aperture, release mode, exposure and flash compensation
 * and exposure mode through bellerioManager.GetCapability, and turns each into bound state: slider
 * ranges, min/max labels, the selected entry, and mode lists with images and icons. The aperture,
 * release, compensation and setting-mode loaders take an optional obj that replaces the camera's
 * current index. Release and setting mode read it as an index, and the others look its text up in
 * the value list. Every query overwrites the shared getCapResult field, and the compensation
 * loaders also write the shared CurrentIndex field. Work bound to the UI runs through
 * Application.Current.Dispatcher.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using NXTether.Model;
using System.ComponentModel;
using System.Windows.Shell;



namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        /// <summary>
        /// Returns the shape for the four release mode names that LoadReleaseMode keeps (S, L, H,
        /// SelfTimer), or null for any other name. The parse runs inside Dispatcher.Invoke, so the
        /// Geometry is created on the UI thread whichever thread calls this.
        /// </summary>
        private Geometry GetReleaseIconFromName(string name)
        {
            return Application.Current.Dispatcher.Invoke(() =>
            {
                switch (name)
                {
                    case "S":
                        return Geometry.Parse("M0 24L27 24L27 0L0 0L0 24ZM3 21L24 21L24 3L3 3L3 21ZM13 10.7C16.215 11.12 20.5 12.082 20.5 15.5C20.5 18.898 18.315 20 13 20C10.44 20 7.948 19.448 7 18.5L7 15.5L8 15.5C8.328 16.44 9.521 17.5 13 17.5C15.701 17.5 18 16.931 18 15.5C18 14.564 16.572 13.455 14 13.3C11.029 12.928 7.3 12.339 7.3 8.5C7.3 5.476 10.317 4 14 4C15.939 4 17.781 4.565 19 5.5L19 8.5L18 8.5C17.732 7.554 16.022 6.5 14 6.5C11.79 6.5 10 7.086 10 8.5C10 9.903 12.036 10.522 13 10.7Z");
                    case "L":
                        return Geometry.Parse("M0 14L18 14L18 0L0 0L0 14ZM34 24L34 0L37 0L37 21.001L46 21.001L46 24L34 24ZM15 11.001L2.99902 11.001L2.99902 3.00098L15 3.00098L15 11.001ZM20 3.00098L20 16L2.99902 16L2.99902 19L23 19L23 3.00098L20 3.00098ZM25 21.001L25 9L28 9L28 24L9 24L9 21.001L25 21.001Z");
                    case "H":
                        return Geometry.Parse("M43 0L43 11.001L37 11.001L37 0L34 0L34 24L37 24L37 14L43 14L43 24L46 24L46 0L43 0ZM0 14.0005L18 14.0005L18 0.000488281L0 0.000488281L0 14.0005ZM20 3.00049L20 16.0005L3 16.0005L3 19.0005L23 19.0005L23 3.00049L20 3.00049ZM3 11.0005L15.001 11.0005L15.001 3.00049L3 3.00049L3 11.0005ZM25 21.001L25 9L28 9L28 24L9 24L9 21.001L25 21.001Z");
                    case "SelfTimer":
                        return Geometry.Parse("M16 2C16 3.104 15.104 4 14 4C12.896 4 12 3.104 12 2C12 0.896 12.896 0 14 0C15.104 0 16 0.896 16 2ZM18 3.7644L18 0.587402C23.781 2.3094 28 7.6594 28 14.0004C28 21.7324 21.732 28.0004 14 28.0004C6.268 28.0004 0 21.7324 0 14.0004C0 11.4184 0.711 9.0074 1.931 6.9304L4.145 9.1444C3.419 10.6114 3 12.2554 3 14.0004C3 20.0654 7.935 25.0004 14 25.0004C20.065 25.0004 25 20.0654 25 14.0004C25 9.3464 22.091 5.3684 18 3.7644ZM16 14L16 16L14 16L3 5L3 3L5 3L16 14Z");
                    default:
                        return null;
                }
            });
        }

        /// <summary>
        /// Loads the Aperture list into the slider, its labels and the toggle state, then sets AF
        /// on or off depending on whether a real aperture is shown. The single-value, multi-value
        /// and empty cases are handled separately. At the end, any open aperture panel in the mode
        /// dialog gets a title showing the range.
        /// </summary>
        public void LoadAperture(object obj = null)
        {
            getCapResult = bellerioManager.GetCapability(out int apertureIndex, out string[] apertureValues, "Aperture");


            if (obj != null)
            {
                // obj is matched against the raw list text without the "F" prefix. For example,
                // obj "4" in {"2.8","4","5.6"} gives index 1, and text that is not in the list
                // gives -1.
                apertureIndex = Array.IndexOf(apertureValues, obj.ToString());
            }

            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                // A single entry means the aperture cannot be changed here: the toggle is cleared
                // and disabled, and both labels start as "F--".
                if (apertureValues.Length == 1)
                {
                    Ischecked_TglBtn_Apeture = false;
                    ApetureValue1 = "F--";
                    TxtBlk_ApetureValue2 = "F--";
                    IsEnabled_TglBtn_Apeture = false;
                    if (!Ischecked_TglBtn_Apeture)
                    {
                        // Called with null here, while the multi-value branch passes "Load".
                        TglBtn_Aperture_Unchecked(null);
                    }
                    // "--" marks an unreadable value; any other value replaces the "F--"
                    // placeholder, so "8" is shown as "F8".
                    if (apertureValues[0] != "--")
                    {
                        _ApetureValue1 = apertureValues[0];

                        ApetureValue1 = "F" + _ApetureValue1;
                        TxtBlk_ApetureValue2 = "F" + apertureValues[0];
                    }
                    // The AF button is unchecked only when a real fixed aperture is shown.
                    if (TxtBlk_ApetureValue2 != "F--")
                    {
                        Ischecked_btn_AF = false;
                    }

                    UpdatestatusMessage();
                }
                else if (apertureValues.Length > 0)
                {
                    Aperturevalue = apertureValues;
                    // The slider runs from 0 to Length - 1, so 10 values give 0..9. MinAperture
                    // and MaxAperture are simply the first and last entries in the camera's order
                    // and are not compared as numbers.
                    ACOUNT = apertureValues.Length - 1;
                    AperatureMaximum = ACOUNT;
                    this.MaxAperture = apertureValues[AperatureMaximum];
                    this.MinAperture = apertureValues[0];
                    // The index from the camera or from obj is applied before ValidateMode and
                    // before the unchecked handler is called with "Load".
                    Slider_Aperture_Value = apertureIndex;
                    ValidateMode();
                    TglBtn_Aperture_Unchecked("Load");

                }
                else
                {
                    Ischecked_TglBtn_Apeture = false;
                    ApetureValue1 = "F--";
                    TxtBlk_ApetureValue2 = "F--";
                    IsEnabled_TglBtn_Apeture = false;
                }
                // Reached after a single "--" value or an empty list. With a G-type lens the AF
                // text is forced to OFF, and other lenses go through AfMouseLeave with the current
                // text. Both then get the disabled AF colour.
                if (ApetureValue1 == "F--")
                {
                    if (ResLensType == eNkMAIDLensType.kNkMAIDLensType_GType)
                    {
                        if (TxtOnOff != "OFF")
                        {
                            TxtOnOff = "OFF";
                        }
                    }
                    if (ResLensType != eNkMAIDLensType.kNkMAIDLensType_GType)
                    {
                        AfMouseLeave(TxtOnOff);
                    }
                    SetAFOnOffDisableColor(true);
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                    });
                }
                else if (!Ischecked_chk_Bulb)
                {
                    // With a real aperture and bulb not checked, AF is restored from
                    // Ischecked_btn_AF unless spot white balance is active in touch navigation.
                    // The AF-release button is enabled in either case.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (!LvViewModel.TouchNavigation.IsSpotWhiteBalance)
                        {
                            SetAFOnOff(Ischecked_btn_AF);
                        }
                        IsEnabled_btn_AFRelease = true;
                    });
                }
            }
            // Runs whatever getCapResult was. The title shows the range, for example "(F2.8 -
            // F22)". After a failed query, the range comes from whatever MinAperture and
            // MaxAperture still hold.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (sModeDlg != null && sModeDlg.ApeturePanel.Visibility == Visibility.Visible)
                {
                    sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_APERTUREVC_TITLE) + " (F" + this.MinAperture + " - F" + this.MaxAperture + ")";
                }
            });
        }

        /// <summary>
        /// Reads the ReleaseMode list and keeps up to four known modes for the selection list. It
        /// then sets the main release image, the icon and the shot counter for the selected mode.
        /// obj, when given, is the index to select and also triggers RdiBtn_RelaseMode_Checked.
        /// This method uses a local CurrentIndex, not the shared field.
        /// </summary>
        public void LoadReleaseMode(object obj = null)
        {

            getCapResult = bellerioManager.GetCapability(out int CurrentIndex, out string[] RModeValue, "ReleaseMode");
            // A lifted comparison: a null list makes it false, so the icon step is skipped instead
            // of indexing into null.
            if (CurrentIndex > -1 && CurrentIndex < RModeValue?.Length)
            {
                // The icon follows the camera's own index, because obj is applied only after this
                // line.
                ReleaseIcon = GetReleaseIconFromName(RModeValue[CurrentIndex]);
            }

            if (obj != null)
            {
                CurrentIndex = Convert.ToInt32(obj);
            }
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError && RModeValue.Length > 0)
            {
                CompleteReleaseMode = RModeValue;
                int k = 0;
                // The array length is the list length capped at 4, filled in camera order with
                // only S, L, H and SelfTimer. For example, {"S","Q"} gives {"S", null}, and the
                // private LoadReleaseMode skips the null slot.
                ReleaseModeValue = new string[RModeValue.Length <= 4 ? RModeValue.Length : 4];
                for (int i = 0; i < RModeValue.Length; i++)
                {
                    if (RModeValue[i] == "S" || RModeValue[i] == "L" ||
                        RModeValue[i] == "H" || RModeValue[i] == "SelfTimer")
                    {
                        ReleaseModeValue[k] = RModeValue[i];
                        k++;
                    }
                }

                Application.Current.Dispatcher.Invoke(() =>
                {
                    // An index beyond the full list rebuilds the entries with none selected.
                    if (CurrentIndex < RModeValue.Length)
                    {
                        LoadReleaseMode(ReleaseModeValue, RModeValue[CurrentIndex]);
                    }
                    else
                    {
                        LoadReleaseMode(ReleaseModeValue);
                    }
                });

                // Indexes 0 to 3 are treated as modes that have an image and a shot counter, and
                // higher indexes go to the text-only branch below. The test is on the position in
                // the full list, not on the mode name.
                if (CurrentIndex <= 3)
                {
                    string path = Environment.CurrentDirectory;
                    Txt_ReleaseModeNon = RModeValue[CurrentIndex];
                    Isvisible_TxtBlk_TextModeNon = Visibility.Hidden;
                    path = path + "\\Images\\Release" + Txt_ReleaseModeNon + ".png";
                    // For example, mode "L" gives <working dir>\Images\ReleaseL.png, and removing
                    // "Release" leaves "L". That name picks the main window icon size: 27x24 for
                    // S, and 40x25 for L, H and SelfTimer.
                    var fileName = Path.GetFileNameWithoutExtension(path).Replace("Release", "");
                    if (IsEnabled_Menu)
                    {
                        if (fileName.ToLower() == "s")
                        {
                            MainWindow_Releasewidth = 27;
                            MainWindow_ReleaseHeight = 24;
                        }
                        else if (fileName.ToLower() == "l" || fileName.ToLower() == "h" || fileName.ToLower() == "selftimer")
                        {
                            MainWindow_Releasewidth = 40;
                            MainWindow_ReleaseHeight = 25;
                        }
                    }


                    if (obj != null)
                    {
                        RdiBtn_RelaseMode_Checked(path);
                    }
                    var ss = Path.GetFileName(path);
                    // strUri is a template whose "ImageName" token is replaced with the file name.
                    // ConvertWhitetoBlackImage then receives the release toggle's checked state.
                    string releaseImagePath = strUri.Replace("ImageName", ss);
                    releaseImagePath = ConvertWhitetoBlackImage(releaseImagePath, Ischecked_TglBtn_ReleaseMode);
                    Uri myUri = new Uri(releaseImagePath, UriKind.RelativeOrAbsolute);
                    var releaseImageName = Path.GetFileNameWithoutExtension(path);
                    // With the menu enabled, the image is replaced. Otherwise it is replaced only
                    // while an image transfer is running, and in that case the shot-count and
                    // title visibility are also set for L, H and SelfTimer. Freeze lets the bitmap
                    // be read from other threads.
                    if (IsEnabled_Menu)
                    {
                        ReleaseImage = new BitmapImage(myUri);
                        ReleaseImage.Freeze();
                    }
                    else if (IsImgTransferring)
                    {
                        if (releaseImageName == "ReleaseL" || releaseImageName == "ReleaseH" || releaseImageName == "ReleaseSelfTimer")
                        {
                            IsReleaseNoOfShotsVisible = true;
                            this.IsVisible_ReleaseImage_WithTitle = true;
                            this.IsVisible_ReleaseImage_WithoutTitle = false;
                        }
                        else
                        {
                            this.IsReleaseNoOfShotsVisible = false;
                            this.IsVisible_ReleaseImage_WithoutTitle = true;
                            this.IsVisible_ReleaseImage_WithTitle = false;
                        }
                        ReleaseImage = new BitmapImage(myUri);
                        ReleaseImage.Freeze();
                    }


                    // When obj is given, the shot-count defaults below are skipped.
                    if (obj != null)
                    {
                        return;
                    }
                    if (IsEnabled_Menu)
                    {
                        if (releaseImageName == "ReleaseL" || releaseImageName == "ReleaseH" || releaseImageName == "ReleaseSelfTimer")
                        {
                            IsReleaseNoOfShotsVisible = true;
                        }
                        else
                        {
                            IsReleaseNoOfShotsVisible = false;
                        }
                    }

                    // Continuous modes: Release_TopValue becomes 2 when both it and
                    // continuousshots are below 2, and otherwise takes continuousshots. For
                    // example, (1, 0) gives 2, (1, 5) gives 5 and (4, 3) gives 3.
                    if (releaseImageName == "ReleaseL" || releaseImageName == "ReleaseH")
                    {
                        if (Release_TopValue < 2 && continuousshots < 2)
                        {
                            Release_TopValue = 2;
                        }
                        else
                        {
                            Release_TopValue = continuousshots;
                        }
                        NoOfShots = bellerioManager.getLocalizedString(IDS_ENUM.IDS_RELEASEMODEVC__SETPPER_TITLE__SHOTS);

                    }
                    // Self-timer: a value above 1 takes selfTimerSeconds, 0 with no camera
                    // connected becomes 1, and 1 is kept.
                    if (releaseImageName == "ReleaseSelfTimer")
                    {
                        if (Release_TopValue > 1)
                        {
                            Release_TopValue = selfTimerSeconds;
                        }
                        else if (Release_TopValue == 0 && cameraConnected == false)
                        {
                            Release_TopValue = 1;
                        }

                        NoOfShots = bellerioManager.getLocalizedString(IDS_ENUM.IDS_RELEASEMODEVC__SETPPER_TITLE_S);
                    }
                }
                else
                {
                    // Indexes above 3 get no image and a hidden frame setting. The mode name and
                    // its sub-text are shown as text instead.
                    ReleaseImage = null;
                    IsVisible_ReleaseMode_Framesetting = Visibility.Hidden;
                    IsReleaseNoOfShotsVisible = false;
                    IsVisible_ReleaseImage_WithoutTitle = true;
                    IsVisible_ReleaseImage_WithTitle = false;
                    Txt_ReleaseModeNon = RModeValue[CurrentIndex];
                    ReleaseModeSubText = UpdateReleaseModeSubText(RModeValue[CurrentIndex]);
                }

            }
            else
            {
                // A failed query or an empty list leaves the release toggle disabled.
                IsEnabled_TglBtn_ReleaseMode = false;
            }

            // Runs on every path: the panel is closed and CheckReleaseMode is called with null.
            IsVisible_ReleaseMode_Panel = false;
            CheckReleaseMode(null);
        }

        /// <summary>
        /// Adds one ReleaseMode entry, matching either the short name or the "Release"-prefixed
        /// name regardless of case. Each mode has its own item size: S 27x24, L and H 46x24,
        /// SelfTimer 28x28. The selected entry's path goes through ConvertWhitetoBlackImage first.
        /// A name outside these four adds nothing.
        /// </summary>
        private void SetReleaseProperty(string relmode, string strImagePath, bool bselectedMode)
        {
            if (bselectedMode == true)
            {
                strImagePath = ConvertWhitetoBlackImage(strImagePath, true);
            }
            if (relmode.ToLower() == "s" || relmode.ToLower() == "releases")
            {
                ReleaseSettingMode.Add(new ReleaseMode { Name = strImagePath, IsReleaseModechecked = bselectedMode, Releasewidth = 27, ReleaseHeight = 24 });
            }
            else if (relmode.ToLower() == "l" || relmode.ToLower() == "releasel")
            {
                ReleaseSettingMode.Add(new ReleaseMode { Name = strImagePath, IsReleaseModechecked = bselectedMode, Releasewidth = 46, ReleaseHeight = 24 });
            }
            else if (relmode.ToLower() == "h" || relmode.ToLower() == "releaseh")
            {
                ReleaseSettingMode.Add(new ReleaseMode { Name = strImagePath, IsReleaseModechecked = bselectedMode, Releasewidth = 46, ReleaseHeight = 24 });
            }
            else if (relmode.ToLower() == "selftimer" || relmode.ToLower() == "releaseselftimer")
            {
                ReleaseSettingMode.Add(new ReleaseMode { Name = strImagePath, IsReleaseModechecked = bselectedMode, Releasewidth = 28, ReleaseHeight = 28 });
            }
        }

        /// <summary>
        /// Rebuilds ReleaseSettingMode from the filtered names and skips null slots. An entry is
        /// selected only when it equals currentselection after the entry is trimmed, so an empty
        /// currentselection selects none. The change notification is raised once, after all entries
        /// are added.
        /// </summary>
        private void LoadReleaseMode(String[] RelMode, string currentselection = "")
        {
            string path = "";
            if (ReleaseSettingMode != null)
            {
                ReleaseSettingMode.Clear();
            }
            foreach (String str in RelMode)
            {
                if (str != null)
                {
                    path = strUri.Replace("ImageName", "Release" + str + ".png");
                    if (!string.IsNullOrEmpty(currentselection.Trim()) && currentselection == str.Trim())
                    {
                        SetReleaseProperty(str, path, true);
                        ReleaseModeSubText = UpdateReleaseModeSubText(currentselection);
                    }
                    else
                    {
                        SetReleaseProperty(str, path, false);
                    }
                }
            }
            this.raisePropertyChange("ReleaseSettingMode");
        }

        /// <summary>
        /// Loads the exposure and flash compensation values first. Then, on the UI thread, it
        /// recomputes their scale geometry, which queries both capabilities again. obj is not used.
        /// </summary>
        public void LoadExpouserAndLightAdj(object obj = null)
        {
            LoadExposureComp();
            LoadLightAdj();

            Application.Current.Dispatcher.Invoke(() =>
            {

                UpdateExpouserLightAdjUI();
            });
        }

        private void UpdateExpouserLightAdjUI()
        {
            // Writes the shared CurrentIndex field; only the value list is used here.
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out string[] exposureValues, "ExposureComp");
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError && exposureValues != null)
            {
                // The first two entries are taken as adjacent steps, and divident is the number of
                // steps per unit. For "-3" then "-2.5", 1/(-0.5) = -2, which is negated to 2; for
                // "-3" then "-2" it is 1.
                string Max = exposureValues[0];
                string Min = exposureValues[1];
                int centerPosition = Array.FindIndex(exposureValues, m => m == "0");
                double divident = System.Math.Round(1 / (Convert.ToDouble(Max, CultureInfo.InvariantCulture) - Convert.ToDouble(Min, CultureInfo.InvariantCulture))) * -1;
                int steps = exposureValues.Length;
                // Each step's width is the slider width minus 3.5 per step, divided by the step
                // count. For example, a width of 350 with 31 steps gives (350 - 108.5) / 31 ≈
                // 7.79.
                double width = Convert.ToDouble(Exposuresliderwidth - ((double)steps * 3.5)) / Convert.ToDouble(steps);
                // In movie live view the width grows by a fixed amount that depends on the steps
                // per unit: 3.85 for 1, 0.5 for 2 and 0.05 for 3.
                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    if (Convert.ToInt32(divident) == 1)
                        width += 3.85;
                    else if (Convert.ToInt32(divident) == 2)
                        width += .50;
                    else if (Convert.ToInt32(divident) == 3)
                        width += .05;
                }
                // centerPosition is the index of "0", or -1 when the list has no "0".
                RectEvent?.Invoke(centerPosition, width, steps, Convert.ToInt32(divident), "Exposure");
            }

            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out string[] lightValues, "FlashComp");
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError && lightValues != null)
            {
                string Max = lightValues[0];
                string Min = lightValues[1];
                int centerPosition = Array.FindIndex(lightValues, m => m == "0");
                double divident = System.Math.Round(1 / (Convert.ToDouble(Max, CultureInfo.InvariantCulture) - Convert.ToDouble(Min, CultureInfo.InvariantCulture))) * -1;
                int steps = lightValues.Length;
                // Flash uses a per-step margin of 1.55 when there are two steps per unit and 3
                // otherwise, and reports under "Dimming".
                double FlashCorrRectangle = divident == 2 ? 1.55 : 3;
                double width = Convert.ToDouble(Lightsliderwidth - ((double)steps * FlashCorrRectangle)) / Convert.ToDouble(steps);
                RectEvent?.Invoke(centerPosition, width, steps, Convert.ToInt32(divident), "Dimming");
            }

        }

        /// <summary>
        /// Loads the exposure compensation list into the slider and its range labels. It also loads
        /// the step and centre data from GetStepSizeAndCenterPosition, which runs before
        /// getCapResult is checked. obj, when given, is the shown text of the value to select.
        /// </summary>
        public void LoadExposureComp(object obj = null)
        {
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out string[] exposureValues, "ExposureComp");
            int steps, centerPosition;
            GetStepSizeAndCenterPosition(exposureValues, out steps, out centerPosition);
            ExposureSteps = steps;
            ExposureCenterPosition = centerPosition;
            if (obj != null)
            {
                ECompValueRounded = new List<string>();
                foreach (string s in exposureValues)
                {
                    // Each value is written with one decimal and a "+" for positives: "0.3" gives
                    // "+0.3", "-1" gives "-1.0" and "0" gives "0.0". Parsing uses the invariant
                    // culture but the formatting uses the current culture, so obj must use that
                    // separator. Text with no match gives -1.
                    string temp = Convert.ToDouble(s, CultureInfo.InvariantCulture).ToString("0.0");
                    if (Convert.ToDouble(s, CultureInfo.InvariantCulture) > 0)
                        temp = "+" + temp;
                    ECompValueRounded.Add(temp);
                }
                CurrentIndex = ECompValueRounded.IndexOf(obj.ToString().Trim());
            }
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                // LoadExposureValue receives the list before the other properties are set from it.
                LoadExposureValue(exposureValues);
                ExposureAdjvalue = exposureValues;
                ExposureValue = exposureValues[CurrentIndex];
                ExposureCount = exposureValues.Length - 1;
                ExposureMaximum = ExposureCount;
                // get_ExposureComp is true only while the slider position is being written.
                get_ExposureComp = true;
                Slider_ExposureAdj = CurrentIndex;
                get_ExposureComp = false;
                // The labels take the last and first entries with one decimal, and only the
                // maximum gets a "+". For example, "5" gives "+5.0" and "-5" gives "-5.0".
                MaxExposure = (Convert.ToDouble(exposureValues[ExposureMaximum], CultureInfo.InvariantCulture) > 0 ? "+" : "") + (Convert.ToDouble(exposureValues[ExposureMaximum], CultureInfo.InvariantCulture).ToString("0.0"));
                MinExposure = (Convert.ToDouble(exposureValues[0], CultureInfo.InvariantCulture).ToString("0.0"));
            }
        }

        /// <summary>
        /// Same flow as LoadExposureComp, applied to flash compensation. The differences are that
        /// there is no LoadExposureValue call and the range labels are parsed with the current
        /// culture.
        /// </summary>
        public void LoadLightAdj(object obj = null)
        {
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out string[] lightValues, "FlashComp");
            int steps, centerPosition;
            GetStepSizeAndCenterPosition(lightValues, out steps, out centerPosition);
            FlashSteps = steps;
            FlashCenterPosition = centerPosition;
            if (obj != null)
            {
                ELightAdjValueRounded = new List<string>();
                foreach (string s in lightValues)
                {
                    string temp = Convert.ToDouble(s, CultureInfo.InvariantCulture).ToString("0.0");
                    if (Convert.ToDouble(s, CultureInfo.InvariantCulture) > 0)
                        temp = "+" + temp;
                    ELightAdjValueRounded.Add(temp);
                }
                CurrentIndex = ELightAdjValueRounded.IndexOf(obj.ToString().Trim());
            }
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                LightAdjvalue = lightValues;
                LighAdjMaximum = lightValues.Length - 1;
                LACOUNT = LighAdjMaximum;
                // get_FlashComp is raised only around the slider write, like get_ExposureComp.
                get_FlashComp = true;
                Slider_LightAdjValue = CurrentIndex;
                get_FlashComp = false;
                MaxLightAdj = (Convert.ToDouble(lightValues[LighAdjMaximum]) > 0 ? "+" : "") + (Convert.ToDouble(lightValues[LighAdjMaximum]).ToString("0.0"));
                MinLightAdj = (Convert.ToDouble(lightValues[0]).ToString("0.0"));
            }
        }

        /// <summary>
        /// Rebuilds CameraSettingMode with one entry per mode, each with the image path
        /// "&lt;mode&gt;Mode.png" from the strUri template and its icon. The entry equal to
        /// currentselection (after trimming the entry) gets the converted image and is checked, and
        /// it also runs ValidateMode and the sub-text update. Unlike the release list, there is no
        /// null check. The notification is raised once, at the end.
        /// </summary>
        private void LoadSettingMode(string[] SettingMode, string currentselection = "")
        {
            CameraSettingMode.Clear();

            string path = "";
            foreach (String setmodes in SettingMode)
            {
                path = strUri.Replace("ImageName", setmodes + "Mode.png");
                if (!string.IsNullOrEmpty(currentselection.Trim()) && currentselection == setmodes.Trim())
                {
                    path = ConvertWhitetoBlackImage(path, true);
                    CameraSettingMode.Add(new SettingMode { Name = path, IscheckedMode = true, IconShape = GetModeIconFromModeName(setmodes) });

                    ValidateMode();
                    ExpModeSubText = UpdateExposureModeSubText(setmodes);
                }
                else
                {
                    CameraSettingMode.Add(new SettingMode { Name = path, IscheckedMode = false, IconShape = GetModeIconFromModeName(setmodes) });
                }
            }
            this.raisePropertyChange("CameraSettingMode");
        }

        public void LoadSettingMode(object obj = null)
        {
            // The local CurrentIndex hides the shared field. obj, when given, is the index to
            // select; it is applied before the success check and again inside it, with the same
            // value.
            getCapResult = bellerioManager.GetCapability(out int CurrentIndex, out string[] Settingmode, "SettingMode");
            if (obj != null)
            {
                CurrentIndex = Convert.ToInt32(obj);
            }
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                if (obj != null)
                {
                    CurrentIndex = Convert.ToInt32(obj);
                }
                // The list is rebuilt on the UI thread, and an out-of-range index rebuilds it with
                // nothing selected.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (CurrentIndex < Settingmode.Length)
                    {
                        LoadSettingMode(Settingmode, Settingmode[CurrentIndex]);
                    }
                    else
                    {
                        LoadSettingMode(Settingmode);
                    }
                });

                ExposureModeValue = Settingmode;
                // After the rebuild, an out-of-range index leaves the shown mode text, image and
                // icon unchanged.
                if (CurrentIndex >= Settingmode.Length)
                {
                    return;
                }
                string path = Environment.CurrentDirectory;
                var ValueString = Settingmode[CurrentIndex];
                Isvisible_TxtBlk_TextModeNon = Visibility.Hidden;
                TxtBlk_TextModeNon = ValueString;
                // ValueString becomes a file path under the working directory,
                // <dir>\Images\<mode>Mode.png, which is passed to RdiBtn_Mode_Checked only when
                // obj is given. The shown ModeImage is built from the strUri template instead.
                ValueString = path + "\\Images\\" + ValueString + "Mode.png";
                if (obj != null)
                {
                    RdiBtn_Mode_Checked(ValueString);
                }
                Uri myUri = new Uri(strUri.Replace("ImageName", TxtBlk_TextModeNon + "Mode.png"), UriKind.RelativeOrAbsolute);
                ModeImage = new BitmapImage(myUri);
                // Frozen so the bitmap can be read from other threads; TextDisableColor then runs
                // for "ExposureMode".
                ModeImage.Freeze();
                ModeIcon = GetModeIconFromModeName(Settingmode[CurrentIndex]);
                TextDisableColor("ExposureMode");
            }
        }
    }
}
