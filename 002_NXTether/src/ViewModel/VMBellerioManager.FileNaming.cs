/*
 * Backs the file naming and software options of the view model, and holds a few helpers.
 * showInstalledSoftware sets the stored software choice to a fallback when it is unusable. It then
 * fills Installedsoftwares from the "installedSoftware/softwares" section of the loaded
 * configuration. FileNameCreation builds the sample file name shown in the naming dialog from the
 * prefix, separator, serial or date/time parts and suffix. It calls FileNameseperator,
 * FileName_NumberofDigits and FileNameDate for the parts. The date serial number restarts at 1 on
 * a new day, by comparing a stored restore date with today. getScalingFactor reads the display
 * scaling from the Win32 device caps.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.ComponentModel;
using NXTether.Properties;
using NkLoginCLI;
using System.Windows.Threading;
using Newtonsoft.Json;
using System.Configuration;
using System.Windows.Interop;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Drawing;
using Newtonsoft.Json.Linq;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        public void showInstalledSoftware()
        {
            // Without a loaded configuration, nothing is read or added. The display is still
            // enabled and CurrentSoftwareName still runs.
            if (xconfiguration != null)
            {
                // When NX Studio is installed, only an empty stored choice is replaced by the "do
                // nothing" text. When it is not installed, a stored choice naming it is replaced
                // as well, because it can no longer be launched.
                if (NXStudioInstalled == true)
                {
                    if (IsContainsKey("CurrentSelectedSoftwareName") && String.IsNullOrEmpty(xconfiguration.AppSettings.Settings["CurrentSelectedSoftwareName"].Value.ToString()))
                    { UpdateSetting("CurrentSelectedSoftwareName", Txt_DoNothing); }
                }
                else
                {
                    if (xconfiguration.AppSettings.Settings["CurrentSelectedSoftwareName"].Value.ToString().Equals(Nxstudio))
                    { UpdateSetting("CurrentSelectedSoftwareName", Txt_DoNothing); }
                    else if (IsContainsKey("CurrentSelectedSoftwareName") && String.IsNullOrEmpty(xconfiguration.AppSettings.Settings["CurrentSelectedSoftwareName"].Value.ToString()))
                    { UpdateSetting("CurrentSelectedSoftwareName", Txt_DoNothing); }

                }

                // The "do nothing" entry is added before the configured programs, so it always
                // heads the list.
                Installedsoftwares.Add(new Installedsoftware() { SofwareName = Txt_DoNothing, SofwarePath = "" });


                KeyValueConfigurationCollection installedSoftwareColl = null;
                try
                {
                    installedSoftwareColl = ((AppSettingsSection)xconfiguration.GetSection("installedSoftware/softwares")).Settings;
                }
                catch (Exception ex)
                {
                    // If the section cannot be read, the configuration is reloaded and read once
                    // more. An error on this second read is not caught here.
                    GetConfigData();
                    installedSoftwareColl = ((AppSettingsSection)xconfiguration.GetSection("installedSoftware/softwares")).Settings;
                }

                if (installedSoftwareColl != null && installedSoftwareColl.Count > 0)
                {
                    // Each key in the section is a program name and its value is the program path.
                    // They are added in the order AllKeys returns.
                    foreach (string key in installedSoftwareColl.AllKeys)
                    {
                        Installedsoftwares.Add(new Installedsoftware() { SofwareName = key, SofwarePath = installedSoftwareColl[key].Value });
                    }
                }
            }
            IsEnabled_SoftwareNameDisplay = true;
            CurrentSoftwareName();
        }

        /// <summary>
        /// Recomputes sFileName and copies it into DrpDown_ImageNameSample. cmb_ImageSerialNoIndex
        /// chooses the layout: 0 is prefix, number and suffix; 1 is prefix, date, daily serial and
        /// suffix; 2 is prefix, date and time, and suffix; 3 is empty; 4 is prefix and suffix only.
        /// Example for layout 0: prefix "DSC", separator index 0, start "12", digit count "4" and
        /// no suffix give "DSC_0012".
        /// </summary>
        private void FileNameCreation()
        {
            string SFormat = string.Empty;
            if (cmb_ImageSerialNoIndex == 0)
            {
                sFileName = string.Empty;
                sFileName = DrpDown_ImageNamePre;

                if (!string.IsNullOrEmpty(DrpDown_ImageNamePre))
                {
                    sFileName = sFileName + FileNameseperator(cmb_NumberSetting_SepTypeIndex);
                }

                if (!string.IsNullOrEmpty(txt_StartNum))
                {
                    sFileName = sFileName + FileName_NumberofDigits(cmb_ImageSerialNoIndex);
                }

                // Convert.ToString of an int is never empty, so in practice only a non-empty
                // suffix adds the separator before it.
                if (!string.IsNullOrEmpty(Convert.ToString(cmb_NumberSetting_SepTypeIndex)) && !string.IsNullOrEmpty(DrpDown_txt_ImageNameSuf))
                {
                    sFileName = sFileName + FileNameseperator(cmb_NumberSetting_SepTypeIndex);
                }
                sFileName = sFileName + DrpDown_txt_ImageNameSuf;
                DrpDown_ImageNameSample = sFileName;
            }
            else if (cmb_ImageSerialNoIndex == 1)
            {
                sFileName = string.Empty;
                sFileName = DrpDown_ImageNamePre;

                // A separator index of -1 means no separator was chosen. In that case the date
                // parts are joined directly.
                if (cmb_Separation_dateIndex != -1 && !string.IsNullOrEmpty(DrpDown_ImageNamePre))
                {
                    sFileName = sFileName + FileNameseperator(cmb_Separation_dateIndex);
                }

                if (cmb_dateFormatIndex != -1)
                {
                    sFileName = sFileName + DateTime.Now.ToString(GetDatetext(cmb_dateFormatIndex));
                }

                if (cmb_Separation_dateIndex != -1 && !string.IsNullOrEmpty(DrpDown_NumberofDigits_date))
                {
                    sFileName = sFileName + FileNameseperator(cmb_Separation_dateIndex);
                }

                if (!string.IsNullOrEmpty(DrpDown_NumberofDigits_date))
                {
                    // Passing 1 makes FileName_NumberofDigits use the date serial, which may
                    // restart at 1 when the day has changed.
                    sFileName = sFileName + FileName_NumberofDigits(cmb_ImageSerialNoIndex);
                }

                if (cmb_Separation_dateIndex != -1 && !string.IsNullOrEmpty(DrpDown_txt_ImageNameSuf))
                {
                    sFileName = sFileName + FileNameseperator(cmb_Separation_dateIndex);
                }
                sFileName = sFileName + DrpDown_txt_ImageNameSuf;
                DrpDown_ImageNameSample = sFileName;
            }
            else if (cmb_ImageSerialNoIndex == 2)
            {
                sFileName = string.Empty;

                sFileName = DrpDown_ImageNamePre;
                if (cmb_Separation_dateTimeIndex != -1 && !string.IsNullOrEmpty(DrpDown_ImageNamePre))
                {
                    sFileName = sFileName + FileNameseperator(cmb_Separation_dateTimeIndex);
                }

                if (cmb_dateTimeFormatIndex != -1)
                {
                    sFileName = sFileName + DateTime.Now.ToString(GetDatetext(cmb_dateTimeFormatIndex));
                }

                if (!string.IsNullOrEmpty(Drp_TimeOption))
                {
                    // FileNameseperator returns an empty string for -1, so an unset separator adds
                    // nothing here. The empty date type makes FileNameDate use the time format
                    // list.
                    sFileName = sFileName + FileNameseperator(cmb_Separation_dateTimeIndex);
                    sFileName = sFileName + FileNameDate("", out SFormat, cmb_timeFormatIndex);
                }
                if (cmb_Separation_dateTimeIndex != -1 && !string.IsNullOrEmpty(DrpDown_txt_ImageNameSuf))
                {
                    sFileName = sFileName + FileNameseperator(cmb_Separation_dateTimeIndex);
                }
                sFileName = sFileName + DrpDown_txt_ImageNameSuf;
                DrpDown_ImageNameSample = sFileName;

            }
            else if (cmb_ImageSerialNoIndex == 3)
            {
                sFileName = string.Empty;
                DrpDown_ImageNameSample = sFileName;

            }
            else if (cmb_ImageSerialNoIndex == 4)
            {
                sFileName = string.Empty;

                if (!string.IsNullOrEmpty(DrpDown_ImageNamePre))
                {
                    sFileName = DrpDown_ImageNamePre;
                }

                // When layout 4 has neither prefix nor suffix, the prefix itself is set to "Img".
                // This updates the bound prefix as well as the sample, so the name is never empty.
                if (string.IsNullOrEmpty(DrpDown_ImageNamePre) && cmb_ImageSerialNoIndex == 4 && DrpDown_txt_ImageNameSuf != null && DrpDown_txt_ImageNameSuf == "")
                {
                    DrpDown_ImageNamePre = "Img";
                    sFileName = "Img";
                }

                sFileName = sFileName + DrpDown_txt_ImageNameSuf;
                DrpDown_ImageNameSample = sFileName;
            }
        }
        /// <summary>
        /// Returns true when the stored restore date differs from today's date written as
        /// "dd/MM/yyyy". That signals that the date serial must start again. It returns false when
        /// the key is missing. An empty stored start number yields an empty date, which never
        /// matches, so the result is true.
        /// </summary>
        private Boolean IsResetdateserialnumber()
        {
            Boolean IsResetdateserialnumber = false;
            string Serial_RestoreDate = string.Empty;
            string sdate = DateTime.Now.ToString("dd/MM/yyyy");

            if (IsContainsKey("Serial_RestoreDate"))
            {
                var config = Dynamic_GetConfigData();

                Serial_RestoreDate = xconfiguration != null ? !String.IsNullOrEmpty(config.AppSettings.Settings["Serial_StartNum_date"].Value) ? config.AppSettings.Settings["Serial_RestoreDate"].Value : "" : "";
                if (Serial_RestoreDate == sdate)
                {
                    IsResetdateserialnumber = false;
                }
                else
                {
                    IsResetdateserialnumber = true;
                }
            }
            return IsResetdateserialnumber;
        }
        /// <summary>
        /// Maps a separator index to its text: 0 underscore, 1 hyphen, 2 space, 3 none. Any other
        /// index, including -1, also gives an empty string.
        /// </summary>
        public string FileNameseperator(int index)
        {
            string seperator = string.Empty;

            if (index == 0)
            {
                seperator = "_";
            }
            else if (index == 1)
            {
                seperator = "-";
            }
            else if (index == 2)
            {
                seperator = " ";
            }
            else if (index == 3)
            {
                seperator = "";
            }

            return seperator;
        }

        /// <summary>
        /// Mode 0 left-pads txt_StartNum with zeros to the chosen width, for example "7" at width
        /// "4" gives "0007". PadLeft never shortens a longer number. Without a width, the result is
        /// "0". Mode 1 pads the date serial instead. Any other mode returns an empty string.
        /// </summary>
        public string FileName_NumberofDigits(int sNamingConversion)
        {
            string filename = string.Empty;
            int numberofDigits = 0;
            if (sNamingConversion == 0)
            {
                if (!string.IsNullOrEmpty(DrpDown_NumberofDigits))
                {
                    numberofDigits = Convert.ToInt32(DrpDown_NumberofDigits);
                    filename = txt_StartNum.PadLeft(numberofDigits, '0');
                }
                else
                {
                    filename = "0";
                }
            }
            else if (sNamingConversion == 1)
            {
                numberofDigits = Convert.ToInt32(DrpDown_NumberofDigits_date);
                var config = Dynamic_GetConfigData();
                if (!IsResetdateserialnumber())
                {
                    // The saved start number is used only on the same day. When it is empty or no
                    // configuration is loaded, counting starts from "1".
                    txt_StartNum_date = xconfiguration != null ? !String.IsNullOrEmpty(config.AppSettings.Settings["Serial_StartNum_date"].Value) ? config.AppSettings.Settings["Serial_StartNum_date"].Value : "1" : "1";
                }
                else
                {
                    txt_StartNum_date = "1";
                }

                filename = txt_StartNum_date.PadLeft(numberofDigits, '0');
            }
            return filename;
        }

        /// <summary>
        /// Chooses the date format list for "date" and the time format list otherwise. It then
        /// formats the current time. Replacing "h" with "H" forces .NET 24-hour hours, so "hh:mm"
        /// prints 14:05 rather than 02:05. Any error leaves both the result and SFormat empty.
        /// </summary>
        public string FileNameDate(string sDateType, out string SFormat, int index)
        {
            string finalDateTimefromat = string.Empty;
            SFormat = string.Empty;
            try
            {
                if (sDateType == "date")
                {
                    SFormat = GetDatetext(index);
                }
                else
                {
                    SFormat = GetTimetext(index);
                }

                finalDateTimefromat = DateTime.Now.ToString(SFormat.Replace("h", "H"));
            }
            catch (Exception ex)
            {
            }

            return finalDateTimefromat;
        }

        /// <summary>
        /// Divides the physical desktop height (DESKTOPVERTRES) by the logical height (VERTRES).
        /// For example, 2160 physical over 1440 logical gives 1.5. The device context is released
        /// in finally. Any failure leaves the default of 1.0.
        /// </summary>
        private float getScalingFactor()
        {
            float ScreenScalingFactor = 1.0f;
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    IntPtr desktop = g.GetHdc();
                    try
                    {
                        int LogicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.VERTRES);
                        double PhysicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.DESKTOPVERTRES);
                        ScreenScalingFactor = (float)PhysicalScreenHeight / (float)LogicalScreenHeight;
                    }
                    finally
                    {
                        g.ReleaseHdc(desktop);
                    }
                }
            }
            catch (Exception ex)
            { }
            return ScreenScalingFactor;
        }
    }
}
