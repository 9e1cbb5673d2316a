/*
 * Manages the parts of the view model around the main window: a Windows Forms tray icon whose
 * image follows the connection status, UI state for each connection transition and message kind,
 * camera and ISO lists, and a bounded undo/redo history. raisePropertyChange is the hub: for names
 * listed in PropertyMapper it records an AddAction before notifying bindings, unless
 * ActionUndoRedo is set or AllowRegister is off. Undo and Redo pop from _undoStack and _redoStack.
 * They hand "###" keys to RevertCapability, or replay a value through the setter method that
 * PropertyMapper names, by reflection, and push the resulting value onto the other list.
 * ActionUndoRedo is raised around each replay so the replayed change is not recorded again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Windows.Media.Animation;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : System.ComponentModel.INotifyPropertyChanged, IPopupHost
    {

        /// <summary>
        /// Replaces the tray icon. The previous NotifyIcon and its Icon are disposed first. The new
        /// icon gets the localized app name as its text, an image chosen by the status string, an
        /// "End" context menu and a click handler. All three icon resources are opened on every
        /// call and disposed once the chosen Icon has been built from its stream. A status other
        /// than "Connected", "Warning" or "Error" leaves the new tray icon with no image.
        /// </summary>
        private void CreateTrayIcon(string ConnectionStatus)
        {
            Stream rsIcon1 = System.Windows.Application
                       .GetResourceStream(new Uri("pack://application:,,,/NXTether;component/icon/Icon_Normal.ico")).Stream;
            Stream rsIcon2 = System.Windows.Application
                      .GetResourceStream(new Uri("pack://application:,,,/NXTether;component/icon/Icon_Warning.ico")).Stream;
            Stream rsIcon3 = System.Windows.Application
                    .GetResourceStream(new Uri("pack://application:,,,/NXTether;component/icon/Icon_Error.ico")).Stream;
            // Disposing the old NotifyIcon before creating the new one keeps a single icon in the
            // tray. Its Icon is read first so it can still be disposed after the NotifyIcon is
            // gone.
            if (TaskTrayIcon != null)
            {
                Icon oldIcon = TaskTrayIcon.Icon;
                TaskTrayIcon.Dispose();
                oldIcon?.Dispose();
            }

            TaskTrayIcon = new System.Windows.Forms.NotifyIcon();
            TaskTrayIcon.Text = bellerioManager.getLocalizedString(Model.IDS_ENUM.IDS_MENU_APP);

            if (ConnectionStatus == "Connected")
            {
                TaskTrayIcon.Icon = new Icon(rsIcon1);
            }
            else if(ConnectionStatus == "Warning")
            {
                TaskTrayIcon.Icon = new Icon(rsIcon2);
            }
            else if (ConnectionStatus == "Error")
            {
                TaskTrayIcon.Icon = new Icon(rsIcon3);
            }
            rsIcon1.Dispose();
            rsIcon2.Dispose();
            rsIcon3.Dispose();
            TaskTrayIcon.Visible = true;

            ContextMenuStrip menuStrip = new ContextMenuStrip();
            ToolStripMenuItem exitItem = new ToolStripMenuItem();
            // The menu text is a fixed string, unlike the tooltip text, which is localized.
            exitItem.Text = "End";
            menuStrip.Items.Add(exitItem);
            exitItem.Click += new EventHandler(exitItem_Click);
            TaskTrayIcon.ContextMenuStrip = menuStrip;
            TaskTrayIcon.MouseClick += new MouseEventHandler(TaskTrayIcon_MouseClick);
        }

         /// <summary>
         /// Same replacement as CreateTrayIcon, except that creating the icon runs synchronously on
         /// the WPF dispatcher through Dispatcher.Invoke. This lets the method be called from a
         /// thread other than the UI thread.
         /// </summary>
         private void SetTrayIcon(string ConnectionStatus)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => {
                Stream rsIcon1 = System.Windows.Application
                           .GetResourceStream(new Uri("pack://application:,,,/NXTether;component/icon/Icon_Normal.ico")).Stream;
                Stream rsIcon2 = System.Windows.Application
                          .GetResourceStream(new Uri("pack://application:,,,/NXTether;component/icon/Icon_Warning.ico")).Stream;
                Stream rsIcon3 = System.Windows.Application
                        .GetResourceStream(new Uri("pack://application:,,,/NXTether;component/icon/Icon_Error.ico")).Stream;
                if (TaskTrayIcon != null)
                {
                    Icon oldIcon = TaskTrayIcon.Icon;
                    TaskTrayIcon.Dispose();
                    oldIcon?.Dispose();
                }

                TaskTrayIcon = new System.Windows.Forms.NotifyIcon();
                TaskTrayIcon.Text = bellerioManager.getLocalizedString(Model.IDS_ENUM.IDS_MENU_APP);

                if (ConnectionStatus == "Connected")
                {
                    TaskTrayIcon.Icon = new Icon(rsIcon1);
                }
                else if (ConnectionStatus == "Warning")
                {
                    TaskTrayIcon.Icon = new Icon(rsIcon2);
                }
                else if (ConnectionStatus == "Error")
                {
                    TaskTrayIcon.Icon = new Icon(rsIcon3);
                }
                rsIcon1.Dispose();
                rsIcon2.Dispose();
                rsIcon3.Dispose();
                TaskTrayIcon.Visible = true;
            }));


            // This part runs after Invoke returns, on whichever thread called SetTrayIcon. It
            // attaches the menu and click handler to the TaskTrayIcon just created inside the
            // dispatcher call.
            ContextMenuStrip menuStrip = new ContextMenuStrip();
            ToolStripMenuItem exitItem = new ToolStripMenuItem();
            exitItem.Text = "End";
            menuStrip.Items.Add(exitItem);
            exitItem.Click += new EventHandler(exitItem_Click);
            TaskTrayIcon.ContextMenuStrip = menuStrip;
            TaskTrayIcon.MouseClick += new MouseEventHandler(TaskTrayIcon_MouseClick);
        }

        /// <summary>
        /// A left click makes the window visible through IsVisibleWindow, restores it if minimized,
        /// then shows and activates it. Other buttons do nothing here, leaving right-click to the
        /// context menu. Any exception is swallowed.
        /// </summary>
        private void TaskTrayIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try{
                if (e.Button == MouseButtons.Left)
                {
                    _IsVisibleWindow = Visibility.Visible;
                    IsVisibleWindow = _IsVisibleWindow;
                    // A minimized main window is restored and brought to the front.
                    if (MainWindow._instance.WindowState == System.Windows.WindowState.Minimized)
                    {
                        MainWindow._instance.WindowState = System.Windows.WindowState.Normal;
                    }
                    MainWindow._instance.Show();
                    MainWindow._instance.Activate();
                }
            }catch
            {
     
            }
        }

        /// <summary>
        /// The tray icon is disposed before Shutdown so it is removed from the tray. Any failure is
        /// swallowed.
        /// </summary>
        private void exitItem_Click(object sender, EventArgs e)
        {
            try
            {
                TaskTrayIcon.Dispose();
                System.Windows.Application.Current.Shutdown();
            }catch
            {
      
            }

        }

        /// <summary>
        /// With no PropertyChanged subscribers nothing happens at all, including undo recording.
        /// Recording happens only when all three hold: the name is a key in PropertyMapper, no undo
        /// or redo replay is running (ActionUndoRedo is false), and AllowRegister is true. When
        /// there are subscribers, the change notification is raised whether or not anything was
        /// recorded.
        /// </summary>
        public void raisePropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (PropertyMapper.ContainsKey(propertyName) && !ActionUndoRedo && AllowRegister)
                {
                    // For these interval, bulb and ISO-auto fields, the recorded value is the
                    // matching ...Current field, and only when the property differs from it. For
                    // example, if TxtShotsCurrent is 10 and TxtNumberofshots becomes 12, an action
                    // with key "TxtNumberofshots" and value "10" is recorded. Undo later passes
                    // that value back through the mapped setter method.
                    if (propertyName.Equals("TxtNumberofshots"))
                    {
                        if (TxtNumberofshots != TxtShotsCurrent)
                        {
                            RegisterAction(new AddAction("TxtNumberofshots", TxtShotsCurrent.ToString()));
                        }
                    }
                    else if (propertyName.Equals("TxtIntervalSeconds"))
                    {
                        if (TxtIntervalSeconds != TxtIntervalSecondsCurrent)
                        {
                            RegisterAction(new AddAction("TxtIntervalSeconds", TxtIntervalSecondsCurrent.ToString()));
                        }
                    }
                    else if (propertyName.Equals("Ischecked_Interval_autofocus"))
                    {
                        if (Ischecked_Interval_autofocus != IsChecked_Interval_AutoFocusCurrent)
                        {
                            RegisterAction(new AddAction("Ischecked_Interval_autofocus", IsChecked_Interval_AutoFocusCurrent.ToString()));
                        }
                    }
                    else if (propertyName.Equals("Ischecked_Shootuntilcancelled"))
                    {
                        if (Ischecked_Shootuntilcancelled != IsChecked_ShootUntilCancelledCurrent)
                        {
                            RegisterAction(new AddAction("Ischecked_Shootuntilcancelled", IsChecked_ShootUntilCancelledCurrent.ToString()));
                        }
                    }
                    else if (propertyName.Equals("Ischecked_ISOAutoSensitiity"))
                    {
                        if (Ischecked_ISOAutoSensitiity != Ischecked_ISOAutoSensitiityCurrent)
                        {
                            RegisterAction(new AddAction("Ischecked_ISOAutoSensitiity", Ischecked_ISOAutoSensitiityCurrent.ToString()));
                        }
                    }
                    else if (propertyName.Equals("Txt_BulbSecondValue"))
                    {
                        if (Txt_BulbSecondValue != Txt_BulbSecondValueCurrent)
                        {
                            RegisterAction(new AddAction("Txt_BulbSecondValue", Txt_BulbSecondValueCurrent.ToString()));
                        }
                    }
                    else if (propertyName.Equals("Txt_BulbMinuteValue"))
                    {
                        if (Txt_BulbMinuteValue != Txt_BulbMinuteValueCurrent)
                        {
                            RegisterAction(new AddAction("Txt_BulbMinuteValue", Txt_BulbMinuteValueCurrent.ToString()));
                        }
                    }
                    else if (propertyName.Equals("TxtIntervalHour"))
                    {
                        if (TxtIntervalHour != TxtIntervalHourCurrent)
                        {
                            RegisterAction(new AddAction("TxtIntervalHour", TxtIntervalHourCurrent.ToString()));
                        }
                    }
                    else if (propertyName.Equals("TxtIntervalMinutes"))
                    {
                        if (TxtIntervalMinutes != TxtIntervalMinutesCurrent)
                        {
                            RegisterAction(new AddAction("TxtIntervalMinutes", TxtIntervalMinutesCurrent.ToString()));
                        }
                    }
                    else if (!IsFlickerShutterSpeedMenu || !propertyName.Equals("TxtBlk_ShutterSpeedValue2"))
                    {
                        // GetProperty with only a name searches public properties. Every second
                        // item in PropertyMapper must therefore name a public property of this
                        // class, or the GetValue call has nothing to read.
                        var value = typeof(VMBellerioManager).GetProperty(PropertyMapper[propertyName].Item2).GetValue(this);
                        if (value != null)
                        {
                            RegisterAction(new AddAction(propertyName, value.ToString()));
                        }
                    }
                }
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Stores the status in connectionStatus, then updates the tray icon, window title, panels
        /// and notification sound for it. Each UI flag is first written to its backing field and
        /// then assigned through its public property.
        /// </summary>
        private void setConnectionStatus(ConnectionStatus status, string cameraName)
        {
            connectionStatus = status;
            switch (status)
            {
                case VMBellerioManager.ConnectionStatus.Connected:
                    {
                        // Thread.Sleep(500) blocks the calling thread for half a second after the
                        // tray icon is replaced and before the connected UI state is applied.
                        SetTrayIcon("Connected");
                        Thread.Sleep(500);

                        _IsEnabled_EidtGrid = true;
                        IsEnabled_EidtGrid = _IsEnabled_EidtGrid;
                        IsEnabled_ShutterArea = true;
                        _IsEnabled_TglBtn_SaveMedia = true;
                        IsEnabled_TglBtn_SaveMedia = _IsEnabled_TglBtn_SaveMedia;
                        _TxtBlk_ConnectedCName = cameraName;
                        // The window title gets the bare camera name, while ConnetedCameraName
                        // adds " Connected " to it.
                        MainWindow._instance.SetAppTitle(cameraName);
                        TxtBlk_ConnectedCName = _TxtBlk_ConnectedCName;
                        _Ischecked_TglBtn_Camera = false;
                        Ischecked_TglBtn_Camera = _Ischecked_TglBtn_Camera;
                        _ShutterArea_Opacity = 1;
                        ShutterArea_Opacity = _ShutterArea_Opacity;
                        _IsVisible_NonConnetedCamera = System.Windows.Visibility.Hidden;
                        IsVisible_NonConnetedCamera = _IsVisible_NonConnetedCamera;
                        _IsVisible_HaveConnetedCamera = System.Windows.Visibility.Visible;
                        IsVisible_HaveConnetedCamera = _IsVisible_HaveConnetedCamera;
                        _ConnetedCameraName = cameraName + " Connected ";
                        ConnetedCameraName = _ConnetedCameraName;
                        _Isvisible_BatteryCapacity = System.Windows.Visibility.Visible;
                        Isvisible_BatteryCapacity = _Isvisible_BatteryCapacity;
                        _IsEnabled_EidtGrid = true;
                        IsEnabled_EidtGrid = _IsEnabled_EidtGrid;
                        LoadBatteryLevel();
                        _TglBtn_Info_Opacity = 1;
                        TglBtn_Info_Opacity = _TglBtn_Info_Opacity;
                        _IsEnabled_TglBtn_Info = true;
                        IsEnabled_TglBtn_Info = _IsEnabled_TglBtn_Info;
                        // devSound records the transition before the connection sound is played.
                        devSound = DeviceSoundStatus.Connected;
                        NotificationSound(NotificationType.Connection);

                        
                        break;
                    }

                // A disconnect shows the "Error" tray image and resets the title to the localized
                // app name. It leaves the panels and readouts as they are.
                case VMBellerioManager.ConnectionStatus.Disconnected:
                    {
                        SetTrayIcon("Error");
                        MainWindow._instance.SetAppTitle(bellerioManager.getLocalizedString(Model.IDS_ENUM.IDS_MENU_APP));
                        devSound = DeviceSoundStatus.Disconnected;
                        NotificationSound(NotificationType.Disconnection);
                        break;
                    }
                // Warning leaves the tray icon unchanged. It disables editing and media selection,
                // hides the settings panel and unchecks every edit toggle through
                // setEditToggleStatus(NON). It then shows "―" in place of the camera name and the
                // shutter, aperture, ISO, exposure and interval readouts.
                case VMBellerioManager.ConnectionStatus.Warning:
                    {
                        _IsEnabled_EidtGrid = false;
                        IsEnabled_EidtGrid = _IsEnabled_EidtGrid;
                        _IsEnabled_TglBtn_SaveMedia = false;
                        IsEnabled_TglBtn_SaveMedia = _IsEnabled_TglBtn_SaveMedia;
                        _IsVisible_SettingPanel = Visibility.Hidden;
                        IsVisible_SettingPanel = _IsVisible_SettingPanel;
                        setEditToggleStatus(VMBellerioManager.CurrentEditToggleStatus.NON);
                      
                        _TxtBlk_ConnectedCName = "―";
                        TxtBlk_ConnectedCName = _TxtBlk_ConnectedCName;
                        _ShutterArea_Opacity = 0.2;
                        ShutterArea_Opacity = _ShutterArea_Opacity;
                        _IsVisible_NonConnetedCamera = System.Windows.Visibility.Visible;
                        IsVisible_NonConnetedCamera = _IsVisible_NonConnetedCamera;
                        _IsVisible_HaveConnetedCamera = System.Windows.Visibility.Hidden;
                        IsVisible_HaveConnetedCamera = _IsVisible_HaveConnetedCamera;
                        _ConnetedCameraName = "Non Connected ";
                        ConnetedCameraName = _ConnetedCameraName;
                        _Isvisible_BatteryCapacity = System.Windows.Visibility.Hidden;
                        Isvisible_BatteryCapacity = _Isvisible_BatteryCapacity;
                        _TglBtn_Info_Opacity = 0.5;
                        TglBtn_Info_Opacity = _TglBtn_Info_Opacity;
                        _IsEnabled_TglBtn_Info = false;
                        IsEnabled_TglBtn_Info = _IsEnabled_TglBtn_Info;

                        _TxtBlk_ShutterSpeedValue2 = "―";
                        TxtBlk_ShutterSpeedValue2 = _TxtBlk_ShutterSpeedValue2;
                        _TxtBlk_ApetureValue2 = "―";
                        TxtBlk_ApetureValue2 = _TxtBlk_ApetureValue2;
                        _TxtBlk_ISOValue = "―";
                        TxtBlk_ISOValue = _TxtBlk_ISOValue;
                        _TxtBlk_ExposureValue = "―";
                        TxtBlk_ExposureValue = _TxtBlk_ExposureValue;
                        _TxtBlk_IntervalValue = "―";
                        TxtBlk_IntervalValue = _TxtBlk_IntervalValue;

                        NotificationSound(NotificationType.Warning);
                        break;
                    }
                // Error also leaves the tray icon unchanged. It sets a fixed status message,
                // disables editing and media selection, plays the warning sound and then calls
                // ShowErrorMessage with the arguments shown.
                case VMBellerioManager.ConnectionStatus.Error:
                    {

                        _lbl_StatusMessage_Content = "An unexpected error has occurred.";
                        lbl_StatusMessage_Content = _lbl_StatusMessage_Content;
                        _IsEnabled_EidtGrid = false;
                        IsEnabled_EidtGrid = _IsEnabled_EidtGrid;
                        _IsVisible_SettingPanel = Visibility.Hidden;
                        IsVisible_SettingPanel = _IsVisible_SettingPanel;
                        _IsEnabled_TglBtn_SaveMedia = false;
                        IsEnabled_TglBtn_SaveMedia = _IsEnabled_TglBtn_SaveMedia;


                        NotificationSound(NotificationType.Warning);
                        ShowErrorMessage(10, ErrorType.Error, NoticeType.Warning, "");
                        break;
                    }
            }
        }

        /// <summary>
        /// Makes the message area visible with exactly one of the info, warning or error panels,
        /// and puts the text into that panel's message property. The info and warning cases also
        /// write the backing fields, while the error case assigns several properties directly.
        /// </summary>
        private void ShowMessage(VMBellerioManager.MessageType msgType, NoticeType noticetype, string message)
        {

            switch (msgType)
            {
                case VMBellerioManager.MessageType.INFO:
                    {
                        _IsVisible_MessageArea = System.Windows.Visibility.Visible;
                        IsVisible_MessageArea = _IsVisible_MessageArea;
                        _IsVisible_MessagePanel = System.Windows.Visibility.Visible;
                        IsVisible_MessagePanel = _IsVisible_MessagePanel;
                        _IsVisible_DisabledMsgPanel = System.Windows.Visibility.Collapsed;
                        IsVisible_DisabledMsgPanel = _IsVisible_DisabledMsgPanel;
                        _IsVisible_InfoPanel = System.Windows.Visibility.Visible;
                        IsVisible_InfoPanel = _IsVisible_InfoPanel;
                        _IsVisible_WarningPanel = System.Windows.Visibility.Collapsed;
                        IsVisible_WarningPanel = _IsVisible_WarningPanel;
                        _IsVisible_ErrorPanel = System.Windows.Visibility.Collapsed;
                        IsVisible_ErrorPanel = _IsVisible_ErrorPanel;
                        _IsVisible_vb_Info = System.Windows.Visibility.Visible;
                        IsVisible_vb_Info = _IsVisible_vb_Info;
                        _IsVisible_vb_WarningError = System.Windows.Visibility.Collapsed;
                        IsVisible_vb_WarningError = _IsVisible_vb_WarningError;
                        _text_InfoMessage = message;
                        text_InfoMessage = _text_InfoMessage;
                        break;
                    }
                case VMBellerioManager.MessageType.WARNING:
                    {
                        _IsVisible_MessageArea = System.Windows.Visibility.Visible;
                        IsVisible_MessageArea = _IsVisible_MessageArea;
                        _IsVisible_MessagePanel = System.Windows.Visibility.Visible;
                        IsVisible_MessagePanel = _IsVisible_MessagePanel;
                        _IsVisible_DisabledMsgPanel = System.Windows.Visibility.Collapsed;
                        IsVisible_DisabledMsgPanel = _IsVisible_DisabledMsgPanel;
                        _IsVisible_InfoPanel = System.Windows.Visibility.Collapsed;
                        IsVisible_InfoPanel = _IsVisible_InfoPanel;
                        _IsVisible_WarningPanel = System.Windows.Visibility.Visible;
                        IsVisible_WarningPanel = _IsVisible_WarningPanel;
                        _IsVisible_ErrorPanel = System.Windows.Visibility.Collapsed;
                        IsVisible_ErrorPanel = _IsVisible_ErrorPanel;
                        _IsVisible_vb_Info = System.Windows.Visibility.Collapsed;
                        IsVisible_vb_Info = _IsVisible_vb_Info;
                        _IsVisible_vb_WarningError = System.Windows.Visibility.Visible;
                        IsVisible_vb_WarningError = _IsVisible_vb_WarningError;
                        // NoticeType.Warning makes only the warning close button visible and
                        // leaves the others as they were. Any other notice type collapses all
                        // three close buttons.
                        if (NoticeType.Warning == noticetype)
                        {
                            IsVisible_BtnWarningClose = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            IsVisible_butClose = System.Windows.Visibility.Collapsed;
                            IsVisible_BtnInfoMsgClose = System.Windows.Visibility.Collapsed;
                            IsVisible_BtnWarningClose = System.Windows.Visibility.Collapsed;
                        }
                        _txt_WarningMessage = message;
                        txt_WarningMessage = _txt_WarningMessage;
                        break;
                    }
                case VMBellerioManager.MessageType.ERROR:
                    {
                        IsVisible_MessageArea = System.Windows.Visibility.Visible;
                        IsVisible_MessagePanel = System.Windows.Visibility.Visible;
                        _IsVisible_DisabledMsgPanel = System.Windows.Visibility.Collapsed;
                        IsVisible_DisabledMsgPanel = _IsVisible_DisabledMsgPanel;
                        _IsVisible_InfoPanel = System.Windows.Visibility.Collapsed;
                        IsVisible_InfoPanel = _IsVisible_InfoPanel;
                        _IsVisible_WarningPanel = System.Windows.Visibility.Collapsed;
                        IsVisible_WarningPanel = _IsVisible_WarningPanel;
                        _IsVisible_ErrorPanel = System.Windows.Visibility.Visible;
                        IsVisible_ErrorPanel = _IsVisible_ErrorPanel;
                        _IsVisible_vb_Info = System.Windows.Visibility.Collapsed;
                        IsVisible_vb_Info = _IsVisible_vb_Info;
                        IsVisible_vb_WarningError = System.Windows.Visibility.Visible;
                        txt_ErrorMessage = message;
                        // In the error panel, NoticeType.Warning shows butClose. Other notice
                        // types collapse the info and warning close buttons and leave butClose as
                        // it was.
                        if (NoticeType.Warning == noticetype)
                        {
                            IsVisible_butClose = System.Windows.Visibility.Visible;

                        }
                        else
                        {
                            IsVisible_BtnInfoMsgClose = System.Windows.Visibility.Collapsed;
                            IsVisible_BtnWarningClose = System.Windows.Visibility.Collapsed;

                        }
                        break;
                    }
            }
        }


        /// <summary>
        /// Disables the opposite toggle: Camera disables SaveMedia, SaveMedia disables Camera, and
        /// AllOff or any other value disables both. Only backing fields are written, so no
        /// PropertyChanged is raised here.
        /// </summary>
        private void setSettingsToggleStatus(VMBellerioManager.CurrentSettingsToggleStatus currentStatus)
        {
            switch (currentStatus)
            {
                case VMBellerioManager.CurrentSettingsToggleStatus.Camera:
                    {
                        _IsEnabled_TglBtn_SaveMedia = false;
                        break;
                    }
                case VMBellerioManager.CurrentSettingsToggleStatus.SaveMedia:
                    {
                        _IsEnabled_TglBtn_Camera = false;
                        break;
                    }
                case VMBellerioManager.CurrentSettingsToggleStatus.AllOff:
                default:
                    {
                        _IsEnabled_TglBtn_Camera = false;
                        _IsEnabled_TglBtn_SaveMedia = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Enumerates the attached devices through bellerioManager.EnumDevices and rebuilds
        /// CameraItems from their names. The list height is set only when at least one device was
        /// found.
        /// </summary>
        private void LoadCameraAvailability(object obj = null)
        {
            string[] deviceNames;
            uint[] devicesType;

            bellerioManager.EnumDevices(out deviceNames, out devicesType);
            LoadCameraavailability(deviceNames);

            if (deviceNames.Length > 0)
            {
                // The height is computed from the number of devices found, not from
                // CameraItems.Count. For example, seven devices pass 7 here even though at most
                // five entries remain listed.
                SetCameraAvailablityHeight(deviceNames.Length);
            }
        }
        /// <summary>
        /// Rebuilds CameraItems, marking an entry selected when its name equals
        /// PreviousCameraSelection, then raises "CameraItems".
        /// </summary>
        public void LoadCameraavailability(string[] Cameraavail, string currentselection = "")
        {
            CameraItems.Clear();

            foreach (var availableCamera in Cameraavail)
            {
                if (availableCamera == PreviousCameraSelection)
                {
                    CameraItems.Add(new ButtonList
                    {
                        cameraName = availableCamera,
                        cameraIsSelected = true
                    });
                }
                else
                {
                    CameraItems.Add(new ButtonList
                    {
                        cameraName = availableCamera,
                        cameraIsSelected = false
                    });

                }
            }

            //Remove unselected camera if more than 5.
            for (int i = (CameraItems.Count - 1); i > 0 && CameraItems.Count > 5; i--)
            {
                // The loop walks from the end and removes unselected entries until five remain;
                // index 0 is never visited. For example, with seven cameras and the selected one
                // last, index 6 is kept, indices 5 and 4 are removed, and the loop stops at five
                // items: indices 0 to 3 plus the selected one.
                if (!CameraItems[i].cameraIsSelected)
                    CameraItems.RemoveAt(i);
            }
           
            raisePropertyChange("CameraItems");
        }

        /// <summary>
        /// Asks both the photo and the movie ISO capabilities to re-evaluate their state.
        /// </summary>
        public void LoadISO(object obj = null)
        {
            PhotoISOCapability.OnCapabilityStateChange();
            MovieISOCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// Unchecks the edit toggle for the given mode. NON unchecks all ten edit toggles plus the
        /// Camera and SaveMedia toggles, and modes without a case change nothing.
        /// </summary>
        private void ResetSettingbutton(VMBellerioManager.CurrentEditToggleStatus Mode)
        {
            switch (Mode)
            {
                case VMBellerioManager.CurrentEditToggleStatus.Mode:
                    {
                        Ischecked_TglBtn_Mode = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.ShutterSpeed:
                    {
                        Ischecked_TglBtn_ShutterSpeed = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.Aperture:
                    {
                        Ischecked_TglBtn_Apeture = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.ISO:
                    {
                        Ischecked_TglBtn_ISO = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.WhiteBalance:
                    {
                        Ischecked_TglBtn_WB = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.Exposure:
                    {
                        Ischecked_TglBtn_ExposureAdj = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.Light:
                    {
                        Ischecked_TglBtn_LightAdj = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.ReleaseMode:
                    {
                        Ischecked_TglBtn_ReleaseMode = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.Interval:
                    {
                        Ischecked_TglBtn_Interval = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.AEL:
                    {
                        Ischecked_TglBtn_AEL = false;
                        break;
                    }
                case VMBellerioManager.CurrentEditToggleStatus.NON:
                    {
                        Ischecked_TglBtn_Mode = false;
                        Ischecked_TglBtn_ShutterSpeed = false;
                        Ischecked_TglBtn_Apeture = false;
                        Ischecked_TglBtn_ISO = false;
                        Ischecked_TglBtn_WB = false;
                        Ischecked_TglBtn_ExposureAdj = false;
                        Ischecked_TglBtn_LightAdj = false;
                        Ischecked_TglBtn_ReleaseMode = false;
                        Ischecked_TglBtn_Interval = false;
                        Ischecked_TglBtn_AEL = false;
                        Ischecked_TglBtn_Camera = false;
                        Ischecked_TglBtn_SaveMedia = false;
                        break;
                    }

            }

        }

        /// <summary>
        /// Replaces ISOitems with a new list holding one entry per ISO string. An entry is selected
        /// when its trimmed text equals currentselection. currentselection is trimmed only for the
        /// emptiness check, so the default empty string selects nothing. For example, "400" selects
        /// an entry " 400", but a currentselection of " 400" selects nothing.
        /// </summary>
        private void LoadISOValue(string[] ISOsetting, string currentselection = "")
        {

            ISOitems = new List<cISOSetting>();

            foreach (var availableISO in ISOsetting)
            {
                if (!string.IsNullOrEmpty(currentselection.Trim()) && currentselection == availableISO.Trim())
                {
                    ISOitems.Add(new cISOSetting
                    {
                        ISOvalue = availableISO,
                        ISOIsSelected = true
                    });
                }
                else
                {
                    ISOitems.Add(new cISOSetting
                    {
                        ISOvalue = availableISO,
                        ISOIsSelected = false
                    });

                }
            }

        }

        /// <summary>
        /// Replaces ExposureList with one ExposureSetting per string, in input order.
        /// </summary>
        public void LoadExposureValue(string[] Exposuresetting, string currentselection = "")
        {

            ExposureList = new List<ExposureSetting>();

            foreach (var availableExposurestring in Exposuresetting)
            {
                if (!string.IsNullOrEmpty(currentselection.Trim()) && currentselection == availableExposurestring.Trim())
                {
                    ExposureList.Add(new ExposureSetting
                    {
                        Exposurevalue = availableExposurestring
                    });
                }
                else
                {
                    ExposureList.Add(new ExposureSetting
                    {
                        Exposurevalue = availableExposurestring 
                    });

                }
            }
        }
        /// <summary>
        /// Appends an undo entry unless it repeats the newest one (same key and value), and every
        /// appended entry clears the redo list. The list keeps at most 16 entries, so the 17th
        /// append drops the oldest entry at index 0.
        /// </summary>
        public void RegisterAction(AddAction action)
        {
            if (RemoveDuplicates(action))
            {
                _undoStack.Add(action);
                _redoStack.Clear();
                if (_undoStack.Count > 16)
                    _undoStack.RemoveAt(0);
            }
        }

        /// <summary>
        /// Drops the newest undo entry; an empty list is left as it is.
        /// </summary>
        public void RemoveLast()
        {
            if (_undoStack.Count > 0)
            {
                _undoStack.RemoveAt((_undoStack.Count - 1));
            }
        }
        /// <summary>
        /// Returns false when the newest undo entry already has the same key and value, and true
        /// otherwise, including for an empty list. It does not remove anything itself.
        /// </summary>
        public bool RemoveDuplicates(AddAction action)
        {
            if ((_undoStack.Count > 0) && ((_undoStack.Last().GetKey() == action.GetKey() && _undoStack.Last().GetValue() == action.GetValue())))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Does nothing while an image transfer is running or when the undo list is empty. The
        /// newest entry is removed before it is checked, so an entry blocked by the capability
        /// check is dropped, not kept.
        /// </summary>
        public void Undo()
        {

            if (!IsImgTransferring)
            {
                if (_undoStack.Count>0)
                {
                    var action = _undoStack.Last();
                    _undoStack.Remove(_undoStack.Last());
                    // The entry is replayed when its key is not in CheckCapabilityPropertyMapper.
                    // A mapped key is replayed only when CheckCap returns false for its entry
                    // whose selector is kNkMAIDLiveViewSelector_None or the current
                    // bellerioManager.viewMode.
                    if (!CheckCapabilityPropertyMapper.Any(x => x.Key == action.GetKey()) || !CheckCap(CheckCapabilityPropertyMapper.Where(x => x.Key == action.GetKey() && (x.Value.Item1 == Model.eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_None || x.Value.Item1 == bellerioManager.viewMode)).FirstOrDefault().Value.Item2))
                    {
                        // Keys starting with "###" come from CapabilityValueChanged and are
                        // reverted through RevertCapability, with true marking an undo. A key of
                        // exactly "###" fails the length test and is not treated as a capability
                        // key.
                        if (action.GetKey()?.Length > 3 && action.GetKey().Substring(0, 3) == "###")
                        {
                            RevertCapability(action, true);
                        }
                        else
                        {
                            // For other keys, PropertyMapper gives a setter method name and a
                            // property name. GetMethod with a single object parameter type finds
                            // only a public method taking exactly one object.
                            if (PropertyMapper.TryGetValue(action.GetKey(), out Tuple<string, string> Method))
                            {
                                // ActionUndoRedo stays true while the setter runs, so
                                // raisePropertyChange does not record the replayed change as a new
                                // undo entry.
                                ActionUndoRedo = true;
                                var parameter = new object[] { action.GetValue() };
                                var methodInfo = GetType().GetMethod(Method.Item1, new Type[] { typeof(object) });
                                try
                                {
                                    methodInfo
                                        .Invoke(this, parameter);
                                }
                                catch (TargetInvocationException ex)
                                {
                                    // If the setter throws, the flag is reset and the entry is
                                    // neither restored to the undo list nor moved to the redo
                                    // list.
                                    var eMessage = ex.InnerException.StackTrace;
                                    ActionUndoRedo = false;
                                    return;
                                }
                                // The property's value, read after the setter has run, goes onto
                                // the redo list under the same key. A null value pushes nothing.
                                var value = typeof(VMBellerioManager).GetProperty(Method.Item2).GetValue(this);
                                if (value != null)
                                {
                                    _redoStack.Add(new AddAction(action.GetKey(), value.ToString()));
                                }
                            }

                        }
                        ActionUndoRedo = false;
                    }
                }

            }

        }
        /// <summary>
        /// Works like Undo, but over the redo list and without the capability check. "###" keys go
        /// to RevertCapability with false. Other keys replay through the PropertyMapper setter
        /// under ActionUndoRedo, and the value read afterwards goes straight onto the undo list,
        /// bypassing RegisterAction's duplicate check and 16-entry limit.
        /// </summary>
        public void Redo()
        {

            if (!IsImgTransferring)
            {
                if (_redoStack.Count>0)
                {
                    var action = _redoStack.Last();
                    _redoStack.Remove(_redoStack.Last());
                    if (action.GetKey()?.Length>3 && action.GetKey().Substring(0,3)=="###")
                    {
                        RevertCapability(action, false);
                    }
                    else
                    {
                        if (PropertyMapper.TryGetValue(action.GetKey(), out Tuple<string, string> Method))
                        {
                            ActionUndoRedo = true;
                            var parameter = new object[] { action.GetValue() };
                            var methodInfo = GetType().GetMethod(Method.Item1, new Type[] { typeof(object) });
                            try
                            {
                                methodInfo
                                    .Invoke(this, parameter);
                            }
                            catch (TargetInvocationException ex)
                            {
                                var eMessage = ex.InnerException.StackTrace;
                                ActionUndoRedo = false;
                                return;
                            }
                            var value = typeof(VMBellerioManager).GetProperty(Method.Item2).GetValue(this);
                            if (value != null)
                            {
                                _undoStack.Add(new AddAction(action.GetKey(), value.ToString()));
                            }
                        }

                    }
                    // This reset covers the capability path, the mapped path and a key missing
                    // from PropertyMapper. Only the exception path returns earlier, after
                    // resetting the flag itself.
                    ActionUndoRedo = false;
                }

            }

        }


    }
}
