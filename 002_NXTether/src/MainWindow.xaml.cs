/*
 * Wires the main tethering window to its VMBellerioManager view model, which serves as DataContext
 * and carries out camera control, settings storage and sign-in state. The constructor localizes
 * the menu and button captions, then restores the always-on-top choice from a config file under
 * LocalApplicationData. Menu handlers pick between two account server hosts via IsGlobalServer and
 * open account pages in the shell. Logout runs a confirm, sign-out, disconnect and sign-in
 * sequence that ends either signed in again or with the application shut down. Closing the window
 * is vetoed while the view model reports CanExitApplication as false.
 */
using System;
using System.Windows;
using NXTether.CustomUserControl;
using NkLoginCLI;
using NXTether.Model;
using NXTether.ViewModel;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Configuration;

namespace NXTether
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// ViewModelインスタンス
        /// </summary>
        private VMBellerioManager vModel;
        /// <summary>
        /// MainWindow保持
        /// </summary>
        public static MainWindow _instance;
        /// <summary>
        /// NXTether.ｃonfigファイルの情報
        /// </summary>
        private Configuration xconfiguration;
        /// <summary>
        /// The BellerioManager that the window's resources create under the key VMBellerioManager
        /// (a named resource gets no field of its own).
        /// </summary>
        internal BellerioManager VMBellerioManager => (BellerioManager)Resources["VMBellerioManager"];
        public MainWindow()
        {
            // Assigned before InitializeComponent, so the static instance already exists while the
            // XAML resources, including the BellerioManager, are being created.
            _instance = this;
            InitializeComponent();
            vModel = new VMBellerioManager();
            DataContext = vModel;
            // Must follow InitializeComponent, because the named menu items and buttons it
            // captions exist only after the XAML has loaded.
            this.setMainWindowText();
            // Both the folder and the file must exist; otherwise xconfiguration stays null and the
            // stored topmost choice is never read.
            var execDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            //指定したファイルのパスが実際に存在するか
            if (System.IO.Directory.Exists(System.IO.Path.Combine(execDir, "Bellerio")) == true && System.IO.File.Exists(System.IO.Path.Combine(execDir, @"Bellerio\NXTether\NXTether.config")) == true)
            {
                // String concatenation yields the same path that Path.Combine checked above.
                execDir = execDir + @"\Bellerio\NXTether\NXTether.config";
                //Configurationを保持するExeConfigurationFileMap生成
                ExeConfigurationFileMap filemap = new ExeConfigurationFileMap
                {
                    ExeConfigFilename = execDir //configファイルのPath代入
                };
                //configファイルをConfiguration取得
                this.xconfiguration = ConfigurationManager.OpenMappedExeConfiguration(filemap, ConfigurationUserLevel.None);
            }
            // The key is looked up through the view model, while its value is read from this
            // mapped configuration.
            if (xconfiguration != null && vModel.IsContainsKey("IsTopmost") == true)
            {
                // Convert.ToBoolean accepts only "True" or "False" in any case, which matches what
                // AlwayEnabledTop_Checked and AlwayEnabledTop_Unchecked write through
                // Convert.ToString.
                if (System.Convert.ToBoolean(this.xconfiguration.AppSettings.Settings["IsTopmost"].Value.ToString()))
                {
                    // Setting IsChecked raises Checked, so AlwayEnabledTop_Checked runs, makes the
                    // window Topmost and writes "True" back; setting false on an unchecked item
                    // raises nothing.
                    this.FrontScreen.IsChecked = true;
                }
                else
                {
                    this.FrontScreen.IsChecked = false;
                }
            }

            // GotFocus is a bubbling routed event, so this fires whenever any element inside the
            // window takes focus, not only the window itself.
            this.GotFocus += (s, e) => { NXTether.ViewModel.VMBellerioManager.ActivateVisibleOptionsWindow(); };
            this.Activated += (s, e) => { NXTether.ViewModel.VMBellerioManager.ActivateVisibleOptionsWindow(); };

        }
        /// <summary>
        /// When the user input processing of other applications,user input process of the need for new.
        /// </summary>
        private void DoEvents()
        {
            // Runs a nested message loop that ends once all queued work above Background priority,
            // such as input and rendering, has been processed.
            DispatcherFrame frame = new DispatcherFrame();

            DispatcherOperationCallback callback = delegate (object obj) {
                ((DispatcherFrame)obj).Continue = false;
                return null;
            };

            // The callback is queued at Background priority, so it runs only after higher-priority
            // items; it sets Continue to false and PushFrame returns.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, callback, frame);

            Dispatcher.PushFrame(frame);
        }
        /// <summary>
        /// MainWindow_s the on size changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs"/> instance containing the event data.</param>
        private void MainWindow_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
			// Window_LocationChanged passes the same argument, so resizing and moving reposition
			// popups the same way.
			this.vModel.PopupPosition("Sizechanged");
        }


        /// <summary>
        /// Handles the Checked event of the AlwayEnabledTop control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void AlwayEnabledTop_Checked(object sender, RoutedEventArgs e)
        {
            this.Topmost = true;
			// Stored as "True", which the constructor reads back on the next start.
			this.vModel.UpdateSetting("IsTopmost", System.Convert.ToString(this.Topmost));
        }
        /// <summary>
        /// Handles the Unchecked event of the AlwayEnabledTop control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void AlwayEnabledTop_Unchecked(object sender, RoutedEventArgs e)
        {
			this.Topmost = false;
			this.vModel.UpdateSetting("IsTopmost", System.Convert.ToString(this.Topmost));
        }
        private void TglBtn_ShutterSpeed_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void TglBtn_Apeture_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is never Return, so only the Space key passes this test, and the aperture
            // toggle then takes keyboard focus.
            if (e.Key != Key.Return && e.Key == Key.Space)
            {
                TglBtn_Apeture.Focus();
            }
        }

        public void ChangeIcon(string IconPath)
        {

        }

        public void SetAppTitle(string title)
        {
            // Invoke marshals onto the UI thread, so callers on other threads may use this; the
            // caller blocks until the title is set.
            this.Dispatcher.Invoke(() => this.Title = title);
        }

        public void setMainWindowText()
        {
            // Any exception is swallowed, so a failing lookup leaves that caption and every
            // caption after it at their XAML values.
            try
            {
                FileMenu.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_FILE_S);
                SaveFile.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_FILE_SAVE_S);
                ReadFile.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_FILE_OPEN_S);
                End.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_FILE_CLOSE_S);

                CameraMenu.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_CAMERA_S);
                bln_PcCameraMode.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_CAMERA_ENABLE_S);

                EnvironmentSetting.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_ENVIRONMENT_S);
                FrontScreen.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_ENVIRONMENT_FRONT_SCREEN_S);
                Option.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_ENVIRONMENT_OPTIONS_S);
                Mute.Header= VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_ENVIRONMENT_MUTE_S);

                HelpMenu.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_HELP_S);
                Help.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_HELP_C);
                VersionInfo.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_HELP_VERSION_INFO_S);
                CheckUpdate.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_SERVERLINK_HELPMENU_CKECKFORUPDATE_S);
                AF.Text = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_SHUTTERPANEVIEWCONTROLLER_AF);
                ConnectExpander.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_CONNECTIONSETTINSPANEVC_HEADER_TITLE);
                ConnectedCamera.Text = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_CONNECTIONSETTINSPANEVC_CONNECTED_CAMERA);
                btn_DisconnectButton.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_CONNECTIONSETTINSPANEVC_DISCONNECT);
                Btn_PathSeleter.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_CONNECTIONSETTINSPANEVC_REFERENCE);
                SettingExpander.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_SHOOTINGSETTINGSPANEVC_HEADER_TITLE);
                SavePane.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_CONNECTIONSETTINSPANEVC_DESTINATION);
                BtnStop.Content = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_STOP_TITLE);
                NXTetherSetting.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_HELP_NXTETHER_SETTING_S);
                TermsOfUse.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_HELP_TERMS_S);
                PrivacyNotice.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_HELP_PRIVACY_NOTICE_S);
                Logout.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_HELP_NIKONID_LOGOUT_S);
                NIKONIDACCOUNTSETTING.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_HELP_NIKONID_ACCOUNT_SETTING_S);
                ShowBellerioId.Header = VMBellerioManager.getLocalizedString(IDS_ENUM.IDS_MENU_HELP_SHOW_NIKONID_S);
            }
            catch (Exception)
            {
            }
        }

        public string popupTitle
        {
            get
            {
                // Title shown on every dialog this window opens.
                return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_MENU_APP);
            }
        }

        private void TxtBlk_PcSavePath_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                e.Handled = true;//ToolTipのエラー回避
                // Setting SelectionLength to 0 raises SelectionChanged again; on that pass the
                // length is already 0, so the check stops the handler from recursing.
                if ((sender as TextBox).SelectionLength != 0)
                {
                    (sender as TextBox).SelectionLength = 0;
                }
            }
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void SettingExpander_Collapsed(object sender, RoutedEventArgs e)
        {
        }

        private void SettingExpander_Expanded(object sender, RoutedEventArgs e)
        {
        }

        private void ConnectExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            // An expanded connect pane sets IsDividerHide to true, and a collapsed one sets it to
            // false.
            vModel.IsDividerHide = false;
        }

        private void ConnectExpander_Expanded(object sender, RoutedEventArgs e)
        {
            vModel.IsDividerHide = true;
        }

        protected override void OnStateChanged(EventArgs e)
        {
            // Copied before base.OnStateChanged, so StateChanged subscribers already see the new
            // state in the view model.
            this.vModel.WindowState = WindowState;
            base.OnStateChanged(e);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var shutterState = true;

            // && binds tighter than ||, so any repeated key is swallowed without calling the
            // shortcut; a first Space or Return is handled only when ShootingUsingShortcut returns
            // true, and other keys pass through.
            if (e.IsRepeat || (e.Key == Key.Space || e.Key == Key.Return) && vModel.ShootingUsingShortcut("", out shutterState))
            {
                e.Handled = true;
            }
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            vModel.PopupPosition("Sizechanged");
        }

        public static double GetCurrentHeight(Window window)
        {
            // Get current window height
            System.Drawing.Rectangle screenRect = System.Windows.Forms.Screen.FromHandle(new System.Windows.Interop.WindowInteropHelper(window).Handle).WorkingArea;

            // WorkingArea is the area of the monitor holding this window, excluding the taskbar,
            // in device pixels; 16 is then added, e.g. 1040 gives 1048.
            return (screenRect.Height + 16);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            VMBellerioManager viewModel = DataContext as VMBellerioManager;
            if (viewModel != null)
            {
                // A close is cancelled only while the view model forbids exit; if DataContext is
                // not a VMBellerioManager, the window closes.
                if (viewModel.CanExitApplication == false)
                {
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }

        private void NXTetherSetting_Click(object sender, RoutedEventArgs e)
        {
            VMBellerioManager viewModel = DataContext as VMBellerioManager;
            // The same two-host choice recurs in the terms, privacy and account handlers;
            // DataContext must be the VMBellerioManager set in the constructor.
            if (viewModel.cBellerioIDLoginCLI.IsGlobalServer())
            {
                // UseShellExecute hands the address to the shell, so it opens in the default
                // browser.
                var sInfo = new ProcessStartInfo("https://www.accounts.vendor.example/nxt/settings")
                {
                    UseShellExecute = true
                };
                Process.Start(sInfo);
            }
            else
            {
                var sInfo2 = new ProcessStartInfo("https://www.accounts.vendor-cn.example/nxt/settings")
                {
                    UseShellExecute = true
                };
                Process.Start(sInfo2);
            }
        }
        private void TermsOfUse_Click(object sender, RoutedEventArgs e)
        {
            VMBellerioManager viewModel = DataContext as VMBellerioManager;
            if (viewModel.cBellerioIDLoginCLI.IsGlobalServer())
            {
                var sInfo = new ProcessStartInfo("https://accounts.vendor.example/termsofuse?serviceId=NXTETHER")
                {
                    UseShellExecute = true
                };
                Process.Start(sInfo);
            }
            else
            {
                var sInfo2 = new ProcessStartInfo("https://accounts.vendor-cn.example/termsofuse?serviceId=NXTETHER")
                {
                    UseShellExecute = true
                };
                Process.Start(sInfo2);
            }

        }
        private void PrivacyNotice_Click(object sender, RoutedEventArgs e)
        {
            VMBellerioManager viewModel = DataContext as VMBellerioManager;
            if (viewModel.cBellerioIDLoginCLI.IsGlobalServer())
            {
                var sInfo = new ProcessStartInfo("https://accounts.vendor.example/privacynotice?serviceId=NXTETHER")
                {
                    UseShellExecute = true
                };
                Process.Start(sInfo);
            }
            else
            {
                var sInfo2 = new ProcessStartInfo("https://accounts.vendor-cn.example/privacynotice?serviceId=NXTETHER")
                {
                    UseShellExecute = true
                };
                Process.Start(sInfo2);
            }
        }
        private void Logout_Click(object sender, RoutedEventArgs e)
        {
            // The view model is taken from the application's main window rather than from this
            // window's DataContext.
            VMBellerioManager viewModel = Application.Current.MainWindow.DataContext as VMBellerioManager;

            if (viewModel != null)
            {
                viewModel.NotificationSound(NotificationType.Warning);

                // Nothing further happens unless the user confirms with OK.
                if (CheckBoxDialogCustomHelper.Show(this, (int)MessageListCustomID.IDS_LOGOUT_MESSAGE, MessageBoxImage.Asterisk, MessageBoxButtonCustom.OkCancel, popupTitle) == MessageBoxResult.OK)
                {
                    // While SuppressAllControls is true, sign-out is refused with an error dialog,
                    // and the camera connection and sign-in state are left untouched.
                    if (viewModel.SuppressAllControls)
                    {
                        viewModel.NotificationSound(NotificationType.Warning);
                        CheckBoxDialogCustomHelper.Show(this, (int)MessageListCustomID.IDS_LOGOUT_CAMERA_ERROR_MESSAGE_RECORDING_SEND, MessageBoxImage.Asterisk, MessageBoxButtonCustom.Ok, popupTitle);
                    }
                    else if (viewModel.cBellerioIDLoginCLI.Logout())
                    {
                        // Passing null runs the same disconnect path as the disconnect button, so
                        // the camera is released before the sign-in state is cleared.
                        viewModel.Btn_DisconnectButton_Click(null);
                        viewModel.loggedIn = false;
                        viewModel.NotificationSound(NotificationType.Warning);
                        CheckBoxDialogCustomHelper.Show(this, (int)MessageListCustomID.IDS_LOGOUT_COMPLETE_MESSAGE, MessageBoxImage.Asterisk, MessageBoxButtonCustom.Ok, popupTitle);

                        // The value is lowered before the cast, so a viewScale of 2 is passed to
                        // Login as 1 while the field keeps 2.
                        var loginScale = viewModel.viewScale - 1;
                        // If Login fails, its error goes to the console and loggedIn stays false,
                        // with the window left open.
                        if (!viewModel.cBellerioIDLoginCLI.Login((NkLoginCLI.ViewScale)loginScale))
                        {
                            System.Console.WriteLine(viewModel.cBellerioIDLoginCLI.GetLastError());
                            return;
                        }
                        var checkLogin = viewModel.cBellerioIDLoginCLI.GetLoginState();
                        // These three states and the offline ones count as a fresh sign-in and
                        // set loggedIn back to true, as at start.
                        if (checkLogin == NkLoginCLI.LoginState.NOT_SAVED || checkLogin == NkLoginCLI.LoginState.INVALID_ACCESS_TOKEN || checkLogin == NkLoginCLI.LoginState.REQUESTED_GRANT_AGAIN || viewModel.IsBellerioIdOffline)
                        {
                            viewModel.loggedIn = true;
                        }
                        else
                        {
                            // Every other state ends the application; only a closed sign-in window
                            // gets a message first.
                            if (checkLogin == NkLoginCLI.LoginState.CLICKED_CLOSE_BUTTON)
                            {
                                viewModel.NotificationSound(NotificationType.Warning);
                                CheckBoxDialogCustomHelper.Show(this, (int)MessageListCustomID.IDS_SSP_AUTH_SYS_ERR_MSG_CLICK_CLOSE, MessageBoxImage.Asterisk, MessageBoxButtonCustom.Ok, popupTitle);
                            }
                            Application.Current.Shutdown();
                        }

                    }
                    else
                    {
                        // When Logout fails, only the console gets the error; no dialog is shown
                        // and loggedIn keeps its value.
                        System.Console.WriteLine(viewModel.cBellerioIDLoginCLI.GetLastError());
                    }
                }
            }
        }

        private void NIKONIDACCOUNTSETTING_Click(object sender, RoutedEventArgs e)
        {
            VMBellerioManager viewModel = DataContext as VMBellerioManager;
            if (viewModel.cBellerioIDLoginCLI.IsGlobalServer())
            {
                var sInfo = new ProcessStartInfo("https://accounts.vendor.example/settings/nikonid")
                {
                    UseShellExecute = true
                };
                Process.Start(sInfo);
            }
            else
            {
                var sInfo2 = new ProcessStartInfo("https://accounts.vendor-cn.example/settings/nikonid")
                {
                    UseShellExecute = true
                };
                Process.Start(sInfo2);
            }
        }

        private void HelpMenu_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            VMBellerioManager viewModel = DataContext as VMBellerioManager;
            if (viewModel != null)
            {
                // Raised each time the Help menu opens, so bindings on its items read
                // IsBellerioIdOffline again at that moment.
                viewModel.raisePropertyChange("IsBellerioIdOffline");
            }
        }

        private void ShowBellerioId_Click(object sender, RoutedEventArgs e)
        {
            VMBellerioManager viewModel = DataContext as VMBellerioManager;
            if (viewModel != null)
            {
                var bellerioID = viewModel.cBellerioIDLoginCLI.GetBellerioID();
                // The localized prefix and the ID go on separate lines, and this text replaces the
                // dialog's default message for that ID.
                var message = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SHOW_NIKONID_MESSAGE) + "\n" + bellerioID;
                CheckBoxDialogCustomHelper.Show(this, (int)MessageListCustomID.IDS_SHOW_NIKONID_MESSAGE, MessageBoxImage.None, MessageBoxButtonCustom.Ok, popupTitle, message);
            } 
        }
    }
}
