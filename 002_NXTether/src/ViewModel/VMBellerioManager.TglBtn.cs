/*
 * Connects a chosen camera and drives the setting popups of the main view model. Picking a camera
 * from the list disconnects any connected camera, connects the chosen one through bellerioManager
 * and loads its settings into bound properties; a failed connection falls back to the dash-filled
 * display from ShowCameraNotConnected. Window_Loaded creates the settings and connection popups
 * before ConnectAttachedCamera tries the first attached camera, and Window_Closed tears down
 * dialogs, live view, the connection, the SDK and the process in that order. The Mode and
 * white-balance toggles share sModeDlg: each asks CheckPanelVisibility whether to reposition it,
 * unchecks the other toggles, rebuilds its choice list with the current item marked and shows the
 * dialog. The isCloseSettingPanel and isCloseConnectionPanel flags carry a close over to the next
 * CheckPanelVisibility call, which consumes them.
 */
using System;
using System.Collections.Generic;
using NXTether.Common;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using NXTether.Model;
using System.Windows;
using NXTether.Views;
using System.IO;
using System.ComponentModel;


namespace NXTether.ViewModel
{
    partial class VMBellerioManager
    {
        #region Editable Toggle Buttons

        /// <summary>
        /// Handles a camera being picked from the camera list; obj is the camera name as a string.
        /// Any exception is swallowed, so a failure part way leaves the state as far as it got.
        /// </summary>
        private void TglBtn_Checked(object obj)
        {
            // bret and count are passed as starting values: count 0 makes LoadConnectedCamera
            // search the device list from its first entry, and bret is overwritten there by the
            // connect result.
            bool bret = false;
            string content = obj as string;
            int count = 0;
            try
            {
                // The camera toggle stays disabled while switching; every path below that
                // completes re-enables it.
                IsEnabled_Connected_Camera = false;
                if (connectionStatus == ConnectionStatus.Connected)
                {
                    // The list is rebuilt from a copy with new ButtonList items, so exactly the
                    // entries whose name equals obj end up selected and all others unselected, and
                    // the bound list gets a fresh set of items.
                    ObservableCollection<ButtonList> tempCameraItems = new ObservableCollection<ButtonList>(CameraItems);
                    CameraItems.Clear();
                    foreach (ButtonList ObjList in tempCameraItems)
                    {

                        if (ObjList.cameraName == System.Convert.ToString(obj))
                        {
                            CameraItems.Add(new ButtonList { cameraName = ObjList.cameraName, cameraIsSelected = true });
                        }
                        else
                        {
                            CameraItems.Add(new ButtonList { cameraName = ObjList.cameraName, cameraIsSelected = false });
                        }
                    }
                    raisePropertyChange("CameraItems");

                    // An already connected camera is disconnected first, and the status is set to
                    // Disconnected under the old name, before the newly chosen camera is
                    // connected.
                    Btn_DisconnectButton_Click("connectCamera");
                    setConnectionStatus(ConnectionStatus.Disconnected, ConnetedCameraName);
                    LoadConnectedCamera(content, bret, count);
                    IsEnabled_Connected_Camera = true;

                }
                else if (connectionStatus != ConnectionStatus.Connected)
                {
                   
                        LoadConnectedCamera(content, bret, count);
                        IsEnabled_Connected_Camera = true;
                     

                }


                // The release button is turned off while the shutter speed reads "time" in any
                // letter case; otherwise it is re-enabled only if it was off and a camera is now
                // connected.
                if (!string.IsNullOrEmpty(TxtBlk_ShutterSpeedValue2) && TxtBlk_ShutterSpeedValue2.ToLower() == "time")
                {
                    IsEnabled_btn_Release = false;
                }
                else
                    if ((!IsEnabled_btn_Release) && (connectionStatus == ConnectionStatus.Connected))
                    IsEnabled_btn_Release = true;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the device whose Name equals content, connects it and, on success, loads the
        /// camera's settings into the view and shows the connected layout. No devices or no
        /// matching name returns without connecting and without changing the display. Exceptions
        /// are swallowed, so a failing load stops the remaining steps silently.
        /// </summary>
        private void LoadConnectedCamera(string content, bool bret, int count)
        {
            try
            {
                if (bellerioManager.Devices.Count == 0)
                {
                    return;
                }
                // Linear search starting at the passed count; after the loop count is either the
                // matching index or equal to the device count.
                for (; count < bellerioManager.Devices.Count; count++)
                {
                    if (bellerioManager.Devices[count].Name.Equals(content))
                        break;
                }
                if (count >= bellerioManager.Devices.Count)
                {
                    return;
                }
                eNkMAIDResult eErrorCode;
                bret = bellerioManager.ConnectDevice(out eErrorCode, bellerioManager.Devices[count].ItemID, bellerioManager.Devices[count].Name);
                // The property and its backing field are both set, and the selection panel is
                // hidden whether or not the connection succeeds.
                IsVisible_GridCameraSelectPanel = _IsVisible_GridCameraSelectPanel = Visibility.Hidden;

                // close all panels
                Comm_ButtonExclusionON(ButtonKind.CameraSelect);
                if (bret)
                {
                    // The connected name comes from content, the name the user picked, which
                    // matched the device name in the search above.
                    setConnectionStatus(ConnectionStatus.Connected, content);
                    IsEnabled_WriteFile = true;
                    IsEnabled_ReadFile = true;
                    IsEnabled_PcCameraMode = true;
                    IsEnabled_Menu = true;
                    IsDisconnected = false;
                    // The SDK item id of the connected device is kept in currentCameraId.
                    currentCameraId = bellerioManager.Devices[count].ItemID;
                    if (Iscamerashooting)
                    {
                        Iscamerashooting = false;
                    }

                    // The version check runs synchronously on the UI thread through the
                    // dispatcher.
                    Application.Current.Dispatcher.Invoke(() => { Layout.CheckVersion(); });
                }
                else
                {

                    // On a failed connect the camera list entry is deselected in place, the window
                    // returns to the not-connected display, and a version-not-supported result
                    // additionally shows warning 48.
                    SetTrayIcon("Error");
                    
                    // Only the first list entry with the device's name is deselected.
                    for (int i = 0; i < CameraItems.Count; i++)
                    {
                        if (bellerioManager.Devices[count].Name.Equals(CameraItems[i].cameraName))
                        {
                            CameraItems[i].cameraIsSelected = false;
                            break;
                        }
                    }
                    ShowCameraNotConnected();
                    if (eErrorCode == eNkMAIDResult.kNkMAIDResult_DeviceVersionNotSupported)
                    {
                        ShowErrorMessage(48, ErrorType.Warning, NoticeType.Warning, string.Empty);
                    }
                    // Returning here skips every setting load below, so a failed connection loads
                    // nothing from the device.
                    return;
                }
                // PreviousCameraSelection is only updated after a successful connect.
                PreviousCameraSelection = content;
                LoadLiveViewMode();
                LoadLensType();
                LoadHostMode();
                    LoadSaveMedia();
                // The minimum slider index is set only once a shutter speed text exists.
                if (TxtBlk_ShutterSpeedValue2 != null)
                {
                    SetMinimumSliderIndex();
                }
                LoadFlickerReductionwithShutterSpeed();
                LoadSettingMode();
                LoadAperture();
                LoadISO();
                CheckReleaseMode();
                LoadReleaseMode();
                LoadWBMode();
                LoadLightAdj();
                IsVisible_SettingPanel = _IsVisible_SettingPanel = Visibility.Hidden;
                IsVisible_Mode_Panel = _IsVisible_Mode_Panel = Visibility.Hidden;
                Ischecked_TglBtn_Camera = _Ischecked_TglBtn_Camera = false;
                if (ResLensType != eNkMAIDLensType.kNkMAIDLensType_None)
                {
                    IsEnabled_btn_AFRelease = true;
                }
                // An interval setting already showing "ON" is kept across a reconnect; any other
                // value is reset to OFF with its radio button checked and its ON label recoloured.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (TxtBlk_IntervalValue != "ON")
                    {
                        TxtBlk_IntervalValue = "OFF";
                        Ischecked_RdiBtn_Timelapme_OFF = true;
                        TxtBlk_Interval_ON_fgcolor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#D8D8D8"));
                        LoadIntervalSetting("OFF");
                    }
                }));
                LoadAELock();
                LoadExposureComp();
                // PC camera mode is forced on for every successful connection.
                cameraConnected = true;
                if (!Ischecked_bln_PcCameraMode)
                {
                    Ischecked_bln_PcCameraMode = true;
                }
                // These visibility switches are the reverse of the ones in ShowCameraNotConnected:
                // labels and values shown, hyphen placeholders collapsed.
                Isvisible_TxtBlk_ISOLabel = Visibility.Visible;
                Isvisible_TxtBlk_ISO_Value_Hyphen = Visibility.Collapsed;
                IsVisible_TxtBlk_WBLabel = Visibility.Visible;
                IsVisible_TxtBlk_AELLabel = Visibility.Visible;
                IsVisible_TxtBlk_IntervalLabel = Visibility.Visible;
                IsVisible_TxtBlk_AEL_Disconnect = Visibility.Collapsed;
                IsVisible_TxtBlk_Interval_Disconnect = Visibility.Collapsed;
                IsVisible_TxtBlk_Release_Disconnect = Visibility.Collapsed;
                IsVisible_TxtBlk_ApetureValue2 = Visibility.Visible;
                Isvisible_TxtBlk_Aperature_Value_Hyphen = Visibility.Collapsed;
                Isvisible_TxtBlk_ShutterSpeed_Value_Hyphen = Visibility.Collapsed;
                Isvisible_TxtBlk_ShutterSpeed_Value = Visibility.Visible;
                Isvisible_TxtBlk_Mode = Visibility.Visible;
                Isvisible_TxtBlk_Mode_Hyphen = Visibility.Collapsed;
                IsVisible_ExpoImage = Visibility.Visible;
                IsVisible_TxtBlk_ExposureValue_WithHyphen = Visibility.Collapsed;
                IsVisible_FlashCompImage = Visibility.Visible;
                IsVisible_TxtBlk_FlashComp_WithHyphen = Visibility.Collapsed;
                IsVisible_WBValue = false;
                IsVisible_TxtBlk_WBValue = Visibility.Visible;
                IsVisible_TxtBlk_WBValue_WithHyphen = Visibility.Collapsed;
                // The Check* calls run after all the Load* calls, once the bound values have been
                // refreshed from the camera.
                LoadHDRMode();
                LoadAutomaticIso();
                CheckExposureMode();
                CheckWBMode();
                CheckAperture();
                CheckShutterSpeed();
                CheckFlashComp();
                CheckExposureComp();
                CheckAutoISO();
                CheckISO();

                // The bulb minute and second inputs stay disabled unless the bulb checkbox is
                // checked.
                if (!Ischecked_chk_Bulb)
                {
                    IsEnabled_BulbMinuteValue = false;
                    IsEnabled_BulbSecondValue = false;
                }
                CheckAELock();
                CheckReleaseMode();
                IsViewModechanged = false;
                LoadCompressionLevel();
                EnableDisableButtons(true, true);
                // Undo and redo start empty for the newly connected camera.
                _undoStack.Clear();
                _redoStack.Clear();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the window without a camera, as a failed connection and a disconnect leave it:
        /// dashes for the camera name, the save destination and every setting, the setting
        /// labels hidden, the application title in the title bar and the live view told; the
        /// camera toggle stays enabled, so a camera can be chosen from the list again.
        /// </summary>
        private void ShowCameraNotConnected()
        {
            string space = " ";
            TxtBlk_SaveMedia = "--";
            TxtBlk_ConnectedCName = "--";
            // The release mode panel is made visible even without a camera.
            IsVisible_ReleaseMode_Panel = true;
            // The status line shows placeholder dashes in each setting slot, built from groups of
            // three spaces, "F-" for aperture and "ISO:-" for ISO.
            txt_StatusMessage = space + space + space + "-" + space + space + space + "-" + space + space + space + "F-" + space + space + space + "ISO:-";

            Isvisible_TxtBlk_ISOLabel = Visibility.Collapsed;
            Isvisible_TxtBlk_ISO_Value_Hyphen = Visibility.Visible;
            IsEnabled_TglBtn_ISO = false;
            IsVisible_TxtBlk_WBLabel = Visibility.Collapsed;
            IsVisible_TxtBlk_AELLabel = Visibility.Collapsed;
            IsVisible_TxtBlk_IntervalLabel = Visibility.Collapsed;
            IsVisible_TxtBlk_Interval_Disconnect = Visibility.Visible;
            IsVisible_ExpoImage = Visibility.Collapsed;
            IsVisible_FlashCompImage = Visibility.Collapsed;
            IsVisible_TxtBlk_FlashComp_WithHyphen = Visibility.Visible;
            IsVisible_TxtBlk_ExposureValue_WithHyphen = Visibility.Visible;
            IsVisible_TxtBlk_AEL_Disconnect = Visibility.Visible;
            IsVisible_TxtBlk_Release_Disconnect = Visibility.Visible;
            IsVisible_TxtBlk_ApetureValue2 = Visibility.Collapsed;
            Isvisible_TxtBlk_Aperature_Value_Hyphen = Visibility.Visible;
            Isvisible_TxtBlk_ShutterSpeed_Value_Hyphen = Visibility.Visible;
            Isvisible_TxtBlk_ShutterSpeed_Value = Visibility.Collapsed;
            // IsVisible_WBValue is true here and false on connection, the opposite of the other
            // visibility switches.
            IsVisible_WBValue = true;
            IsVisible_TxtBlk_WBValue = Visibility.Collapsed;
            IsVisible_TxtBlk_WBValue_WithHyphen = Visibility.Visible;
            Isvisible_TxtBlk_Mode = Visibility.Collapsed;
            Isvisible_TxtBlk_Mode_Hyphen = Visibility.Visible;
            IsEnabled_TglBtn_Mode = false;
            MainWindow._instance.SetAppTitle(bellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_APP));
            LiveView_NotConnected();
            IsEnabled_Connected_Camera = true;
        }

