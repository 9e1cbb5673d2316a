/*
 * Reads the connected camera's white balance capabilities through bellerioManager.GetCapability and
 * turns them into bound view-model state: the mode name, icon geometry or image, label text,
 * slider ranges and the fluorescent type list. LoadWBMode is the entry point; after handling the
 * mode it calls LoadWBKelvin, LoadWBAuto, LoadWBFluorescent and LoadWBColorTemperatureGM in that
 * order, then chooses which sub-panel of sModeDlg to show from the image path it picked. Every
 * loader writes its result code into the shared getCapResult field, so after LoadWBMode that field
 * holds the result of the last call. Changes to UI-bound collections and to sModeDlg go through
 * Application.Current.Dispatcher.Invoke. The step buttons move slider positions by ±1 or ±3,
 * clamped to the value list, and Comm_ButtonExclusionON clears the enabled flags of toolbar
 * buttons that must stay locked during a given operation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using NXTether.Model;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        /// <summary>
        /// Maps a white balance mode name to vector path geometry for the mode icon. The parse runs
        /// inside Dispatcher.Invoke, so the Geometry is created on the UI thread that renders it.
        /// name must not be null, because ToLower is called on it directly.
        /// </summary>
        public static Geometry GetWhiteBalanceIcon(string name)
        {

            return Application.Current.Dispatcher.Invoke(() =>
            {
                // Matching ignores case and all whitespace, so "Same As Photo Settings" becomes
                // "sameasphotosettings" and "Color Temperature" becomes "colortemperature".
                switch (Regex.Replace(name.ToLower(), @"\s+", String.Empty))
                {
                    case "cloudy":
                        return Geometry.Parse("M5.444 3.966C5.444 3.173 7.777 0 14 0C20.222 0 24.111 3.173 24.111 7.931C24.111 11.897 21.777 13.483 21 14.276C20.222 15.069 20.222 16.655 21 16.655C22.555 16.655 22.555 12.69 24.889 12.69C26.444 12.69 28 15.862 28 17.448C28 19.035 26.444 23 21.777 23L5.444 23C0 23 0 15.862 0 15.862C0 15.862 0 8.724 6.222 8.724C9.333 8.724 10.111 9.518 11.667 10.311C13.222 11.104 14 11.104 14 10.311C14 8.724 9.199 7.466 7 6.345C5.444 5.552 5.444 4.759 5.444 3.966");

                    case "colortemperature":
                        return Geometry.Parse("M24 0L24 24L0 24L0 0L24 0ZM20 3L15 3L9 9L9 3L5 3L5 21L9 21L9 14L16 21L21 21L12 12L12 11L20 3Z");

                    case "flash":
                        return Geometry.Parse("M0 9L4 0L10 0L6 9L16 9L16 12L13 17L7 17L10 12L0 12L0 9ZM8.001 27L3 17.002L18.005 17L8.001 27Z");

                    case "fluorescent":
                        return Geometry.Parse("M14 7L14.182 0L11.818 0L12 7L14 7ZM10.243 6.5L7.091 0.813L4.727 1.625L7.879 7.312L10.243 6.5ZM21.273 1.625L18.909 0.813L15.758 6.5L18.121 7.312L21.273 1.625ZM1.576 2.438L5.515 6.5L3.939 8.125L0 4.062L1.576 2.438ZM26 4.062L22.06 8.125L20.485 6.5L24.424 2.438L26 4.062ZM25 16L1 16L1 10L25 10L25 16ZM5 15L2 15L2 11L5 11L5 15ZM21 15L24 15L24 11L21 11L21 15ZM3.939 17.875L0 21.938L1.576 23.562L5.515 19.5L3.939 17.875ZM24.424 23.562L20.485 19.5L22.06 17.875L26 21.938L24.424 23.562ZM7.091 25.187L4.727 24.375L7.879 18.688L10.243 19.5L7.091 25.187ZM18.909 25.187L15.758 19.5L18.121 18.688L21.273 24.375L18.909 25.187ZM12 26L14 26L14 19L12 19L12 26Z");
                    case "incandescent":
                        return Geometry.Parse("M14 19C17.866 19 21 15.865 21 12C21 9.622 19.812 7.524 18 6.259L18 2C18 0 16 0 16 0L12 0C10 0 10 2 10 2L10 6.26C8.188 7.525 7 9.622 7 12C7 15.865 10.134 19 14 19ZM16 3L12 3L12 2L16 2L16 3ZM5 13L0 13L0 11L5 11L5 13ZM23 13L28 13L28 11L23 11L23 13ZM5.706 15.633L0.51 18.633L1.51 20.365L6.706 17.365L5.706 15.633ZM26.49 20.365L21.294 17.365L22.294 15.633L27.49 18.633L26.49 20.365ZM6.866 26.356L5.134 25.356L8.634 19.294L10.366 20.294L6.866 26.356ZM21.134 26.356L17.634 20.294L19.366 19.294L22.866 25.356L21.134 26.356ZM13 28L15 28L15 21L13 21L13 28Z");

                    case "natural":
                        return Geometry.Parse("M15 7L13 7L13 0L15 0L15 7ZM7.866 1.375L11.366 7.438L9.634 8.438L6.134 2.375L7.866 1.375ZM20.134 1.375L21.866 2.375L18.366 8.438L16.634 7.438L20.134 1.375ZM42.9995 25.9998L46.0005 25.9998L39.4995 1.9998L36.4995 1.9998L30.0005 25.9998L32.9995 25.9998L34.6255 19.9998L41.3745 19.9998L42.9995 25.9998ZM2.375 6.134L8.438 9.634L7.438 11.366L1.375 7.866L2.375 6.134ZM26.624 7.866L20.562 11.366L19.562 9.634L25.624 6.134L26.624 7.866ZM35.4375 16.9998L38.0005 7.5388L40.5625 16.9998L35.4375 16.9998ZM14 9C11.239 9 9 11.239 9 14C9 16.761 11.239 19 14 19C16.761 19 19 16.761 19 14C19 11.239 16.761 9 14 9ZM0 15L7 15L7 13L0 13L0 15ZM21 15L28 15L28 13L21 13L21 15ZM7.438 16.634L1.375 20.134L2.375 21.866L8.438 18.366L7.438 16.634ZM19.562 18.366L25.624 21.866L26.624 20.134L20.562 16.634L19.562 18.366ZM7.866 26.624L11.366 20.562L9.634 19.562L6.134 25.624L7.866 26.624ZM16.634 20.562L20.134 26.624L21.866 25.624L18.366 19.562L16.634 20.562ZM15 28L13 28L13 21L15 21L15 28Z");

                    case "sameasphotosettings":
                        return Geometry.Parse("M19.1047 4.24658L23.8235 4.24658C24.6176 4.24658 25.4117 5.06117 25.4117 5.87576L25.4117 19.548C25.4117 20.3619 24.6176 21.1764 23.8235 21.1764L1.58823 21.1764C0.794117 21.1764 0 20.3619 0 19.548L0 5.87576C0 5.06117 0.794117 4.24658 1.58823 4.24658L6.30705 4.24658L8.6894 0L16.7223 0L19.1047 4.24658ZM38.1176 3.52941C40.1795 3.52941 42.0239 4.42376 43.3143 5.83411L40.9411 8.47058L47.2941 8.47058L47.2941 1.41176L45.2117 3.72564C43.4167 1.86776 40.9058 0.705881 38.1176 0.705881C32.6597 0.705881 28.2353 5.13035 28.2353 10.5882L31.0588 10.5882C31.0588 6.68964 34.219 3.52941 38.1176 3.52941ZM12.7059 17.6421C9.58728 17.6421 7.05882 15.1143 7.05882 11.9965C7.05882 8.87787 9.58728 6.35011 12.7059 6.35011C15.8245 6.35011 18.3529 8.87787 18.3529 11.9965C18.3529 15.1143 15.8245 17.6421 12.7059 17.6421ZM38.1176 17.647C42.0162 17.647 45.1764 14.4868 45.1764 10.5882L47.9999 10.5882C47.9999 16.0461 43.5755 20.4706 38.1176 20.4706C35.3294 20.4706 32.8185 19.3094 31.0235 17.4515L28.9411 19.7647L28.9411 12.7059L35.2941 12.7059L32.9209 15.343C34.2113 16.7534 36.0557 17.647 38.1176 17.647Z");
                    case "shade":
                        return Geometry.Parse("M0 12L12 0L24.001 12L21 12L21 28L3 28L3 12L0 12ZM15 19.999L15 13.999L9 13.999L9 19.999L15 19.999ZM37 28L23.001 13.999L25.001 13.999L39 28L37 28ZM23.001 20L31.001 28L33.001 28L23.001 18L23.001 20ZM27 28L25.001 28L23.001 26L23.001 24L27 28Z");
                    case "sunny":
                        return Geometry.Parse("M13 7L15 7L15 0L13 0L13 7ZM11.3658 7.438L7.86579 1.375L6.13379 2.375L9.63379 8.438L11.3658 7.438ZM21.8658 2.375L20.1338 1.375L16.6338 7.438L18.3658 8.438L21.8658 2.375ZM8.438 9.63379L2.375 6.13379L1.375 7.86579L7.438 11.3658L8.438 9.63379ZM20.5615 11.3658L26.6235 7.86579L25.6235 6.13379L19.5615 9.63379L20.5615 11.3658ZM9 14C9 11.239 11.239 9 14 9C16.761 9 19 11.239 19 14C19 16.761 16.761 19 14 19C11.239 19 9 16.761 9 14ZM7 15L0 15L0 13L7 13L7 15ZM28 15L21 15L21 13L28 13L28 15ZM1.375 20.1338L7.438 16.6338L8.438 18.3658L2.375 21.8658L1.375 20.1338ZM25.6235 21.8658L19.5615 18.3658L20.5615 16.6338L26.6235 20.1338L25.6235 21.8658ZM7.86579 26.624L6.13379 25.624L9.63379 19.562L11.3658 20.562L7.86579 26.624ZM20.1338 26.624L16.6338 20.562L18.3658 19.562L21.8658 25.624L20.1338 26.624ZM13 28L15 28L15 21L13 21L13 28Z");

                    // Auto has no icon and, like any unrecognised name, yields null, so callers
                    // must accept a null geometry.
                    case "auto":
                    default:
                        return null;
                }
            }
        );
        }

        /// <summary>
        /// White Balance Settings
        /// </summary>
        public void LoadWBMode(object obj = null)
        {
            // GetCapability fills the current selection index and the full list of mode names the
            // camera offers.
            int wbIndex;
            string[] wbModes;
            // The result code is stored in the shared getCapResult field, and the check below
            // reads that field again rather than a local.
            if ((getCapResult = bellerioManager.GetCapability(out wbIndex, out wbModes, "WhiteBalance")) == eNkMAIDResult.NoError)
            {
                if (wbModes != null)
                {
                    if (wbModes.Length > 0)
                    {
                        // WhiteBalanceState changes only when the index points inside a non-empty
                        // list; otherwise the previous state is kept.
                        if ((wbIndex >= 0) && (wbIndex < wbModes.Length))
                        {
                            WhiteBalanceState = wbModes[wbIndex];
                        }
                    }
                }
            }
            if (getCapResult == eNkMAIDResult.NoError && wbModes != null && wbIndex >= 0 && wbIndex < wbModes.Length)
            {
                string[] arrWBmode = wbModes;
                WBModeValue = wbModes;
                // The mode list is bound twice: first with no selection, then again after the
                // current mode name has been normalised below.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    WBModeBinding(arrWBmode, "");
                }));

                string imagePath = wbModes[wbIndex];
                string image = imagePath;
                // Whitespace is stripped from the mode name, so "Color Temperature" becomes
                // "ColorTemperature". The original spaced name is kept in image for
                // GetWhiteBalanceIcon, which normalises it itself.
                string WB = imagePath = string.Concat(imagePath.Where(c => !char.IsWhiteSpace(c)));
                // Auto and the presets have no image file and use a text label instead. WBImgPath
                // is set to null, which later sends the panel choice down the Txt_WBModeText
                // branch.
                if (WB == "Auto" || WB == "Preset1" || WB == "Preset2" || WB == "Preset3" || WB == "Preset4" || WB == "Preset5" || WB == "Preset6")
                {
                    Txt_WBModeText = GetWBModeText(WB);
                    WBImgPath = null;
                }
                else
                {
                    // The "ImageName" placeholder in strUri is replaced with a file name built
                    // from the mode; for example "Cloudy" gives "WB_Cloudy.png".
                    imagePath = strUri.Replace("ImageName", "WB_" + WB + ".png");
                    // The image is applied only when that file is compiled into the assembly as a
                    // resource and the menu is enabled; otherwise the icon state from the previous
                    // call is left as it was.
                    if (ResourceExists("Images/WB_" + WB + ".png") && IsEnabled_Menu == true)
                    {
                        WBImage = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));
                        WBImgPath = imagePath;
                        // WBImgPath is immediately overwritten with the result of
                        // ConvertWhitetoBlackImage, whose variant depends on the WB toggle state.
                        // The "_Black" stripping below lets the panel check work for either
                        // variant.
                        WBImgPath = ConvertWhitetoBlackImage(Convert.ToString(imagePath), (Ischecked_TglBtn_WB == true) ? true : false);
                        WhiteBalanceIcon = GetWhiteBalanceIcon(image);
                        Txt_WBModeText = String.Empty;
                    }
                }

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    WBModeBinding(arrWBmode, WB);
                }));
            }
            // The four sub-loaders run even when reading the mode failed, and each one overwrites
            // getCapResult.
            LoadWBKelvin();
            LoadWBAuto();
            LoadWBFluorescent();
            LoadWBColorTemperatureGM();

            // Panel visibility is adjusted only while the settings dialog exists.
            if(sModeDlg != null)
            {
                // For a null WBImgPath (Auto or a preset) this yields null, which leads to the
                // else branch. For ".../WB_Fluorescent_Black.png" it yields
                // "WB_Fluorescent_Black", which becomes "WB_Fluorescent" after the replace.
                var imgNameWithoutExt = Path.GetFileNameWithoutExtension(WBImgPath);
                if(!String.IsNullOrEmpty(imgNameWithoutExt))
                {
                    imgNameWithoutExt = imgNameWithoutExt.Replace("_Black", "");
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // At most one of the three sub-panels is visible: fluorescent types,
                        // kelvin sliders, or auto types.
                        if (imgNameWithoutExt == "WB_Fluorescent")
                        {
                            sModeDlg.WBAuto.Visibility = Visibility.Collapsed;
                            sModeDlg.WBFlourascent.Visibility = Visibility.Visible;
                            sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
                        }
                        else if (imgNameWithoutExt == "WB_Color Temperature" || imgNameWithoutExt == "WB_ColorTemperature")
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
                    }));
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // The auto-type panel appears only when the label text is exactly "AUTO";
                        // presets hide all three panels.
                        if(Txt_WBModeText == "AUTO")
                        {
                            sModeDlg.WBAuto.Visibility = Visibility.Visible;
                            sModeDlg.WBFlourascent.Visibility = Visibility.Collapsed;
                            sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            sModeDlg.WBAuto.Visibility = Visibility.Collapsed;
                            sModeDlg.WBFlourascent.Visibility = Visibility.Collapsed;
                            sModeDlg.WBKelvin.Visibility = Visibility.Collapsed;
                        }
                    }));
                }
            }

            // Notifies bindings of WhiteBalanceSelectionName after all white balance state has
            // been refreshed.
            raisePropertyChange("WhiteBalanceSelectionName");
        }
  
        /// <summary>
        /// Checks the executing assembly's compiled WPF resources for a relative path such as
        /// "Images/WB_Cloudy.png".
        /// </summary>
        public static bool ResourceExists(string resourcePath)
        {
            return ResourceExists(Assembly.GetExecutingAssembly(), resourcePath);
        }

        public static bool ResourceExists(Assembly assembly, string resourcePath)
        {
            // WPF stores ".g" resource keys in lower case, so the path is lower-cased before
            // comparison; "Images/WB_Cloudy.png" is looked up as "images/wb_cloudy.png".
            return GetResourcePaths(assembly).Contains(resourcePath.ToLowerInvariant());
        }

        /// <summary>
        /// A lazy iterator: each enumeration opens a new ResourceManager, and the finally block
        /// runs when enumeration ends or is disposed. An early stop by Contains therefore still
        /// releases the resource set.
        /// </summary>
        public static IEnumerable<object> GetResourcePaths(Assembly assembly)
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // WPF compiles XAML and resource files into a single manifest resource named after the
            // assembly with a ".g" suffix.
            var resourceName = assembly.GetName().Name + ".g";
            var resourceManager = new ResourceManager(resourceName, assembly);
            try
            {
                // With createIfNotExists and tryParents set, a missing culture-specific set falls
                // back to the parent cultures and then to the neutral resources.
                var resourceSet = resourceManager.GetResourceSet(culture, true, true);
                foreach (System.Collections.DictionaryEntry resource in resourceSet)
                    yield return resource.Key;
            }
            finally
            {
                resourceManager.ReleaseAllResources();
            }
        }

        #region White balance and color temperature
        /// <summary>
        /// Loads the list of colour temperature values and maps it onto an index-based slider,
        /// where positions 0 to Length-1 select list entries. When obj is given, it replaces the
        /// camera's current index. For example, with five values and index 2, ColorTempCount and
        /// the slider maximum become 4, the slider sits at 2, and the range labels show entries 0
        /// and 4.
        /// </summary>
        public void LoadWBKelvin(object obj = null)
        {
            int kelvinIndex;
            string[] kelvinValues;
            getCapResult = bellerioManager.GetCapability(out kelvinIndex, out kelvinValues, "WhiteBalanceKelvin");
            if (obj != null)
            {
                kelvinIndex = Convert.ToInt32(obj);
            }
            if (getCapResult == eNkMAIDResult.NoError)
            {
                ColorTemperatureValue = kelvinValues;
                // An empty list leaves all previous slider state untouched.
                if (ColorTemperatureValue.Length > 0 && kelvinIndex >= 0 && kelvinIndex < ColorTemperatureValue.Length)
                {
                    TxtBlk_ColorTemperature_Value2 = ColorTemperatureValue[kelvinIndex];
                    ColorTempCount = ColorTemperatureValue.Length - 1;
                    WBColorSpeedMaximum = ColorTempCount;
                    // The first and last entries of the list, in the order the camera returns
                    // them, serve as the range-end labels.
                    MaxColorTemperature = ColorTemperatureValue[ColorTemperatureValue.Length - 1];
                    MinColorTempreture = ColorTemperatureValue[0];
                    Slider_ColorTemperature_Value = kelvinIndex;
                }
            }
        }

        /// <summary>
        /// Loads the green–magenta shift values in the same index-based way as the kelvin slider.
        /// The position is taken from WBColorArr at the current index rather than from the index
        /// itself.
        /// </summary>
        public void LoadWBColorTemperatureGM(object obj = null)
        {
            int gmIndex;
            string[] gmValues;
            getCapResult = bellerioManager.GetCapability(out gmIndex, out gmValues, "GMDirection");
            if (getCapResult == eNkMAIDResult.NoError)
            {
                ColorTemperatureGMValue = gmValues;
                // The index is checked against the list length before it is used, so an
                // out-of-range index leaves the previous values.
                if (ColorTemperatureGMValue.Length > 0 && gmIndex < ColorTemperatureGMValue.Length)
                {
                    TxtBlk_ColorTemperatureGM_Value2 = ColorTemperatureGMValue[gmIndex];
                    _ColorTemperatureValueGM1_Txt = ColorTemperatureGMValue[gmIndex];
                    ColorTemperatureValueGM1_Txt = _ColorTemperatureValueGM1_Txt;
                    ColorTempCountGM = ColorTemperatureGMValue.Length - 1;
                    WBColorGMSpeedMaximum = ColorTempCountGM;
                    // The range-end labels are fixed strings, not taken from the value list.
                    MaxColorTemperatureGM = "G6.0";
                    MinColorTempretureGM = "M6.0";
                    Slider_ColorTemperatureGM_Value = WBColorArr[gmIndex];
                }
            }
        }

        /// <summary>
        /// Maps the camera's auto-type index to EnumWBAutoProperty: 1 gives A2, 2 gives A0 and 3
        /// gives A1. Index 0 and any other value leave the property unchanged.
        /// </summary>
        public void LoadWBAuto(object obj = null)
        {
            int autoIndex;
            string[] autoValues;
            if ((getCapResult = bellerioManager.GetCapability(out autoIndex, out autoValues, "WhiteBalanceAuto")) == eNkMAIDResult.NoError)
            {
                if (autoIndex == 1)
                {
                    EnumWBAutoProperty = EnumWBAuto.A2;
                }
                else if (autoIndex == 2)
                {
                    EnumWBAutoProperty = EnumWBAuto.A0;

                }
                else if (autoIndex == 3)
                {
                    EnumWBAutoProperty = EnumWBAuto.A1;
                }
            }
        }
        /// <summary>
        /// Rebuilds FlourescentList from the camera's fluorescent type list on the UI thread,
        /// marking the current type as checked.
        /// </summary>
        public void LoadWBFluorescent(object obj = null)
        {
            string[] WBATypeValue;
            int CurrentIndex;
            if ((getCapResult = bellerioManager.GetCapability(out CurrentIndex, out WBATypeValue, "WhiteBalanceFluorescent")) == eNkMAIDResult.NoError)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // The list is always emptied before refilling, so it mirrors the camera list
                    // exactly; the Count test only skips clearing a list that is already empty.
                    if (FlourescentList.Count > 0)
                    {
                        FlourescentList.Clear();
                    }
                    foreach (var buff in WBATypeValue)
                    {
                        // Entries are compared by string, so every entry equal to the current name
                        // is marked checked; duplicate names would all be checked.
                        if (CurrentIndex >= 0 && CurrentIndex < WBATypeValue.Length && WBATypeValue[CurrentIndex].ToString() == buff)
                        {
                            FlourescentList.Add(new WhiteBalanceFlourescent() { Content = GetWBFlourecentHeader(buff), Name = buff, IsChecked = true });
                        }
                        else
                        {
                            FlourescentList.Add(new WhiteBalanceFlourescent() { Content = GetWBFlourecentHeader(buff), Name = buff, IsChecked = false });
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// The four kelvin buttons step the slider by -3, -1, +1 and +3 positions respectively.
        /// </summary>
        private void Btn_ColorTemperature1_Click(object obj)
        {
            ColorTemperature(1, -3);
        }

        private void Btn_ColorTemperature2_Click(object obj)
        {
            ColorTemperature(2, -1);
        }

        private void Btn_ColorTemperature3_Click(object obj)
        {
            ColorTemperature(3, 1);
        }

        private void Btn_ColorTemperature4_Click(object obj)
        {
            ColorTemperature(4, 3);
        }

        /// <summary>
        /// Moves the kelvin slider by movelength positions and clamps the result to 0 through
        /// ColorTempCount. For example, with ColorTempCount 10, a slider at 9 moved by +3 reaches
        /// 12 and is clamped to 10; a slider at 1 moved by -3 reaches -2 and is clamped to 0.
        /// </summary>
        private void ColorTemperature(int selectedColorTempbutton, int movelength)
        {
            // Nothing happens until a value list has been loaded.
            if (ColorTemperatureValue != null && Slider_ColorTemperature_Value >= 0)
            {
                int slidervalue = Convert.ToInt32(Slider_ColorTemperature_Value);
                if (movelength > 0)
                {
                    slidervalue = slidervalue + movelength;
                    if (slidervalue > ColorTempCount)
                    {
                        slidervalue = ColorTempCount;
                    }
                }
                else
                {
                    slidervalue = slidervalue + movelength;
                }
                // Downward moves are only bounded here, after the addition.
                if (slidervalue < 0)
                {
                    slidervalue = 0;
                }
                Slider_ColorTemperature_Value = slidervalue;

            }
        }

        /// <summary>
        /// The four green–magenta buttons use the same -3, -1, +1, +3 steps as the kelvin buttons.
        /// </summary>
        private void Btn_ColorTemperatureGM1_Click(object obj)
        {
            ColorTemperatureGM(1, -3);
        }

        private void Btn_ColorTemperatureGM2_Click(object obj)
        {
            ColorTemperatureGM(2, -1);
        }

        private void Btn_ColorTemperatureGM3_Click(object obj)
        {
            ColorTemperatureGM(3, 1);
        }

        private void Btn_ColorTemperatureGM4_Click(object obj)
        {
            ColorTemperatureGM(4, 3);
        }

        /// <summary>
        /// Same clamping as ColorTemperature, bounded by ColorTempCountGM. For example, with
        /// ColorTempCountGM 12, a position of 11 moved by +3 becomes 12.
        /// </summary>
        private void ColorTemperatureGM(int selectedColorTempbutton, int movelength)
        {
            if (ColorTemperatureGMValue != null && Slider_ColorTemperatureGM_Value >= 0)
            {
                int slidervalue = Convert.ToInt32(Slider_ColorTemperatureGM_Value);
                if (movelength > 0)
                {
                    slidervalue = slidervalue + movelength;
                    if (slidervalue > ColorTempCountGM)
                    {
                        slidervalue = ColorTempCountGM;
                    }
                }
                else
                {
                    slidervalue = slidervalue + movelength;
                }
                if (slidervalue < 0)
                {
                    slidervalue = 0;
                }
                Slider_ColorTemperatureGM_Value = slidervalue;
            }
        }
        #endregion

        /// <summary>
        /// Raises PropertyChanged for the given property name; with no subscribers, nothing
        /// happens.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Locks toolbar buttons while the operation named by Kind is in progress. Only backing
        /// fields are written, so this method raises no change notification; bindings pick up the
        /// new values only when a notification for those properties is raised.
        /// </summary>
        private void Comm_ButtonExclusionON(ButtonKind Kind)
        {
            switch (Kind)
            {
                // Camera, media, path and info selection lock the shutter area, every
                // camera-setting toggle and the other top-level buttons. Camera, media and path
                // selection leave their own button enabled; the Info case disables Info as well.
                case ButtonKind.CameraSelect:
                    _IsEnabled_ShutterArea = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;

                    _IsEnabled_TglBtn_Mode = false;
                    _IsEnabled_TglBtn_ShutterSpeed = false;
                    _IsEnabled_TglBtn_Apeture = false;
                    _IsEnabled_TglBtn_ISO = false;
                    _IsEnabled_TglBtn_WB = false;
                    _IsEnabled_TglBtn_ExposureAdj = false;
                    _IsEnabled_TglBtn_LightAdj = false;
                    _IsEnabled_TglBtn_ReleaseMode = false;
                    _IsEnabled_TglBtn_Interval = false;
                    _IsEnabled_TglBtn_AEL = false;
                    break;
                case ButtonKind.MediaSelect:
                    _IsEnabled_ShutterArea = false;
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_Info = false;

                    _IsEnabled_TglBtn_Mode = false;
                    _IsEnabled_TglBtn_ShutterSpeed = false;
                    _IsEnabled_TglBtn_Apeture = false;
                    _IsEnabled_TglBtn_ISO = false;
                    _IsEnabled_TglBtn_WB = false;
                    _IsEnabled_TglBtn_ExposureAdj = false;
                    _IsEnabled_TglBtn_LightAdj = false;
                    _IsEnabled_TglBtn_ReleaseMode = false;
                    _IsEnabled_TglBtn_Interval = false;
                    _IsEnabled_TglBtn_AEL = false;
                    break;
                case ButtonKind.PathSelect:
                    _IsEnabled_ShutterArea = false;
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;

                    _IsEnabled_TglBtn_Mode = false;
                    _IsEnabled_TglBtn_ShutterSpeed = false;
                    _IsEnabled_TglBtn_Apeture = false;
                    _IsEnabled_TglBtn_ISO = false;
                    _IsEnabled_TglBtn_WB = false;
                    _IsEnabled_TglBtn_ExposureAdj = false;
                    _IsEnabled_TglBtn_LightAdj = false;
                    _IsEnabled_TglBtn_ReleaseMode = false;
                    _IsEnabled_TglBtn_Interval = false;
                    _IsEnabled_TglBtn_AEL = false;
                    break;
                case ButtonKind.Info:
                    _IsEnabled_ShutterArea = false;
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;

                    _IsEnabled_TglBtn_Info = false;
                    _IsEnabled_TglBtn_Mode = false;
                    _IsEnabled_TglBtn_ShutterSpeed = false;
                    _IsEnabled_TglBtn_Apeture = false;
                    _IsEnabled_TglBtn_ISO = false;
                    _IsEnabled_TglBtn_WB = false;
                    _IsEnabled_TglBtn_ExposureAdj = false;
                    _IsEnabled_TglBtn_LightAdj = false;
                    _IsEnabled_TglBtn_ReleaseMode = false;
                    _IsEnabled_TglBtn_Interval = false;
                    _IsEnabled_TglBtn_AEL = false;
                    break;
                // A camera-setting panel locks only the Camera, SaveMedia and Info buttons, so the
                // other setting toggles stay usable. A ButtonKind not listed in this switch
                // changes nothing.
                case ButtonKind.CameraSettingMode:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
                case ButtonKind.CameraSettingShutterSpeed:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
                case ButtonKind.CameraSettingApeture:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
                case ButtonKind.CameraSettingISO:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
                case ButtonKind.CameraSettingWB:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
                case ButtonKind.CameraSettingExposureAdj:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
                case ButtonKind.CameraSettingLightAdj:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
                case ButtonKind.CameraSettingReleaseMode:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
                case ButtonKind.CameraSettingInterval:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
                case ButtonKind.CameraSettingAEL:
                    _IsEnabled_TglBtn_Camera = false;
                    _IsEnabled_TglBtn_SaveMedia = false;
                    _IsEnabled_TglBtn_Info = false;
                    break;
            }
        }

        /// <summary>
        /// Loads the tray icon from a file path relative to the process's current directory, shows
        /// it, and then pumps the dispatcher so the change is processed immediately.
        /// </summary>
        private void SetTrayIconFromFile()
        {
            TaskTrayIcon.Icon = new System.Drawing.Icon("test3.ico");
            TaskTrayIcon.Visible = true;
            DoEvents();
        }
        /// <summary>
        /// Runs a nested dispatcher loop until all queued work above Background priority has been
        /// processed, then returns.
        /// </summary>
        private void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherOperationCallback callback = (obj) =>
            {
                ((DispatcherFrame)obj).Continue = false;
                return null;
            };
            // The callback is queued at Background priority, below input and render, so
            // higher-priority work already queued runs first. The callback then sets Continue to
            // false on the frame passed to it.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, callback, frame);
            // PushFrame blocks this call and processes dispatcher messages until the frame's
            // Continue becomes false.
            Dispatcher.PushFrame(frame);
        }
    }
}
