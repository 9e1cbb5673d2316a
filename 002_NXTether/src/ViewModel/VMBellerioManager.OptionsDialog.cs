/*
 * Drives the options dialog and several camera-setting panels of the tether window's view model.
 * Env_OKbutton_Click checks the file-name parts and the three capture shortcuts. If they pass, it
 * copies the dialog's working properties into saved fields, writes them through UpdateSetting, and
 * snapshots the shortcut rows into Temp_* fields. Env_CancelButton_Click and
 * RestoreShortcutsFromTemp copy those saved fields and Temp_* values back, so Cancel undoes edits
 * made since the last accepted OK. The rest routes spin-box keys, starts and stops movie
 * recording, toggles mute, and opens the flash-compensation and AE-lock panels in sModeDlg while
 * clearing the other setting toggles.
 */
using NkLoginCLI;
using Bellerio;
using NXTether.Common;
using NXTether.Model;
using NXTether.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Clipboard;
using ColorConverter = System.Windows.Media.ColorConverter;
using ContextMenu = System.Windows.Controls.ContextMenu;
using ContextMenuStrip = System.Windows.Forms.ContextMenuStrip;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using DragDrop = System.Windows.DragDrop;
using DragDropEffects = System.Windows.DragDropEffects;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using Size = System.Windows.Size;
using Image = System.Drawing.Image;
using Point = System.Windows.Point;
using PointF = System.Drawing.PointF;
using Rectangle = System.Windows.Shapes.Rectangle;
using UserControl = System.Windows.Controls.UserControl;
using Timer = System.Windows.Forms.Timer;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        /// <summary>
        /// Handles OK in the options dialog. Filename validation gates everything except the
        /// live-view settings. If the prefix or suffix fails, an info message is shown, nothing is
        /// saved, and the dialog is not hidden. If shortcuts conflict, a warning is shown, the
        /// dialog is shown again and the method returns. Only a full pass reaches option.Hide.
        /// </summary>
        private void Env_OKbutton_Click(object obj)
        {
            // Runs before filename validation, so live-view changes are applied even when the rest
            // of the dialog is rejected.
            this.LiveViewSettings.ApplySettings(this);

            if (validateFilename())
            {
                // Built before the conflict check, so Current_* reflect the dialog even when the
                // check returns early. They are built again at the save step below.
                Current_photograph = ConcentateShortcutAssignment("Photography");
                Current_AF_photograph = ConcentateShortcutAssignment("AFPhotography");
                Current_VideRecording = ConcentateShortcutAssignment("VideoRecording");

                // && binds tighter than ||, so each of the three groups compares one pair of
                // shortcuts. A pair conflicts only when both rows are enabled, their Ctrl, Shift
                // and Alt flags all match, and their keys are equal. For example, photo and AF
                // photo both enabled, both Ctrl only, both key "F2", are rejected. A disabled row
                // never conflicts.
                if ((Ischecked_photograph && Ischecked_AF_photograph) && Ischecked_photograph_Ctrl == Ischecked_AF_photograph_Ctrl && Ischecked_photograph_Shift == Ischecked_AF_photograph_Shift && Ischecked_photograph_Alt == Ischecked_AF_photograph_Alt &&
                    SelectedShortcut == (SelectedShortcut_AF_Photography)
                    || Ischecked_photograph && Ischecked_VideoRecording && Ischecked_photograph_Ctrl == Ischecked_VideoRecording_Ctrl && Ischecked_photograph_Shift == Ischecked_VideoRecording_Shift && Ischecked_photograph_Alt == Ischecked_VideoRecording_Alt
                    && SelectedShortcut == (SelectedShortcut_Videography) ||
                    Ischecked_VideoRecording && Ischecked_AF_photograph && Ischecked_VideoRecording_Ctrl == Ischecked_AF_photograph_Ctrl && Ischecked_VideoRecording_Shift == Ischecked_AF_photograph_Shift && Ischecked_VideoRecording_Alt == Ischecked_AF_photograph_Alt && SelectedShortcut_Videography == (SelectedShortcut_AF_Photography))
                {
                    // The return below comes before any saved field, setting or Temp_* snapshot is
                    // touched, so a later Cancel restores the previous accepted shortcuts.
                    NotificationSound(NotificationType.Warning);
                    ShowErrorMessage((int)IDS_ENUM.IDS_E_SHORTCUT_KEY_ASSIGN_FAIL_RECORDINGMODE, ErrorType.Warning, NoticeType.Warning, "");
                    option.Show();
                    return;
                }

                // Reached only for shortcut sets that passed the conflict check.
                RecordingCommand.LoadSettings(RecordingShortcutSettings);

                // Copies working dialog values into the saved fields that Env_CancelButton_Click
                // copies back. A field added here needs a matching line in the Cancel handler, or
                // Cancel will not undo it.
                NotificationIndexSoundType = Notification_SelectionIndex;
                NamePrefix = DrpDown_ImageNamePre;
                NameSuffix = DrpDown_txt_ImageNameSuf;
                DigitsCount = DrpDown_NumberofDigits;
                separationTime = Drp_DateTimeOption_Seperator;
                separationDate = DateOption_Seperation;
                // The format index is turned into text, and the text is kept both in the bound
                // property and in the saved field (dateFormat, dateTimeFormat, timeFormat).
                DateOption_Format = GetDatetext(cmb_dateFormatIndex);
                dateFormat = DateOption_Format;
                Drp_DateTimeOption_Format = GetDatetext(cmb_dateTimeFormatIndex);
                dateTimeFormat = Drp_DateTimeOption_Format;
                Drp_TimeOption = GetTimetext(cmb_timeFormatIndex);
                timeFormat = Drp_TimeOption;
                startNum = txt_StartNum;

                // The combo indexes are saved as well, so Cancel can restore the selected entries
                // and not only their texts.
                namingConventionIndex = cmb_ImageSerialNoIndex;
                serialSeparatorIndex = cmb_NumberSetting_SepTypeIndex;
                dateSeparatorIndex = cmb_Separation_dateIndex;
                timeSeparatorIndex = cmb_Separation_dateTimeIndex;
                dateFormatIndex = cmb_dateFormatIndex;
                dateTimeFormatIndex = cmb_dateTimeFormatIndex;
                timeFormatIndex = cmb_timeFormatIndex;
                NumberofDigits_date = DrpDown_NumberofDigits_date;
                // Rebuilt after the copies above and then written under the ShortCut_* keys. The
                // format is described at ConcentateShortcutAssignment.
                Current_photograph = ConcentateShortcutAssignment("Photography");
                Current_AF_photograph = ConcentateShortcutAssignment("AFPhotography");
                Current_VideRecording = ConcentateShortcutAssignment("VideoRecording");
                UpdateSetting("ShortCut_photograph", Current_photograph);
                UpdateSetting("ShortCut_AF_photograph", Current_AF_photograph);
                UpdateSetting("ShortCut_VideRecording", Current_VideRecording);
                RecordingCommand.RestoreFromConfiguration(xconfiguration);
                // Snapshot of the accepted shortcut rows. RestoreShortcutsFromTemp copies it back
                // on Cancel, so it is taken only on this success path.
                Temp_Ischecked_photograph = Ischecked_photograph;
                Temp_Ischecked_photograph_Alt = Ischecked_photograph_Alt;
                Temp_Ischecked_photograph_Ctrl = Ischecked_photograph_Ctrl;
                Temp_Ischecked_photograph_Shift = Ischecked_photograph_Shift;
                Temp_photograph_Number = SelectedShortcut;
                Temp_Ischecked_AF_photograph = Ischecked_AF_photograph;
                Temp_Ischecked_AF_photograph_Alt = Ischecked_AF_photograph_Alt;
                Temp_Ischecked_AF_photograph_Ctrl = Ischecked_AF_photograph_Ctrl;
                Temp_Ischecked_AF_photograph_Shift = Ischecked_AF_photograph_Shift;
                Temp_AF_photograph_Number = SelectedShortcut_AF_Photography;
                Temp_Ischecked_VideoRecording = Ischecked_VideoRecording;
                Temp_Ischecked_VideoRecording_Alt = Ischecked_VideoRecording_Alt;
                Temp_Ischecked_VideoRecording_Ctrl = Ischecked_VideoRecording_Ctrl;
                Temp_Ischecked_VideoRecording_Shift = Ischecked_VideoRecording_Shift;
                Temp_VideoRecording_Number = SelectedShortcut_Videography;
                // GetKey reads the Temp_* numbers, so these lines must stay after the snapshot
                // above. The string arguments are passed exactly as they stand.
                KeyValue = GetKey(Temp_photograph_Number, "Photogaphy");
                ModifierValue = GetModifers("Photography");
                AFPhotographyKey = GetKey(Temp_AF_photograph_Number, "AFPhotogaphy");
                AFPhotographyModifiers = GetModifers("AFPhotography");
                VideoRecordingKey = GetKey(Temp_VideoRecording_Number, "");
                VideoRecordingModifiers = GetModifers("VideoRecording");
                string previousIconsize;
                // Writes each installed viewer's name and path through AddUpdateAppSettings.
                // Entries named Txt_DoNothing are skipped. When NXStudioInstalled is true, entries
                // are also skipped if their name equals Nxstudio with spaces removed, or equals
                // "NxStudio" after removing spaces from the entry name.
                foreach (var Current_installedsoftware in Installedsoftwares)
                {
                    if (!NXStudioInstalled || (Current_installedsoftware.SofwareName != Nxstudio.Replace(" ", "")
                                            && Current_installedsoftware.SofwareName.Replace(" ", "") != "NxStudio"))
                    {
                        if (Current_installedsoftware.SofwareName != Txt_DoNothing)
                        {
                            AddUpdateAppSettings(Current_installedsoftware.SofwareName, Current_installedsoftware.SofwarePath);
                        }
                    }
                }

                // The entry picked in cmb_ViewerSettings is the one saved.
                if (SoftwareIndex >= 0 && SoftwareIndex < Installedsoftwares.Count)
                    DrpDown_ImageDisplay = Installedsoftwares[SoftwareIndex].SofwareName;
                // Written only when the key already exists in the configuration and a viewer name
                // is set, so an empty selection never overwrites the stored one.
                if (IsContainsKey("CurrentSelectedSoftwareName") && !string.IsNullOrEmpty(DrpDown_ImageDisplay))
                    UpdateSetting("CurrentSelectedSoftwareName", DrpDown_ImageDisplay);

                // The branch on _cmb_ImageSerialNoIndex selects which naming group is written: 0
                // writes serial settings, 1 date settings, 2 date-time settings. Keys of the
                // groups not chosen keep their last saved values.
                UpdateSetting("Naming_ConventionIndex", Convert.ToString(namingConventionIndex));
                UpdateSetting("Prefix", Convert.ToString(DrpDown_ImageNamePre));
                UpdateSetting("Suffix", Convert.ToString(DrpDown_txt_ImageNameSuf));
                if (_cmb_ImageSerialNoIndex == 0)
                {
                    UpdateSetting("Serial_SeparatorIndex", Convert.ToString(serialSeparatorIndex));
                    UpdateSetting("Serial_StartNum", Convert.ToString(txt_StartNum));
                    UpdateSetting("Serial_NoOfDigits", Convert.ToString(DrpDown_NumberofDigits));
                }
                else if (_cmb_ImageSerialNoIndex == 1)
                {
                    UpdateSetting("Date_Format", Convert.ToString(dateFormat));
                    UpdateSetting("Date_FormatIndex", Convert.ToString(dateFormatIndex));
                    UpdateSetting("Date_Separator", Convert.ToString(DateOption_Seperation));
                    UpdateSetting("Date_SeparatorIndex", Convert.ToString(dateSeparatorIndex));
                    UpdateSetting("Serial_NoOfDigits_date", Convert.ToString(DrpDown_NumberofDigits_date));
                }
                else if (_cmb_ImageSerialNoIndex == 2)
                {
                    UpdateSetting("Date_Time_SeparatorIndex", Convert.ToString(timeSeparatorIndex));
                    UpdateSetting("DateTime_Format", Convert.ToString(dateTimeFormat));
                    UpdateSetting("DateTime_FormatIndex", Convert.ToString(dateTimeFormatIndex));
                    UpdateSetting("Time_Format", Convert.ToString(timeFormat));
                    UpdateSetting("Time_FormatIndex", Convert.ToString(timeFormatIndex));
                    UpdateSetting("Date_Time_Separator", Convert.ToString(timeSeparatorIndex));
                }

                UpdateSetting("NotificationSound", Convert.ToString(Notification_SelectionIndex));

                // Read before ScalingTransform is overwritten below, so the old size text can be
                // compared with the new one. It stays empty when the key is missing.
                previousIconsize = string.Empty;
                if (IsContainsKey("ScalingTransform"))
                    previousIconsize = GetIconsizetext(Convert.ToInt32(xconfiguration.AppSettings.Settings["ScalingTransform"].Value));

                // The theme is saved and then applied at once through SetThemeColors.
                UpdateSetting("Theme", Convert.ToString(SelectedIndex_Theme));
                SetThemeColors();

                // Runs only when DrpDown_iconsize already has text. The text is then rebuilt from
                // SelectedIndex_iconsize, saved as an index, and converted to ScaleValue.
                if (!string.IsNullOrEmpty(DrpDown_iconsize))
                {
                    DrpDown_iconsize = GetIconsizetext(SelectedIndex_iconsize);
                    UpdateSetting("ScalingTransform", Convert.ToString(SelectedIndex_iconsize));
                    ScaleValue = scalingTransform(DrpDown_iconsize);
                    // The warning also fires when no size was stored before, since
                    // previousIconsize is then empty. On a change, WindowState Normal and
                    // WindowWidth "408" are saved, and the old size text is kept in
                    // PreviousIconsize.
                    if (DrpDown_iconsize != previousIconsize)
                    {
                        NotificationSound(NotificationType.Warning);
                        NXTether.CustomMessageBox.Show(NXTether.Options._instance, bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TEXTSIZE_CHANGED), "Bellerio", MessageBoxButton.OK, MessageBoxImage.Warning);
                        UpdateSetting("WindowState", WindowState.Normal.ToString());
                        UpdateSetting("WindowWidth", "408");
                        PreviousIconsize = previousIconsize;
                    }
                }

                // Reached only when validation and the shortcut check both passed.
                option.Hide();
            }
            else
                ShowErrorMessage((int)IDS_ENUM.IDS_E_FILENAME_SPECIALSYMBOL, ErrorType.Info, NoticeType.Info, "");
        }

        /// <summary>
        /// Puts the shortcut rows (enable, Ctrl/Shift/Alt and key of photo, AF photo and movie) back
        /// to their saved Temp_* copies, from which ModifierValue is built.
        /// </summary>
        private void RestoreShortcutsFromTemp()
        {
            Ischecked_photograph = Temp_Ischecked_photograph;
            Ischecked_photograph_Ctrl = Temp_Ischecked_photograph_Ctrl;
            Ischecked_photograph_Alt = Temp_Ischecked_photograph_Alt;
            Ischecked_photograph_Shift = Temp_Ischecked_photograph_Shift;
            SelectedShortcut = Temp_photograph_Number;
            Ischecked_AF_photograph = Temp_Ischecked_AF_photograph;
            Ischecked_AF_photograph_Ctrl = Temp_Ischecked_AF_photograph_Ctrl;
            Ischecked_AF_photograph_Alt = Temp_Ischecked_AF_photograph_Alt;
            Ischecked_AF_photograph_Shift = Temp_Ischecked_AF_photograph_Shift;
            SelectedShortcut_AF_Photography = Temp_AF_photograph_Number;
            Ischecked_VideoRecording = Temp_Ischecked_VideoRecording;
            Ischecked_VideoRecording_Ctrl = Temp_Ischecked_VideoRecording_Ctrl;
            Ischecked_VideoRecording_Alt = Temp_Ischecked_VideoRecording_Alt;
            Ischecked_VideoRecording_Shift = Temp_Ischecked_VideoRecording_Shift;
            SelectedShortcut_Videography = Temp_VideoRecording_Number;
        }

        /// <summary>
        /// Colours the settings window, the connection and setting areas and the open/close panel
        /// for the theme chosen in SelectedIndex_Theme (0 dark, 1 bright).
        /// </summary>
        private void SetThemeColors()
        {
            // Index 0 and index 1 each set all four brushes. Any other index leaves the current
            // brushes unchanged.
            if (SelectedIndex_Theme == 0)
            {
                // ColorConverter.ConvertFromString returns object, so the result is cast to a
                // Media Color before the brush is built.
                Bgcolor_SettingGrid = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#333333"));
                Bgcolor_ConnectArea = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#191919"));
                Bgcolor_SettingPanel = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#191919"));
                Bgcolor_OpenClosePanel = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#444444"));
            }
            else if (SelectedIndex_Theme == 1)
            {
                Bgcolor_SettingGrid = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Bgcolor_ConnectArea = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Bgcolor_SettingPanel = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Bgcolor_OpenClosePanel = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFFFFF"));
            }
        }

        /// <summary>
        /// Returns false if either the prefix or the suffix contains one of the characters listed
        /// in hasSpecialChar. For example, a prefix of "DSC." fails because of the period. Both
        /// parts are checked even if the first fails.
        /// </summary>
        private bool validateFilename()
        {
            bool rtn = true;

            if (hasSpecialChar(DrpDown_ImageNamePre))
                rtn = false;

            if (hasSpecialChar(DrpDown_txt_ImageNameSuf))
                rtn = false;

            return rtn;
        }

        /// <summary>
        /// True as soon as the input contains any character of the set. An empty string gives
        /// false. A null input throws at Contains, so callers must pass a non-null string.
        /// </summary>
        public static bool hasSpecialChar(string input)
        {
            // Verbatim string in which the doubled quote stands for one quote character. The set
            // holds a double quote, backslash, pipe, slash, question mark, period, less-than,
            // greater-than, asterisk and colon.
            string specialChar = @"""\|/?.<>*:";

            foreach (var item in specialChar)
            {
                if (input.Contains(item)) return true;
            }

            return false;
        }

        /// <summary>
        /// Reloads the stored viewer name and selects its entry in Installedsoftwares. The name is
        /// read only when xconfiguration exists and has the key. An empty name changes nothing.
        /// </summary>
        private void CurrentSoftwareName()
        {
            string currentsoftwareName = Convert.ToString(xconfiguration != null && IsContainsKey("CurrentSelectedSoftwareName") ? xconfiguration.AppSettings.Settings["CurrentSelectedSoftwareName"].Value : "");
            if (!string.IsNullOrEmpty(currentsoftwareName))
            {
                SelectedSoftwareName = currentsoftwareName;

                // Counts positions until the first entry whose name matches. If none matches,
                // SoftwareIndex keeps its earlier value and the display name below comes from that
                // index.
                int softwareIndex_MemoryCard = 0;
                foreach (var app in Installedsoftwares)
                {
                    // Spaces are removed on both sides, so a stored "NX Studio" matches an entry
                    // named "NXStudio".
                    if (app.SofwareName.Replace(" ", "") == SelectedSoftwareName.Replace(" ", ""))
                    {
                        SoftwareIndex = softwareIndex_MemoryCard;
                        break;
                    }

                    softwareIndex_MemoryCard = softwareIndex_MemoryCard + 1;
                }
                if (Installedsoftwares != null)
                {
                    if (SoftwareIndex >= 0)
                        DrpDown_ImageDisplay = Installedsoftwares[SoftwareIndex].SofwareName;
                }
            }
        }

        /// <summary>
        /// Handles Cancel. It reverts live view, reselects the stored viewer, and copies every
        /// saved field back into the dialog's bound properties, mirroring the copy list in
        /// Env_OKbutton_Click. The shortcut rows come back from the Temp_* snapshot. The dialog is
        /// hidden only if it exists.
        /// </summary>
        private void Env_CancelButton_Click(object obj)
        {
            this.LiveViewSettings.RevertSettings();

            CurrentSoftwareName();
            Notification_SelectionIndex = NotificationIndexSoundType;
            NotificationSoundType = GetNotificationtext(NotificationIndexSoundType);
            DrpDown_NumberSetting_SepType = separation;
            DrpDown_ImageNamePre = NamePrefix;
            DrpDown_txt_ImageNameSuf = NameSuffix;
            DrpDown_NumberofDigits = DigitsCount;
            Drp_DateTimeOption_Seperator = separationTime;
            DateOption_Seperation = separationDate;
            DateOption_Format = dateFormat;
            Drp_DateTimeOption_Format = dateTimeFormat;
            Drp_TimeOption = timeFormat;
            txt_StartNum = startNum;
            // The combo indexes are restored after their texts, so both end on the last accepted
            // values.
            cmb_ImageSerialNoIndex = namingConventionIndex;
            cmb_NumberSetting_SepTypeIndex = serialSeparatorIndex;
            cmb_Separation_dateIndex = dateSeparatorIndex;
            cmb_Separation_dateTimeIndex = timeSeparatorIndex;
            cmb_dateFormatIndex = dateFormatIndex;
            cmb_dateTimeFormatIndex = dateTimeFormatIndex;
            cmb_timeFormatIndex = timeFormatIndex;
            DrpDown_NumberofDigits_date = NumberofDigits_date;
            RestoreShortcutsFromTemp();
            if (option != null)
                option.Hide();
        }

        /// <summary>
        /// Ctrl+Z and Ctrl+Y are tested first, so they win over spin routing. Keyboard.Modifiers
        /// must equal Control exactly, so Ctrl+Shift+Z does neither. Otherwise obj's text picks a
        /// spin box, and a held Up or Down key calls that box's increment or decrement handler.
        /// With neither key down, nothing happens.
        /// </summary>
        private void SpinControlKeyPress(object obj)
        {
            if (Keyboard.IsKeyDown(Key.Z) && Keyboard.Modifiers == ModifierKeys.Control)
            {
                Undo();
            }
            else if (Keyboard.IsKeyDown(Key.Y) && Keyboard.Modifiers == ModifierKeys.Control)
            {
                Redo();
            }
            else if (obj != null && obj.ToString() == "BulbMinute")
            {
                if (Keyboard.IsKeyDown(Key.Up))
                    Btn_BlubMinuteUp_Click(obj);
                else if (Keyboard.IsKeyDown(Key.Down))
                    Btn_BlubMinuteDown_Click(obj);
            }
            else if (obj != null && obj.ToString() == "BulbSecond")
            {
                if (Keyboard.IsKeyDown(Key.Up))
                    Btn_BlubSecondUp_Click(obj);
                else if (Keyboard.IsKeyDown(Key.Down))
                    Btn_BlubSecondDown_Click(obj);
            }
            else if (obj != null && obj.ToString() == "NumberOfShots")
            {
                if (Keyboard.IsKeyDown(Key.Up))
                    Btn_NumberofShotsUp_Click(obj);
                else if (Keyboard.IsKeyDown(Key.Down))
                    Btn_NumberofShotsDown_Click(obj);
            }
            else if (obj != null && obj.ToString() == "IntervalHours")
            {
                if (Keyboard.IsKeyDown(Key.Up))
                    Btn_HoursUp_Click(null);
                else if (Keyboard.IsKeyDown(Key.Down))
                    Btn_HoursDown_Click(null);
            }
            else if (obj != null && obj.ToString() == "IntervalMinutes")
            {
                // Interval minutes use the same handlers as the bulb minute box, and interval
                // seconds use the bulb second handlers.
                if (Keyboard.IsKeyDown(Key.Up))
                    Btn_BlubMinuteUp_Click(obj);
                else if (Keyboard.IsKeyDown(Key.Down))
                    Btn_BlubMinuteDown_Click(obj);
            }
            else if (obj != null && obj.ToString() == "IntervalSeconds")
            {
                if (Keyboard.IsKeyDown(Key.Up))
                    Btn_BlubSecondUp_Click(obj);
                else if (Keyboard.IsKeyDown(Key.Down))
                    Btn_BlubSecondDown_Click(obj);
            }
            else if (obj != null && obj.ToString() == "ReleaseTopValue")
            {
                // ReleaseTopValue uses the number-of-shots handlers.
                if (Keyboard.IsKeyDown(Key.Up))
                    Btn_NumberofShotsUp_Click(obj);
                else if (Keyboard.IsKeyDown(Key.Down))
                    Btn_NumberofShotsDown_Click(obj);
            }
        }


        private void EnableISOAutoSensitivity(object obj)
        {
        }

        /// <summary>
        /// Starts recording only when the PC save path is set and the folder exists. Otherwise it
        /// returns with no message. IsImgTransferring is set only when StartMovie returns true.
        /// </summary>
        private void StartMovieRecording(object obj)
        {
            if (!string.IsNullOrEmpty(TxtBlk_PcSavePath))
            {
                if (Directory.Exists(TxtBlk_PcSavePath))
                {
                    if (bellerioManager.StartMovie(TxtBlk_PcSavePath) == true)
                    {
                        IsImgTransferring = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clears IsImgTransferring before calling StopMovie. It then hides the recording-mode
        /// indicator and shows a fixed English message box.
        /// </summary>
        private void StopMovieRecording(object obj)
        {
            IsImgTransferring = false;

            bellerioManager.StopMovie();
            IsVisible_MovieRecordingMode = Visibility.Hidden;
            MessageBox.Show("Movie Recording stopped.");
        }

        private void DisableISOAutoSensitivity(object obj)
        {
        }

        /// <summary>
        /// Acts only while the menu is enabled and obj is non-null. "MuteMenuChecked" always turns
        /// mute on. "MuteShortcut" toggles mute unless ShootingUsingShortcut reports isNoPlay. Any
        /// other value does nothing. Each change is saved as MuteStatus "True" or "False".
        /// </summary>
        private void Mute_Checked(object obj)
        {
            if (IsEnabled_Menu == true && obj != null)
            {
                if (Convert.ToString(obj) == "MuteMenuChecked")
                {
                    Ischecked_Mute = true;
                    IsVisible_SoundButton = false;
                    IsVisible_MuteButton = true;
                    UpdateSetting("MuteStatus", Convert.ToString(Ischecked_Mute));
                }
                else if (Convert.ToString(obj) == "MuteShortcut")
                {
                    bool isNoPlay;
                    ShootingUsingShortcut("MuteShortcut", out isNoPlay);
                    if (!isNoPlay)
                    {
                        if (Ischecked_Mute == false)
                        {
                            Ischecked_Mute = true;
                            IsVisible_SoundButton = false;
                            IsVisible_MuteButton = true;
                            UpdateSetting("MuteStatus", Convert.ToString(Ischecked_Mute));
                        }
                        else
                        {
                            Ischecked_Mute = false;
                            IsVisible_SoundButton = true;
                            IsVisible_MuteButton = false;
                            UpdateSetting("MuteStatus", Convert.ToString(Ischecked_Mute));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike Mute_Checked, this does not check IsEnabled_Menu. Any non-null obj turns mute off
        /// and saves it.
        /// </summary>
        private void Mute_Unchecked(object obj)
        {
            if (obj != null)
            {
                Ischecked_Mute = false;
                IsVisible_SoundButton = true;
                IsVisible_MuteButton = false;
                UpdateSetting("MuteStatus", Convert.ToString(Ischecked_Mute));
            }
        }

        /// <summary>
        /// Builds the stored form of one shortcut row. It starts with "Checked|" or "Unchecked|",
        /// adds "Ctrl|", "Shift|" and "Alt|" in that fixed order for the flags that are set, then
        /// appends the key if there is one. For example, an enabled AF row with Shift, Alt and key
        /// "F5" gives "Checked|Shift|Alt|F5". A row with no key ends in "|". An unknown name is
        /// returned unchanged.
        /// </summary>
        private string ConcentateShortcutAssignment(string Shortcut)
        {
            if (Shortcut == "Photography")
            {
                Shortcut = string.Empty;
                if (Ischecked_photograph == true)
                {
                    Shortcut = "Checked" + "|";
                }
                else
                {
                    Shortcut = "Unchecked" + "|";
                }

                if (Ischecked_photograph_Ctrl == true)
                {
                    Shortcut = Shortcut + "Ctrl" + "|";
                }
                if (Ischecked_photograph_Shift == true)
                {
                    Shortcut = Shortcut + "Shift" + "|";
                }
                if (Ischecked_photograph_Alt == true)
                {
                    Shortcut = Shortcut + "Alt" + "|";
                }
                if (!string.IsNullOrEmpty(SelectedShortcut))
                {
                    Shortcut = Shortcut + SelectedShortcut;
                }
            }
            else if (Shortcut == "AFPhotography")
            {
                Shortcut = string.Empty;
                if (Ischecked_AF_photograph == true)
                {
                    Shortcut = "Checked" + "|";
                }
                else
                {
                    Shortcut = "Unchecked" + "|";
                }

                if (Ischecked_AF_photograph_Ctrl == true)
                {
                    Shortcut = Shortcut + "Ctrl" + "|";
                }
                if (Ischecked_AF_photograph_Shift == true)
                {
                    Shortcut = Shortcut + "Shift" + "|";
                }
                if (Ischecked_AF_photograph_Alt == true)
                {
                    Shortcut = Shortcut + "Alt" + "|";
                }
                if (!string.IsNullOrEmpty(SelectedShortcut_AF_Photography))
                {
                    Shortcut = Shortcut + SelectedShortcut_AF_Photography;
                }
            }
            else if (Shortcut == "VideoRecording")
            {
                Shortcut = string.Empty;
                if (Ischecked_VideoRecording == true)
                {
                    Shortcut = "Checked" + "|";
                }
                else
                {
                    Shortcut = "Unchecked" + "|";
                }

                if (Ischecked_VideoRecording_Ctrl == true)
                {
                    Shortcut = Shortcut + "Ctrl" + "|";
                }
                if (Ischecked_VideoRecording_Shift == true)
                {
                    Shortcut = Shortcut + "Shift" + "|";
                }
                if (Ischecked_VideoRecording_Alt == true)
                {
                    Shortcut = Shortcut + "Alt" + "|";
                }
                if (!string.IsNullOrEmpty(SelectedShortcut_Videography))
                {
                    Shortcut = Shortcut + SelectedShortcut_Videography;
                }
            }
            return Shortcut;
        }

        /// <summary>
        /// Opens the flash-compensation panel. It positions sModeDlg, switches edit mode to Light,
        /// then reads the FlashComp capability to lay out the slider marks. If the capability list
        /// is null, it returns after the panel is shown but before the other toggles are cleared
        /// and sModeDlg is made visible.
        /// </summary>
        private void TglBtn_LightAdj_Checked(object obj)
        {
            if (CheckPanelVisibility("Setting"))
            {
                PopupPosition("SetttingWindow");
            }
            else
            {
                NxTetherLayout.MaintainHorizontalAlignment(sModeDlg, System.Windows.Application.Current.MainWindow);
            }
            FlashCompImage = true;
            setEditToggleStatus(CurrentEditToggleStatus.Light);
            ShowSettingPanel(CurrentEditToggleStatus.Light);
            showSettingsMode(CurrentEditToggleStatus.Light);
            Comm_ButtonExclusionON(ButtonKind.CameraSettingLightAdj);
            double SelectedValue = Convert.ToDouble(Slider_LightAdjValue);
            Thickness lightAdjMargin = OldLightAdjValue_Margin;
            // Slider units per value step. The marker's left edge below is SelectedValue times
            // this, minus a small offset.
            double stepCount = Convert.ToDouble(300) / Convert.ToDouble(LACOUNT);
            int CurrentIndex;
            string[] FlashCompCap;
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out FlashCompCap, "FlashComp");
            if (FlashCompCap == null)
                return;

            // The first two entries of the capability list are used as max and min only to work
            // out the step size.
            string CapMax = FlashCompCap[0];
            string CapMin = FlashCompCap[1];

            // Index of the "0" entry, or -1 when the list has no "0". It is passed to RectEvent as
            // it stands.
            int bulbValueLocation = Array.FindIndex(FlashCompCap, m => m == "0");
            // Negated reciprocal of the first-minus-second gap. For example, "-3.0" and "-2.5"
            // give 1 / -0.5 = -2, rounded -2, negated 2. Step 2 selects the 1.55 width and -0.3
            // offset. Any other step uses 2.95 and -0.6.
            double step = Math.Round(1 / (Convert.ToDouble(CapMax) - Convert.ToDouble(CapMin))) * -1;
            int count = FlashCompCap.Length;
            double lightSliderWidth_Step = (step == 2) ? 1.55 : 2.95;
            // Slider width left after taking the per-entry width off for each entry. It is then
            // split evenly across the entries, so 10 entries at step 2 leave Lightsliderwidth
            // minus 15.5, divided by 10.
            double rectWidth = Lightsliderwidth - (count * lightSliderWidth_Step);
            if (step == 2)
                lightAdjMargin.Left = (SelectedValue * stepCount) - 0.3;
            else
                lightAdjMargin.Left = (SelectedValue * stepCount) - 0.6;

            OldLightAdjValue_Margin = lightAdjMargin;
            double rectWidthSteps = Convert.ToDouble(rectWidth) / Convert.ToDouble(count);
            // With no subscriber the null-conditional call does nothing, and the margin above is
            // still stored.
            RectEvent?.Invoke(bulbValueLocation, rectWidthSteps, count, Convert.ToInt32(step), "Dimming");
            sModeDlg.ShowInTaskbar = false;

            // Unchecks every other setting toggle so only the light-adjust panel stays selected.
            // The LightAdj toggle itself is not in this list.
            Ischecked_TglBtn_ShutterSpeed = false;
            Ischecked_TglBtn_Mode = false;
            Ischecked_TglBtn_Apeture = false;
            Ischecked_TglBtn_ISO = false;
            Ischecked_TglBtn_ExposureAdj = false;
            Ischecked_TglBtn_WB = false;
            Ischecked_TglBtn_ReleaseMode = false;
            Ischecked_TglBtn_Interval = false;
            Ischecked_TglBtn_AEL = false;
            Ischecked_TglBtn_SaveMedia = false;
            Ischecked_TglBtn_Camera = false;
            sModeDlg.Visibility = Visibility.Visible;
            isCloseConnectionPanel = true;
            isCloseSettingPanel = false;
        }

        /// <summary>
        /// Hides sModeDlg by Visibility only and resets the light-adjust button.
        /// </summary>
        private void TglBtn_LightAdj_Unchecked(object obj)
        {
            FlashCompImage = false;
            sModeDlg.Visibility = Visibility.Hidden;
            ResetSettingbutton(CurrentEditToggleStatus.Light);
            isCloseSettingPanel = true;
        }

        /// <summary>
        /// Opens the AE-lock panel. The radio state is taken from the current radio flags or from
        /// TxtBlk_AELValue. The OFF block runs second, so if both conditions hold, OFF's colours
        /// win. The selected label is drawn opaque black and the other in partly transparent white.
        /// </summary>
        private void TglBtn_AEL_Checked(object obj = null)
        {
            if (CheckPanelVisibility("Setting"))
            {
                PopupPosition("SetttingWindow");
            }
            else
            {
                NxTetherLayout.MaintainHorizontalAlignment(sModeDlg, System.Windows.Application.Current.MainWindow);
            }
            setEditToggleStatus(CurrentEditToggleStatus.AEL);
            ShowSettingPanel(CurrentEditToggleStatus.AEL);
            showSettingsMode(CurrentEditToggleStatus.AEL);
            Comm_ButtonExclusionON(ButtonKind.CameraSettingAEL);
            if (Ischecked_RdiBtn_AEL_ON == true || TxtBlk_AELValue == "ON")
            {
                Ischecked_RdiBtn_AEL_ON = true;
                TxtBlk_AEL_OFF_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
                TxtBlk_AEL_ON_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FF000000"));
            }
            if (Ischecked_RdiBtn_AEL_OFF == true || TxtBlk_AELValue == "OFF")
            {
                Ischecked_RdiBtn_AEL_OFF = true;
                TxtBlk_AEL_ON_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
                TxtBlk_AEL_OFF_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FF000000"));
            }
            showSettingsMode(CurrentEditToggleStatus.AEL);
            Ischecked_TglBtn_ShutterSpeed = false;
            Ischecked_TglBtn_Mode = false;
            Ischecked_TglBtn_Apeture = false;
            Ischecked_TglBtn_ISO = false;
            Ischecked_TglBtn_WB = false;
            Ischecked_TglBtn_ExposureAdj = false;
            Ischecked_TglBtn_LightAdj = false;
            Ischecked_TglBtn_ReleaseMode = false;
            Ischecked_TglBtn_Interval = false;
            Ischecked_TglBtn_SaveMedia = false;
            Ischecked_TglBtn_Camera = false;
            sModeDlg.Visibility = Visibility.Visible;
            isCloseConnectionPanel = true;
            isCloseSettingPanel = false;
        }

        /// <summary>
        /// Unlike the light-adjust close, this also sets the AEL panel height to 0 and calls Hide
        /// on sModeDlg.
        /// </summary>
        private void TglBtn_AEL_Unchecked(object obj = null)
        {
            sModeDlg.Visibility = Visibility.Hidden;
            sModeDlg.AEL_Panel.Height = 0;
            sModeDlg.Hide();
            isCloseSettingPanel = true;
        }

        /// <summary>
        /// Asks the camera for AE lock index 0, then reads the index back. The radios and text
        /// follow the camera's reported value, so a refused change shows ON again. setCapResult is
        /// stored but not checked here.
        /// </summary>
        private void RdiBtn_AEL_OFF_Checked(object obj = null)
        {
            setCapResult = bellerioManager.SetCapability("AELock", 0, 0);
            int CurrentIndex;
            string[] AELockCap;
            bellerioManager.GetCapability(out CurrentIndex, out AELockCap, "AELock");

            if (CurrentIndex == 0)
            {
                Ischecked_RdiBtn_AEL_ON = false;
                Ischecked_RdiBtn_AEL_OFF = true;


                TxtBlk_AELValue = "OFF";


                TxtBlk_AEL_ON_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
                TxtBlk_AEL_OFF_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FF000000"));
            }
            else
            {
                Ischecked_RdiBtn_AEL_OFF = false;
                Ischecked_RdiBtn_AEL_ON = true;
                TxtBlk_AELValue = "ON";
                TxtBlk_AEL_OFF_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
                TxtBlk_AEL_ON_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FF000000"));
            }
        }

        /// <summary>
        /// Asks for AE lock index 1 and reads it back. If the camera does not report 1, the radios
        /// and text fall back to OFF.
        /// </summary>
        private void RdiBtn_AEL_ON_Checked(object obj = null)
        {
            setCapResult = bellerioManager.SetCapability("AELock", 1, 0);
            int CurrentIndex;
            string[] AELockCap;
            bellerioManager.GetCapability(out CurrentIndex, out AELockCap, "AELock");
            if (CurrentIndex == 1)
            {
                Ischecked_RdiBtn_AEL_OFF = false;
                TxtBlk_AELValue = "ON";
                TxtBlk_AEL_OFF_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
                TxtBlk_AEL_ON_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FF000000"));
            }
            else
            {
                Ischecked_RdiBtn_AEL_ON = false;
                Ischecked_RdiBtn_AEL_OFF = true;
                TxtBlk_AELValue = "OFF";
                TxtBlk_AEL_ON_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
                TxtBlk_AEL_OFF_fgcolor = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FF000000"));
            }
        }
    }
}
