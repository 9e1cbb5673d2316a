/*
 * Matches the keys held down against the stored shooting shortcuts, fires a shutter release when
 * they match, and otherwise prepares and opens the options dialog. The hotkey handlers all route
 * into ShootingUsingShortcut. It builds the held modifier set from the live keyboard and compares
 * it with ModifierValue, AFPhotographyModifiers, KeyValue and AFPhotographyKey. MenuItem_Checked
 * derives those stored values from the Temp_ checkbox flags through GetModifers and GetKey, so
 * they need to have been set before a shortcut can match. MenuItem_Checked also reloads naming,
 * separator, format and display settings from the configuration, copies them into a second set of
 * fields, rebuilds the installed-software list, and then shows the Options window on the requested
 * page.
 */
using NkLoginCLI;
using NXTether.Common;
using NXTether.Model;
using NXTether.ViewModel.ShortcutCommands;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace NXTether.ViewModel
{
    /// <summary>
    /// ViewModel Class
    /// </summary>
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region MenuItemCheckedMethod
        /// <summary>
        /// When a MenuItem is Checked/Unchecked we use this Method to store the values in 
        /// shortcut/Naming Convention/ Startnumber text boxes  
        /// </summary>
        private void MenuItem_Checked(object obj)
        {
            // Both settings groups are reloaded on every call, including a "Transfer" call that
            // ends in a shutter release and never reaches the dialog.
            LiveViewSettings.GetSettings(this);
            RecordingShortcutSettings.LoadSettings(RecordingCommand);
            // A "Transfer" request first checks whether the keys held right now form a shooting
            // shortcut, and if so it fires the release instead of opening the dialog.
            if (Convert.ToString(obj) == "Transfer")
            {
                // sShortAssignment stays empty in this method, so the "MuteShortcut" alternatives
                // below never hold here and only the Temp_ enable flags decide.
                string sShortAssignment = string.Empty;
                ModifierKeys modifiersPhotography = ModifierKeys.None;
                bool IsShootingKeyCall = false;
                ModifierKeys modifiersAFPhotography = ModifierKeys.None;
                if (Temp_Ischecked_AF_photograph || Temp_Ischecked_photograph)
                {
                    // Each modifier counts only if the shortcut is configured with it and the key
                    // is held now. For example, a Ctrl+Shift shortcut with Ctrl+Shift held gives
                    // Control|Shift, while Ctrl alone held gives Control.
                    if (Ischecked_photograph_Ctrl == true && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        modifiersPhotography = ModifierKeys.Control;
                    }
                    if (Ischecked_photograph_Alt == true && (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                    {
                        modifiersPhotography |= ModifierKeys.Alt;
                    }
                    if (Ischecked_photograph_Shift == true && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        modifiersPhotography |= ModifierKeys.Shift;
                    }
                    // The AF set starts with "=" rather than "|=" because it is still None at this
                    // point, so the assignment and an OR give the same result.
                    if (Ischecked_AF_photograph_Ctrl == true && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        modifiersAFPhotography = ModifierKeys.Control;
                    }
                    if (Ischecked_AF_photograph_Alt == true && (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                    {
                        modifiersAFPhotography |= ModifierKeys.Alt;
                    }
                    if (Ischecked_AF_photograph_Shift == true && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        modifiersAFPhotography |= ModifierKeys.Shift;
                    }
                    KeyValue = GetKey(Temp_photograph_Number, "Photogaphy");
                    AFPhotographyKey = GetKey(Temp_AF_photograph_Number, "AFPhotogaphy");
                    // The match needs the held set to equal both the stored modifiers and
                    // Keyboard.Modifiers exactly. An extra held key such as Alt on a Ctrl+S
                    // shortcut makes it fail. Photography is tested first, so when both shortcuts
                    // match, AF is never tried.
                    if (ModifierValue == modifiersPhotography && modifiersPhotography == Keyboard.Modifiers
                        && KeyValue != Key.None && Keyboard.IsKeyDown(KeyValue)
                        && (Temp_Ischecked_photograph || sShortAssignment == "MuteShortcut"))
                    {
                        if (Temp_Ischecked_photograph && !Ismovierecordstarted)
                        {
                            // The AF toggle is cleared before the release so the plain photography
                            // shortcut calls the release handler with AF off. The AF branch below
                            // sets the toggle on, and that toggle is the only difference between
                            // the two calls.
                            if (Ischecked_btn_AF == true && IsEnabled_Menu)
                            {
                                Ischecked_btn_AF = false;
                            }
                            Btn_ReleaseButton_Click(null);
                            IsShootingKeyCall = true;
                        }
                    }
                    else if (AFPhotographyModifiers == modifiersAFPhotography && modifiersAFPhotography == Keyboard.Modifiers)
                    {
                        if (AFPhotographyKey != Key.None && Keyboard.IsKeyDown(AFPhotographyKey))
                        {
                            if (Temp_Ischecked_AF_photograph || sShortAssignment == "MuteShortcut")
                            {
                                // The AF release is skipped in bulb shooting, when the AF release
                                // button is disabled, and while a movie recording is running.
                                if (Temp_Ischecked_AF_photograph && shootingType != eNkMAIDShootingType.kNkSDKShootingTypeBULB && IsEnabled_btn_AFRelease)
                                {
                                    if (!Ismovierecordstarted)
                                    {
                                        if (IsEnabled_Menu)
                                        {
                                            Ischecked_btn_AF = true;
                                        }
                                        Btn_ReleaseButton_Click(null);
                                        IsShootingKeyCall = true;
                                    }
                                }
                            }
                        }
                    }

                    // Returning here keeps a keystroke that fired a shot from also opening the
                    // options dialog.
                    if (IsShootingKeyCall)
                    {
                        return;
                    }
                }
            }
            // All dialog preparation below depends on the menu being enabled; with it disabled the
            // call does nothing further.
            if (IsEnabled_Menu == true)
            {
                btn_Close_ModePanel_Click(null);

                // The shortcuts are restored from the Temp_ copies first, so the keys and
                // modifiers recomputed next reflect those saved values.
                RestoreShortcutsFromTemp();

                KeyValue = GetKey(Temp_photograph_Number, "Photogaphy");
                ModifierValue = GetModifers("Photography");
                AFPhotographyKey = GetKey(Temp_AF_photograph_Number, "AFPhotogaphy");
                AFPhotographyModifiers = GetModifers("AFPhotography");

                VideoRecordingKey = GetKey(Temp_VideoRecording_Number, "");
                VideoRecordingModifiers = GetModifers("VideoRecording");
                // Empty shortcut selections default to "A", and an empty digit count defaults to
                // "3".
                if (string.IsNullOrEmpty(SelectedShortcut))
                {
                    SelectedShortcut = "A";
                }
                if (string.IsNullOrEmpty(SelectedShortcut_AF_Photography))
                {
                    SelectedShortcut_AF_Photography = "A";
                }
                if (string.IsNullOrEmpty(SelectedShortcut_Videography))
                {
                    SelectedShortcut_Videography = "A";
                }
                if (string.IsNullOrEmpty(DrpDown_NumberofDigits))
                {
                    DrpDown_NumberofDigits = "3";
                }
               
                // config can be null. Most reads below then fall back to a literal default, and
                // also fall back when the stored value is empty. A key is read only when
                // IsContainsKey reports it.
                System.Configuration.Configuration config = Dynamic_GetConfigData();
              
                if (IsContainsKey("Serial_StartNum"))
                {
                    txt_StartNum = config == null ? "0" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["Serial_StartNum"].Value)) ? "0" : config.AppSettings.Settings["Serial_StartNum"].Value;
                }
                if (IsContainsKey("Serial_NoOfDigits_date"))
                {
                    DrpDown_NumberofDigits_date = config == null ? "3" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["Serial_NoOfDigits_date"].Value)) ? "3" : config.AppSettings.Settings["Serial_NoOfDigits_date"].Value;
                }
                // The "Img" prefix is seeded only when both prefix and suffix are empty and the
                // naming index is 4, or is 3 while the save media is the PC.
                if (string.IsNullOrEmpty(this.DrpDown_ImageNamePre))
                {
                    if (cmb_ImageSerialNoIndex == 4 || (cmb_ImageSerialNoIndex == 3 && TxtBlk_SaveMedia == TxtBlk_Pc))
                    {
                        if (string.IsNullOrEmpty(this.DrpDown_txt_ImageNameSuf))
                        {
                            this.DrpDown_ImageNamePre = "Img";
                        }
                    }
                }
                if (string.IsNullOrEmpty(System.Convert.ToString(cmb_Separation_dateIndex)))
                {
                    cmb_Separation_dateIndex = 3;
                }
                if (string.IsNullOrEmpty(System.Convert.ToString(cmb_Separation_dateTimeIndex)))
                {
                    cmb_Separation_dateTimeIndex = 3;
                }
                // The numeric settings go through Convert.ToInt32. A non-numeric stored value
                // throws FormatException, and an empty value is replaced by a default first where
                // the code checks for it.
                if (IsContainsKey("ScalingTransform"))
                {
                    SelectedIndex_iconsize = System.Convert.ToInt32(config == null ? "1" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["ScalingTransform"].Value)) ? "1" : config.AppSettings.Settings["ScalingTransform"].Value);
                }
                if (IsContainsKey("Theme"))
                {
                    SelectedIndex_Theme = System.Convert.ToInt32(config == null ? "0" : config.AppSettings.Settings["Theme"].Value);
                }
                if (IsContainsKey("NotificationSound"))
                {
                    Notification_SelectionIndex = System.Convert.ToInt32(config == null ? "1" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["NotificationSound"].Value)) ? "1" : config.AppSettings.Settings["NotificationSound"].Value);

                }
                if (IsContainsKey("Naming_ConventionIndex"))
                {                    
                        // The naming index is read before Prefix because the Prefix fallback for a
                        // null config depends on it.
                        cmb_ImageSerialNoIndex = System.Convert.ToInt32(System.Convert.ToString(config == null ? "0" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["Naming_ConventionIndex"].Value)) ? "0" : config.AppSettings.Settings["Naming_ConventionIndex"].Value));                        

                }
                if (IsContainsKey("Prefix"))
                {
                    // With a null config the prefix becomes "Img" unless the index is 3 and the
                    // save media is not the PC, which gives "". For example, index 2 gives "Img",
                    // and index 3 with card storage gives "".
                    this.DrpDown_ImageNamePre = config == null ? cmb_ImageSerialNoIndex != 3 || TxtBlk_SaveMedia == TxtBlk_Pc ? "Img" : "" : config.AppSettings.Settings["Prefix"].Value;
                }
                if (IsContainsKey("Suffix"))
                {
                    this.DrpDown_txt_ImageNameSuf = config == null ? "" : config.AppSettings.Settings["Suffix"].Value;
                }
                if (IsContainsKey("Serial_SeparatorIndex"))
                {
                    cmb_NumberSetting_SepTypeIndex = System.Convert.ToInt32(System.Convert.ToString(config == null ? "3" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["Serial_SeparatorIndex"].Value)) ? "3" : config.AppSettings.Settings["Serial_SeparatorIndex"].Value));
                }
                // The separator text and its list index are loaded together, and only when both
                // keys exist, so they cannot come from different saves.
                if (IsContainsKey("Date_Separator") && IsContainsKey("Date_SeparatorIndex"))
                {
                    this.DateOption_Seperation = config == null ? "3" : config.AppSettings.Settings["Date_Separator"].Value;
                    cmb_Separation_dateIndex = System.Convert.ToInt32(System.Convert.ToString(string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["Date_SeparatorIndex"].Value)) ? "3" : config.AppSettings.Settings["Date_SeparatorIndex"].Value));
                }
                if (IsContainsKey("Date_Time_Separator") && IsContainsKey("Date_Time_SeparatorIndex"))
                {
                    this.Drp_DateTimeOption_Seperator = config == null ? "0" : config.AppSettings.Settings["Date_Time_Separator"].Value;
                    cmb_Separation_dateTimeIndex = System.Convert.ToInt32(config == null ? 3 : string.IsNullOrEmpty(config.AppSettings.Settings["Date_Time_SeparatorIndex"].Value) ? 3 : System.Convert.ToInt32(config.AppSettings.Settings["Date_Time_SeparatorIndex"].Value));
                }
                if (IsContainsKey("Serial_StartNum"))
                {
                    txt_StartNum = config == null ? "0" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["Serial_StartNum"].Value)) ? "0" : config.AppSettings.Settings["Serial_StartNum"].Value;
                }
                if (IsContainsKey("Serial_StartNum_date"))
                {
                    txt_StartNum_date = config == null ? "1" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["Serial_StartNum_date"].Value)) ? "1" : config.AppSettings.Settings["Serial_StartNum_date"].Value;
                }
                if (IsContainsKey("Serial_NoOfDigits"))
                {
                    DrpDown_NumberofDigits = config == null ? "3" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["Serial_NoOfDigits"].Value)) ? "3" : config.AppSettings.Settings["Serial_NoOfDigits"].Value;
                }
                if (IsContainsKey("Serial_NoOfDigits_date"))
                {
                    DrpDown_NumberofDigits_date = config == null ? "3" : config.AppSettings.Settings["Serial_NoOfDigits_date"].Value;
                }
                if (IsContainsKey("Date_FormatIndex"))
                {
                    // The condition checks only Date_FormatIndex, so Date_Format is itself checked
                    // for null before use and falls back to "0".
                    this.DateOption_Format = config == null || config.AppSettings.Settings["Date_Format"] == null ? "0" : config.AppSettings.Settings["Date_Format"].Value;
                    cmb_dateFormatIndex = config == null ? 0 : System.Convert.ToInt32(string.IsNullOrEmpty(config.AppSettings.Settings["Date_FormatIndex"].Value) ? 0 : System.Convert.ToInt32(config.AppSettings.Settings["Date_FormatIndex"].Value));
                }
                if (IsContainsKey("DateTime_Format") && IsContainsKey("DateTime_FormatIndex"))
                {
                    this.Drp_DateTimeOption_Format = config == null ? "0" : config.AppSettings.Settings["DateTime_Format"].Value;
                    cmb_dateTimeFormatIndex = System.Convert.ToInt32(System.Convert.ToString(config == null ? "0" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["DateTime_FormatIndex"].Value)) ? "0" : config.AppSettings.Settings["DateTime_FormatIndex"].Value));
                }
                if (IsContainsKey("Time_Format") && IsContainsKey("Time_FormatIndex"))
                {
                    this.Drp_TimeOption = config == null ? "0" : config.AppSettings.Settings["Time_Format"].Value;
                    cmb_timeFormatIndex = System.Convert.ToInt32(System.Convert.ToString(config == null ? "0" : string.IsNullOrEmpty(System.Convert.ToString(config.AppSettings.Settings["Time_FormatIndex"].Value)) ? "0" : config.AppSettings.Settings["Time_FormatIndex"].Value));
                }

                // Copies the values just loaded into the dialog-bound properties over to the
                // working fields, so both sets hold the same values when the dialog opens.
                namingConventionIndex = cmb_ImageSerialNoIndex;
                serialSeparatorIndex = cmb_NumberSetting_SepTypeIndex;
                dateSeparatorIndex = cmb_Separation_dateIndex;
                timeSeparatorIndex = cmb_Separation_dateTimeIndex;
                dateFormatIndex = cmb_dateFormatIndex;
                dateTimeFormatIndex = cmb_dateTimeFormatIndex;
                timeFormatIndex = cmb_timeFormatIndex;
                this.NamingConvention = DrpDown_ImageSerialNo;
                this.separation = DrpDown_NumberSetting_SepType;
                this.NamePrefix = DrpDown_ImageNamePre;
                this.NameSuffix = DrpDown_txt_ImageNameSuf;
                this.DigitsCount = DrpDown_NumberofDigits;
                this.separationTime = Drp_DateTimeOption_Seperator;
                this.separationDate = DateOption_Seperation;
                this.dateFormat = DateOption_Format;
                this.dateTimeFormat = Drp_DateTimeOption_Format;
                this.timeFormat = Drp_TimeOption;
                startNum = txt_StartNum;


                // The software list is rebuilt from scratch. The "do nothing" entry comes first,
                // then the companion viewer if it is installed, then each configured entry.
                if (Installedsoftwares != null)
                {
                    Installedsoftwares.Clear();
                    Installedsoftwares.Add(new Installedsoftware() { SofwareName = Txt_DoNothing, SofwarePath = string.Empty });
                    if (NXStudioInstalled)
                    {
                        Installedsoftwares.Add(new Installedsoftware() { SofwareName = Nxstudio, SofwarePath = string.Empty });
                    }
                    System.Configuration.KeyValueConfigurationCollection installedsoftwares = null;
                    // The direct cast throws when config is null or when the section is not an
                    // AppSettingsSection. The handler then reloads through GetConfigData and uses
                    // "as" with null checks, so a missing section leaves the list with only the
                    // built-in entries.
                    try
                    {
                        installedsoftwares = ((System.Configuration.AppSettingsSection)config.GetSection("installedSoftware/softwares")).Settings;
                    }
                    catch (Exception)
                    {
                        GetConfigData();
                        config = xconfiguration;
                        System.Configuration.AppSettingsSection softwaresSection = config == null ? null : config.GetSection("installedSoftware/softwares") as System.Configuration.AppSettingsSection;
                        installedsoftwares = softwaresSection == null ? null : softwaresSection.Settings;
                    }
                    if (installedsoftwares != null)
                    {
                        if (installedsoftwares.Count > 0)
                        {

                            foreach (string s in installedsoftwares.AllKeys)
                            {
                                // Spaces are removed before comparing, so a configured key such as
                                // "NX Studio" is skipped when the viewer was already added above
                                // and is not listed twice.
                                if (NXStudioInstalled && (s.Replace(" ", "") == Nxstudio.Replace(" ", "") || s.Replace(" ", "") == "NXStudio"))
                                {
                                    continue;
                                }
                                Installedsoftwares.Add(new Installedsoftware() { SofwareName = s, SofwarePath = installedsoftwares[s].Value });
                            }
                        }
                    }
                    // Raises the change notification after the list is refilled so bound views
                    // pick up the new entries.
                    raisePropertyChange("Installedsoftwares");
                }
                CurrentSoftwareName();
                // A new Options instance is built on every call. The page is chosen from obj:
                // "Transfer" selects transfer settings, and anything else selects environmental
                // settings. "LV" also selects live view after that.
                option = new Options(this);
                SyncPopup(option);
                if (obj != null && obj.Equals("Transfer"))
                {
                    option.TransferSettings.IsSelected = true;
                }
                else
                {
                    option.EnvironmentalSetting.IsSelected = true;
                }
                if (obj != null && obj.Equals("LV"))
                {
                    option.LiveViewSettings.IsSelected = true;
                }
                option.ShowDialog();

            }
        }
        /// <summary>
        /// Builds the modifier set from the Temp_ checkbox flags alone, not from the keyboard. For
        /// example, "AFPhotography" with Temp Ctrl and Shift checked gives Control|Shift. An
        /// unknown assignment name gives None.
        /// </summary>
        private ModifierKeys GetModifers(string sShortAssignment)
        {
            ModifierKeys modifiers = ModifierKeys.None;
            if (sShortAssignment == "Photography")
            {
                if (Temp_Ischecked_photograph_Ctrl == true)
                {
                    modifiers = ModifierKeys.Control;
                }
                if (Temp_Ischecked_photograph_Alt == true)
                {
                    modifiers |= ModifierKeys.Alt;
                }
                if (Temp_Ischecked_photograph_Shift == true)
                {
                    modifiers |= ModifierKeys.Shift;
                }
            }
            else if (sShortAssignment == "AFPhotography")
            {
                if (Temp_Ischecked_AF_photograph_Ctrl == true)
                {
                    modifiers = ModifierKeys.Control;
                }
                if (Temp_Ischecked_AF_photograph_Alt == true)
                {
                    modifiers |= ModifierKeys.Alt;
                }
                if (Temp_Ischecked_AF_photograph_Shift == true)
                {
                    modifiers |= ModifierKeys.Shift;
                }
            }
            else if (sShortAssignment == "VideoRecording")
            {
                if (Temp_Ischecked_VideoRecording_Ctrl == true)
                {
                    modifiers = ModifierKeys.Control;
                }
                if (Temp_Ischecked_VideoRecording_Alt == true)
                {
                    modifiers |= ModifierKeys.Alt;
                }
                if (Temp_Ischecked_VideoRecording_Shift == true)
                {
                    modifiers |= ModifierKeys.Shift;
                }
            }
            return modifiers;
        }
        #endregion
        #region HotKeysPhotographyMethod
        /// <summary>
        /// When Shortcut Key Pressed we intialize the method
        /// </summary>
        private void HotKeysPhotography(object obj = null)
        {
            // Photography shortcuts are ignored in movie mode, and the mute result is discarded
            // here.
            if (IsMovieMode)
                return;
            bool IsMuteShortcut;
            ShootingUsingShortcut(Convert.ToString(obj), out IsMuteShortcut);
        }
        /// <summary>
        /// Returns true only when a release was fired by a Space or Return shortcut outside a
        /// "MuteShortcut" call, which tells the caller to mute the repeated key event.
        /// IsMuteShortcut reports whether any release was fired.
        /// </summary>
        public bool ShootingUsingShortcut(string sshortcut, out bool IsMuteShortcut)
        {
            IsMuteShortcut = false;
            // A "MuteShortcut" call skips the connection check; any other call returns false
            // unless shooting has started on the connection.
            if (sshortcut != "MuteShortcut" && connectionStatus != ConnectionStatus.SHOOTING_STARTED)
            {
                return false;
            }
            bool IsShootingKeyCall = false;
            bool MuteshortcutKey = false;
            ModifierKeys modifiersPhotography = ModifierKeys.None;
            ModifierKeys modifiersAFPhotography = ModifierKeys.None;
            ModifierKeys modifiersVideoRecording = ModifierKeys.None;
            // While shooting has started with the mirror not up, no shortcut is processed, not
            // even Ctrl+O or Ctrl+S.
            if (IsShootingStarted && !isMirrorUp)
            {
                return false;
            }
            // An empty shutter speed, or a value of "time" in any letter case, skips release
            // matching. The file shortcuts below are still checked.
            if (!string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2) && TxtBlk_ShutterSpeedValue2.ToLower() != "time")
            {
                if (Temp_Ischecked_AF_photograph || Temp_Ischecked_photograph || Temp_Ischecked_VideoRecording)
                {
                    if (Ischecked_photograph_Ctrl == true && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        modifiersPhotography = ModifierKeys.Control;
                    }
                    if (Ischecked_photograph_Alt == true && (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                    {
                        modifiersPhotography |= ModifierKeys.Alt;
                    }
                    if (Ischecked_photograph_Shift == true && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        modifiersPhotography |= ModifierKeys.Shift;
                    }

                    if (Ischecked_AF_photograph_Ctrl == true && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        modifiersAFPhotography = ModifierKeys.Control;
                    }
                    if (Ischecked_AF_photograph_Alt == true && (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                    {
                        modifiersAFPhotography |= ModifierKeys.Alt;
                    }
                    if (Ischecked_AF_photograph_Shift == true && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        modifiersAFPhotography |= ModifierKeys.Shift;
                    }

                    if (Ischecked_VideoRecording_Ctrl == true && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        modifiersVideoRecording = ModifierKeys.Control;
                    }
                    if (Ischecked_VideoRecording_Alt == true && (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
                    {
                        modifiersVideoRecording |= ModifierKeys.Alt;
                    }
                    if (Ischecked_VideoRecording_Shift == true && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        modifiersVideoRecording |= ModifierKeys.Shift;
                    }

                    // The keys are refreshed only inside this block. When it is skipped, the
                    // file-shortcut check below uses the keys computed by an earlier call.
                    KeyValue = GetKey(Temp_photograph_Number, "Photogaphy");
                    AFPhotographyKey = GetKey(Temp_AF_photograph_Number, "AFPhotogaphy");
                    VideoRecordingKey = GetKey(Temp_VideoRecording_Number, "VideoRecording");
                    // In a "MuteShortcut" call the photography branch can be entered without
                    // firing when photography is disabled. Entering it still blocks the AF branch
                    // below, so the match is consumed.
                    if (ModifierValue == modifiersPhotography && modifiersPhotography == Keyboard.Modifiers
                        && KeyValue != Key.None && Keyboard.IsKeyDown(KeyValue)
                        && (Temp_Ischecked_photograph || sshortcut == "MuteShortcut"))
                    {
                        if (Temp_Ischecked_photograph && !Ismovierecordstarted)
                        {
                            if (Ischecked_btn_AF == true && IsEnabled_Menu)
                            {
                                Ischecked_btn_AF = false;
                            }
                            Btn_ReleaseButton_Click(null);
                            IsShootingKeyCall = true;
                            // The mute flag is set only for calls other than "MuteShortcut", so
                            // the muted repeat does not set it again.
                            if ((KeyValue == Key.Space || KeyValue == Key.Return) && sshortcut != "MuteShortcut")
                            {
                                // Shortcut keys are caught twice when space/enter key is pressed 
                                // need to flush the Key and Modifiers for the next event to fire
                                MuteshortcutKey = true;
                            }
                        }
                    }
                    else if (AFPhotographyModifiers == modifiersAFPhotography && modifiersAFPhotography == Keyboard.Modifiers)
                    {
                        if (AFPhotographyKey != Key.None && Keyboard.IsKeyDown(AFPhotographyKey))
                        {
                            if (Temp_Ischecked_AF_photograph || sshortcut == "MuteShortcut")
                            {
                                if (Temp_Ischecked_AF_photograph && shootingType != eNkMAIDShootingType.kNkSDKShootingTypeBULB && IsEnabled_btn_AFRelease)
                                {
                                    if (!Ismovierecordstarted)
                                    {
                                        if (IsEnabled_Menu)
                                        {
                                            Ischecked_btn_AF = true;
                                        }
                                        Btn_ReleaseButton_Click(null);
                                        IsShootingKeyCall = true;
                                        // Same Space/Return handling as the photography branch,
                                        // applied to the AF key.
                                        if ((AFPhotographyKey == Key.Space || AFPhotographyKey == Key.Return))
                                        {
                                            if (sshortcut != "MuteShortcut")
                                            {
                                                // Shortcut keys are caught twice when space/enter key is pressed 
                                                // need to mute the next Key and Modifiers so that it doesnt fires
                                                MuteshortcutKey = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // When no release fired, a disabled shortcut stored as Ctrl plus O opens a file and
            // one stored as Ctrl plus S writes one. Because && binds tighter than ||, either the
            // photography pair or the AF pair can trigger it. The comparison is with the stored
            // modifiers, not the live ones.
            if (!IsShootingKeyCall)
            {
                if (!Temp_Ischecked_photograph && ModifierValue == ModifierKeys.Control && Keyboard.IsKeyDown(KeyValue) && KeyValue == Key.O ||
                    !Temp_Ischecked_AF_photograph && AFPhotographyModifiers == ModifierKeys.Control && Keyboard.IsKeyDown(AFPhotographyKey) && AFPhotographyKey == Key.O)
                {
                    ReadFile(null);
                }
                else if (!Temp_Ischecked_photograph && ModifierValue == ModifierKeys.Control && Keyboard.IsKeyDown(KeyValue) && KeyValue == Key.S ||
                    !Temp_Ischecked_AF_photograph && AFPhotographyModifiers == ModifierKeys.Control && Keyboard.IsKeyDown(AFPhotographyKey) && AFPhotographyKey == Key.S)
                {
                    WriteFile(null);
                }
            }
            // The out value and the return value mean different things: the out value is "a
            // release fired", and the return value is "mute the next event".
            IsMuteShortcut = IsShootingKeyCall;
            return MuteshortcutKey;
        }
        #endregion
        #region HotKeysAFPhotography
        /// <summary>
        /// When Shortcut Key Pressed we intialize the method
        /// </summary>
        private void HotKeysAFPhotography(object obj = null)
        {
            // The AF shortcut is ignored in movie mode and also when the reported lens type equals
            // the enum's default value.
            if (IsMovieMode)
                return;
            if (ResLensType != default(eNkMAIDLensType))
            {
                bool IsMuteShortcut;
                ShootingUsingShortcut(Convert.ToString(obj), out IsMuteShortcut);
            }
        }
        #endregion
        #region HotKeysVideoRecording
        /// <summary>
        /// When Shortcut Key Pressed we intialize the method
        /// </summary>
        private void HotKeysVideoRecording(object obj = null)
        {
            // Unlike the other two handlers, this one has no movie-mode guard before entering the
            // shared matcher.
            bool IsMuteShortcut;
            ShootingUsingShortcut(Convert.ToString(obj), out IsMuteShortcut);
        }
        #endregion

        /// <summary>
        /// Maps a display-size name to a scale factor. Surrounding spaces are trimmed, so " Big "
        /// gives 1.5. Matching is case-sensitive, so "big" gives 0. Null, empty or unknown text
        /// also gives 0, while "Automatic" and "Standard" both give 1 and "Oversized" gives 2.
        /// </summary>
        private double scalingTransform(string sScaleTransform)
        {            
            double fScaleTransform = 0;
            if (string.IsNullOrEmpty(sScaleTransform))
            {
                return fScaleTransform;
            }
            if (sScaleTransform.Trim() == "Automatic" || sScaleTransform.Trim() == "Standard")
            {
                fScaleTransform = 1;
            }
            else if (sScaleTransform.Trim() == "Big")
            {
                fScaleTransform = 1.50;
            }
            else if (sScaleTransform.Trim() == "Oversized")
            {
                fScaleTransform = 2;
            }
            return fScaleTransform;
        }
    }
}
