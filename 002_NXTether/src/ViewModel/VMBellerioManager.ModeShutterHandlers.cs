/*
 * Handles the commands from the camera-setting toggles and from the choices inside the settings
 * popup sModeDlg. Checking a toggle places and shows the popup, selects a panel, moves the slider
 * marker margin and clears the checked flags of the other toggles; unchecking or clicking again
 * hides the panel. Mode and white-balance choices are written with bellerioManager.SetCapability
 * and then read back with GetCapability. The icons, texts and the "_Black" image variant that
 * marks the selected list entry therefore follow the camera's actual value. Unless ActionUndoRedo
 * is set, changes are registered as AddAction, and the OnUndoRedo methods replay stored values
 * through the same handlers.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Annotations;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Interop;
using Newtonsoft.Json;
using Microsoft.Win32;
using System.Timers;
using NXTether.Model;
using System.Windows.Resources;
using Timer = System.Timers.Timer;

using NXTether.Views;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        
        #region *** EVENTS ***

        private void TglBtn_ExposureAdj_Checked(object obj)
        {
            
            // When CheckPanelVisibility("Setting") returns true, PopupPosition places the popup
            // and SettingWindowdefaultPosition records that. Otherwise the popup is only aligned
            // horizontally with the main window.
            var setVisible = CheckPanelVisibility("Setting");
            if (setVisible)
            {
                PopupPosition("SetttingWindow");
                SettingWindowdefaultPosition = true;
            }
            else
            {
                NxTetherLayout.MaintainHorizontalAlignment(sModeDlg, System.Windows.Application.Current.MainWindow);
                SettingWindowdefaultPosition = false;
            }
            ExpouserComp = true;
            setEditToggleStatus(CurrentEditToggleStatus.Exposure);
            showSettingsMode(VMBellerioManager.CurrentEditToggleStatus.Exposure);
            ShowSettingPanel(CurrentEditToggleStatus.Exposure);
            // WBMode_Checked makes these three white-balance sub-panels visible for auto,
            // fluorescent and colour temperature, so they are hidden here to keep none of them
            // shown with the exposure panel.
            sModeDlg.WBAuto.Visibility = Visibility.Collapsed;
            sModeDlg.WBFlourascent.Visibility = Visibility.Collapsed;
            sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
            Double lExpSliderValue = Convert.ToDouble(Slider_ExposureAdj);
            // Thickness is a struct, so this is a copy. The new Left takes effect only when the
            // copy is assigned back to OldExposureValue_Margin.
            Thickness ExposureAdjMargin = OldExposureValue_Margin;

            String[] plElements;
            // Reads the exposure-compensation list and stores the camera's index in the shared
            // CurrentIndex. With no list, the handler returns here, before the other toggles are
            // cleared, before the popup is shown and before IscheckedExposure is set.
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out plElements, ENkMAIDCapability.kNkMAIDCapability_ExposureComp);
            if (plElements == null)
            {
                return;
            }
            // The step size comes from the first two entries, so the list must hold at least two.
            var MinusValue = plElements[0];
            var strValue = plElements[1];

            // Position of the "0" entry, or -1 if the list has none; it is passed on to RectEvent.
            int Zeroindex = Array.FindIndex(plElements, m => m == "0");
            Double stepsPerEv = Math.Round(1 / (Convert.ToDouble(MinusValue) - Convert.ToDouble(strValue))) * -1;
            var plElementsCount = plElements.Length;
            // Width left after 3.5 per entry; it is later divided by the entry count. For example,
            // a slider width of 400 with 31 entries gives 400 - 108.5 = 291.5, and 291.5 / 31 ≈
            // 9.40 per entry.
            Double ev = Exposuresliderwidth - plElements.Length * 3.5;
            // Marker step per slider unit is 298 divided by ExposureCount at 2 steps per EV, and
            // 300 divided by it otherwise. With ExposureCount 30 and slider value 15 at 3 steps
            // per EV, the width is 10 and Left becomes 15 × 10 - 1 = 149.
            Double width = Convert.ToDouble(stepsPerEv == 2 ? 298 : 300) / Convert.ToDouble(ExposureCount);
            // The 1.55 offset applies only to 1 step per EV in movie view; 1 step per EV in photo
            // view falls through to the final case, which subtracts 1.
            if (stepsPerEv == 1 && bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
            {
                ExposureAdjMargin.Left = lExpSliderValue * width - 1.55;
            }
            else if (stepsPerEv == 2)
            {
                ExposureAdjMargin.Left = lExpSliderValue * width;
            }
            else
            {
                ExposureAdjMargin.Left = lExpSliderValue * width - 1;
            }
            OldExposureValue_Margin = ExposureAdjMargin;
            Double extraWidth = ev / plElements.Length;
            // Only the movie view adjusts the per-entry width, by an amount that depends on the
            // step count; photo view passes it on unchanged.
            if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
            {
                if (Convert.ToInt32(stepsPerEv) == 1)
                {
                    extraWidth = extraWidth + 3.85;
                }
                else if (Convert.ToInt32(stepsPerEv) == 2)
                {
                    extraWidth += 0.5;
                }
                else if (Convert.ToInt32(stepsPerEv) == 3)
                {
                    extraWidth += 0.05;
                }
            }
            // ?.Invoke skips the call when nothing is subscribed.
            RectEvent?.Invoke(Zeroindex, extraWidth, plElements.Length, Convert.ToInt32(stepsPerEv), "Exposure");
            sModeDlg.ShowInTaskbar = false;
            {
                // Clears the other toggles so only the exposure toggle stays checked.
                Ischecked_TglBtn_ShutterSpeed = false;
                Ischecked_TglBtn_Apeture = false;
                Ischecked_TglBtn_ISO = false;
                Ischecked_TglBtn_Mode = false;
                Ischecked_TglBtn_WB = false;
                Ischecked_TglBtn_LightAdj = false;
                Ischecked_TglBtn_ReleaseMode = false;
                Ischecked_TglBtn_Interval = false;
                Ischecked_TglBtn_AEL = false;
                Ischecked_TglBtn_SaveMedia = false;
                Ischecked_TglBtn_Camera = false;
            }
            sModeDlg.Visibility = Visibility.Visible;
            IscheckedExposure = true;
            isCloseConnectionPanel = true;
            // The Unchecked handler sets isCloseSettingPanel back to true.
            isCloseSettingPanel = false;
        }

        /// <summary>
        /// Clears the exposure flags and resets the button but leaves the popup as it is;
        /// TglBtn_ExposureAdj_Click is what hides it.
        /// </summary>
        private void TglBtn_ExposureAdj_Unchecked(object obj)
        {
            IscheckedExposure = false;
            ExpouserComp = false;
            ResetSettingbutton(CurrentEditToggleStatus.Exposure);
            isCloseSettingPanel = true;
        }
        
        private void TglBtn_ExposureAdj_Click(object obj)
        {
            // Acts only when the exposure panel is still visible while IscheckedExposure is
            // already false, which is the state the Unchecked handler leaves. A click that checks
            // the toggle does nothing here.
            if (sModeDlg.ExposureAdj_Panel.Visibility == Visibility.Visible && !IscheckedExposure)
            {
                ExpouserComp = false;
                sModeDlg.Visibility = Visibility.Hidden;
                ResetSettingbutton(CurrentEditToggleStatus.Exposure);
            }
        }
        #endregion EVENTS

        #region ----- Setting dialog ----------------------
        private void RdiBtn_Mode_Checked(object obj)
        {
            // Any exception thrown in the body is caught and discarded. A failed lookup or
            // conversion therefore ends the handler without a message, and CameraSettingMode may
            // already have been cleared.
            try
            {
                int plElement;
                String[] plElements;
                // Reads the current mode before changing it. The index is kept in
                // ExposureModeCurrent and, unless an undo or redo is being replayed, registered as
                // an AddAction.
                getCapResult = bellerioManager.GetCapability(out plElement, out plElements, ENkMAIDCapability.kNkMAIDCapability_SettingMode);
                ExposureModeCurrent = plElement.ToString();
                if (!ActionUndoRedo && plElement >= 0)
                {
                    var mode = plElement.ToString();
                    RegisterAction(new AddAction("ExposureMode", mode));
                }
                String strPath = Environment.CurrentDirectory + "\\Images\\";
                // obj is an image path whose file name ends in "Mode.png"; stripping that suffix
                // gives the mode text, so "...\Images\XMode.png" yields "X".
                var modevalue = System.IO.Path.GetFileName(Convert.ToString(obj)).Replace("Mode.png", "");
                if (plElements == null)
                {
                    return;
                }
                // Writes the index of the entry whose text equals the mode text. If none matches,
                // nothing is written, and the read-back below shows the unchanged camera mode.
                for (int inc = 0; inc < plElements.Length; inc++)
                {
                    if (modevalue == plElements[inc])
                    {
                        setCapResult = bellerioManager.SetCapability(ENkMAIDCapability.kNkMAIDCapability_SettingMode, Convert.ToUInt32(inc), 0);
                        break;
                    }
                }
                // Reads the mode back so the icon, image and list reflect what the camera holds
                // rather than what was requested; obj and modevalue are then rebuilt from that
                // value.
                getCapResult = bellerioManager.GetCapability(out plElement, out plElements, ENkMAIDCapability.kNkMAIDCapability_SettingMode);
                var ModeValue = plElements[plElement];
                ModeIcon = GetModeIconFromModeName(ModeValue);
                obj = Environment.CurrentDirectory + "\\Images\\" + ModeValue + "Mode.png";
                strPath = Environment.CurrentDirectory + "\\Images\\";
                modevalue = System.IO.Path.GetFileName(Convert.ToString(obj)).Replace("Mode.png", "");
                // Snapshot taken before Clear, so the loop can rebuild CameraSettingMode from it
                // in the same order, with IscheckedMode set on the entries whose file name matches
                // the mode.
                ObservableCollection<SettingMode> temp = new ObservableCollection<SettingMode>(CameraSettingMode);
                CameraSettingMode.Clear();
                String modeName = System.IO.Path.GetFileName(Convert.ToString(obj));
                // strUri is a template; its "ImageName" placeholder is replaced with the mode's
                // image file name.
                String strUri = this.strUri.Replace("ImageName", modevalue + "Mode.png");

                string result = ConvertWhitetoBlackImage(strUri, true);

                this.ModeImage = new BitmapImage(new Uri(result, UriKind.Absolute));
                String imagename = String.Empty;
                foreach (var item in temp)
                {
                    string FileName = System.IO.Path.GetFileName(Convert.ToString(item.Name));
                    // modeName is converted again on each pass: with false when the mode toggle is
                    // checked and the name already contains "Black", and with true otherwise. The
                    // comparison below strips "_Black" from both sides, so either variant matches.
                    if (Ischecked_TglBtn_Mode && (!string.IsNullOrEmpty(modeName) && modeName.Contains("Black")))
                    {
                        modeName = ConvertWhitetoBlackImage(modeName, false);
                    }
                    else
                    {
                        modeName = ConvertWhitetoBlackImage(modeName, true);
                    }
                    if (!(String.IsNullOrEmpty(modeName.Trim()))
                        && modeName.Replace("_Black", "") == FileName.Replace("_Black", ""))
                    {
                        // The matching entry is converted with true, marked checked and used to
                        // update ExpModeSubText; every other entry is converted with false and
                        // left unmarked.
                        imagename = ConvertWhitetoBlackImage(Convert.ToString(item.Name), true);
                        CameraSettingMode.Add(new SettingMode() { Name = imagename, IscheckedMode = true, IconShape = item.IconShape });
                        ExpModeSubText = UpdateExposureModeSubText(modevalue);
                    }
                    else
                    {
                        imagename = (string)ConvertWhitetoBlackImage(Convert.ToString(item.Name), false);
                        CameraSettingMode.Add(new SettingMode() { Name = imagename, IscheckedMode = false, IconShape = item.IconShape });
                    }
                }
                raisePropertyChange("CameraSettingMode");
                for (int i = 0; i < CameraSettingMode.Count; i++)
                {
                    if (modevalue == (System.IO.Path.GetFileName(CameraSettingMode[i].Name).Replace("Mode_Black.png", "").Replace("_Black.png", "")))
                    {
                        break;
                    }
                }
                // The mode text block shows the mode text in opaque black, and
                // bellerioManager.ExposureModeCountUp receives the same text.
                Isvisible_Txt_ReleaseModeNon = Visibility.Hidden;
                TxtBlk_TextModeNon = modevalue;
                _TxtBlk_TextModeNon_fgColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000000"));
                TxtBlk_TextModeNon_fgColor = _TxtBlk_TextModeNon_fgColor;
                bellerioManager.ExposureModeCountUp(modevalue);
            }
            catch (Exception)
            {
            }
        }

        private void WBMode_Checked(object parameter)
        {
            int plIndex;
            String[] plElements;
            getCapResult = bellerioManager.GetCapability(out plIndex, out plElements, ENkMAIDCapability.kNkMAIDCapability_WhiteBalance);
            // With no white-balance list, the handler returns before parameter is read.
            if (plElements == null)
            {
                return;
            }
            // parameter is a two-element object array: [0] is an image file name and [1] is a mode
            // text. When the image name is set, the choice is made by image name; otherwise it is
            // made by text.
            object[] wbImgNameandModebtnText = (object[])parameter;
            String wbModeImgName = (String)wbImgNameandModebtnText[0];
            String WbModeText = (String)wbImgNameandModebtnText[1];
            if (!String.IsNullOrEmpty(wbModeImgName))
            {
                Int32 j = -1;
                String strPath = Environment.CurrentDirectory + "\\Images\\";
                var imageName = System.IO.Path.GetFileName(Convert.ToString(wbModeImgName));
                var imgNameWithoutExt = System.IO.Path.GetFileNameWithoutExtension(Convert.ToString(wbModeImgName));
                String strUri = this.strUri.Replace("ImageName", imgNameWithoutExt + ".png");
                var imgName = System.IO.Path.GetFileName(Convert.ToString(wbModeImgName).Replace("_Black", ""));

                // Marks entries by file name. The entry whose name without "_Black.png" matches
                // the chosen image gets the "_Black.png" variant, and is checked if it was not;
                // every other entry loses the suffix. Checked flags of the other entries are
                // settled by the final pass at the end of the method.
                foreach (WBMode item in WBModeList)
                {
                    var wbText = System.IO.Path.GetFileName(item.WBName).Replace("_Black.png", "");
                    if (item.Ischecked == true && imgName.Replace(".png", "") == wbText)
                    {
                        if (!item.WBName.Contains("_Black.png"))
                        {
                            item.WBName = item.WBName.Replace(".png", "_Black.png");
                        }
                    }
                    else if (imgName == wbText)
                    {
                        if (!item.WBName.Contains("_Black.png"))
                        {
                            item.WBName = item.WBName.Replace(".png", "_Black.png");
                            item.Ischecked = true;
                        }
                    }
                    else
                    {
                        item.WBName = item.WBName.Replace("_Black.png", ".png");
                    }
                }
                raisePropertyChange("WBModeList");
                // Clears the displayed white-balance text; this branch does not set it again.
                var txt = Txt_WBModeText = String.Empty;
                // When WBModeValue is null, j stays -1 and nothing is written to the camera.
                if (WBModeValue != null)
                {
                    var wbModeName = imgNameWithoutExt.Replace("_Black", "");
                    // Turns an image base name into the camera's text. "WB_Preset3" with a space
                    // inserted at 9 becomes "WB_Preset 3", and "WB_ColorTemperature" with a space
                    // at 8 becomes "WB_Color Temperature". The "WB_" prefix is removed before the
                    // lookup.
                    switch (wbModeName)
                    {
                        case "WB_Preset1":
                            imgNameWithoutExt = wbModeName.Insert(9, " ");
                            break;
                        case "WB_Preset2":
                            imgNameWithoutExt = wbModeName.Insert(9, " ");
                            break;
                        case "WB_Preset3":
                            imgNameWithoutExt = wbModeName.Insert(9, " ");
                            break;
                        case "WB_Preset4":
                            imgNameWithoutExt = wbModeName.Insert(9, " ");
                            break;
                        case "WB_Preset5":
                            imgNameWithoutExt = wbModeName.Insert(9, " ");
                            break;
                        case "WB_Preset6":
                            imgNameWithoutExt = wbModeName.Insert(9, " ");
                            break;
                        case "WB_ColorTemperature":
                            imgNameWithoutExt = wbModeName.Insert(8, " ");
                            break;
                        default:
                            imgNameWithoutExt = wbModeName;
                            break;
                    }
                    // Removing "WB_" here would give "Sameasphotosettings", which does not equal
                    // the camera's text, so this entry is looked up by its full text.
                    if (imgNameWithoutExt == "WB_Sameasphotosettings")
                    {
                        j = Array.FindIndex(plElements, m => m == "Same as photo settings");
                    }
                    else
                    {
                        j = Array.FindIndex(plElements, m => m == imgNameWithoutExt.Replace("WB_", ""));
                    }
                }
                // WB_ValueChanged runs only for a found index, and the icon path and icon change
                // only when it returns true. The path is converted with true while the
                // white-balance toggle is checked, and with false otherwise.
                if (j >= 0 && WB_ValueChanged(j, plIndex))
                {
                    if (Ischecked_TglBtn_WB)
                    {
                        WBImgPath = ConvertWhitetoBlackImage(Convert.ToString(strUri.Replace("_Black", "")), true);
                    }
                    else
                    {
                        WBImgPath = ConvertWhitetoBlackImage(Convert.ToString(strUri.Replace("_Black", "")), false);
                    }
                    WhiteBalanceIcon = GetWhiteBalanceIcon(plElements[j]);
                }

                imgNameWithoutExt = imgNameWithoutExt.Replace("_Black", "");
                // Reads the camera back so the state and the visible sub-panel follow the value
                // the camera now holds, not the one requested.
                getCapResult = bellerioManager.GetCapability(out plIndex, out plElements, ENkMAIDCapability.kNkMAIDCapability_WhiteBalance);
                if (getCapResult == ResultStatus.NkMAIDResult_NoError && plElements != null && plElements.Length > 0 && plIndex >= 0 && plIndex < plElements.Length)
                {
                    WhiteBalanceState = plElements[plIndex];
                }
                if (getCapResult == ResultStatus.NkMAIDResult_NoError)
                {
                    imgNameWithoutExt = "WB_" + plElements[plIndex];
                }
                // "WB_Color Temperature" keeps the space of the camera text. "WB_Auto",
                // "WB_Fluorescent" and that value each show their own sub-panel, and any other
                // value hides all three.
                if (imgNameWithoutExt == "WB_Auto")
                {
                    sModeDlg.WBAuto.Visibility = Visibility.Visible;
                    sModeDlg.WBFlourascent.Visibility = Visibility.Collapsed;
                    sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
                }
                else if (imgNameWithoutExt == "WB_Fluorescent")
                {
                    sModeDlg.WBAuto.Visibility = Visibility.Collapsed;
                    sModeDlg.WBFlourascent.Visibility = Visibility.Visible;
                    sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
                }
                else if (imgNameWithoutExt == "WB_Color Temperature")
                {
                    sModeDlg.WBAuto.Visibility = Visibility.Collapsed;
                    sModeDlg.WBFlourascent.Visibility = Visibility.Collapsed;
                    sModeDlg.WBKelvin.Visibility = Visibility.Visible;
                }
                else
                {
                    sModeDlg.WBAuto.Visibility = Visibility.Collapsed;
                    sModeDlg.WBFlourascent.Visibility = Visibility.Collapsed;
                    sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                foreach (WBMode item in WBModeList)
                {
                    // On the text path, an entry is checked exactly when its WBModeText equals the
                    // given text, and only that entry keeps the "_Black.png" variant.
                    item.Ischecked = (WbModeText == item.WBModeText);
                    if (item.Ischecked)
                    {
                        if (!item.WBName.Contains("_Black.png"))
                        {
                            item.WBName = item.WBName.Replace(".png", "_Black.png");
                        }
                    }
                    else
                    {
                        item.WBName = item.WBName.Replace("_Black.png", ".png");
                    }
                }
                raisePropertyChange("WBModeList");
                // WBImgPath is cleared, and the icon is set from the camera text below instead.
                WBImgPath = null;
                {
                    // Button texts are first mapped to camera texts; for example, "PRE2" becomes
                    // "Preset 2". A text with no match gives -1 and leaves the camera, the text
                    // and the icon unchanged.
                    int wBmodeArrayValue = Array.FindIndex(plElements, m => m == GetConvertedWBmodeText(WbModeText));
                    if (wBmodeArrayValue >= 0 && WB_ValueChanged(wBmodeArrayValue, plIndex))
                    {
                        Txt_WBModeText = WbModeText;
                        WhiteBalanceIcon = GetWhiteBalanceIcon(plElements[wBmodeArrayValue]);
                        WhiteBalanceState = plElements[wBmodeArrayValue];
                    }
                    // Only the auto sub-panel can be shown from this path; any other text hides
                    // all three.
                    if (WbModeText == "AUTO")
                    {
                        sModeDlg.WBAuto.Visibility = Visibility.Visible;
                        sModeDlg.WBFlourascent.Visibility = Visibility.Collapsed;
                        sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        sModeDlg.WBAuto.Visibility = Visibility.Collapsed;
                        sModeDlg.WBFlourascent.Visibility = Visibility.Collapsed;
                        sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
                    }
                }
            }
            // While an undo or redo is replayed, ActionUndoRedo suppresses registration, so the
            // replay is not recorded again.
            if (!ActionUndoRedo && !string.IsNullOrEmpty(WBImgPathCurrent))
            {
                RegisterAction(new AddAction("WBMode", WBImgPathCurrent));
            }
            // The final pass sets each entry's checked flag to whether its position equals the
            // camera's current index, which assumes WBModeList is in the same order as the
            // camera's list. Only entries whose flag differs are written.
            Int32 currentWbType;
            bellerioManager.GetCapability(out currentWbType, out plElements, ENkMAIDCapability.kNkMAIDCapability_WhiteBalance);
            for (int k = 0; k < WBModeList.Count; k++)
            {
                if (k >= 0 && k < WBModeList.Count && WBModeList[k].Ischecked != (k == currentWbType))
                {
                    WBModeList[k].Ischecked = (k == currentWbType);
                }
            }
            raisePropertyChange("WhiteBalanceSelectionName");
        }

        /// <summary>
        /// Maps the short button texts AUTO and PRE1 to PRE6 to the camera's texts, for example
        /// "PRE4" to "Preset 4". Any other text is returned unchanged, and null comes back as null.
        /// </summary>
        private string GetConvertedWBmodeText(string text)
        {
            if (text == "AUTO")
            {
                text = "Auto";
            }
            else if (text == "PRE1")
            {
                text = "Preset 1";
            }
            else if (text == "PRE2")
            {
                text = "Preset 2";
            }
            else if (text == "PRE3")
            {
                text = "Preset 3";
            }
            else if (text == "PRE4")
            {
                text = "Preset 4";
            }
            else if (text == "PRE5")
            {
                text = "Preset 5";
            }
            else if (text == "PRE6")
            {
                text = "Preset 6";
            }
            return text;
        }
        /// <summary>
        /// Rebuilds the two-slot parameter that WBMode_Checked expects: a value containing ".png"
        /// is an image name for slot 0, and anything else is a mode text for slot 1. The array is
        /// cleared afterwards so the next replay sees no stale slot; the first read refreshes
        /// CurrentIndex.
        /// </summary>
        public void WBModeOnUndoRedo(object obj)
        {
            String[] plElements;
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out plElements, ENkMAIDCapability.kNkMAIDCapability_WhiteBalance);
            if (obj.ToString().Contains(".png"))
            {
                WB_Array[0] = obj.ToString();
            }
            else
            {
                WB_Array[1] = obj.ToString();
            }
            WBMode_Checked(WB_Array);
            Array.Clear(WB_Array, 0, 2);
        }

        public void WBAutoModeOnUndoRedo(object obj)
        {
            // Enum.Parse accepts a member name or its number as text and throws ArgumentException
            // for anything else.
            EnumWBAutoProperty = (EnumWBAuto)Enum.Parse(typeof(EnumWBAuto), obj.ToString());
        }

        public void WBFlourescentModeOnUndoRedo(object obj)
        {
            // Stores the camera's current fluorescent index in WBFluoroCurrent before the replayed
            // value is applied, then reloads the fluorescent list.
            int index;
            string[] plElements;
            getCapResult = bellerioManager.GetCapability(out index, out plElements, ENkMAIDCapability.kNkMAIDCapability_WhiteBalanceFluorescent);
            WBFluoroCurrent = index.ToString();
            WBFlourescent_ValueChanged(Convert.ToInt32(obj));
            LoadWBFluorescent(null);
        }

        public void LoadWBKelvinOnUndoRedo(object obj)
        {
            // Replays the stored value by assigning the slider property; Convert.ToInt32 throws
            // FormatException on text that is not a number.
            Slider_ColorTemperature_Value = Convert.ToInt32(obj);
        }

        public void LoadGMKelvinOnUndoRedo(object obj)
        {
            Slider_ColorTemperatureGM_Value = Convert.ToInt32(obj);
        }

        #endregion Setting dialog
        private void TglBtn_ShutterSpeed_Checked(object obj)
        {
            // The popup is placed as for the exposure toggle, but SettingWindowdefaultPosition is
            // left unchanged.
            var setVisible = CheckPanelVisibility("Setting");
            if (setVisible)
            {
                PopupPosition("SetttingWindow");
            }
            else
            {
                NxTetherLayout.MaintainHorizontalAlignment(sModeDlg, System.Windows.Application.Current.MainWindow);
            }
            setEditToggleStatus(CurrentEditToggleStatus.ShutterSpeed);
            ShowSettingPanel(CurrentEditToggleStatus.ShutterSpeed);
            Comm_ButtonExclusionON(ButtonKind.CameraSettingShutterSpeed);
            showSettingsMode(VMBellerioManager.CurrentEditToggleStatus.ShutterSpeed);
            // The marker step is 300 split evenly over SSCOUNT, multiplied by the slider value;
            // with SSCOUNT 50 and slider value 20, the step is 6 and Left becomes 120. Top is
            // reset to 0, and the Thickness copy is written back through
            // OldShutterSpeedValue_Margin.
            Double lExpSliderValue = Convert.ToDouble(Slider_ShutterSpeed_Value);
            Thickness ssSliderMargin = _OldShutterSpeedValue_Margin;
            Double width = Convert.ToDouble(300) / Convert.ToDouble(SSCOUNT);
            ssSliderMargin.Left = (lExpSliderValue * width);
            ssSliderMargin.Top = 0;
            OldShutterSpeedValue_Margin = ssSliderMargin;
            sModeDlg.ShowInTaskbar = false;
            {
                // Clears the other toggles so only the shutter-speed toggle stays checked.
                Ischecked_TglBtn_Mode = false;
                Ischecked_TglBtn_Apeture = false;
                Ischecked_TglBtn_ISO = false;
                Ischecked_TglBtn_WB = false;
                Ischecked_TglBtn_WB = false;
                Ischecked_TglBtn_ExposureAdj = false;
                Ischecked_TglBtn_LightAdj = false;
                Ischecked_TglBtn_ReleaseMode = false;
                Ischecked_TglBtn_Interval = false;
                Ischecked_TglBtn_AEL = false;
                Ischecked_TglBtn_SaveMedia = false;
                Ischecked_TglBtn_Camera = false;
                Focusable_TglBtn_ShutterSpeed = true;
            }
            sModeDlg.Visibility = Visibility.Visible;
            IscheckedShutter = true;
            isCloseConnectionPanel = true;
            isCloseSettingPanel = false;
        }
        private void TglBtn_CameraPanel_Checked(object obj)
        {
                // Shows the camera panel with the main window as its owner and clears the other
                // toggles, including SaveMedia. The shutter-speed and camera toggles are left as
                // they are.
                ShowSettingPanel(CurrentEditToggleStatus.CameraPanel);
                showSettingsMode(VMBellerioManager.CurrentEditToggleStatus.CameraPanel);
                sModeDlg.ShowInTaskbar = false;
                sModeDlg.Owner = System.Windows.Application.Current.MainWindow;
                {
                    Ischecked_TglBtn_Mode = false;
                    Ischecked_TglBtn_Apeture = false;
                    Ischecked_TglBtn_ISO = false;
                    Ischecked_TglBtn_WB = false;
                    Ischecked_TglBtn_WB = false;
                    Ischecked_TglBtn_ExposureAdj = false;
                    Ischecked_TglBtn_LightAdj = false;
                    Ischecked_TglBtn_ReleaseMode = false;
                    Ischecked_TglBtn_Interval = false;
                    Ischecked_TglBtn_AEL = false;
                }
                sModeDlg.Visibility = Visibility.Visible;
                Ischecked_TglBtn_SaveMedia = false;
                sModeDlg.Visibility = Visibility.Visible;
        }

        private void TglBtn_ShutterSpeed_UnChecked(object obj)
        {
            // Unlike the exposure toggle, unchecking here hides the popup directly and then
            // validates the bulb time text box.
            IscheckedShutter = false;
            sModeDlg.Visibility = Visibility.Hidden;
            Focusable_TglBtn_ShutterSpeed = true;
            ValidateTextBoxValue("ShutterSpeedBulb");
            isCloseSettingPanel = true;
        }

        private void TglBtn_ShutterSpeed_Click(object obj)
        {
            // Collapses the setting panel only when the shutter-speed panel is still visible after
            // the toggle was unchecked. Each backing field is written before its property.
            if (sModeDlg.ShutterSpeedPanel.Visibility == Visibility.Visible && !IscheckedShutter)
            {
                _IsVisible_SettingPanel = Visibility.Hidden;
                IsVisible_SettingPanel = _IsVisible_SettingPanel;
                _SutterSpeed_Panel_Height = 0;
                SutterSpeed_Panel_Height = _SutterSpeed_Panel_Height;
                _Isvisible_SettingVisible = Visibility.Hidden;
                Isvisible_SettingVisible = _Isvisible_SettingVisible;
                Focusable_TglBtn_ShutterSpeed = true;
                ValidateTextBoxValue("ShutterSpeedBulb");
            }
        }

        private void TglBtn_Mode_Unchecked(object obj)
        {
            // Hides the panel and the popup, resets the mode button and reloads the mode image
            // from obj converted with false.
            _IsVisible_SettingPanel = Visibility.Hidden;
            IsVisible_SettingPanel = _IsVisible_SettingPanel;
            _Height_Mode_Panel = 0;
            Height_Mode_Panel = _Height_Mode_Panel;
            sModeDlg.Hide();
            _Isvisible_SettingVisible = Visibility.Hidden;
            Isvisible_SettingVisible = _Isvisible_SettingVisible;
            ResetSettingbutton(CurrentEditToggleStatus.Mode);
            ModeImage = new BitmapImage(new Uri(ConvertWhitetoBlackImage((Convert.ToString(obj)), false), UriKind.RelativeOrAbsolute));
            isCloseSettingPanel = true;
        }
        private string GetShutterSpeedvalue(string ssValue)
        {
            // Breaks a fraction over two lines. Any existing "/\n" is removed first, then a value
            // that has a slash and more than 5 characters is rejoined with "/\n". So "1/8000"
            // becomes "1/\n8000", while "1/250" stays as it is. Null or empty input gives an empty
            // string.
            string value = string.Empty;
            if (!(string.IsNullOrEmpty(ssValue)))
            {
                string[] intValue = ssValue.Replace("/\n", string.Empty).Split('/');

                if (intValue.Count() > 1 && ssValue.Length > 5)
                {
                    value = intValue[0] + "/\n" + intValue[1];
                }
                else
                {
                    value = ssValue;
                }
            }
            return value;
        }
        private void ShutterSpeedValueSplit(string ssValue)
        {
            if (!(string.IsNullOrEmpty(ssValue)))
            {
                // Outside bulb mode, Bulb and Time leave the second text untouched; in bulb mode
                // it always reads "Bulb".
                if (!Ischecked_chk_Bulb)
                {
                    if (ssValue != "Bulb" && ssValue != "Time")
                    {
                        TxtBlk_ShutterSpeedValue2 = AddorRemovedoublequote(GetShutterSpeedvalue(ssValue));
                    }
                }
                else
                {
                    TxtBlk_ShutterSpeedValue2 = "Bulb";
                }

                if (!Ischecked_chk_Bulb)
                {
                    ShutterSpeedValue1_Txt = AddorRemovedoublequote(GetShutterSpeedvalue(ssValue));

                    // A saved previous value takes precedence once: it replaces the first text and
                    // is then cleared, with ShutterPreviousIndex reset to -1.
                    if (!String.IsNullOrEmpty(TxtBlk_ShutterSpeedValuePrevious))
                    {
                        ShutterSpeedValue1_Txt = AddorRemovedoublequote(TxtBlk_ShutterSpeedValuePrevious);
                        TxtBlk_ShutterSpeedValuePrevious = String.Empty;
                        ShutterPreviousIndex = -1;
                    }
                }
            }
        }
        private void Slider_ShutterSpeed_ValueChanged(int SliderValue)
        {

            // -1 means no selection and is ignored; any other value must be a valid index into
            // Shutterspeed.
            if (SliderValue != -1)
            {
                if (Shutterspeed != null)
                {
                    var ssvalue = Shutterspeed[SliderValue];
                    // IndexOf returns the first position holding the same text, so index equals
                    // SliderValue unless the list repeats a value.
                    var index = Array.IndexOf(Shutterspeed, ssvalue);
                    // Position of MinShutterspeed in the list, used as the lower limit for the
                    // step buttons.
                    var shutterspeedindex = Convert.ToInt32(Array.IndexOf(Shutterspeed, MinShutterspeed));
                    if (cameraConnected &&
                        !string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2))
                    {
                        if (!Ischeckbulbmode)
                        {
                            // Writes the chosen index to the camera. If that fails for a user
                            // change, the camera's current value is read back, and a camera on
                            // Time is flagged for the Time display. The slider then moves to the
                            // camera's index and the method returns.
                            setCapResult = bellerioManager.SetCapability(ENkMAIDCapability.kNkMAIDCapability_ShutterSpeed, Convert.ToUInt32(index), 0);
                            if (setCapResult != ResultStatus.NkMAIDResult_NoError)
                            {
                                if (ShutterspeedChangedByUser)
                                {
                                    int CurrShtrSpeedIndx;
                                    string[] ShtrSpeedStrings;

                                    if (bellerioManager.GetCapability(out CurrShtrSpeedIndx, out ShtrSpeedStrings, ENkMAIDCapability.kNkMAIDCapability_ShutterSpeed) == ResultStatus.NkMAIDResult_NoError)
                                    {
                                        ShutterspeedChangedByUser = false;
                                        if (ShtrSpeedStrings[CurrShtrSpeedIndx] == "Time")
                                        {
                                            bsetTime = true;
                                            ssvalue = "Time";
                                            IsTimeShootingOnCamera = true;
                                        }
                                        Slider_ShutterSpeed_Value = CurrShtrSpeedIndx;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else if (Ischecked_chk_Bulb && string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2) && IsbulbCheckedfromcamera)
                    {
                        // With bulb checked, no second text and IsbulbCheckedfromcamera set, the
                        // flag is consumed. The minimum speed is kept as the previous value, and
                        // the slider moves to it.
                        IsbulbCheckedfromcamera = false;
                        TxtBlk_ShutterSpeedValuePrevious = Shutterspeed[shutterspeedindex];
                        ShutterPreviousIndex = shutterspeedindex;
                        SetShutterSpeedbuttonState(ssvalue);
                        Slider_ShutterSpeed_Value = shutterspeedindex;
                        return;
                    }
                    if (!Ischecked_chk_Bulb)
                    {
                        // Outside bulb mode, a Bulb or Time slot shows the previous speed. The
                        // exception is Time, which is shown once when bsetTime was set by the
                        // read-back above.
                        if (ssvalue == "Bulb" || ssvalue == "Time")
                        {
                            if (cameraConnected)
                            {
                                if (!string.IsNullOrEmpty(TxtBlk_ShutterSpeedValuePrevious) && TxtBlk_ShutterSpeedValuePrevious != "Bulb" && TxtBlk_ShutterSpeedValuePrevious != "Time")
                                {
                                    ShutterSpeedValue1_Txt = AddorRemovedoublequote(TxtBlk_ShutterSpeedValuePrevious.Replace("/\n", ""));
                                }

                                if (ssvalue == "Time" && bsetTime)
                                {
                                    ShutterSpeedValue1_Txt = "Time";
                                    TxtBlk_ShutterSpeedValue2 = "Time";
                                    bsetTime = false;
                                }
                                else
                                {
                                    TxtBlk_ShutterSpeedValue2 = AddorRemovedoublequote(GetShutterSpeedvalue(ShutterSpeedValue1_Txt));
                                }


                            }
                        }
                    }

                    // On the Bulb slot in bulb mode, both texts show Bulb, with AllowRegister
                    // cleared around the second assignment. The minimum speed is kept as the
                    // previous value if none is saved.
                    if (Ischecked_chk_Bulb && ssvalue == "Bulb" && !string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2))
                    {
                        ShutterSpeedValue1_Txt = "Bulb";
                        AllowRegister = false;
                        TxtBlk_ShutterSpeedValue2 = "Bulb";
                        AllowRegister = true;
                        if (String.IsNullOrEmpty(TxtBlk_ShutterSpeedValuePrevious))
                        {
                            TxtBlk_ShutterSpeedValuePrevious = Shutterspeed[shutterspeedindex];
                            ShutterPreviousIndex = shutterspeedindex;
                            ShutterSpeedValue1_Txt = AddorRemovedoublequote(TxtBlk_ShutterSpeedValuePrevious.Replace("\n", ""));
                        }

                    }
                    else if (ssvalue == "Time" && bsetTime)
                    {
                        ShutterSpeedValue1_Txt = "Time";
                        TxtBlk_ShutterSpeedValue2 = "Time";
                        bsetTime = false;
                    }
                    else if (ssvalue != "Bulb" && ssvalue != "Time")
                    {
                        if (Ischecked_chk_Bulb)
                        {
                            TxtBlk_ShutterSpeedValue2 = "Bulb";
                            ShutterSpeedValue1_Txt = "Bulb";
                        }
                        else
                        {

                            ShutterSpeedValue1_Txt = AddorRemovedoublequote(ssvalue);
                            // AllowRegister is cleared only when the text being replaced is Bulb,
                            // and this method does not set it back.
                            if (TxtBlk_ShutterSpeedValue2 == "Bulb")
                            {
                                AllowRegister = false;
                            }
                            TxtBlk_ShutterSpeedValue2 = AddorRemovedoublequote(GetShutterSpeedvalue(ssvalue));
                        }
                    }
                    else if (ssvalue == "Bulb" && Ischecked_chk_Bulb && string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2) && Shutterspeed.Length==1)
                    {
                        // A list holding only Bulb, with an empty second text in bulb mode, still
                        // shows Bulb.
                        TxtBlk_ShutterSpeedValue2 = "Bulb";
                        ShutterSpeedValue1_Txt = "Bulb";
                    }
                    if (Slider_ShutterSpeed_Value != -1)
                    {
                        // When the list starts with Time or Bulb, button states are computed here
                        // from the position of the shown speed; for a Bulb or Time slot,
                        // ShutterSpeedValue1_Txt is looked up instead. Otherwise
                        // SetShutterSpeedbuttonState works from the slider value.
                        if (Shutterspeed[0] == "Time" || Shutterspeed[0] == "Bulb")
                        {
                            if (!Ischecked_chk_Bulb)
                            {
                                int current_ShutterSpeed_index = Convert.ToInt32(Array.IndexOf(Shutterspeed, AddorRemovedoublequote(ssvalue, false) == "Bulb" || AddorRemovedoublequote(ssvalue, false) == "Time" ? ShutterSpeedValue1_Txt : AddorRemovedoublequote(ssvalue, false)));

                                // Button 4 needs three more positions within SSCOUNT and button 3
                                // needs at least one. So with SSCOUNT 52, an index of 50 disables
                                // button 4 but not button 3.
                                if (current_ShutterSpeed_index + 3 > SSCOUNT)
                                {
                                    IsEnabled_BtnShutterSpeed4 = false;
                                }
                                else
                                {
                                    IsEnabled_BtnShutterSpeed4 = true;
                                }
                                if (current_ShutterSpeed_index == SSCOUNT)
                                {
                                    IsEnabled_BtnShutterSpeed3 = false;
                                }
                                else
                                {
                                    IsEnabled_BtnShutterSpeed3 = true;
                                }
                                // Button 1 needs the index to be more than two above the minimum,
                                // and button 2 needs any position above it. With the minimum at 2,
                                // index 4 disables button 1, and index 2 disables both.
                                if ((shutterspeedindex + 2 >= current_ShutterSpeed_index || current_ShutterSpeed_index == 0))
                                {
                                    IsEnabled_BtnShutterSpeed1 = false;
                                }
                                else
                                {
                                    IsEnabled_BtnShutterSpeed1 = true;
                                }
                                if (shutterspeedindex == current_ShutterSpeed_index)
                                {
                                    IsEnabled_BtnShutterSpeed2 = false;
                                    if (IsEnabled_BtnShutterSpeed1)
                                    {
                                        IsEnabled_BtnShutterSpeed1 = false;
                                        return;
                                    }
                                }
                                else if (shutterspeedindex > current_ShutterSpeed_index)
                                {
                                    IsEnabled_BtnShutterSpeed2 = false;
                                }
                                else
                                {
                                    IsEnabled_BtnShutterSpeed2 = true;
                                }
                            }
                        }
                        else
                        {
                            SetShutterSpeedbuttonState(ssvalue);
                        }
                    }
                }
            }
        }

        private void SetShutterSpeedbuttonState(string slidervalue)
        {
            int timeordbulb = 0;
            // Button states change only outside bulb mode; in bulb mode all four keep their
            // previous state.
            if (!Ischecked_chk_Bulb)
            {
                // The limits match the path for lists that start with Time or Bulb, but are
                // measured on the slider value: button 4 needs three positions left before
                // SSCOUNT, and button 3 needs one.
                if (Slider_ShutterSpeed_Value + 3 > SSCOUNT)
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
                // Counts how many of Bulb and Time appear in the list, ignoring case, so
                // timeordbulb ends as 0, 1 or 2.
                var bulbindex = Array.FindIndex(Shutterspeed, m => m.ToLower() == "bulb");
                if (bulbindex != -1)
                {
                    timeordbulb++;
                }
                var timeindex = Array.FindIndex(Shutterspeed, m => m.ToLower() == "time");
                if (timeindex != -1)
                {
                    timeordbulb++;
                }
                // Button 1 needs three positions above 0, or above the Bulb and Time entries when
                // any exist. With both present, slider value 4 gives 4 - 2 - 3 = -1 and disables
                // it, while 5 enables it; a Bulb or Time value always disables it.
                if (Slider_ShutterSpeed_Value - 3 < 0 || (timeordbulb > 0 && Slider_ShutterSpeed_Value - timeordbulb - 3 < 0)
                    || slidervalue == "Time" || slidervalue == "Bulb")
                {
                    IsEnabled_BtnShutterSpeed1 = false;
                }
                else
                {
                    IsEnabled_BtnShutterSpeed1 = true;
                }
                int shuttersliderindex;
                String[] plElements;
                bellerioManager.GetCapability(out shuttersliderindex, out plElements, ENkMAIDCapability.kNkMAIDCapability_ShutterSpeed);
                // When IsTimeShootingOnCamera is set and the value is Time, button 2 keeps its
                // previous state.
                if (IsTimeShootingOnCamera)
                {
                    if (slidervalue?.ToLower() == "time")
                    {
                        return;
                    }
                }
                // Button 2 is off at the first position or on Bulb, and on everywhere else.
                if (Slider_ShutterSpeed_Value == 0 || slidervalue == "Bulb")
                {
                    IsEnabled_BtnShutterSpeed2 = false;
                    return;
                }

                IsEnabled_BtnShutterSpeed2 = true;


            }



        }
        private void Slider_Zoom_ValueChanged(int SliderValue)
        {

            // Convert.ToString of an int is never null, so only a loaded speed list and a
            // connected camera gate the write. The write sends the Slider_Zoom_Value property, not
            // the SliderValue argument.
            if (Convert.ToString(SliderValue) != null)
            {
                if (Shutterspeed != null && cameraConnected)
                {

                    setCapResult = bellerioManager.SetCapability(ENkMAIDCapability.kNkMAIDCapability_LiveViewZoomArea, Convert.ToUInt32(Slider_Zoom_Value), 0);

                }
            }
        }

        private void LiveViewWindowSize_Changed(int iDisplayMode)
        {
            // Sends the display mode as the live-view image size only while connected; the result
            // is left in setCapResult.
            if (cameraConnected)
            {
                setCapResult = bellerioManager.SetCapability(ENkMAIDCapability.kNkMAIDCapability_LiveViewImageSize, Convert.ToUInt32(iDisplayMode), 0);
            }

        }
    }
}