        /// <summary>
        /// Sets bIsJpegRawCombination from the camera's current CompressionLevel value. The obj
        /// parameter is not read.
        /// </summary>
        public void LoadCompressionLevel(object obj = null)
        {
            // The capability's state change notification fires before the new value is read.
            this.CompressionLevelCapability.OnCapabilityStateChange();
            int currentValIdx;
            string[] strValues;
            getCapResult = this.bellerioManager.GetCapability(out currentValIdx, out strValues, "CompressionLevel");
            // The flag is only updated when the read succeeds and the index points into a
            // non-empty list; otherwise it keeps its previous value.
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError && strValues != null && strValues.Length > 0 && currentValIdx < strValues.Length)
            {
                    // Both sides are compared with all spaces removed, so for example "RAW+JPEG
                    // Fine *" becomes "RAW+JPEGFine*" and matches. Any of the six RAW plus JPEG
                    // Basic, Normal or Fine values, with or without the asterisk, sets the flag.
                    if (strValues[currentValIdx].Replace(" ", "") == "RAW + JPEG Basic".Replace(" ", "") ||
                        strValues[currentValIdx].Replace(" ", "") == "RAW + JPEG Basic *".Replace(" ", "") ||
                        strValues[currentValIdx].Replace(" ", "") == "RAW + JPEG Normal".Replace(" ", "") ||
                        strValues[currentValIdx].Replace(" ", "") == "RAW + JPEG Normal *".Replace(" ", "") ||
                        strValues[currentValIdx].Replace(" ", "") == "RAW + JPEG Fine".Replace(" ", "") ||
                        strValues[currentValIdx].Replace(" ", "") == "RAW + JPEG Fine *".Replace(" ", ""))
                    {
                        bIsJpegRawCombination = true;
                    }
                    else
                    {
                        bIsJpegRawCombination = false;
                    }
            }
        }

