/*
 * Handlers that the commands, the keyboard spin control and the loaders call: the up/down buttons
 * of the bulb time, the interval and the shot counts; interval on/off; the release mode choice;
 * opening a setting panel and marking its toggle; the interval and release mode toggles; the
 * menus End, Help, Version information and Check for updates; disconnecting the camera; and the
 * helpers for the minimum interval, the free space of the save folder, the screen scaling and the
 * live-view focus frame. The commands that the window names but gives no action (the main
 * window's closing and keys, the mouse wheel, the press and release of a chosen exposure or release
 * mode, AE lock OFF losing its check, the bulb check box click) get handlers that do nothing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region Spin buttons

        /// <summary>
        /// True when an up/down button works on the interval fields rather than on the bulb time or
        /// the release shot count: a parameter naming the field decides ("IntervalMinutes",
        /// "NumberOfShots", "BulbMinute", "ReleaseTopValue" ...); without one, the open interval
        /// panel does.
        /// </summary>
        private bool IsIntervalTarget(object obj)
        {
            string target = Convert.ToString(obj);
            if (string.IsNullOrEmpty(target))
            {
                return Ischecked_TglBtn_Interval;
            }
            return target.StartsWith("Interval") || target == "NumberOfShots";
        }

        private void Btn_BlubMinuteUp_Click(object obj)
        {
            if (IsIntervalTarget(obj))
                TxtIntervalMinutes = TxtIntervalMinutes + 1;
            else
                Txt_BulbMinuteValue = Txt_BulbMinuteValue + 1;
        }

        private void Btn_BlubMinuteDown_Click(object obj)
        {
            if (IsIntervalTarget(obj))
            {
                if (TxtIntervalMinutes > 0)
                    TxtIntervalMinutes = TxtIntervalMinutes - 1;
            }
            else if (Txt_BulbMinuteValue > 0)
            {
                Txt_BulbMinuteValue = Txt_BulbMinuteValue - 1;
            }
        }

        private void Btn_BlubSecondUp_Click(object obj)
        {
            if (IsIntervalTarget(obj))
                TxtIntervalSeconds = TxtIntervalSeconds + 1;
            else
                Txt_BulbSecondValue = Txt_BulbSecondValue + 1;
        }

        /// <summary>
        /// Lowers the seconds by one; a bulb time without minutes keeps at least 5 seconds, as the
        /// minute setter requires.
        /// </summary>
        private void Btn_BlubSecondDown_Click(object obj)
        {
            if (IsIntervalTarget(obj))
            {
                if (TxtIntervalSeconds > 0)
                    TxtIntervalSeconds = TxtIntervalSeconds - 1;
            }
            else if (Txt_BulbSecondValue > (Txt_BulbMinuteValue == 0 ? 5 : 0))
            {
                Txt_BulbSecondValue = Txt_BulbSecondValue - 1;
            }
        }

        private void Btn_HoursUp_Click(object obj)
        {
            TxtIntervalHour = TxtIntervalHour + 1;
        }

        private void Btn_HoursDown_Click(object obj)
        {
            if (TxtIntervalHour > 0)
                TxtIntervalHour = TxtIntervalHour - 1;
        }

        /// <summary>
        /// Raises the number of interval shots, or the shot count of the release mode; the setters
        /// keep each within its range.
        /// </summary>
        private void Btn_NumberofShotsUp_Click(object obj)
        {
            if (IsIntervalTarget(obj))
                TxtNumberofshots = TxtNumberofshots + 1;
            else
                Release_TopValue = Release_TopValue + 1;
        }

        /// <summary>
        /// Lowers the number of shots by one, down to one shot.
        /// </summary>
        private void Btn_NumberofShotsDown_Click(object obj)
        {
            if (IsIntervalTarget(obj))
            {
                if (TxtNumberofshots > 1)
                    TxtNumberofshots = TxtNumberofshots - 1;
            }
            else if (Release_TopValue > 1)
            {
                Release_TopValue = Release_TopValue - 1;
            }
        }

        #endregion

        #region Interval on/off

        private void RdiBtn_Interval_ON_Checked(object obj)
        {
            Ischecked_RdiBtn_Timelapme_OFF = false;
            Ischecked_RdiBtn_Interval_ON = true;
            TxtBlk_IntervalValue = "ON";
            raisePropertyChange(nameof(TxtBlk_IntervalValue));
            TxtBlk_Interval_OFF_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
            TxtBlk_Interval_ON_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000000"));
        }

        private void RdiBtn_Timelapme_OFF_Checked(object obj)
        {
            Ischecked_RdiBtn_Interval_ON = false;
            Ischecked_RdiBtn_Timelapme_OFF = true;
            TxtBlk_IntervalValue = "OFF";
            raisePropertyChange(nameof(TxtBlk_IntervalValue));
            TxtBlk_Interval_ON_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D9FFFFFF"));
            TxtBlk_Interval_OFF_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF000000"));
        }

        #endregion

        #region Release mode

        /// <summary>
        /// Sets the camera's release mode to the one named by the image path in obj (for example
        /// "...\Images\ReleaseL.png" or its "_Black" variant), records the previous mode for undo,
        /// and reloads the mode as the settings-file path does: the list, the status texts, the
        /// release image that the release button reads and the shot count of the new mode.
        /// </summary>
        private void RdiBtn_RelaseMode_Checked(object obj)
        {
            getCapResult = bellerioManager.GetCapability(out int previousIndex, out string[] releaseModes, "ReleaseMode");
            if (getCapResult != eNkMAIDResult.kNkMAIDResult_NoError || releaseModes == null)
            {
                return;
            }
            ReleaseModeCurrent = previousIndex.ToString();
            if (!ActionUndoRedo && previousIndex >= 0)
            {
                RegisterAction(new AddAction("ReleaseMode", previousIndex.ToString()));
            }

            string modeName = Path.GetFileNameWithoutExtension(Convert.ToString(obj)).Replace("_Black", string.Empty).Replace("Release", string.Empty);
            int index = Array.IndexOf(releaseModes, modeName);
            if (index < 0)
            {
                return;
            }
            setCapResult = bellerioManager.SetCapability("ReleaseMode", Convert.ToUInt32(index), 0);
            if (setCapResult != eNkMAIDResult.kNkMAIDResult_NoError)
            {
                return;
            }

            LoadReleaseMode((object)null);
        }

        #endregion

        #region Commands without an action

        // The window names these commands but gives them nothing to do; a chosen mode is set by
        // the Checked commands, the bulb time by Ischecked_chk_Bulb and AE lock by its ON and OFF
        // Checked commands. The main window's Closing and PreviewKeyDown reach their commands
        // without the event's arguments; MainWindow.OnClosing and Window_PreviewKeyDown do those
        // jobs.

        private void MainWindow_Closing(object obj)
        {
        }

        private void MainWindow_PreviewKeyDown(object obj)
        {
        }

        private void MouseWheel(object obj)
        {
        }

        private void RdiBtn_Mode_Pressed(object obj)
        {
        }

        private void RdiBtn_Mode_UnChecked(object obj)
        {
        }

        private void RdiBtn_ReleaseMode_Pressed(object obj)
        {
        }

        private void RdiBtn_ReleaseMode_UnChecked(object obj)
        {
        }

        private void RdiBtn_AEL_OFF_unchecked(object obj)
        {
        }

        private void Chk_Bulb_Click(object obj)
        {
        }

        #endregion

        #region Setting panels

        /// <summary>
        /// Shows the panel of the given CurrentEditToggleStatus in the connection panel: the camera
        /// list or the save media choice. A panel of the setting window is shown by
        /// showSettingsMode, which sizes it and empties the others.
        /// </summary>
        private void ShowSettingPanel(object mode)
        {
            var status = (CurrentEditToggleStatus)mode;
            switch (status)
            {
                case CurrentEditToggleStatus.CameraPanel:
                case CurrentEditToggleStatus.SaveMediaSelectPanel:
                    IsVisible_ConnectPanel = _IsVisible_ConnectPanel = Visibility.Visible;
                    IsVisible_GridCameraSelectPanel = _IsVisible_GridCameraSelectPanel =
                        status == CurrentEditToggleStatus.CameraPanel ? Visibility.Visible : Visibility.Hidden;
                    IsVisible_SaveMediaSelectPanel = _IsVisible_SaveMediaSelectPanel =
                        status == CurrentEditToggleStatus.SaveMediaSelectPanel ? Visibility.Visible : Visibility.Hidden;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Checks the toggle button of the setting being edited and unchecks the other setting
        /// toggles; NON unchecks them all.
        /// </summary>
        private void setEditToggleStatus(CurrentEditToggleStatus status)
        {
            Ischecked_TglBtn_Mode = status == CurrentEditToggleStatus.Mode;
            Ischecked_TglBtn_ShutterSpeed = status == CurrentEditToggleStatus.ShutterSpeed;
            Ischecked_TglBtn_Apeture = status == CurrentEditToggleStatus.Aperture;
            Ischecked_TglBtn_ISO = status == CurrentEditToggleStatus.ISO;
            Ischecked_TglBtn_WB = status == CurrentEditToggleStatus.WhiteBalance;
            Ischecked_TglBtn_ExposureAdj = status == CurrentEditToggleStatus.Exposure;
            Ischecked_TglBtn_LightAdj = status == CurrentEditToggleStatus.Light;
            Ischecked_TglBtn_ReleaseMode = status == CurrentEditToggleStatus.ReleaseMode;
            Ischecked_TglBtn_Interval = status == CurrentEditToggleStatus.Interval;
            Ischecked_TglBtn_AEL = status == CurrentEditToggleStatus.AEL;
        }

        /// <summary>
        /// Opens the interval panel of the setting window, as the AE lock toggle opens its own.
        /// </summary>
        private void TglBtn_Interval_Checked(object obj)
        {
            OpenSettingPanel(CurrentEditToggleStatus.Interval, ButtonKind.CameraSettingInterval);
        }

        private void TglBtn_Interval_Unchecked(object obj)
        {
            sModeDlg.Visibility = Visibility.Hidden;
            sModeDlg.IntervalTimer_Panel.Height = 0;
            sModeDlg.Hide();
            isCloseSettingPanel = true;
        }

        /// <summary>
        /// Opens the release mode panel of the setting window.
        /// </summary>
        private void TglBtn_ReleaseMode_Checked(object obj)
        {
            OpenSettingPanel(CurrentEditToggleStatus.ReleaseMode, ButtonKind.CameraSettingReleaseMode);
        }

        private void TglBtn_ReleaseMode_Unchecked(object obj)
        {
            sModeDlg.Visibility = Visibility.Hidden;
            sModeDlg.ReleaseMode_Panel.Height = 0;
            sModeDlg.Hide();
            isCloseSettingPanel = true;
        }

        /// <summary>
        /// Places the setting window, shows the panel of mode in it and checks only that mode's
        /// toggle.
        /// </summary>
        private void OpenSettingPanel(CurrentEditToggleStatus mode, ButtonKind button)
        {
            if (CheckPanelVisibility("Setting"))
            {
                PopupPosition("SetttingWindow");
            }
            else
            {
                NxTetherLayout.MaintainHorizontalAlignment(sModeDlg, Application.Current.MainWindow);
            }
            setEditToggleStatus(mode);
            ShowSettingPanel(mode);
            Comm_ButtonExclusionON(button);
            showSettingsMode(mode);
            sModeDlg.ShowInTaskbar = false;
            Ischecked_TglBtn_SaveMedia = false;
            Ischecked_TglBtn_Camera = false;
            sModeDlg.Visibility = Visibility.Visible;
            isCloseConnectionPanel = true;
            isCloseSettingPanel = false;
        }

        #endregion

        #region Menu and connection

        /// <summary>
        /// File ▸ End: closes the main window, which ends the program unless it may not exit now.
        /// </summary>
        private void MenuEnd_Click(object obj)
        {
            Application.Current.MainWindow?.Close();
        }

        /// <summary>
        /// Help ▸ Help: counts the use and opens the help page in the default browser, on the
        /// global or the China host as the account client reports, like the other Help items.
        /// </summary>
        private void MenuHelp_Click(object obj)
        {
            BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_HELP));
            string url = cBellerioIDLoginCLI.IsGlobalServer()
                ? "https://www.vendor.example/nxtether/help"
                : "https://www.vendor-cn.example/nxtether/help";
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }

        /// <summary>
        /// Help ▸ Version information: shows the about window over the main window with the file
        /// version and copyright of the program, the installed language and the version name, which
        /// the window shows under its tether profile label: the ProfileVersion of the profile in use,
        /// read as IsProfileVersionMatch reads it.
        /// </summary>
        private void MenuVersion_Click(object obj)
        {
            GetLanguageKey();
            string profile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Bellerio\NXTether\DC_PTP_Config.config");
            if (File.Exists(profile))
                VersionName = Regex.Match(File.ReadLines(profile).FirstOrDefault() ?? "", @"(?<=<ProfileVersion>)(.*?)(?=<\/ProfileVersion>)").Value;
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            var versionInformation = new VersionInformation(fileVersion.FileVersion, Language, fileVersion.LegalCopyright, VersionName);
            versionInformation.Owner = Application.Current.MainWindow;
            versionInformation.ShowDialog();
        }

        /// <summary>
        /// Help ▸ Check for updates: compares the configuration that the update tool downloaded
        /// with the one in use. One that needs another program version leads to the download page
        /// (message 1), a newer profile offers to run Tools\UpdateConfig.exe (message 2), and
        /// otherwise all is up to date (message 4). A skip saved for an older profile is dropped
        /// first, so the skip box of the message shows only a choice about this profile.
        /// </summary>
        private void MenuCheckUpdate_Click(object obj)
        {
            IsSkipUpdateSet();
            Window owner = Application.Current.MainWindow;
            string title = MainWindow._instance.popupTitle;
            if (!IsApplicationVersionMatch())
            {
                CheckBoxDialogCustomHelper.Show(owner, 1, MessageBoxImage.Information, MessageBoxButtonCustom.GoToDownloadPageClose, title);
            }
            else if (!IsProfileVersionMatch())
            {
                CheckBoxDialogCustomHelper.Show(owner, 2, MessageBoxImage.Information, MessageBoxButtonCustom.UpdateClose, title);
            }
            else
            {
                CheckBoxDialogCustomHelper.Show(owner, 4, MessageBoxImage.Information, MessageBoxButtonCustom.Ok, title);
            }
        }

        /// <summary>
        /// Disconnects the camera: stops the live view, has the camera layer release the camera,
        /// disables the setting toggles, the save destination, the Disconnect and Browse buttons,
        /// the shutter area and the File and Camera menus, marks the camera as gone, which resets
        /// every camera-driven state, and shows the window as a failed connection leaves it; the
        /// camera list opens with no camera selected. obj names the caller: null for the button
        /// and the sign-out, "connectCamera" before another camera is connected, "Closed" when the
        /// window closes.
        /// </summary>
        public void Btn_DisconnectButton_Click(object obj)
        {
            if (!cameraConnected)
            {
                return;
            }
            // A closed window is shown nothing more; the camera is only released.
            bool windowClosed = Convert.ToString(obj) == "Closed";
            LvViewModel.StopLiveView();
            bellerioManager.DisconnectDevice(currentCameraId);
            if (!windowClosed)
            {
                // The toggles take a new state only while the menu is enabled and the camera is
                // connected, so they are disabled first.
                EnableDisableButtons(false);
                IsEnabled_Menu = false;
                IsEnabled_ShutterArea = false;
            }
            IsDisconnected = true;
            cameraConnected = false;
            setConnectionStatus(ConnectionStatus.Disconnected, ConnetedCameraName);
            if (windowClosed)
            {
                return;
            }
            IsEnabled_ReadFile = false;
            IsEnabled_WriteFile = false;
            IsEnabled_PcCameraMode = false;
            PreviousCameraSelection = string.Empty;
            ShowCameraNotConnected();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The state of a capability as the text its SetState takes back: "True"/"False" for an
        /// on/off capability, otherwise the State of its current state; null when it has none.
        /// </summary>
        private static string CapabilityStateText(ICapabilityBase capability)
        {
            if (capability is IBoolCapabilityBase boolCapability)
            {
                return boolCapability.CurrentState.ToString();
            }
            object currentState = capability.GetType().GetProperty("CurrentState")?.GetValue(capability);
            return currentState?.GetType().GetProperty("State")?.GetValue(currentState)?.ToString();
        }

        /// <summary>
        /// The shortest interval the camera can keep between two shots, in whole seconds: the
        /// current shutter speed ("1/250", "2.5", "30''") rounded up. Bulb, Time or an unreadable
        /// value give 0.
        /// </summary>
        private double Validateintervaltimer()
        {
            string shutterSpeed = AddorRemovedoublequote(GetCurrentShutterSpeed() ?? string.Empty, false).Replace("\n", string.Empty).Replace("\"", string.Empty).Trim();
            string[] parts = shutterSpeed.Split('/');
            double seconds;
            if (parts.Length == 2
                && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double numerator)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double denominator)
                && denominator != 0)
            {
                seconds = numerator / denominator;
            }
            else if (!double.TryParse(shutterSpeed, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                return 0;
            }
            return Math.Ceiling(seconds);
        }

        /// <summary>
        /// Free space, in megabytes, of the drive that holds the PC save folder.
        /// </summary>
        private double GetDirectorySize()
        {
            var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(TxtBlk_PcSavePath)));
            return drive.AvailableFreeSpace / (1024.0 * 1024.0);
        }

        /// <summary>
        /// Reads a device capability of a display context (gdi32).
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Colours the live-view focus frame by the focus state of the camera (a FocusType value):
        /// green when focused, red when not, white otherwise.
        /// </summary>
        private void SetLvRectBorder(double focused)
        {
            switch ((FocusType)(int)focused)
            {
                case FocusType.Focused:
                    RectBorderColor = "Green";
                    break;
                case FocusType.UnFocused:
                    RectBorderColor = "Red";
                    break;
                default:
                    RectBorderColor = "White";
                    break;
            }
        }

        #endregion
    }
}
