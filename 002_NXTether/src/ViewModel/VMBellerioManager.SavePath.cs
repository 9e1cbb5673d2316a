/*
 * Works out the folder where captures are saved on the PC and keeps the "SavePath" app setting in
 * step with it. GetSavePath uses the stored path or falls back to the user's My Pictures folder,
 * and writes that fallback back through UpdateSetting. UpdateSavePath saves whatever
 * TxtBlk_PcSavePath holds, but only when the key already exists.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.Configuration;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using NkLoginCLI;
    using NXTether.Common;
    using NXTether.Model;
    using Configuration = System.Configuration.Configuration;
    using SD = System.Diagnostics;
    using Action = System.Action;
    using Microsoft.Win32;
    using System.Windows.Threading;
    using System.Windows.Interop;
    using NXTether.CustomUserControl;
    using NXTether;
    using NXTether.Properties;

    using Color = System.Windows.Media.Color;
    using Rectangle = System.Drawing.Rectangle;
    using StringAlignment = System.Drawing.StringAlignment;

    public partial class VMBellerioManager
    {
        private void GetSavePath()
        {
            if (xconfiguration != null)
            {
                // The stored path is used only when the key exists, its value is non-empty and the
                // ConfigurationManager value differs from My Pictures; in every other case My
                // Pictures is shown and saved as the setting.
                if (IsContainsKey("SavePath") && (xconfiguration.AppSettings.Settings["SavePath"].Value.ToString() != string.Empty) && System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) != ConfigurationManager.AppSettings["SavePath"].ToString())
                {
                    this.TxtBlk_PcSavePath = xconfiguration.AppSettings.Settings["SavePath"].Value.ToString();
                }
                else
                {
                    this.TxtBlk_PcSavePath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    UpdateSetting("SavePath", System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
                }
            }
            else
            {
                // With no loaded configuration the default folder is shown, and UpdateSavePath
                // writes it only if IsContainsKey reports the key.
                this.TxtBlk_PcSavePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                UpdateSavePath();
            }
        }
        private void UpdateSavePath(string savepath = "")
        {
            if (IsContainsKey("SavePath"))
            {
                UpdateSetting("SavePath", this.TxtBlk_PcSavePath);
            }
        }
    }
}