        /// <summary>
        /// Unchecking the camera toggle disconnects, except while an automatic connection is
        /// running, in which case the uncheck is ignored.
        /// </summary>
        private void TglBtn_Unchecked(object obj)
        {
            if (!IsAutomaticConnectionExecuting)
            {
                // disconnectButtonClicked is set before the disconnect call runs.
                disconnectButtonClicked = true;
                Btn_DisconnectButton_Click(null);
            }
        }

        #endregion Editable Toggle Buttons


        /// <summary>
        /// Shuts the application down when the main window closes, unless CanExitApplication is
        /// false, in which case nothing is cleaned up.
        /// </summary>
        private void Window_Closed(object obj)
        {
            if (!CanExitApplication)
            {
                return;
            }

            if (sModeDlg != null)
            {
                sModeDlg.Close();
            }
            if (connModeDlg != null)
            {
                connModeDlg.Close();
            }
            // The log is closed before live view is stopped and before the camera disconnect.
            BellerioManager.GlogClose();

            LvViewModel.StopLiveView();
            // The camera is disconnected while the SDK is still loaded; FreeSDK runs only
            // afterwards.
            Btn_DisconnectButton_Click("Closed");
            // The tray icon exists once a connection state has been shown; the rest of the
            // cleanup and the shutdown run either way.
            if (TaskTrayIcon != null)
            {
                TaskTrayIcon.Dispose();
            }
            bellerioManager.FreeSDK();
            // The mutex is released before shutdown, just before the process ends.
            mutexId.ReleaseNxTetherMutex();
            Application.Current.Shutdown();
            // Environment.Exit ends the process with code 0 after the WPF shutdown request, even
            // if other threads are still running.
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Closing the live view window stops live view in the SDK wrapper and re-enables the live
        /// view control.
        /// </summary>
        private void LiveView_Window_Closed(object obj)
        {
            bellerioManager.StopLiveView();
            IsEnableLiveView = true;
        }


        #region Folder Selector

        /// <summary>
        /// Lets the user pick the PC save folder; the setting toggles are unchecked and panels
        /// closed first, so no popup stays open over the dialog.
        /// </summary>
        private void Btn_PathSeleter_Click(object obj)
        {
            Ischecked_TglBtn_SaveMedia = false;
            Ischecked_TglBtn_ShutterSpeed = false;
            Ischecked_TglBtn_Mode = false;
            Ischecked_TglBtn_ISO = false;
            Ischecked_TglBtn_Apeture = false;
            CloseAllPanel();
            var dialog = new Ookii.Dialogs.Wpf.VistaFolderBrowserDialog();
            dialog.UseDescriptionForTitle = true;

            dialog.Description = System.Convert.ToString(bellerioManager.getLocalizedString(IDS_ENUM.IDS_PCSELECTIONVC_FOLDERSAVEPATH));
            string tempPath = string.Empty;
            // The starting folder comes from the "SavePath" application setting when configuration
            // exists and the key is present.
            if (xconfiguration != null && IsContainsKey("SavePath"))
            {
                tempPath = xconfiguration.AppSettings.Settings["SavePath"].Value;
            }
            // A backslash is always appended, so with no saved path the dialog starts from "\".
            tempPath += "\\";
            dialog.SelectedPath = tempPath;
            // A null dialog result counts as cancel, and cancelling leaves the save path
            // unchanged.
            bool userchoice = dialog.ShowDialog().GetValueOrDefault();
            if (userchoice == true)
            {
                TxtBlk_PcSavePath = dialog.SelectedPath;
                // The new path is shown first and then saved through UpdateSavePath.
                UpdateSavePath("");
            }

        }        
        #endregion Folder Selector

        #region Panel Close Buttons
        /// <summary>
        /// Closes the settings and connection popups and resets the edit toggles; obj names which
        /// panel's close button was used.
        /// </summary>
        public void btn_Close_ModePanel_Click(object obj)
        {
            // While an interval or bulb-interval shoot is running and its button reads "Stop", the
            // close request is ignored and the popups stay open.
            if (IsShooting || IsIntervalShootingInProgress)
            {
                if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeInterval || shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval)
                {
                    if (TxtbuttonIntervalCaption == "Stop")
                    {
                        return;
                    }
                }
            }


            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if ((sModeDlg != null && sModeDlg.Visibility == Visibility.Visible) || (connModeDlg != null && connModeDlg.Visibility == Visibility.Visible))
                {
                    // Recording which panel was closed by its button lets the next
                    // CheckPanelVisibility call treat that panel as closed and reposition it. The
                    // tags "ConnectionPanel" and "SetttingWindow" must match the callers' strings
                    // exactly.
                    if (connModeDlg.Visibility == Visibility.Visible && Convert.ToString(obj) == "ConnectionPanel")
                        isCloseConnectionPanel = true;
                    else if (sModeDlg.Visibility == Visibility.Visible && Convert.ToString(obj) == "SetttingWindow")
                        isCloseSettingPanel = true;

                    // Both dialogs are hidden together, whichever one was named.
                    sModeDlg.Visibility = Visibility.Hidden;
                    connModeDlg.Visibility = Visibility.Hidden;

                }
                // The edit toggles are reset to NON even when neither popup was visible.
                ResetSettingbutton(CurrentEditToggleStatus.NON);
            }));
        }
        #endregion Panel Close buttons


        #region Setting Popup Window Settings
        /// <summary>
        /// Find the pressed buttons in the mainwindow
        /// </summary>
        /// <returns></returns>
        private FrameworkElement FindPressedPopupButton()
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
            {
                if (Ischecked_TglBtn_Mode)
                {
                    return mainWindow.TglBtn_Mode;
                }
                else if (Ischecked_TglBtn_ShutterSpeed)
                {
                    return mainWindow.TglBtn_ShutterSpeed;
                }
                else if (Ischecked_TglBtn_Apeture)
                {
                    return mainWindow.TglBtn_Apeture;
                }
                else if (Ischecked_TglBtn_ISO)
                {
                    return mainWindow.PhotoISOButton;
                }
                else if (Ischecked_TglBtn_ExposureAdj)
                {
                    return mainWindow.TglBtn_ExposureAdj;
                }
                else if (Ischecked_TglBtn_WB)
                {
                    return mainWindow.TglBtn_WB;
                }
                else if (Ischecked_TglBtn_AEL)
                {
                    return mainWindow.TglBtn_AEL;
                }
                else if (Ischecked_TglBtn_LightAdj)
                {
                    return mainWindow.TglBtn_LightAdj;
                }
                else if (Ischecked_TglBtn_ReleaseMode)
                {
                    // Release mode has two buttons; which one anchors the popup depends on whether
                    // the layout shows all controls.
                    if (Layout.ShowAllControls)
                        return mainWindow.TglBtn_ReleaseMode;
                    else return mainWindow.ReleaseModeButton;
                }
                else if (Ischecked_TglBtn_Interval)
                {
                    return mainWindow.TglBtn_Interval;
                }
                else
                {
                    // With no setting toggle checked, the edit wrap panel is the anchor.
                    return mainWindow.wrp_EditWrap;
                }
            }
            // Falls back to the application's main window when it is not a MainWindow.
            return Application.Current.MainWindow;
        }

        /// <summary>
        /// Repositions the settings and/or connection popup, depending on spanel, unless
        /// _positionLocked is set. Only "SetttingWindow", "ConnectionPanel" and "Sizechanged" move
        /// anything; the default empty string moves neither.
        /// </summary>
        public void PopupPosition(string spanel = "")
        {
            if (_positionLocked)
            {
                return;
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (sModeDlg != null)
                {
                    if (spanel == "SetttingWindow" || spanel == "Sizechanged")
                    {
                        // The settings dialog is aligned to whichever setting toggle is checked,
                        // as found by FindPressedPopupButton.
                        NxTetherLayout.AlignWindows(sModeDlg, Application.Current.MainWindow, FindPressedPopupButton(), true);
                    }
                }
                if (connModeDlg != null)
                {
                    if (spanel == "ConnectionPanel" || spanel == "Sizechanged")
                    {

                        // The connection dialog goes left of the main window if it fits there,
                        // else right if it stays within the maximized primary screen width, else
                        // inside the window. For example, WindowLeft 500 and width 300 give Left
                        // 200; WindowLeft 100, WindowWidth 800 and width 300 on a 1920-wide screen
                        // give Left 900.
                        if (connModeDlg.Width < WindowLeft)
                        {
                            connModeDlg.Left = WindowLeft - connModeDlg.Width;
                            connModeDlg.Top = WindowTop + 220;
                        }
                        else
                        {
                            if ((connModeDlg.Width + (WindowLeft + WindowWidth)) <= SystemParameters.MaximizedPrimaryScreenWidth)
                            {
                                connModeDlg.Left = WindowLeft + WindowWidth;
                                connModeDlg.Top = WindowTop + 220;
                            }
                            else
                            {
                                // In this case Left is half the main window width and Top centres
                                // the dialog height within the main window height.
                                connModeDlg.Left = WindowWidth / 2;
                                connModeDlg.Top = (WindowHeight - connModeDlg.Height) / 2;
                            }
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Tells the toggle handlers whether their popup should be positioned anew (true) or keep
        /// its place (false). A close flag set by a close button or uncheck forces true and is
        /// cleared here. A missing dialog or an unknown panelType gives false.
        /// </summary>
        private bool CheckPanelVisibility(string panelType = "")
        {
            bool retval = false;


            if (panelType == "Setting")
            {
                if (sModeDlg != null && (sModeDlg.Visibility != Visibility.Visible || isCloseSettingPanel))
                {
                    retval = true;
                    isCloseSettingPanel = false;
                }
                else
                {
                    retval = false;
                }
            }
            else if (panelType == "Connection")
            {
                // Only Hidden counts as closed for the connection dialog, unlike the settings
                // check, where any state other than Visible counts.
                if (connModeDlg != null && (connModeDlg.Visibility == Visibility.Hidden || isCloseConnectionPanel))
                {
                    isCloseConnectionPanel = false;
                    retval = true;
                }
                else
                {
                    retval = false;
                }
            }
            return retval;
        }

        /// <summary>
        /// Creates both popups bound to this view model, sets the settings dialog to show the Mode
        /// panel, hooks its resize handler and then tries to connect an attached camera. The
        /// dialogs must exist before ConnectAttachedCamera, which returns early while connModeDlg
        /// is null.
        /// </summary>
        private void Window_Loaded(object obj)
        {
            sModeDlg = new Settings_ModeWindow(this);
            connModeDlg = new Connection_Window(this);
            showSettingsMode(CurrentEditToggleStatus.Mode);
            Isvisible_SettingVisible = _Isvisible_SettingVisible = Visibility.Hidden;
            sModeDlg_IsVisible_Mode_Panel = _sModeDlg_IsVisible_Mode_Panel = Visibility.Visible;
            sModeDlg_IsVisible_SutterSpeed_Panel = _sModeDlg_IsVisible_SutterSpeed_Panel = Visibility.Hidden;
            sModeDlg_IsVisible_Apeture_Panel = _sModeDlg_IsVisible_Apeture_Panel = Visibility.Hidden;
            sModeDlg_IsVisible_ISO_Panel = _sModeDlg_IsVisible_ISO_Panel = Visibility.Hidden;

            sModeDlg.SizeChanged += SModeDlg_SizeChanged;
            SyncPopup(sModeDlg);
            SyncPopup(connModeDlg);

            ConnectAttachedCamera();
        }

        /// <summary>
        /// Runs AutomaticCameraDetection with the first attached camera once the main window has
        /// loaded and the user has signed in; Window_Loaded and SignIn both call it, so whichever
        /// comes last runs it. connectionStatus starts as Disconnected, so the detection connects the camera if
        /// there is one and otherwise leaves the camera toggle enabled for a later choice.
        /// </summary>
        private void ConnectAttachedCamera()
        {
            if (!loggedIn || connModeDlg == null)
            {
                return;
            }
            bellerioManager.EnumDevices(out string[] cameraNames, out uint[] cameraTypes);
            // With no attached camera, null is passed to AutomaticCameraDetection.
            AutomaticCameraDetection(cameraNames.Length > 0 ? cameraNames[0] : null);
        }

        /// <summary>
        /// After the white-balance toggle reopens the settings popup, reacts to its first resize
        /// while the exposure or white-balance toggle is checked; clearing
        /// SettingWindowdefaultPosition at the end limits this to one resize.
        /// </summary>
        private void SModeDlg_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            if (SettingWindowdefaultPosition)
            {


                if (Ischecked_TglBtn_ExposureAdj || Ischecked_TglBtn_WB)
                {
                    // The dialog width follows the new size reported by the event.
                    sModeDlg.Width = e.NewSize.Width;

                    // The popup is repositioned only when the white-balance panel is not visible.
                    if (sModeDlg != null && sModeDlg.WBPanel.Visibility != Visibility.Visible)
                    {
                        PopupPosition("Sizechanged");
                    }
                    if (Ischecked_TglBtn_ExposureAdj)
                    {

                        // The panel matching the checked toggle is shown again after the resize,
                        // exposure first if both are set.
                        ShowSettingPanel(CurrentEditToggleStatus.Exposure);
                    }
                    else if (Ischecked_TglBtn_WB)
                    {

                        ShowSettingPanel(CurrentEditToggleStatus.WhiteBalance);
                    }
                    SettingWindowdefaultPosition = false;
                }
            }
        }


        /// <summary>
        /// Opens the settings popup on the Mode panel; obj is the image path of the current mode.
        /// </summary>
        private void TglBtn_Mode_Checked(object obj)
        {
            // A popup that was closed or is hidden is positioned at the Mode button; an open one
            // only keeps its horizontal alignment to the main window.
            if (CheckPanelVisibility("Setting"))
            {
                PopupPosition("SetttingWindow");
            }
            else
            {
                NxTetherLayout.MaintainHorizontalAlignment(sModeDlg, Application.Current.MainWindow);
            }

            setEditToggleStatus(CurrentEditToggleStatus.Mode);
            ShowSettingPanel(CurrentEditToggleStatus.Mode);
            Comm_ButtonExclusionON(ButtonKind.CameraSettingMode);
            showSettingsMode(CurrentEditToggleStatus.Mode);
            sModeDlg.ShowInTaskbar = false;
            // Every other setting toggle is unchecked so only Mode shows as pressed.
            Ischecked_TglBtn_ShutterSpeed = false;
            Ischecked_TglBtn_Apeture = false;
            Ischecked_TglBtn_ISO = false;
            Ischecked_TglBtn_WB = false;
            Ischecked_TglBtn_ExposureAdj = false;
            Ischecked_TglBtn_LightAdj = false;
            Ischecked_TglBtn_ReleaseMode = false;
            Ischecked_TglBtn_Interval = false;
            Ischecked_TglBtn_AEL = false;
            Ischecked_TglBtn_SaveMedia = false;
            Ischecked_TglBtn_Camera = false;
            sModeDlg.Visibility = Visibility.Visible;

            // The mode list is rebuilt from a copy. An entry whose file name, without "_Black",
            // equals the selected file name is marked checked with its image converted with true;
            // the others are converted with false. For example, an entry "x_Black.png" becomes
            // "x.png" and matches a selected "x.png".
            ObservableCollection<SettingMode> tempSettingModes = new ObservableCollection<SettingMode>(CameraSettingMode);
            CameraSettingMode.Clear();
            string selectedFileName = Path.GetFileName(Convert.ToString(obj));
            string selectedImagePath = ConvertWhitetoBlackImage(Convert.ToString(obj), true);
            string modeImagePath = string.Empty;
            foreach (SettingMode objMode in tempSettingModes)
            {
                string modeFileName = Path.GetFileName(Convert.ToString(objMode.Name)).Replace("_Black", string.Empty);
                // A blank selected file name marks no entry as checked.
                if (!string.IsNullOrEmpty(selectedFileName.Trim()) && selectedFileName == modeFileName)
                {
                    modeImagePath = ConvertWhitetoBlackImage(Convert.ToString(objMode.Name.Replace("_Black", string.Empty)), true);
                    CameraSettingMode.Add(new SettingMode { Name = modeImagePath, IscheckedMode = true });
                }
                else
                {
                    modeImagePath = ConvertWhitetoBlackImage(Convert.ToString(objMode.Name), false);
                    CameraSettingMode.Add(new SettingMode { Name = modeImagePath, IscheckedMode = false });
                }
            }
            raisePropertyChange("CameraSettingMode");
            // The selected path must be absolute, or the Uri constructor throws.
            ModeImage = new BitmapImage(new Uri(selectedImagePath, UriKind.Absolute));
            // The connection panel is marked closed so its next opening repositions it, and the
            // settings panel counts as open.
            isCloseConnectionPanel = true;
            isCloseSettingPanel = false;
        }
        #endregion Setting Popup Window Settings

        #region White Balance Window Button
        /// <summary>
        /// Opens the settings popup on the white-balance panel. parameter must be an object array
        /// with the mode image path first and the mode text second.
        /// </summary>
        private void TglBtn_WB_Checked(object parameter)
        {
            if (CheckPanelVisibility("Setting"))
            {
                PopupPosition("SetttingWindow");
                // SettingWindowdefaultPosition lets SModeDlg_SizeChanged reposition the popup once
                // after a fresh opening.
                SettingWindowdefaultPosition = true;
            }
            else
            {
                NxTetherLayout.MaintainHorizontalAlignment(sModeDlg, Application.Current.MainWindow);
                SettingWindowdefaultPosition = false;
            }
            object[] WBValue = (object[])parameter;
            object WBImagePath = WBValue[0];
            object WbText = WBValue[1];


            setEditToggleStatus(CurrentEditToggleStatus.WhiteBalance);
            showSettingsMode(CurrentEditToggleStatus.WhiteBalance);
            ShowSettingPanel(CurrentEditToggleStatus.WhiteBalance);

            int currentColorTempValue = Convert.ToInt32(Slider_ColorTemperature_Value);
            Thickness oldColorTemperatureMargin = _OldWBColorTempValue_Margin;
            // The value markers are placed along a 290-wide track split into ColorTempCount steps:
            // left margin equals (value + 1) * step. For example, a count of 29 gives step 10, and
            // a value of 5 gives a left margin of 60. The green-magenta marker below follows the
            // same rule with its own count.
            double vectoralignValue = Convert.ToDouble(290) / Convert.ToDouble(ColorTempCount);
            oldColorTemperatureMargin.Left = (currentColorTempValue * vectoralignValue) + vectoralignValue;
            OldWBColorTempValue_Margin = oldColorTemperatureMargin;

            int currentColorTempValueGM = Convert.ToInt32(Slider_ColorTemperatureGM_Value);
            Thickness oldColorTemperatureMarginGM = _OldWBColorTempGMValue_Margin;
            double vectoralignValueGM = Convert.ToDouble(290) / Convert.ToDouble(ColorTempCountGM);
            oldColorTemperatureMarginGM.Left = (currentColorTempValueGM * vectoralignValueGM) + vectoralignValueGM;
            OldWBColorTempGMValue_Margin = oldColorTemperatureMarginGM;

            sModeDlg.ShowInTaskbar = false;
            Ischecked_TglBtn_ShutterSpeed = false;
            Ischecked_TglBtn_Apeture = false;
            Ischecked_TglBtn_ISO = false;
            Ischecked_TglBtn_Mode = false;
            Ischecked_TglBtn_ExposureAdj = false;
            Ischecked_TglBtn_LightAdj = false;
            Ischecked_TglBtn_ReleaseMode = false;
            Ischecked_TglBtn_Interval = false;
            Ischecked_TglBtn_AEL = false;
            Ischecked_TglBtn_SaveMedia = false;
            Ischecked_TglBtn_Camera = false;
            string tempImgPath = Path.GetFileNameWithoutExtension(Convert.ToString(WBImagePath));
            WBImgPath = ConvertWhitetoBlackImage(Convert.ToString(WBImagePath), true);

            ObservableCollection<WBMode> tempWBModeList = new ObservableCollection<WBMode>(WBModeList);
            // Clearing runs on the UI thread; the items are then re-added from the copy.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                WBModeList.Clear();
            }));
            foreach (WBMode objWB in tempWBModeList)
            {
                // Entries with an image file are matched by file name without "_Black"; entries
                // without one are matched by their mode text against the passed text.
                string strObjTempImgPath = Path.GetFileName(Convert.ToString(objWB.WBName));
                if (!string.IsNullOrEmpty(strObjTempImgPath))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(WBImagePath)) && (strObjTempImgPath.Replace("_Black", string.Empty) == Path.GetFileName(Convert.ToString(WBImagePath).Replace("_Black", string.Empty))))
                    {
                        // AUTO and PRE1 to PRE6 get an empty image name, so they appear as text
                        // only; all other entries get a converted image, with true only for the
                        // matched entry.
                        WBModeList.Add(new WBMode { WBName = objWB.WBModeText == "AUTO" || objWB.WBModeText == "PRE1" || objWB.WBModeText == "PRE2" || objWB.WBModeText == "PRE3" || objWB.WBModeText == "PRE4" || objWB.WBModeText == "PRE5" || objWB.WBModeText == "PRE6" ? string.Empty : ConvertWhitetoBlackImage(objWB.WBName, true), Ischecked = true, WBToolTipName = objWB.WBToolTipName, WBModeText = GetWBModeText(objWB.WBModeText) });
                    }
                    else
                    {
                        WBModeList.Add(new WBMode { WBName = objWB.WBModeText == "AUTO" || objWB.WBModeText == "PRE1" || objWB.WBModeText == "PRE2" || objWB.WBModeText == "PRE3" || objWB.WBModeText == "PRE4" || objWB.WBModeText == "PRE5" || objWB.WBModeText == "PRE6" ? string.Empty : ConvertWhitetoBlackImage(objWB.WBName, false), Ischecked = false, WBToolTipName = objWB.WBToolTipName, WBModeText = GetWBModeText(objWB.WBModeText) });
                    }
                    raisePropertyChange("WBModeList");
                }
                else if (!string.IsNullOrEmpty(Convert.ToString(WbText)) && (Convert.ToString(WbText) == objWB.WBModeText))
                {
                    // Text-only entries get an explicit foreground brush: "#000000" for the
                    // matched entry, "#C8C8C8" for the rest.
                    WBModeList.Add(new WBMode { WBName = objWB.WBModeText == "AUTO" || objWB.WBModeText == "PRE1" || objWB.WBModeText == "PRE2" || objWB.WBModeText == "PRE3" || objWB.WBModeText == "PRE4" || objWB.WBModeText == "PRE5" || objWB.WBModeText == "PRE6" ? string.Empty : ConvertWhitetoBlackImage(objWB.WBName, true), Ischecked = true, WBToolTipName = objWB.WBToolTipName, WBModeText = GetWBModeText(objWB.WBModeText), TxtBlk_WBmodeText_fgcolor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000")) });
                }
                else
                {
                    WBModeList.Add(new WBMode { WBName = objWB.WBModeText == "AUTO" || objWB.WBModeText == "PRE1" || objWB.WBModeText == "PRE2" || objWB.WBModeText == "PRE3" || objWB.WBModeText == "PRE4" || objWB.WBModeText == "PRE5" || objWB.WBModeText == "PRE6" ? string.Empty : ConvertWhitetoBlackImage(objWB.WBName, false), Ischecked = false, WBToolTipName = objWB.WBToolTipName, WBModeText = GetWBModeText(objWB.WBModeText), TxtBlk_WBmodeText_fgcolor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#C8C8C8")) });
                }
            }
            raisePropertyChange("WBModeList");
            tempImgPath = tempImgPath.Replace("_Black", string.Empty);
            // The sub-panel follows the selected mode: auto for the WB_Auto image or the AUTO
            // text, the fluorescent or Kelvin panel for their images, and none for any other mode.
            if (tempImgPath == "WB_Auto" || Convert.ToString(WbText) == "AUTO")
            {
                sModeDlg.WBAuto.Visibility = Visibility.Visible;
                sModeDlg.WBFlourascent.Visibility = Visibility.Collapsed;
                sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
            }
            else if (tempImgPath == "WB_Fluorescent")
            {
                sModeDlg.WBAuto.Visibility = Visibility.Collapsed;
                sModeDlg.WBFlourascent.Visibility = Visibility.Visible;
                sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
            }
            else if (tempImgPath == "WB_ColorTemperature")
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
            sModeDlg.Visibility = Visibility.Visible;
            // The connection panel is marked closed so its next opening repositions it, and the
            // settings panel counts as open.
            isCloseConnectionPanel = true;
            isCloseSettingPanel = false;

        }

        /// <summary>
        /// Hides the settings popup, resets the white-balance toggle and switches its icon back to
        /// the non-selected image.
        /// </summary>
        private void TglBtn_WB_Unchecked(object obj)
        {
            sModeDlg.Visibility = Visibility.Hidden;
            ResetSettingbutton(CurrentEditToggleStatus.WhiteBalance);
            string ImagePath = Convert.ToString(obj);
            WBImgPath = ConvertWhitetoBlackImage(ImagePath, false);
            // The flag makes the next settings toggle reposition the popup instead of keeping its
            // place.
            isCloseSettingPanel = true;

        }
        #endregion White Balance Window Button

    }
}
