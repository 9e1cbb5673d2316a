/*
 * Supports a tethered-camera window's view model. It fills a grid-line choice list, finds or
 * creates a per-user copy of the application config, checks whether a folder is writable, recolors
 * an AF toggle on mouse, key and lens events, maps white-balance names to localized tool tips,
 * queries camera capabilities, swaps panel images and label colors between enabled and disabled
 * variants, and saves a download folder in the registry. The AF methods share TxtOnOff,
 * ResLensType, IsEnabled_btn_AFRelease and AF_EllipseOpacity. SetAFOnOffDisableColor sets the
 * opacity to 0.35, and SetAFOnOff later reads that value back as a state marker. The AF and panel
 * methods write bound properties inside Application.Current.Dispatcher.Invoke, so callers on other
 * threads still update them on the UI thread.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using NkLoginCLI;
using NXTether.Model;


namespace NXTether.ViewModel
    {
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
        {


        /// <summary>
        /// Appends the strings "2" through "100" to _lviewGridRowCol and returns that same
        /// collection rather than a new one. The collection is not cleared first, so a second call
        /// adds another run of the same 99 values after the first.
        /// </summary>
        private ObservableCollection<string> SetComboBoxGridLine()
            {
            // The bounds are inclusive, giving 99 entries: i = 2 produces "2" and i = 100 produces
            // "100".
            for (int i = 2; i <= 100; i++)
                {
                _lviewGridRowCol.Add(Convert.ToString(i));
                }

            return _lviewGridRowCol;
            }


        /// <summary>
        /// Adds or removes a "_Black" suffix on the file stem of a png path. For example,
        /// ".../M.png" with true becomes ".../M_Black.png", and ".../M_Black.png" with false
        /// becomes ".../M.png". A null or empty path returns an empty string.
        /// </summary>
        string ConvertWhitetoBlackImage(string imagepath,bool Isconvertblack)
            {
            string m_sWhiteFilename = string.Empty;
            if(!string.IsNullOrEmpty(imagepath))
                {
                m_sWhiteFilename  = System.IO.Path.GetFileName(Convert.ToString(imagepath));
                // The stem is everything before the first dot. For a name like "a.b.png" the stem
                // is "a", so "a.png" is not found in the path and the path comes back unchanged.
                var stringarray = m_sWhiteFilename.Split('.');
                // Split always yields at least one element, so this branch runs whenever the path
                // was non-empty.
                if(stringarray.Length > 0)
                    {
                    string sImageBlackName = string.Empty;
                    if (Isconvertblack)
                        {
                        // Stripping any existing "_Black" before appending it keeps the suffix
                        // from doubling: "M_Black" stays "M_Black" rather than becoming
                        // "M_Black_Black".
                        sImageBlackName = stringarray[0].Replace("_Black","") + "_Black";
                        // string.Replace rewrites every occurrence of "stem.png" in the whole
                        // path, not only the file-name part. If nothing matches, the original path
                        // is returned as is.
                        m_sWhiteFilename = imagepath.Replace(stringarray[0] + ".png", sImageBlackName + ".png");
                        }
                    else
                        {
                        sImageBlackName = stringarray[0].Replace("_Black", "");
                        m_sWhiteFilename = imagepath.Replace(stringarray[0] + ".png", sImageBlackName + ".png");
                        }
                    }
                }
            return m_sWhiteFilename;
            }


/// <summary>
/// Sets NXTether configuration file to Assembly Config Loaction.
/// </summary>
private void GetConfigData()
    {
    // Resolves the per-user config at LocalApplicationData\Bellerio\NXTether\NXTether.config. If
    // the file is absent, it first copies the executable's own .config there. It then opens the
    // file through an ExeConfigurationFileMap and stores the result in xconfiguration.
    try
        {
        string localappdata = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        string localpath = System.IO.Path.Combine(localappdata, @"Bellerio\NXTether");
        string sourcePath = Assembly.GetEntryAssembly().Location;
        // Derives the shipped config path from the entry assembly path, for example
        // C:\App\NXTether.exe becomes C:\App\NXTether.exe.config. Replace acts on every occurrence
        // of "NXTether.exe" in the path.
        sourcePath = sourcePath.Replace("NXTether.exe", "NXTether.exe.config");
        // Built by string concatenation, but it names the same file that Path.Combine produces on
        // the File.Exists check below.
        string destinationPath = localappdata + @"\Bellerio\NXTether\NXTether.config";
        if (System.IO.Directory.Exists(localpath))
            {
            // An existing per-user copy is reused and never overwritten, so any edits saved to it
            // survive restarts.
            if (File.Exists(System.IO.Path.Combine(localappdata, @"Bellerio\NXTether\NXTether.config")))
                {
                localappdata += @"\Bellerio\NXTether\NXTether.config";
                System.Configuration.ExeConfigurationFileMap configFile = new System.Configuration.ExeConfigurationFileMap();
                configFile.ExeConfigFilename = localappdata;
                xconfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
                }
            else
                {
                try
                    {
                    // File.Copy without an overwrite flag throws IOException if the destination
                    // already exists or the source is missing. That is caught just below, and in
                    // that case xconfiguration is left unassigned by this call.
                    File.Copy(sourcePath, destinationPath);
                    localappdata += @"\Bellerio\NXTether\NXTether.config";
                    System.Configuration.ExeConfigurationFileMap configFile = new System.Configuration.ExeConfigurationFileMap();
                    configFile.ExeConfigFilename = localappdata;
                    xconfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
                    }
                catch (IOException iox)
                    {
                    // The IO failure is only written to the console. Execution continues, and
                    // xconfiguration keeps whatever value it held before.
                    Console.WriteLine(iox.Message);
                    }
                }
            }
        else if (!System.IO.Directory.Exists(localpath))
            {

            // First-run path: the folder is created before the copy because File.Copy does not
            // create missing directories. Failures here fall through to the outer catch.
            Directory.CreateDirectory(localpath);
            File.Copy(sourcePath, destinationPath);
            localappdata += @"\Bellerio\NXTether\NXTether.config";
            System.Configuration.ExeConfigurationFileMap configFile = new System.Configuration.ExeConfigurationFileMap();
            configFile.ExeConfigFilename = localappdata;
            xconfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
            }
        }
    catch (Exception ex)
        {
        // Any other failure, such as a missing entry assembly or a config parse error, is written
        // to the console and swallowed. Callers therefore see xconfiguration unchanged rather than
        // an exception.
        Console.WriteLine(ex.Message);
        }
    }


/// <summary>
/// Sets NXTether configuration file to Assembly Config Loaction.
/// </summary>
private System.Configuration.Configuration Dynamic_GetConfigData()
    {

        // Uses the same lookup-copy-open sequence as GetConfigData and also assigns
        // xconfiguration. It differs only in that it returns the field and discards outer
        // exceptions without logging them.
        try
            {
            string localappdata = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string localpath = System.IO.Path.Combine(localappdata, @"Bellerio\NXTether");
            string sourcePath = Assembly.GetEntryAssembly().Location;
            sourcePath = sourcePath.Replace("NXTether.exe", "NXTether.exe.config");
            string destinationPath = localappdata + @"\Bellerio\NXTether\NXTether.config";
            if (System.IO.Directory.Exists(localpath))
                {
                if (File.Exists(System.IO.Path.Combine(localappdata, @"Bellerio\NXTether\NXTether.config")))
                    {
                    localappdata += @"\Bellerio\NXTether\NXTether.config";
                    System.Configuration.ExeConfigurationFileMap configFile = new System.Configuration.ExeConfigurationFileMap();
                    configFile.ExeConfigFilename = localappdata;
                    xconfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
                    }
                else
                    {
                    try
                        {
                        // If this copy throws IOException, the inner catch logs it, and the method
                        // still returns the previous xconfiguration.
                        File.Copy(sourcePath, destinationPath);
                        localappdata += @"\Bellerio\NXTether\NXTether.config";
                        System.Configuration.ExeConfigurationFileMap configFile = new System.Configuration.ExeConfigurationFileMap();
                        configFile.ExeConfigFilename = localappdata;
                        xconfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
                        }
                    catch (IOException iox)
                        {
                        Console.WriteLine(iox.Message);
                        }
                    }
                }
            else if (!System.IO.Directory.Exists(localpath))
                {

                // As in GetConfigData, the directory must exist before File.Copy can place the
                // file into it.
                Directory.CreateDirectory(localpath);
                File.Copy(sourcePath, destinationPath);
                localappdata += @"\Bellerio\NXTether\NXTether.config";
                System.Configuration.ExeConfigurationFileMap configFile = new System.Configuration.ExeConfigurationFileMap();
                configFile.ExeConfigFilename = localappdata;
                xconfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);

                }
            }
        catch (Exception)
            {
            }
        // Returns the shared field, not a local. After a swallowed failure, the caller receives
        // whatever configuration was opened earlier, or the field's prior value.
        return xconfiguration;
    }




/// <summary>
/// Creates a temp file in a selected location to check if its writeable.
/// </summary>
public bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
    {
    // Tests writability by actually creating a file with a random name in dirPath. The buffer size
    // is 1 and FileOptions.DeleteOnClose is set, so disposing the stream at the end of the using
    // block removes the file again.
    try
        {
        using (File.Create(Path.Combine(
            dirPath,
            Path.GetRandomFileName()
            ),
            1,
            FileOptions.DeleteOnClose)
            )
            { }
        // Reaching here means the create and delete both succeeded.
        return true;
        }
    catch
        {
        // With throwIfFails, the bare throw rethrows the original exception with its stack intact.
        // Otherwise any failure, such as a missing folder, denied access or an invalid path, is
        // reported as false.
        if (throwIfFails)
            throw;
        else
            return false;
        }
    }

/// <summary>
/// Sets AF color when Mouse leave the AF button.
/// </summary>
private void AfMouseLeave(object obj)
    {
    // Restores the resting AF look, but only when a lens is attached and the AF release button is
    // enabled. Otherwise the current colors are left untouched. The "ON" and other branches use
    // the same palette that SetAFOnOff applies.
    if (ResLensType != NkMAIDLens.LensType.None && IsEnabled_btn_AFRelease)
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
                // obj is compared through Convert.ToString, so a null argument becomes an empty
                // string and takes the off branch.
                if (Convert.ToString(obj) == "ON")
                {
                    AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
                    AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1AFFF700"));
                    AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
                    AF_EllipseOpacity = 1;
                }
                else
                {
                    AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"));
                AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333333"));
                AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"));
                AF_EllipseOpacity = 1;
                }
        });
    }
    }

/// <summary>
/// Sets AF color when Mouse hover the AF button.
/// </summary>
private void AfMouseEnter(object obj)
    {
    // While Space is held, the pressed look set by AfKeyDown is kept instead of being replaced by
    // the hover look.
    if (Keyboard.IsKeyDown(Key.Space))
        {
        // AF color not needed to change
        }
    else
        {
            // Hover styling comes from LensAttached. That method checks only for a lens, not
            // IsEnabled_btn_AFRelease, so hovering restyles the button even when AF release is
            // disabled.
            LensAttached(Convert.ToString(obj));
        }
    }  

    /// <summary>
    /// Sets AF color when mouse button is Up.
    /// </summary>
    private void AfMouseUp(object obj)
    {
        // Releasing the mouse button returns the button to the same resting colors used when the
        // pointer leaves.
        AfMouseLeave(obj);
    }
    
    /// <summary>
    /// Sets AF color when mouse button is down.
    /// </summary>
    private void AfMouseDown(object obj)
    {
        // Pressed look, under the same lens and enabled guard as AfMouseLeave. When ON, the
        // ellipse opacity drops to 0.5. When off, the stroke switches to #565656 instead of the
        // resting #C8C8C8.
        if (ResLensType != NkMAIDLens.LensType.None && IsEnabled_btn_AFRelease)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Convert.ToString(obj) == "ON")
                {
                    AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
                    AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1AFFF700"));
                    AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
                    AF_EllipseOpacity = 0.5;
                }
                else
                {
                    AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"));
                    AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333333"));
                    AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#565656"));
                    AF_EllipseOpacity = 1;
                }
            });
        }
    }

    /// <summary>
    /// Sets AF color when key is pressed down.
    /// </summary>
    private void AfKeyDown(object obj)
    {
		// Keyboard.IsKeyDown reads the live key state, so this does nothing unless Space is down
		// at the moment of the call.
		if (Keyboard.IsKeyDown(Key.Space))
		{
			// Applies the same pressed palette as AfMouseDown, so pressing Space and clicking look
			// the same.
			if (ResLensType != NkMAIDLens.LensType.None && IsEnabled_btn_AFRelease)
			{
				Application.Current.Dispatcher.Invoke(() =>
				{
					if (Convert.ToString(obj) == "ON")
					{
						AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
						AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1AFFF700"));
						AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
						AF_EllipseOpacity = 0.5;
					}
					else
					{
						AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"));
						AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333333"));
						AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#565656"));
						AF_EllipseOpacity = 1;

					}
				});
			}
		}
    }


    /// <summary>
    /// Sets AF color when lens is attached.
    /// </summary>
    private void LensAttached(string AFBtnTxt)
        {
        // Hover palette: when ON, the fill alpha is #33 instead of the resting #1A. When off, the
        // foreground and stroke use #F5F5F5. Only the lens guard applies here.
        if (ResLensType != NkMAIDLens.LensType.None)
            {
            Application.Current.Dispatcher.Invoke(() =>
            {
                    if (AFBtnTxt == "ON")
                    {
                        AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
                        AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#33FFF700"));
                        AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
                        AF_EllipseOpacity = 1;
                    }
                    else
                    {
                        AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5F5F5"));
                        AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333333"));
                        AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5F5F5"));
                        AF_EllipseOpacity = 1;

                    }
            });
            }
        }

    /// <summary>
    /// Sets AF status.
    /// </summary>
    public void SetAFOnOff(object obj)
        {

        // Lens attached and bulb unchecked: TxtOnOff and the resting palette are set from obj.
        // Otherwise control passes to SetAFOnOffDisableColor(true), which restyles only when no
        // lens is attached. So with the bulb checked and a lens attached, nothing changes.
        if(ResLensType != NkMAIDLens.LensType.None && !Ischecked_chk_Bulb)
            {
            // Early exit when the shutter shows "Time", AF release is disabled, and the ellipse is
            // not at 0.35. That value is only ever assigned as the literal 0.35 by
            // SetAFOnOffDisableColor, so exact comparison matches that dimmed state.
            if (TxtBlk_ShutterSpeedValue2 == "Time" && AF_EllipseOpacity != 0.35 && !IsEnabled_btn_AFRelease)
                {
                return;
                }
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                    // Convert.ToBoolean accepts a bool or a "True"/"False" string and maps a null
                    // object to false. Any other string throws FormatException.
                    if (Convert.ToBoolean(obj))
                    {
                        // TxtOnOff is the state that SetAFOnOffDisableColor reads later to pick
                        // its dimmed variant.
                        TxtOnOff = "ON";
                        AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
                        AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1AFFF700"));
                        AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
                        AF_EllipseOpacity = 1;


                    }
                    else
                    {
                        TxtOnOff = "OFF";
                        AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"));
                    AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333333"));
                    AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"));
                    AF_EllipseOpacity = 1;

                    }
            });
            }
        else
            {
            // true is passed so the boolean check in SetAFOnOffDisableColor always passes. The
            // no-lens condition there still decides whether anything changes.
            SetAFOnOffDisableColor(true);
            }

        }


    /// <summary>
    /// Sets AF status color to disable when no lens is attached.
    /// </summary>
    private void SetAFOnOffDisableColor(object obj)
        {
        // Dims the AF button only when requested and no lens is attached. ON keeps its yellow
        // colors at 0.35 opacity, and off switches its text and stroke to #565656.
        if (Convert.ToBoolean(obj) && ResLensType == NkMAIDLens.LensType.None)
            {
        System.Windows.Application.Current.Dispatcher.Invoke(() =>
        {
        if (TxtOnOff == "ON")
        {
            AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
            AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1AFFF700"));
            AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFF700"));
            AF_EllipseOpacity = 0.35;
        }
        else
        {
            AF_fg_Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#565656"));
            AF_EllipseColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333333"));
            AF_EllipseStrok = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#565656"));
            AF_EllipseOpacity = 1;

        }
        });
        }

    }


    /// <summary>
    /// Get White Balance Tool Tip text based on item.
    /// </summary>
    /// <param name="strName">String</param>
    private string GetWBToolTipText(string strName)
        {
        // Returns the localized tool tip for a white-balance name. Matching is exact and
        // case-sensitive, so "auto" or "Preset1" returns null, as do null and empty input.
        string strReturnValue = null;
        if (!string.IsNullOrEmpty(strName))
            {
            switch (strName)
                {
                case "Auto":
                // Each case forwards one fixed IDS_ENUM id to bellerioManager.getLocalizedString.
                // The text returned depends on that manager's current language.
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_AUTO);
                break;
                case "Incandescent":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_INCANDESCENT);
                break;
                case "Fluorescent":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_FLUORESCENT);
                break;
                case "Sunny":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_SUNNY);
                break;
                case "Flash":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_FLASH);
                break;
                case "Cloudy":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_CLOUDY);
                break;
                case "Shade":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_SHADE);
                break;
                case "Preset 1":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_PRESET1);
                break;
                case "Preset 2":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_PRESET2);
                break;
                case "Preset 3":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_PRESET3);
                break;
                case "Preset 4":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_PRESET4);
                break;
                case "Preset 5":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_PRESET5);
                break;
                case "Preset 6":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_PRESET6);
                break;
                case "Color Temperature":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_COLOR_TEMPERATUURE);
                break;
                case "Natural":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_NATURAL);
                break;
                case "Same as photo settings":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_PHOTOSETTING);
                break;

                }

            }
        return strReturnValue;
        }


    /// <summary>
    /// Gets White Balance Tool Tip for Flourecent based on item.
    /// </summary>
    /// <param name="strName">String</param>
    private string GetWBFlourecentHeader(string strName)
        {
        // Maps a fluorescent sub-type name to its localized radio-button caption. The order runs
        // from SodiumVapor to MercuryVapor, matching control ids 1 to 7. Unknown, null or empty
        // names give null.
        string strReturnValue = null;
        if (!string.IsNullOrEmpty(strName))
            {
            switch (strName)
                {
                case "SodiumVapor":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_FLOURENCE_RADIO_CONTROL1);
                break;
                case "WarmWhite":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_FLOURENCE_RADIO_CONTROL2);
                break;
                case "White":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_FLOURENCE_RADIO_CONTROL3);
                break;
                case "CoolWhite":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_FLOURENCE_RADIO_CONTROL4);
                break;
                case "DayWhite":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_FLOURENCE_RADIO_CONTROL5);
                break;
                case "DayLight":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_FLOURENCE_RADIO_CONTROL6);
                break;
                case "MercuryVapor":
                strReturnValue = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WHITEBALANCEVC_FLOURENCE_RADIO_CONTROL7);
                break;
                }

            }
        return strReturnValue;
        }


    /// <summary>
    /// Enable WB settings from the capability info.
    /// </summary>
    public void LoadWB(object obj = null)
        {
        string[] arrWB;
        // Reads the "WhiteBalance" capability. On success, arrWB holds the selectable names and
        // CurrentIndex, a shared field, holds the active position.
        getCapResult = bellerioManager.GetCapability(out CurrentIndex, out arrWB, "WhiteBalance");
        if (getCapResult == NkMAIDCapInfo.eResult.kOk)
            {
            WBModeValue = arrWB;
            // Indexing with the device-reported CurrentIndex throws IndexOutOfRangeException if it
            // lies outside arrWB.
            TxtBlk_WBValue = WBModeValue[CurrentIndex];
            // For the active position 0, 1 or 2, the matching sub-capability "WhiteBalanceAuto",
            // "WhiteBalanceFluorescent" or "WhiteBalanceKelvin" is also queried. The lists go to
            // locals, so after return getCapResult reflects this second query rather than the
            // first.
            if (CurrentIndex == 0)
                {
                int _index;
                string[] arrWBAUTO;
                getCapResult = bellerioManager.GetCapability(out _index, out arrWBAUTO, "WhiteBalanceAuto");
                }
            else if (CurrentIndex == 1)
                {
                int _index;
                string[] arrWBFluorescent;
                getCapResult = bellerioManager.GetCapability(out _index, out arrWBFluorescent, "WhiteBalanceFluorescent");
                }
            else if (CurrentIndex == 2)
                {
                int _index;
                string[] arrWBKelvin;
                getCapResult = bellerioManager.GetCapability(out _index, out arrWBKelvin, "WhiteBalanceKelvin");
                }
            }
        }

    /// <summary>
    /// Enables GM Settings from the capability info.
    /// </summary>
    public void LoadGMDirection(object obj = null)
        {
        int index;
        string[] arrWB;
        // Queries "GMDirection". The list and index stay local, so the only lasting effect is the
        // status left in getCapResult.
        getCapResult = bellerioManager.GetCapability(out index, out arrWB, "GMDirection");
        }




    /// <summary>
    /// Sets the Text font colors for the respective Panels
    /// </summary>
    private void TextDisableColor(string panelName)
        {
        // Updates one panel, chosen by the exact, case-sensitive panelName string, including the
        // spelling "Aperature". Any unmatched name does nothing.
        System.Windows.Application.Current.Dispatcher.Invoke(() =>
        {
                if (panelName == "Interval")
                {
                    // Disabled interval panel: the label is dimmed and the toggle unchecked. An
                    // interval shoot in progress keeps its toggle checked.
                    if (IsEnabled_TglBtn_Interval == false)
                    {
                        TxtBlk_IntervalLabel_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4CFFFFFF"));
                        if (Ischecked_TglBtn_Interval == true && !IsIntervalShootingInProgress)
                        {
                            Ischecked_TglBtn_Interval = false;
                        }
                    }
                    else
                    {
                        // Enabled: the label color follows the checked state, dark when checked
                        // and light when not.
                        if (Ischecked_TglBtn_Interval == true)
                        {
                            TxtBlk_IntervalLabel_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3C3333"));
                        }
                        else
                        {
                            TxtBlk_IntervalLabel_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D8D8D8"));
                        }
                    }
                }
                else if (panelName == "Aperature")
                {
                    // For these panels only the checked state is corrected, so a disabled toggle
                    // never stays checked. Label colors are not touched here.
                    if (Ischecked_TglBtn_Apeture == true && IsEnabled_TglBtn_Apeture == false)
                    {
                        Ischecked_TglBtn_Apeture = false;
                    }
                }
                else if (panelName == "AELock")
                {
                    if (Ischecked_TglBtn_AEL == true && IsEnabled_TglBtn_AEL == false)
                    {
                        Ischecked_TglBtn_AEL = false;
                    }
                }
                else if (panelName == "Shutter")
                {
                    if (Ischecked_TglBtn_ShutterSpeed == true && IsEnabled_TglBtn_ShutterSpeed == false)
                    {
                        Ischecked_TglBtn_ShutterSpeed = false;
                    }
                }
                else if (panelName == "ISO")
                {
                    if (Ischecked_TglBtn_ISO == true && IsEnabled_TglBtn_ISO == false)
                    {
                        Ischecked_TglBtn_ISO = false;
                    }
                }
                else if (panelName == "ExposureAdj")
                {
                    // Unlike the panels above, this clears the checked state whenever the toggle
                    // is disabled, without testing whether it was checked.
                    if (IsEnabled_TglBtn_ExposureAdj == false)
                    {
                        Ischecked_TglBtn_ExposureAdj = false;
                    }
                }
                else if (panelName == "WB")
                {
                    if (IsEnabled_TglBtn_WB == false)
                    {
                        // The placeholder "ImageName" is replaced by the current file name with
                        // "_Black" removed. For example, ".../Images/X_Black.png" becomes
                        // ".../DisableImages/DisableWB/X.png".
                        string sDisableImg = "pack://application:,,,/NXTether;component/Images/DisableImages/DisableWB/ImageName";
                        string _WBImgname = System.IO.Path.GetFileName(Convert.ToString(WBImgPath));
                        if (!string.IsNullOrEmpty(_WBImgname))
                        {
                            string sPath = sDisableImg.Replace("ImageName", _WBImgname.Replace("_Black", ""));
                            WBImgPath = sPath;
                        }
                    }
                    else
                    {
                        // Re-enabling moves the same file name back under Images/ with any
                        // "_Black" suffix it still carries. The file name is taken from the
                        // current path, so the disabled and enabled folders must hold files of
                        // identical names.
                        string sDisableImg = "pack://application:,,,/NXTether;component/Images/ImageName";
                        string _WBImgname = System.IO.Path.GetFileName(Convert.ToString(WBImgPath));
                        if (!string.IsNullOrEmpty(_WBImgname))
                        {
                            string sPath = sDisableImg.Replace("ImageName", _WBImgname);
                            WBImgPath = sPath;
                        }
                    }
                    // During movie recording the WB toggle is unchecked whether or not it is
                    // enabled.
                    if (Ismovierecordstarted == true)
                    {
                            Ischecked_TglBtn_WB = false;
                    }
                }
                else if (panelName == "ConnectedCamera")
                {
                    // Same dim-and-uncheck pattern as the interval panel, but without an
                    // in-progress exception.
                    if (IsEnabled_Connected_Camera == false)
                    {
                        TxtBlk_ConnectedCName_fgColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4CFFFFFF"));
                        if (Ischecked_TglBtn_Camera == true)
                        {
                            Ischecked_TglBtn_Camera = false;
                        }
                    }
                    else
                    {
                        if (Ischecked_TglBtn_Camera == true)
                        {
                            TxtBlk_ConnectedCName_fgColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3C3333"));
                        }
                        else
                        {
                            TxtBlk_ConnectedCName_fgColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D8D8D8"));
                        }
                    }
                }
                else if (panelName == "SaveMedia")
                {
                    if (Ischecked_TglBtn_SaveMedia == true && IsEnabled_TglBtn_SaveMedia == false)
                    {
                        Ischecked_TglBtn_SaveMedia = false;
                    }
                }
                else if (panelName == "ExposureMode")
                {
                    if (IsEnabled_TglBtn_Mode == false)
                    {

                        string sDisableImg = "pack://application:,,,/NXTether;component/Images/DisableImages/DisableExposureMode/ImageName";
                        // The string form of ModeImage is treated as a path, and only its file
                        // name is kept for rebuilding the URI.
                        string _ModeImgname = System.IO.Path.GetFileName(Convert.ToString(ModeImage));
                        if (!string.IsNullOrEmpty(_ModeImgname))
                        {
                            string sPath = sDisableImg.Replace("ImageName", _ModeImgname);
                            // "_Black" is stripped from the whole URI, so disabled mode images
                            // always use the plain variant. The toggle is unchecked only when a
                            // file name was found.
                            ModeImage = new BitmapImage(new Uri(sPath.Replace("_Black", ""), UriKind.RelativeOrAbsolute));
                            if (Ischecked_TglBtn_Mode == true)
                            {
                                Ischecked_TglBtn_Mode = false;
                            }
                        }
                    }
                    else
                    {
                        string sDisableImg = "pack://application:,,,/NXTether;component/Images/ImageName";
                        string _ModeName = System.IO.Path.GetFileName(Convert.ToString(ModeImage));
                        if (!string.IsNullOrEmpty(_ModeName))
                        {
                            string sPath = sDisableImg.Replace("ImageName", _ModeName);
                            // A checked, enabled mode toggle shows the "_Black" variant, for
                            // example ".../Images/M.png" becomes ".../Images/M_Black.png". The
                            // Contains test avoids converting it twice.
                            if (Ischecked_TglBtn_Mode == true && !sPath.Contains("_Black"))
                            {
                                sPath = ConvertWhitetoBlackImage(sPath, true);

                            }
                            ModeImage = new BitmapImage(new Uri(sPath, UriKind.RelativeOrAbsolute));
                        }
                    }
                }
                else if (panelName == "ReleaseMode")
                {
                    if (IsEnabled_TglBtn_ReleaseMode == false)
                    {

                        string sDisableImg = "pack://application:,,,/NXTether;component/Images/DisableImages/DisableReleaseMode/ImageName";
                        string _sRelImgBaseName = System.IO.Path.GetFileName(Convert.ToString(ReleaseImage));
                        if (!string.IsNullOrEmpty(_sRelImgBaseName))
                        {
                            string sPath = sDisableImg.Replace("ImageName", _sRelImgBaseName);
                            // ConvertWhitetoBlackImage with false strips "_Black" from the stem
                            // before the disabled image is loaded.
                            sPath = ConvertWhitetoBlackImage(sPath,false);
                            ReleaseImage = new BitmapImage(new Uri(sPath, UriKind.RelativeOrAbsolute));
                            // The release-mode toggle is unchecked only when a file name was
                            // found, matching the exposure-mode branch.
                            Ischecked_TglBtn_ReleaseMode = false;
                        }
                    }
                    else
                    {
                        string sDisableImg = "pack://application:,,,/NXTether;component/Images/ImageName";
                        string _sRelImgBaseName = System.IO.Path.GetFileName(Convert.ToString(ReleaseImage));
                        if (!string.IsNullOrEmpty(_sRelImgBaseName))
                        {
                            string sPath = sDisableImg.Replace("ImageName",_sRelImgBaseName );
                            // The enabled path keeps the file name exactly as it was, without
                            // adding or removing "_Black".
                            ReleaseImage = new BitmapImage(new Uri(sPath, UriKind.RelativeOrAbsolute));
                        }
                    }
                }

        });
        }


    /// <summary>
    /// Disables or Enable all the settings buttons in settings panel based on seleection.
    /// </summary>
    private void EnableDisableButtons(bool IsBtnEnable, bool ValidateShooting = true)
        {
        // Four cases. Enable without validation forces six exposure toggles on. Enable with
        // validation lets ValidateMode, CheckAELock, CheckReleaseMode and LoadHDRMode decide each
        // toggle. Disable with validation forces ten toggles off. Disable without validation only
        // calls ValidateMode.
        System.Windows.Application.Current.Dispatcher.Invoke(() =>
        {
        if (IsBtnEnable == true)
            {
                if (ValidateShooting == false)
                {
                    // The forced set leaves out Mode, ReleaseMode, Interval and AEL, so those keep
                    // their previous enabled state.
                    IsEnabled_TglBtn_ShutterSpeed = true;
                    IsEnabled_TglBtn_Apeture = true;
                    IsEnabled_TglBtn_ISO = true;
                    IsEnabled_TglBtn_WB = true;
                    IsEnabled_TglBtn_ExposureAdj = true;
                    IsEnabled_TglBtn_LightAdj = true;
                }
                else
                {
                    ValidateMode();
                    CheckAELock(null);
                    CheckReleaseMode(null);
                    LoadHDRMode("EnableDisableButtons");
                }

                // Save media is always re-enabled on enable. Disconnect and browse follow only
                // when the menu itself is enabled.
                IsEnabled_TglBtn_SaveMedia = true;
                if (IsEnabled_Menu == true)
                {
                    IsEnabled_btn_DisconnectButton = true;
                    IsEnabled_btn_Browse = true;
                }
            }
            else
            {
                if (ValidateShooting == true)
                {
                    IsEnabled_TglBtn_Mode = false;
                    IsEnabled_TglBtn_ShutterSpeed = false;
                    IsEnabled_TglBtn_Apeture = false;
                    IsEnabled_TglBtn_ISO = false;
                    IsEnabled_TglBtn_WB = false;
                    IsEnabled_TglBtn_ExposureAdj = false;
                    IsEnabled_TglBtn_LightAdj = false;
                    IsEnabled_TglBtn_ReleaseMode = false;
                    IsEnabled_TglBtn_Interval = false;
                    IsEnabled_TglBtn_AEL = false;
                }
                else
                {
                    ValidateMode();

                }
                // These four are disabled on every disable call. IsEnabled_Connected_Camera is not
                // turned back on by the enable branch.
                IsEnabled_TglBtn_SaveMedia = false;
                IsEnabled_btn_DisconnectButton = false;
                IsEnabled_btn_Browse = false;
                IsEnabled_Connected_Camera = false;

            }
        });
        }


    /// <summary>
    /// Saves path in registry
    /// </summary>
    private void SaveDestinationPathInReg(string saveMediaPath)
        {
        // Stores the folder under HKEY_CURRENT_USER, in a value named DownloadedImageFolder inside
        // a key of the same name.
        string regLocation = @"SOFTWARE\Bellerio\NXTether\Preferences\DownloadedImageFolder";
        // OpenSubKey without the writable flag is used only to test whether the key exists. It
        // returns null when the key is absent.
        RegistryKey existingKey = Registry.CurrentUser.OpenSubKey(regLocation);
        if (existingKey == null)
            {
            // A missing key is created with read-write access, so the value can be set on the new
            // handle directly.
            RegistryKey reg = Registry.CurrentUser.CreateSubKey(regLocation, RegistryKeyPermissionCheck.ReadWriteSubTree);
            reg.SetValue("DownloadedImageFolder", saveMediaPath);
            reg.Close();
            }
        else
            {
            // The read-only handle cannot be written, so it is closed and the key reopened with
            // writable set to true.
            existingKey.Close();
            RegistryKey reg = Registry.CurrentUser.OpenSubKey(regLocation, true);
            reg.SetValue("DownloadedImageFolder", saveMediaPath);
            reg.Close();
            }

        }



    /// <summary>
    /// Validates the Nuber of digits in the streamline panel against starting number.
    /// </summary>
    private void StartNum_TextChanged(object obj)
        {

        // Widens the digit count to fit the start number, never narrowing it. For example, digits
        // "3" and start "12345" become "5", while start "12" leaves "3". A non-numeric digit count
        // makes Convert.ToInt32 throw FormatException.
        if (!string.IsNullOrEmpty(DrpDown_NumberofDigits) && (txt_StartNum.Length > Convert.ToInt32(DrpDown_NumberofDigits)))
            {
            DrpDown_NumberofDigits = Convert.ToString(txt_StartNum.Length);
            }
        }

    /// <summary>
    /// Validates then prefix, number of digits and suffix from the stream line panel and displays the file name.
    /// </summary>
    private void ImgPrefixSuffix_TextChanged(object obj)
        {
        // The argument is ignored. Any prefix or suffix change rebuilds the displayed file name
        // through FileNameCreation.
        FileNameCreation();
        }


    /// <summary>
    /// Hides the aperture panel when it is open.
    /// </summary>
    private void TglBtn_Apeture_BtnClick(object obj)
        {
        // Collapses the aperture panel only when that panel and its dialog are both visible and
        // IscheckedAperature is false. In every other case the click changes nothing here.
        if (sModeDlg.ApeturePanel.Visibility == Visibility.Visible && sModeDlg.Visibility == Visibility.Visible && !IscheckedAperature)
            {
            // Each pair writes a value and then assigns the property from its backing field. This
            // one hides the setting panel, and the next pairs zero the aperture panel height and
            // uncheck the aperture toggle.
            IsVisible_SettingPanel = System.Windows.Visibility.Hidden;
            IsVisible_SettingPanel = _IsVisible_SettingPanel;
            _Apeture_Panel_Height = 0;
            Apeture_Panel_Height = _Apeture_Panel_Height;
            _Ischecked_TglBtn_Apeture = false;
            Ischecked_TglBtn_Apeture = _Ischecked_TglBtn_Apeture;
            _Isvisible_SettingVisible = System.Windows.Visibility.Hidden;
            Isvisible_SettingVisible = _Isvisible_SettingVisible;
            // After the panel is hidden, the aperture edit state is reset through
            // ResetSettingbutton, and the toggle is made focusable again.
            ResetSettingbutton(VMBellerioManager.CurrentEditToggleStatus.Aperture);
            Focusable_TglBtn_Apeture = true;
            }
        }


        }


    }
