/*
 * Connects to a camera chosen by name and then walks the window into its connected state by
 * loading and checking each camera setting in a fixed order. It also plays notification sounds,
 * reads and writes the shared xconfiguration object (its appSettings and an
 * "installedSoftware/softwares" section), and turns shortcut option strings into WPF keys.
 * AutomaticCameraDetection disconnects any current camera first and only then looks the new one
 * up. It sets AllowRegister false while the Load* calls run and true again before the final
 * checks. The configuration writers save xconfiguration and refresh the touched sections, so later
 * ConfigurationManager reads see the new values.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using Microsoft.Win32;
using System.Linq;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using NXTether.Properties;
using System.Windows.Shell;
using NXTether.Model;
using System.Configuration;
using System.Windows.Input.StylusPlugIns;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using System.Security.Cryptography;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        /// <summary>
        /// Looks up strCameraName in bellerioManager.Devices, connects to it and refreshes every
        /// control bound to camera state. A name that is not found returns quietly, but any camera
        /// that was connected is already disconnected by then. A failed connection shows the
        /// not-connected view and stops. Any exception is swallowed; only
        /// IsAutomaticConnectionExecuting is cleared, and the steps that had not yet run are
        /// skipped.
        /// </summary>
        public void AutomaticCameraDetection(string strCameraName)
        {
            // Index into Devices; if it ends equal to Devices.Count, no device matched.
            int Device_No = 0;
            try
            {
                // The current camera is dropped before the search, so calling this with an unknown
                // name still leaves the window disconnected.
                if (connectionStatus == ConnectionStatus.Connected)
                {
                    Btn_DisconnectButton_Click(null);
                    setConnectionStatus(ConnectionStatus.Disconnected, ConnetedCameraName);
                }
                // With no camera attached the window shows no camera, with the application title,
                // and the camera toggle is enabled, so that a camera attached later can be chosen
                // from the list.
                if (bellerioManager.Devices.Count == 0)
                {
                    ShowCameraNotConnected();
                    return;
                }
                // Linear search with case-sensitive Equals, and the first match wins when names
                // repeat. Example: devices "A", "B" and name "B" stop at 1; name "C" runs on to 2,
                // which equals Count, so the method returns.
                while (Device_No < bellerioManager.Devices.Count)
                {
                    if (bellerioManager.Devices[Device_No].Name.Equals(strCameraName))
                        break;
                    Device_No += 1;
                }
                if (Device_No == bellerioManager.Devices.Count)
                    return;
                eNkMAIDResult res;
                // Only the bool result decides what follows; res is not looked at here.
                bool connected = bellerioManager.ConnectDevice(out res, bellerioManager.Devices[Device_No].ItemID, bellerioManager.Devices[Device_No].Name);

                // The flag is raised only for a successful connection and is cleared at the end of
                // the success path or in the catch.
                if (connected == true)
                    IsAutomaticConnectionExecuting = true;

                // Both are recorded before the outcome is known; the failure branch below resets
                // PreviousCameraSelection to empty but leaves currentCameraId as set.
                PreviousCameraSelection = strCameraName;
                currentCameraId = bellerioManager.Devices[Device_No].ItemID;

                // The selection panel is hidden and camera-select exclusion applied whatever the
                // connection result. The field is set first and the property is then assigned from
                // it, a pattern repeated below.
                _IsVisible_GridCameraSelectPanel = Visibility.Hidden;
                IsVisible_GridCameraSelectPanel = _IsVisible_GridCameraSelectPanel;
                Comm_ButtonExclusionON(ButtonKind.CameraSelect);
                if (connected)
                {
                    setConnectionStatus(ConnectionStatus.Connected, strCameraName);
                    IsEnabled_WriteFile = true;
                    IsEnabled_ReadFile = true;
                    IsEnabled_PcCameraMode = true;
                    IsEnabled_Menu = true;
                    IsEnabled_Connected_Camera = true; IsDisconnected = false;

                    // Exposure mode is checked here straight after connecting and again in the
                    // later check pass.
                    CheckExposureMode(null);

                    IsEnabled_btn_Browse = true;
                    if (!IsEnabled_TglBtn_SaveMedia)
                        IsEnabled_TglBtn_SaveMedia = true;

                    if (Iscamerashooting)
                        Iscamerashooting = false;

                    // Dispatcher.Invoke runs the version check on the UI thread and blocks until
                    // it finishes.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Layout.CheckVersion();
                    });
                }
                else
                {
                    // Failure path: error tray icon, selection cleared, and the same not-connected
                    // view used when no devices exist.
                    SetTrayIcon("Error");
                    PreviousCameraSelection = "";
                    ShowCameraNotConnected();
                    return;
                }
                // These loads run in a fixed order after a successful connection; the lens type
                // loaded here is read later when deciding whether AF release may be enabled.
                LoadLiveViewMode(null);
                LoadLensType(null);
                LoadSaveMedia(null);

                // The minimum slider index is set only once the shutter speed text exists.
                if (TxtBlk_ShutterSpeedValue2 != null)
                {
                    SetMinimumSliderIndex();
                }

                IsImgTransferring = false;
                LoadFlickerReductionwithShutterSpeed(null);
                // AllowRegister stays false through the loads below and becomes true only after
                // the check pass. An exception in between leaves it false, because the catch does
                // not reset it.
                AllowRegister = false;
                LoadSettingMode((object)null);
                // Aperture is loaded only when no aperture text is shown yet.
                if (String.IsNullOrEmpty(TxtBlk_ApetureValue2))
                    LoadAperture(null);
                LoadISO(null);
                CheckReleaseMode(null);
                LoadReleaseMode((object)null);
                LoadWBMode(null);
                LoadLightAdj(null);

                // Setting and mode panels are hidden, the camera toggle is unchecked, and the
                // disconnect and release buttons are enabled.
                _IsVisible_SettingPanel = Visibility.Hidden;
                IsVisible_SettingPanel = _IsVisible_SettingPanel;
                _IsVisible_Mode_Panel = Visibility.Hidden;
                IsVisible_Mode_Panel = _IsVisible_Mode_Panel;
                _Ischecked_TglBtn_Camera = false;
                Ischecked_TglBtn_Camera = _Ischecked_TglBtn_Camera;
                _IsEnabled_btn_DisconnectButton = true;
                IsEnabled_btn_DisconnectButton = _IsEnabled_btn_DisconnectButton;
                _IsEnabled_btn_Release = true;
                IsEnabled_btn_Release = _IsEnabled_btn_Release;
                // With an unsupported lens type the AF release button is not touched, so it keeps
                // its earlier state.
                if (ResLensType != eNkMAIDLensType.kNkMAIDLensType_NotSupport)
                    IsEnabled_btn_AFRelease = true;
                // Each value label is shown and its hyphen placeholder collapsed, the connected
                // counterpart of the disconnected display.
                Isvisible_TxtBlk_ISOLabel = Visibility.Visible;
                Isvisible_TxtBlk_ISO_Value_Hyphen = Visibility.Collapsed;
                IsVisible_WBValue = false;
                IsVisible_TxtBlk_WBLabel = Visibility.Visible;
                IsVisible_TxtBlk_AELLabel = Visibility.Visible;
                IsVisible_TxtBlk_IntervalLabel = Visibility.Visible;
                IsVisible_TxtBlk_Interval_Disconnect = Visibility.Collapsed;
                IsVisible_ExpoImage = Visibility.Visible;
                IsVisible_FlashCompImage = Visibility.Visible;
                IsVisible_TxtBlk_FlashComp_WithHyphen = Visibility.Collapsed;
                IsVisible_TxtBlk_ExposureValue_WithHyphen = Visibility.Collapsed;
                IsVisible_TxtBlk_Release_Disconnect = Visibility.Collapsed;
                IsVisible_TxtBlk_AEL_Disconnect = Visibility.Collapsed;
                IsVisible_TxtBlk_ApetureValue2 = Visibility.Visible;
                Isvisible_TxtBlk_Aperature_Value_Hyphen = Visibility.Collapsed;
                Isvisible_TxtBlk_ShutterSpeed_Value_Hyphen = Visibility.Collapsed;
                Isvisible_TxtBlk_ShutterSpeed_Value = Visibility.Visible;
                Isvisible_TxtBlk_Mode = Visibility.Visible;
                Isvisible_TxtBlk_Mode_Hyphen = Visibility.Collapsed;
                IsVisible_TxtBlk_WBValue = Visibility.Visible;
                IsVisible_TxtBlk_WBValue_WithHyphen = Visibility.Collapsed;
                // "ACD" is passed as the caller tag here and to the PC camera mode handlers below.
                LoadHostMode("ACD");
                LoadExposureComp(null);
                // On the UI thread any interval text other than "ON" is forced to "OFF": the OFF
                // radio is checked, the ON label is greyed with #D8D8D8, and the OFF interval
                // setting is loaded. The AF state is then reapplied from the current AF toggle.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (TxtBlk_IntervalValue != "ON")
                    {
                        TxtBlk_IntervalValue = "OFF";
                        Ischecked_RdiBtn_Timelapme_OFF = true;
                        TxtBlk_Interval_ON_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D8D8D8"));
                        LoadIntervalSetting("OFF");
                    }
                    SetAFOnOff(Ischecked_btn_AF);

                });
                // cameraConnected is what ValidateMode tests before enabling the ISO toggle.
                cameraConnected = true;
                IsEnabled_TglBtn_ShutterSpeed = true;
                IsEnabled_TglBtn_Apeture = true;
                IsEnabled_TglBtn_ISO = true;
                IsEnabled_TglBtn_WB = true;
                IsEnabled_TglBtn_ExposureAdj = true;
                IsEnabled_TglBtn_LightAdj = true;
                IsEnabled_TglBtn_ReleaseMode = true;
                IsEnabled_TglBtn_Interval = true;
                LoadAELock(null);
                // The handler matching the current PC camera mode runs here. If the mode was off,
                // the block further down then turns it on, so Unchecked runs first and Checked
                // after it.
                if (Ischecked_bln_PcCameraMode)
                    PcCameraMode_Checked("ACD");
                else
                    PcCameraMode_Unchecked("ACD");
                // Check pass, run after all values are loaded; ValidateMode repeats the same
                // checks.
                LoadHDRMode(null);
                LoadAutomaticIso(null);
                CheckExposureMode(null);
                CheckWBMode(null);
                CheckShutterSpeed(null);

                CheckAperture(null);
                CheckFlashComp(null);
                CheckExposureComp(null);
                CheckAutoISO(null);
                CheckISO(null);
                AllowRegister = true;
                // The bulb minute, second and setting controls are disabled while bulb is
                // unchecked; when it is checked their state is left alone.
                if (Ischecked_chk_Bulb == false)
                {
                    IsEnabled_BulbMinuteValue = false;
                    IsEnabled_BulbSecondValue = false;
                    Isenabled_Bulbsetting = false;
                }
                // The shutter speed is compared case-insensitively through ToLower. "Time" or
                // "TIME" disables release; any other value, or empty, makes sure it is enabled.
                if (!String.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2) && TxtBlk_ShutterSpeedValue2.ToLower() == "time")
                {
                    IsEnabled_btn_Release = false;
                }
                else
                {
                    if (IsEnabled_btn_Release == false)
                        IsEnabled_btn_Release = true;
                }
                // Release mode is checked again after the release button state was changed just
                // above.
                CheckReleaseMode(null);
                // PC camera mode always ends on after an automatic connection.
                if (Ischecked_bln_PcCameraMode == false)
                {
                    Ischecked_bln_PcCameraMode = true;
                    PcCameraMode_Checked("ACD");
                }
                // Live view is switched on if needed, and its state change is then applied.
                if (IsEnableLiveView == false)
                    IsEnableLiveView = true;
                LiveView_Statechange();
                LoadCompressionLevel(null);
                // Undo and redo history is emptied at the end of each successful connection.
                _undoStack.Clear();
                _redoStack.Clear();
                IsAutomaticConnectionExecuting = false;
            }
            catch (Exception)
            {
                IsAutomaticConnectionExecuting = false;
                return;
            }
        }

        /// <summary>
        /// Re-runs the setting checks. When mode text is present and a camera is connected, the ISO
        /// toggle is enabled first.
        /// </summary>
        private void ValidateMode()
        {
            if (!String.IsNullOrEmpty(_TxtBlk_TextModeNon) && cameraConnected)
            {
                IsEnabled_TglBtn_ISO = true;
                bool isAuto = _TxtBlk_TextModeNon.ToLower() == "auto";
            }

            CheckExposureMode(null);
            CheckAperture(null);
            CheckShutterSpeed(null);
            CheckWBMode(null);
            CheckExposureComp(null);
            CheckFlashComp(null);
            CheckAutoISO(null);
            CheckISO(null);

        }

        /// <summary>
        /// Plays the sound for the given event from sound set 1 or 2, chosen by the
        /// "NotificationSound" setting. Nothing plays unless IsVisible_SoundButton is true.
        /// Connection and disconnection sounds also need devSound to match the event. Each call
        /// replaces the player field, and SoundPlayer.Play returns without waiting for the sound to
        /// end.
        /// </summary>
        public void NotificationSound(NotificationType notificationType)
        {
            // Falls back to "1" when xconfiguration is null or the key is missing or empty.
            // Convert.ToInt32 throws on text that is not a number. Example: "2" selects the s2
            // resources, while "3" passes this line but matches no branch, so nothing plays.
            int selectedOption = Convert.ToInt32((null != xconfiguration) ? (!string.IsNullOrEmpty(Convert.ToString(xconfiguration.AppSettings.Settings["NotificationSound"]?.Value)) ? xconfiguration.AppSettings.Settings["NotificationSound"].Value : "1") : "1");

            if (IsVisible_SoundButton)
            {

                if (notificationType == NotificationType.Warning)
                {
                    if (selectedOption == 1)
                    {
                        player = new SoundPlayer(Resources.s1_warning);
                        player.Play();
                    }
                    else if (selectedOption == 2)
                    {
                        player = new SoundPlayer(Resources.s2_warning);
                        player.Play();
                    }
                }
                else if (notificationType == NotificationType.Connection)
                {
                    // A connection sound plays only while the device sound status reads Connected.
                    if (devSound == DeviceSoundStatus.Connected)
                    {
                        if (selectedOption == 1)
                        {
                            player = new SoundPlayer(Resources.s1_connection);
                            player.Play();
                        }
                        else if (selectedOption == 2)
                        {
                            player = new SoundPlayer(Resources.s2_connection);
                            player.Play();
                        }
                    }
                }
                else if (notificationType == NotificationType.Disconnection)
                {
                    // A disconnection sound plays only while the device sound status reads
                    // Disconnected.
                    if (devSound == DeviceSoundStatus.Disconnected)
                    {
                        if (selectedOption == 1)
                        {
                            player = new SoundPlayer(Resources.s1_disconnection);
                            player.Play();
                        }
                        else if (selectedOption == 2)
                        {
                            player = new SoundPlayer(Resources.s2_disconnection);
                            player.Play();
                        }
                    }
                }
                else if (notificationType == NotificationType.ImageTransfer)
                {
                    if (selectedOption == 1)
                    {
                        player = new SoundPlayer(Resources.s1_imageTransfer);
                        player.Play();
                    }
                    else if (selectedOption == 2)
                    {
                        player = new SoundPlayer(Resources.s2_imageTrasnsfer);
                        player.Play();
                    }
                }
                else if (notificationType == NotificationType.Error)
                {
                    if (selectedOption == 1)
                    {
                        player = new SoundPlayer(Resources.s1_error);
                        player.Play();
                    }
                    else if (selectedOption == 2)
                    {
                        player = new SoundPlayer(Resources.s2_error);
                        player.Play();
                    }
                }
            }
        }

        /// <summary>
        /// Writes value to an appSettings key of xconfiguration only when that key already exists;
        /// new keys are never added. The key "IsTopmost" also updates the IsTopmost property,
        /// whether or not it is stored. Configuration errors are swallowed.
        /// </summary>
        public void UpdateSetting(string key, string value)
        {
            System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Reflection.Assembly.GetExecutingAssembly().Location);
            try
            {
                // IsContainsKey returns false when xconfiguration is null, so no write is tried in
                // that case.
                if (IsContainsKey(key))
                {
                    xconfiguration.AppSettings.Settings[key].Value = value;
                    xconfiguration.Save();
                }
                if (key == "IsTopmost")
                {
                    // Case-insensitive: "True" and "TRUE" give true; any other text gives false.
                    if (value.ToLower() == "true")
                        IsTopmost = true;
                    else
                        IsTopmost = false;
                }
                // The refresh makes the next ConfigurationManager read of appSettings reload from
                // disk.
                System.Configuration.ConfigurationManager.RefreshSection("appSettings");
            }
            catch (ConfigurationErrorsException)
            {

            }
        }

        /// <summary>
        /// Case-sensitive exact match over every appSettings key of xconfiguration; false when
        /// xconfiguration is null or the key is absent.
        /// </summary>
        public Boolean IsContainsKey(string find)
        {
            Boolean ret = false;

            if (null != xconfiguration)
            {
                string[] aKeys = xconfiguration.AppSettings.Settings.AllKeys;
                foreach (string str in aKeys)
                {
                    if (str == find)
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Looks the name up in "installedSoftware/softwares" as loaded through
        /// ConfigurationManager rather than through xconfiguration. The writers below refresh that
        /// section so it sees their changes. The match is case-sensitive, and an empty section
        /// gives false.
        /// </summary>
        public Boolean IsContainsCustomKey(string find)
        {
            Boolean ret = false;
            var section = xconfiguration.AppSettings.Settings;
            var section2 = System.Configuration.ConfigurationManager.GetSection("installedSoftware/softwares") as System.Collections.Specialized.NameValueCollection;
            if (section2.Count > 0)
            {
                string[] aKeys = section2.AllKeys;
                foreach (string str in aKeys)
                {
                    if (str == find)
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Adds key to the "installedSoftware/softwares" section of xconfiguration, or overwrites
        /// its value if present, then saves only modified parts. Nothing happens when
        /// xconfiguration is null. Only ConfigurationErrorsException is caught, and it is reported
        /// on the console.
        /// </summary>
        public void AddUpdateAppSettings(string key, string value)
        {

            try
            {
                if (null != xconfiguration)
                {

                    var sectiongroup = xconfiguration.GetSection("installedSoftware/softwares") as AppSettingsSection;
                    var settings = sectiongroup.Settings;
                    if (settings[key] == null)
                    {
                        settings.Add(key, value);
                    }
                    else
                    {
                        settings[key].Value = value;
                    }
                    xconfiguration.Save(ConfigurationSaveMode.Modified);
                    // Both sections are refreshed so IsContainsCustomKey and appSettings reads
                    // pick up the saved file.
                    System.Configuration.ConfigurationManager.RefreshSection(xconfiguration.AppSettings.SectionInformation.Name);
                    System.Configuration.ConfigurationManager.RefreshSection("installedSoftware/softwares");
                }
            }
            catch (ConfigurationErrorsException)
            {
                Console.WriteLine("Error writing app settings");
            }
        }

        /// <summary>
        /// Removes a software entry from "installedSoftware/softwares" and saves. An absent name
        /// changes nothing and triggers no save or refresh.
        /// </summary>
        public void DeleteSoftwareName(string softwareName)
        {
            var sectiongroup = xconfiguration.GetSection("installedSoftware/softwares") as AppSettingsSection;
            var settings = sectiongroup.Settings;
            if (settings[softwareName] != null)
            {
                settings.Remove(softwareName);
                xconfiguration.Save(ConfigurationSaveMode.Modified);
                System.Configuration.ConfigurationManager.RefreshSection(xconfiguration.AppSettings.SectionInformation.Name);
                System.Configuration.ConfigurationManager.RefreshSection("installedSoftware/softwares");
            }
        }

        /// <summary>
        /// Maps a shortcut option string to a WPF Key; unknown strings, lowercase letters included,
        /// give Key.None. For digits it also stores the NumPad key in a field picked by
        /// shortcutType, so both keyboard rows can trigger the shortcut.
        /// </summary>
        Key GetKey(string keyOption, String shortcutType)
        {
            Key key = Key.None;
            // Example: GetKey("5", "AFPhotogaphy") returns Key.D5 and sets AFPhotographyKeyNumKey
            // to NumPad5.
            switch (keyOption)
            {
                // shortcutType must equal "Photogaphy" or "AFPhotogaphy" exactly as spelled here;
                // any other value, null included, writes VideoRecordingKeyNumKey.
                case "0":
                    key = Key.D0;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad0;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad0;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad0;
                    break;
                case "1":
                    key = Key.D1;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad1;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad1;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad1;

                    break;
                case "2":
                    key = Key.D2;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad2;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad2;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad2;

                    break;
                case "3":
                    key = Key.D3;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad3;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad3;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad3;

                    break;
                case "4":
                    key = Key.D4;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad4;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad4;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad4;

                    break;
                case "5":
                    key = Key.D5;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad5;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad5;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad5;

                    break;
                case "6":
                    key = Key.D6;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad6;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad6;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad6;

                    break;
                case "7":
                    key = Key.D7;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad7;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad7;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad7;

                    break;
                case "8":
                    key = Key.D8;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad8;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad8;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad8;

                    break;
                case "9":
                    key = Key.D9;
                    if (shortcutType == "Photogaphy")
                        KeyValueNumkey = Key.NumPad9;
                    else if (shortcutType == "AFPhotogaphy")
                        AFPhotographyKeyNumKey = Key.NumPad9;
                    else
                        VideoRecordingKeyNumKey = Key.NumPad9;

                    break;
                // Letters map to their own key and leave every NumPad field as it was, so an
                // earlier digit assignment stays in place.
                case "A":
                    key = Key.A;
                    break;
                case "B":
                    key = Key.B;
                    break;
                case "C":
                    key = Key.C;
                    break;
                case "D":
                    key = Key.D;
                    break;
                case "E":
                    key = Key.E;
                    break;
                case "F":
                    key = Key.F;
                    break;
                case "G":
                    key = Key.G;
                    break;
                case "H":
                    key = Key.H;
                    break;
                case "I":
                    key = Key.I;
                    break;
                case "J":
                    key = Key.J;
                    break;
                case "K":
                    key = Key.K;
                    break;
                case "L":
                    key = Key.L;
                    break;
                case "M":
                    key = Key.M;
                    break;
                case "N":
                    key = Key.N;
                    break;
                case "O":
                    key = Key.O;
                    break;
                case "P":
                    key = Key.P;
                    break;
                case "Q":
                    key = Key.Q;
                    break;
                case "R":
                    key = Key.R;
                    break;
                case "S":
                    key = Key.S;
                    break;
                case "T":
                    key = Key.T;
                    break;
                case "U":
                    key = Key.U;
                    break;
                case "V":
                    key = Key.V;
                    break;
                case "W":
                    key = Key.W;
                    break;
                case "X":
                    key = Key.X;
                    break;
                case "Y":
                    key = Key.Y;
                    break;
                case "Z":
                    key = Key.Z;
                    break;
                // "ENTER" and "SPACE" are the only named keys accepted, uppercase only.
                case "ENTER":
                    key = Key.Return;
                    break;
                case "SPACE":
                    key = Key.Space;
                    break;

            }


            // Key.None here means the option was not recognised, and no NumPad field was changed.
            return key;
        }
    }
}
