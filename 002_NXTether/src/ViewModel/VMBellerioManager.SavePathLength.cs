/*
 * Checks whether saving captures under the current PC save folder stays under a 260-character path
 * length. ValidateFolderpathlength estimates a file name length from the selected naming
 * convention, adds fixed allowances for a camera photo folder or a movie folder, and compares the
 * total with the save path's length. When the check fails, the out parameter reports the length
 * the same layout would need under the My Pictures folder.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using NXTether.Common;
    using NXTether.Model;
    using Configuration = System.Configuration.Configuration;
    using SD = System.Diagnostics;
    using Action = System.Action;
    using Microsoft.Win32;
    using System.Windows.Threading;
    using System.Windows.Interop;
    using System.Runtime.CompilerServices;
    using NXTether.CustomUserControl;
    using NXTether;
    using NXTether.Properties;

    using Color = System.Windows.Media.Color;
    using Rectangle = System.Drawing.Rectangle;
    using StringAlignment = System.Drawing.StringAlignment;

    public partial class VMBellerioManager
    {
        private bool ValidateFolderpathlength(out int iTotalsavePathLen, bool isRecording=false)
        {
            // The method starts out valid. An empty save path, or a naming convention other than
            // same-as-camera with an empty DrpDown_ImageNameSample, skips every check and returns
            // true with a length of 0.
            bool isvalidpath = true;
            iTotalsavePathLen = 0;
            string Strnaming = GetNamingConventionType(namingConventionIndex);
            if (!string.IsNullOrEmpty(this.TxtBlk_PcSavePath))
            {
                if (Strnaming == bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SAME_AS_CAMERA_LABEL_TITLE) || !string.IsNullOrEmpty(this.DrpDown_ImageNameSample))
                {
                    int iFilenameLen = 0;
                    int iNoCameraPhotoFold = 0;
                    int imovieFold = 0;
                                        System.Configuration.Configuration xconfiguration = Dynamic_GetConfigData();

                    if (Strnaming == bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NONE_TITLE))
                    {
                        // The serial start number is padded to three characters and then gets 4
                        // added. Example: "7" pads to "  7", which is length 3, plus 4 gives 7. An
                        // empty value counts as "0", which also gives 7, and a value longer than
                        // three characters keeps its own length.
                        iFilenameLen = (xconfiguration != null ? !string.IsNullOrEmpty(xconfiguration.AppSettings.Settings["Serial_StartNum_None"].Value) ? xconfiguration.AppSettings.Settings["Serial_StartNum_None"].Value : "0" : "0").PadLeft(3).Length + 4;
                    }
                    else if (Strnaming == bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SAME_AS_CAMERA_LABEL_TITLE))
                    {
                        iFilenameLen = (xconfiguration != null ? !string.IsNullOrEmpty(xconfiguration.AppSettings.Settings["Serial_StartNum_None"].Value) ? xconfiguration.AppSettings.Settings["Serial_StartNum_None"].Value : "0" : "0").PadLeft(3).Length;
                        // Same-as-camera naming counts the padded serial without the extra 4, and
                        // adds a fixed 18 characters for the camera photo folder.
                        iNoCameraPhotoFold = 18;
                    }
                    else if (Strnaming == bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_AND_TIME_LABEL_TITLE))
                    {
                         // Date-and-time names count 7 characters when the time separator is empty
                         // and 8 otherwise. Any other convention counts 4.
                         if (FileNameseperator(timeSeparatorIndex) == "")
                        {
                            iFilenameLen = 7;
                        }
                        else
                        {
                          iFilenameLen = 8;
                        }
                    }
                    else
                    {
                      iFilenameLen = 4;
                    }
                    if (isRecording)
                    {
                        // Recording ignores the file name length: the save path alone must be
                        // under 196 characters. On failure the reported length is My Pictures plus
                        // 64 for the movie folder.
                        imovieFold = 64;
                        if (TxtBlk_PcSavePath.Length < 196)
                        {
                            isvalidpath = true;
                        }
                        else {
                            isvalidpath = false;
                              iTotalsavePathLen = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures).Length + imovieFold;
                        }
                    }
                    else if (!isRecording && Strnaming == bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SAME_AS_CAMERA_LABEL_TITLE))
                    {
                        // Example: a 200-character path plus a serial length of 3 plus 18 gives
                        // 221, which is under 260, so the path passes.
                        if (TxtBlk_PcSavePath.Length + iFilenameLen + iNoCameraPhotoFold < 260)
                        {
                            isvalidpath = true;
                        }
                        else
                        {
                            isvalidpath = false;
                            iTotalsavePathLen = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures).Length + iNoCameraPhotoFold + iFilenameLen;
                        }
                    }
                    else if (!isRecording && TxtBlk_PcSavePath.Length < 242 && Path.Combine(TxtBlk_PcSavePath, this.DrpDown_ImageNameSample).Length + iFilenameLen < 260)
                    {
                        isvalidpath = true;
                    }
                    else
                    {
                        isvalidpath = false;
                        iTotalsavePathLen = (Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures), this.DrpDown_ImageNameSample)).Length + iFilenameLen;
                    }
                }
            }
            return isvalidpath;
        }
    }
}
