/*
 * Builds a modal dialog whose text, icon and buttons are picked by an integer id and a button set,
 * then turns the user's click into a MessageBoxResult, a started process or URL, or saved user
 * settings. The id constructor fills in and reveals message rows, stores the id in Tag and
 * preloads the matching skip check box from the SkipUpdate setting. DisplayImage and
 * DisplayButtons then run on top of that layout. Click handlers later read Tag and the check box
 * state to decide whether to store SkipUpdate. When they do, they also store the profile version
 * taken from the first line of a local config file, and Settings.Default keeps both values between
 * runs.
 */
using NXTether.Model;
using NXTether.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using NXTether.Properties;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NXTether
{
    public partial class CheckDialogBoxCustom : Window
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by OnPropertyChanged for the two check box properties, and stays null until
        /// something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes the given name, or the calling member's name when it is omitted, to any
        /// subscribers; with no subscribers the call does nothing.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Properties
        /// <summary>
        /// An alias for the window title; the constructors set Title directly.
        /// </summary>
        internal string Caption
        {
            get { return this.Title; }
            set { this.Title = value; }
        }



        /// <summary>
        /// Backing field for the app-update check box (id 1). The XAML binds ChkMsgD1 two-way to
        /// this property through the self DataContext, so ticking the box writes here.
        /// </summary>
        private bool _isCheckedMsgBoxD1;
        public bool IsCheckedMsgBoxD1
         {
            get { return _isCheckedMsgBoxD1; }
            set { _isCheckedMsgBoxD1 = value; 
                OnPropertyChanged("IsCheckedMsgBoxD1");
            }
        }
        /// <summary>
        /// Backing field for the profile-update check box (id 2), bound two-way to ChkMsgD2 in the
        /// same way as the first.
        /// </summary>
        private bool _isCheckedMsgBoxD2;
        public bool IsCheckedMsgBoxD2
        {
            get { return _isCheckedMsgBoxD2; }
            set { _isCheckedMsgBoxD2 = value;
                OnPropertyChanged("IsCheckedMsgBoxD2");
            }
        }
        /// <summary>
        /// Bound as NavigateUri of the first and third hyperlinks; only the first link's handler
        /// opens this address, and the third opens a localized URL instead.
        /// </summary>
        public string hyperlinkText
        {
            get { return "https://downloads.example/"; }
        }
        /// <summary>
        /// Bound text for both check boxes; the id constructor also writes the same localized
        /// string straight into checkBoxTextD1 or checkBoxTextD2, which replaces the OneWay binding
        /// on that block.
        /// </summary>
        public string ChkMsgTitle 
        {
            get { return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_APPVERSION_ALERT_SKIPUPDATING); }
        }
        
        /// <summary>
        /// The OK button sets this to OK, and Do It Later and Cancel set it to Cancel; every other
        /// button closes without setting it, so it keeps its default, MessageBoxResult.None.
        /// </summary>
        public MessageBoxResult Result { get; set; }

        #endregion

        #region Constructors

        #region CheckDialogBoxCustom
        /// <summary>
        /// Sets only the caption, icon and buttons, so every text row stays collapsed as declared
        /// in the XAML and Tag stays null, which means the OK and Close handlers skip their id
        /// branches.
        /// </summary>
        public CheckDialogBoxCustom(string message, string caption, MessageBoxImage image, MessageBoxButtonCustom button)
        {
            InitializeComponent();
            Title = caption;
            DisplayImage(image);
            DisplayButtons(button);
        }
        #endregion

        #region CheckDialogBoxCustom

        /// <summary>
        /// Ids 1 and 2 are the app and profile update notices with a skip check box, ids 3 to 10
        /// each show one localized line in serverMsgPart1, id 11 shows the caller's message, and
        /// any other id shows only the icon and buttons.
        /// </summary>
        public CheckDialogBoxCustom(Window owner, int id, MessageBoxImage image, MessageBoxButtonCustom button, string title, string message)
        {
            InitializeComponent();

            this.Owner = owner;
            // Preloads only the check box that this id will show, so a skip that was already saved
            // appears ticked; the cast requires SkipUpdate to be stored as a bool.
            if(id == 1 )
                IsCheckedMsgBoxD1 = (bool)Properties.Settings.Default["SkipUpdate"];
            else if(id == 2)
                IsCheckedMsgBoxD2 = (bool)Properties.Settings.Default["SkipUpdate"];
            this.Title = title;
            // Tag carries the id to the click handlers, which compare it with Equals against a
            // boxed int.
            this.Tag = id;
            switch (id)
            {
                case 1:
                    serverMsgPart0.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_APPVERSION_ALERT_MESSAGETEXT);
                    serverMsgPart3.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_APPVERSION_ALERT_MESSAGETEXT2);
                    checkBoxTextD1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_APPVERSION_ALERT_SKIPUPDATING);
                    serverMsgPart0.FontSize = 14;
                    serverMsgPart0.Margin = new Thickness(10, 20, 20, 12);
                    serverMsgPart0.Visibility = Visibility.Visible;
                    serverMsgPart3.Visibility = Visibility.Visible;
                    CheckBoxPanel.Visibility = Visibility.Visible;
                    ChkMsgD1.Visibility = Visibility.Visible;
                    Image_MessageBox.Width = 42;
                    Image_MessageBox.Height = 42;
                    Image_MessageBox.Margin = new Thickness(40, 0, 0, 65);
                    
                    break;
                case 2:
                    serverMsgPart0.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_PROFILEVERSION_ALERT_MESSAGETEXT1);
                    serverMsgPart1_1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_PROFILEVERSION_ALERT_MESSAGETEXT2);
                     serverHyperlink1.Text = "https://downloads.example/";
                    serverMsgPart3.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_APPVERSION_ALERT_MESSAGETEXT2);
                     // The third link shows a localized label, but Hyperlink_WhatIsNxTether
                     // navigates to a separately localized URL.
                     serverHyperlink3.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_PROFILEVERSION_ALERT_PROFILELINK);
                    checkBoxTextD2.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_APPVERSION_ALERT_SKIPUPDATING);
                    serverMsgPart1_1.Visibility = Visibility.Visible;
                    txtBlk_hyperlink.Visibility = Visibility.Visible;
                    CheckBoxPanel.Visibility = Visibility.Visible;
                    serverMsgPart0.Visibility = Visibility.Visible;
                    serverMsgPart3.Visibility = Visibility.Visible;
                    serverMsgPart0.FontSize = 14;
                    txtBlk_hyperlink3.Visibility = Visibility.Visible;
                    ChkMsgD2.Visibility = Visibility.Visible;
                    Image_MessageBox.Margin = new Thickness(40, 0, 0, 100);
                    Image_MessageBox.Width = 42;
                    Image_MessageBox.Height = 42;
                    break;
                case 3:
                    serverMsgPart1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_UPDATEDPROFILE_ALERT_MESSAGETEXT);
                    serverMsgPart1.Visibility = Visibility.Visible;
                    break;
                case 4:
                    serverMsgPart1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_CHECKFORUPDATES_ALERT_MESSAGETEXT);
                    serverMsgPart1.Visibility = Visibility.Visible;
                    break;
                case 5:
                    serverMsgPart1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_NETWORKCONNECTIONERROR_ALERT_MESSAGETEXT);
                    serverMsgPart1.Visibility = Visibility.Visible;
                    break;
                case 6:
                    serverMsgPart1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_MULTIPLECONNECTIONERROR_ALERT_TITLE);
                    serverMsgPart1.Visibility = Visibility.Visible;
                    
                    serverMsgPart1.Margin = new Thickness(0, 10, 10, 10);
                    break;
                case 7:
                    serverMsgPart1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_NCAS_LOGOUT_CONFIRM_MAIN);
                    serverMsgPart1.Visibility = Visibility.Visible;
                    Button_Cancel.Visibility = Visibility.Visible;
                    serverMsgPart1.Margin = new Thickness(0, 0, 20, 0);
                    Button_OK.Margin = new Thickness(-25, 0, 0, 0);
                    Button_Cancel.Margin = new Thickness(20, 0, 0, 0);
                    Button_OK.MinWidth = 70;
                    break;
                case 8:
                    serverMsgPart1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_NCAS_LOGOUT_MESSAGE);
                    serverMsgPart1.Visibility = Visibility.Visible;
                    serverMsgPart1.Margin = new Thickness(0,0,60,0);
                    break;
                case 9:
                    serverMsgPart1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_NCAS_LOGOUT_CANCELED_MAIN);
                    serverMsgPart1.Visibility = Visibility.Visible;
                    break;

                case 10:
                    serverMsgPart1.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_NCAS_LOGIN_FAILED);
                    serverMsgPart1.Visibility = Visibility.Visible;
                    break;
                case 11:
                    serverMsgPart1.Text = message;
                    serverMsgPart1.Visibility = Visibility.Visible;
                    serverMsgPart1.Margin = new Thickness(15, 15, 0, 15);
                    // DisplayImage runs after this switch and makes the icon visible again for any
                    // image except None, so this collapse only lasts when None is passed.
                    Image_MessageBox.Visibility = Visibility.Collapsed;
                    break;

          default:

                    break;
            }
            // Runs after the switch so the icon and button set apply on top of the id layout; the
            // UpdateClose button set also reveals txtBlk_hyperlink3 whatever the id is.
            DisplayImage(image);
            DisplayButtons(button);
        }
        #endregion
        #endregion

        #region Methods

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Maps the WPF image kind to a System.Drawing system icon and converts it to a WPF bitmap
        /// source. None leaves the image as it was, and unlisted values fall back to Information.
        /// </summary>
        private void DisplayImage(MessageBoxImage image)
        {
            System.Drawing.Icon icon;
            switch (image)
            {
                case MessageBoxImage.Warning:
                    icon = System.Drawing.SystemIcons.Exclamation;
                    break;
                case MessageBoxImage.Error:
                    icon = System.Drawing.SystemIcons.Hand;
                    break;
                case MessageBoxImage.Information:
                    icon = System.Drawing.SystemIcons.Information;
                    break;
                case MessageBoxImage.Question:
                    icon = System.Drawing.SystemIcons.Question;
                    break;
                case MessageBoxImage.None:
                    icon = null;
                    break;
                default:
                    icon = System.Drawing.SystemIcons.Information;
                    break;
            }
             if (icon != null)
             {
                // GetHbitmap returns a GDI handle to a new bitmap; passing an empty rect converts
                // the whole image, and no palette is given.
                using (System.Drawing.Bitmap bmp = icon.ToBitmap())
                {
                    IntPtr Hicon = bmp.GetHbitmap();
                    try
                    {
                        Image_MessageBox.Source = Imaging.CreateBitmapSourceFromHBitmap(Hicon, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        DeleteObject(Hicon);
                    }
                }
                Image_MessageBox.Visibility = Visibility.Visible;
             }
        }

        /// <summary>
        /// Only reveals buttons and never hides any, so a button made visible by the id switch
        /// (Cancel for id 7) stays shown beside the chosen set; unlisted values show only OK.
        /// </summary>
        private void DisplayButtons(MessageBoxButtonCustom button)
        {
            switch (button)
            {
                case MessageBoxButtonCustom.UpdateClose:
                    Button_Update.Visibility = Visibility.Visible;
                    Button_Close.Visibility = Visibility.Visible;
                    txtBlk_hyperlink3.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButtonCustom.GoToDownloadPageClose:
                    Button_Go_To_Download_Page.Visibility = Visibility.Visible;
                    Button_Close.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButtonCustom.SkipUpdateDoItLater:
                    Button_Skip.Visibility = Visibility.Visible;
                    Button_Update.Visibility = Visibility.Visible;
                    Button_Do_IT_Later.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButtonCustom.ExitNXTetherDoItLater:
                    Button_Do_IT_Later.Visibility = Visibility.Visible;
                    Button_Exit_NXTether.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButtonCustom.OkCancel:

                    Button_OK.Visibility = Visibility.Visible;
                    Button_Cancel.Visibility = Visibility.Visible;
                    break;
                default:
                    Button_OK.Visibility = Visibility.Visible;
                    break;
            }
        }

        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            // Tag holds a boxed int, so Equals compares values; only the app-update notice (id 1)
            // saves a skip on OK.
            if (Equals(this.Tag, 1))
            {
                
                if (ChkMsgD1.IsChecked == true)
                {
                    // Reads only the first line of the config file and uses lookarounds to take
                    // the text between the ProfileVersion tags, so the tags must sit on that line.
                    // For example, a first line containing <ProfileVersion>2.1.0</ProfileVersion>
                    // yields 2.1.0; if nothing matches, matches[0] throws.
                    var semverversion = File.ReadLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                     "Bellerio\\NXTether\\ConfigUpdateToolDir\\DC_PTP_Config.config")).Take(2).First();
                    MatchCollection matches = Regex.Matches(semverversion, @"(?<=<ProfileVersion>)(.*?)(?=<\/ProfileVersion>)");

                    // Stores the version beside the skip flag so that both are written together by
                    // Save.
                    Settings.Default["profVersion"] = matches[0].Value;
                    Settings.Default["SkipUpdate"] = true;
                    Settings.Default.Save();

                }
            }
            Result = MessageBoxResult.OK;
            this.Close();
        }

        private void Button_Do_IT_Later_Click(object sender, RoutedEventArgs e)
        {
            // Reports Cancel and saves nothing.
            Result = MessageBoxResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Logs one profile-update count, then starts closing; Close does not end this handler, so
        /// starting the updater and saving the settings still follow.
        /// </summary>
        private void Button_Update_Click(object sender, RoutedEventArgs e)
        {
            BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_PROFILE_UPDATE), null, 1);
            this.Close();

            // Looks for Tools under the current working directory first, and falls back to Tools
            // beside the entry assembly when it is not there.
            string toolsFolderPath = Path.Combine(Environment.CurrentDirectory, "Tools");
            if (!Directory.Exists(toolsFolderPath))
            {
                toolsFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Tools");
            }
            // A return of 0 is treated as success: the follow-up notice (id 3) is shown over a
            // visible window, and AutoUpdateDone is set once Show returns.
            if (VMBellerioManager.ServerLink_Process(Path.Combine(toolsFolderPath, "UpdateConfig.exe")) == 0)
            {
                // This dialog is already closing, so the first visible window becomes the owner;
                // if there is none, no notice is shown and AutoUpdateDone is left unchanged.
                Window owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsVisible);
                if (owner != null)
                {
                    CheckBoxDialogCustomHelper.Show(owner, 3, MessageBoxImage.Information, MessageBoxButtonCustom.ExitNXTetherDoItLater,
                                     "", "");
                    VMBellerioManager.AutoUpdateDone = true;
                }

            }


            // Runs whatever the updater returned: the profile check box decides SkipUpdate, and
            // the version is recorded only when that box is ticked.
            Settings.Default["SkipUpdate"] = IsCheckedMsgBoxD2;
            if(IsCheckedMsgBoxD2)
            {
                var semverversion = File.ReadLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                    "Bellerio\\NXTether\\ConfigUpdateToolDir\\DC_PTP_Config.config")).Take(2).First();
                MatchCollection matches = Regex.Matches(semverversion, @"(?<=<ProfileVersion>)(.*?)(?=<\/ProfileVersion>)");
                Settings.Default["profVersion"] = matches[0].Value;
            }
            Settings.Default.Save();

        }

        /// <summary>
        /// Skip always records the current profile version and sets SkipUpdate, whatever the check
        /// boxes say, and leaves Result unchanged.
        /// </summary>
        private void Button_Skip_Click(object sender, RoutedEventArgs e)
        {
            var semverversion = File.ReadLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                "Bellerio\\NXTether\\ConfigUpdateToolDir\\DC_PTP_Config.config")).Take(2).First();
            MatchCollection matches = Regex.Matches(semverversion, @"(?<=<ProfileVersion>)(.*?)(?=<\/ProfileVersion>)");
            Settings.Default["profVersion"] = matches[0].Value;
            Settings.Default["SkipUpdate"] = true;
            Settings.Default.Save();
            this.Close();
        }

        /// <summary>
        /// Saves nothing; for id 7 this is the path that declines the sign-out confirmation.
        /// </summary>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Takes the visible window before closing, then asks WPF to shut down; if that window is
        /// not the main window, the process ends at once with exit code 0.
        /// </summary>
        private void Button_Exit_NXTether_Click(object sender, RoutedEventArgs e)
        {
            Window owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsVisible);
            this.Close();
            Application.Current.Shutdown();
            if ((owner != null) && (!owner.Equals(Application.Current.MainWindow)))
            {
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Opens the bound address through the shell, and marking the event Handled stops any
        /// further handling of the navigation.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void Hyperlink_RequestNavigate2(object sender, RequestNavigateEventArgs e)
        {

        }
        /// <summary>
        /// Ignores the hyperlink's own NavigateUri and opens a localized URL, which must be an
        /// absolute URI or the Uri constructor throws; Topmost is cleared so the opened page can
        /// come to the front.
        /// </summary>
        private void Hyperlink_WhatIsNxTether(object sender, RequestNavigateEventArgs e)
        {

            Uri linkurl = new Uri(Model.BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_PROFILEVERSION_ALERT_PROFILELINK_URL));
            this.Topmost = false;
            Process.Start(new ProcessStartInfo(linkurl.AbsoluteUri));
            e.Handled = true;
        }
        /// <summary>
        /// Opens the localized download URL through the shell and closes, then saves the app check
        /// box choice as SkipUpdate and records the version only when the box is ticked.
        /// </summary>
        private void Button_Go_To_Download_Page_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo(Model.BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_APPVERSION_ALERT_GO_TO_DOWNLOAD_URL)) { UseShellExecute = true });
            Close();
            Settings.Default["SkipUpdate"] = IsCheckedMsgBoxD1;
            if (IsCheckedMsgBoxD1)
            {
                var semverversion = File.ReadLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                    "Bellerio\\NXTether\\ConfigUpdateToolDir\\DC_PTP_Config.config")).Take(2).First();
                MatchCollection matches = Regex.Matches(semverversion, @"(?<=<ProfileVersion>)(.*?)(?=<\/ProfileVersion>)");
                Settings.Default["profVersion"] = matches[0].Value;
            }
            Settings.Default.Save();
        }
        /// <summary>
        /// The version is read before the id is checked, so a config file that is missing or has no
        /// match throws here for any id. After that, id 1 uses the first check box and id 2 the
        /// second.
        /// </summary>
        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            var semverversion = File.ReadLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                         "Bellerio\\NXTether\\ConfigUpdateToolDir\\DC_PTP_Config.config")).Take(2).First();
            MatchCollection matches = Regex.Matches(semverversion, @"(?<=<ProfileVersion>)(.*?)(?=<\/ProfileVersion>)");
            if (Equals(this.Tag, 1))
            {
                
                Settings.Default["SkipUpdate"] = IsCheckedMsgBoxD1;
                if (IsCheckedMsgBoxD1)
                {
                    Settings.Default["profVersion"] = matches[0].Value;
                }    
            }  
            else if (Equals(this.Tag, 2))
            {
                Settings.Default["SkipUpdate"] = IsCheckedMsgBoxD2;
                if (IsCheckedMsgBoxD2)
                {
                    Settings.Default["profVersion"] = matches[0].Value;
                }
            }
            // Save runs for every id and writes whatever the branches above changed.
            Settings.Default.Save();
        }
        #endregion
    }
}
