using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NXTether.Model;

namespace NXTether
{
    /// <summary>
    /// VersionInformation.xaml 的交互逻辑
    /// </summary>
    public partial class VersionInformation : Window
    {
        public VersionInformation(String strversion, String Language, String Copyright, String versionName)
        {
            // Must run first, because the named text blocks and brush exist only after the markup
            // loads.
            InitializeComponent();
            TetherProfile.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_SERVERLINK_SLPASHSCREEN_TETHERPROFILE);
            // The version name is appended directly to the label, with no separator.
            versionNameInfo.Text = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ABOUTPANEL_VER) + versionName;
            VersionInfo.Text = strversion;
            CopyrightInfo.Text = Copyright;
            // Only an exact, case-sensitive "CN" picks the Chinese picture; "cn" or null gets the
            // default.
            if (Language == "CN")
                this.AboutImage.ImageSource = new BitmapImage(new Uri("pack://application:,,,/NXTether;component/icon/U1940about_zh.png"));
            else
                this.AboutImage.ImageSource = new BitmapImage(new Uri("pack://application:,,,/NXTether;component/icon/U1940about.png"));
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
