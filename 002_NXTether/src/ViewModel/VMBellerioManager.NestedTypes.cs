/*
 * Declares the small bindable item classes, enums and a delegate nested in VMBellerioManager, plus
 * two of its event handlers. The item classes raise PropertyChanged by property name for WPF
 * bindings. ReleaseMode and WBMode compute IsEnabled on every read from the VMBellerioManager
 * found as the main window's DataContext, so their RefreshValues must be called whenever that
 * camera state changes. The enums give numbered codes for camera settings and UI states.
 * CapabilityValueChanged feeds capability changes into the undo and redo lists that Undo, Redo and
 * RegisterAction manage, under keys prefixed with "###".
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media;
using NXTether.Model;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using NkLoginCLI;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Media;
using System.Windows.Threading;
using NXTether.ViewModel;
using NXTether.ViewModel.CameraCapabilities;
using System.Windows.Media.Animation;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;
using System.Windows.Media.Effects;
using System.Runtime.ExceptionServices;
using Microsoft.Win32;
using System.Windows.Input;
using System.Windows.Threading;
using System.Linq.Expressions;
using System.Windows.Forms.VisualStyles;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
       

        public partial class SettingMode : INotifyPropertyChanged
        {
            /// <summary>
            /// Raises a change for "IscheckedMode" on every set, even when the value has not
            /// changed.
            /// </summary>
            public bool IscheckedMode
            {
                get { return _IscheckedMode; }
                set { _IscheckedMode = value; raisePropertyChange("IscheckedMode"); }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises PropertyChanged only when there is at least one subscriber. The name is not
            /// checked against the class's properties, so a misspelled name updates no binding and
            /// raises no error.
            /// </summary>
            public void raisePropertyChange(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Plain item for the list that LoadExposureValue builds. It has no change notification, so
        /// bindings only ever see the Exposurevalue the item had when it was bound.
        /// </summary>
        public class ExposureSetting
        {
            public string Exposurevalue { get; set; }
        }

        /// <summary>
        /// Release-mode entry whose enabled state and icon opacity are computed on each read rather
        /// than stored.
        /// </summary>
        public class ReleaseMode : INotifyPropertyChanged
        {
            private string _Name;
            /// <summary>
            /// Looks up VMBellerioManager through Application.Current.MainWindow.DataContext on
            /// every read. It returns false only when all three hold: the file-name part of Name
            /// contains "ReleaseSelfTimer", the self-timer status capability reports supported, and
            /// its current State is 1. Every other case returns true, including when no matching
            /// DataContext is found. Nothing here raises a change when that capability changes, so
            /// RefreshValues must be called to update bindings.
            /// </summary>
            public bool IsEnabled
            {
                get {
                    var parent = Application.Current.MainWindow.DataContext as VMBellerioManager;
                    if (parent != null)
                    {
                        // Path.GetFileName drops any folder part of Name. A null Name gives null
                        // here, and null == true is false, so the entry stays enabled.
                        if(Path.GetFileName(Name)?.Contains("ReleaseSelfTimer") == true)
                        {
                            if (parent.SelfTimerStatusCapability.CapabilityIsSupported == true)
                            {
                                var CurrentState = parent.SelfTimerStatusCapability.CurrentState;
                                if (CurrentState.State == 1) 
                                {
                                    return false;
                                }
                            }
                        }
                    }

                    return true;
                }
            }
            /// <summary>
            /// Maps IsEnabled to full opacity or to 0.36. Like IsEnabled, it only reaches bindings
            /// through RefreshValues.
            /// </summary>
            public double IconOpacity
            {
                get { return IsEnabled ? 1.0 : 0.36; }
            }

            public string Name 
            {
                get { return _Name; }
                set { _Name = value; raisePropertyChange("Name"); }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            

            private bool _IsReleaseModechecked;

            public bool IsReleaseModechecked
            {
                get { return _IsReleaseModechecked; }
                set { _IsReleaseModechecked = value; raisePropertyChange("IsReleaseModechecked"); }
            }
            private double _Releasewidth;

            public double Releasewidth
            {
                get { return _Releasewidth; }
                set { _Releasewidth  = value; raisePropertyChange("Releasewidth"); }
            }
            private double _ReleaseHeight;

            public double ReleaseHeight
            {
                get { return _ReleaseHeight; }
                set { _ReleaseHeight = value; raisePropertyChange("ReleaseHeight"); }
            }

            public void raisePropertyChange(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            /// <summary>
            /// Announces both computed properties. Their getters read the shared state afresh but
            /// have no setter that could raise the change, so whoever changes the self-timer state
            /// must call this.
            /// </summary>
            public void RefreshValues()
            {
                raisePropertyChange(nameof(IsEnabled));
                raisePropertyChange(nameof(IconOpacity));
            }
        }

        /// <summary>
        /// White-balance entry. As with ReleaseMode, IsEnabled and IconOpacity are recomputed on
        /// each read and reach bindings through RefreshValues.
        /// </summary>
        public class WBMode : INotifyPropertyChanged
        {
            /// <summary>
            /// Default text brush, parsed from a hex colour string when each WBMode is created, so
            /// every item gets its own brush instance.
            /// </summary>
            private Brush _TxtBlk_WBmodeText_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"));


            /// <summary>
            /// Returns false only in movie mode when the movie file type is R3D_HE and the
            /// normalised mode name is "auto", "natural" or "sameasphotosettings". Every other case
            /// returns true, including when the view model is not found.
            /// </summary>
            public bool IsEnabled
            {
                get {
                    var parent = Application.Current.MainWindow.DataContext as VMBellerioManager;
                    if(parent != null)
                    { 
                        // When WBName is null or empty, the mode name is WBModeText in lower case.
                        // Otherwise it is the second '_'-separated segment of WBName's file name
                        // without extension, in lower case. For example, "wb_Natural.png" gives
                        // "natural", while a name with no '_' gives null.
                        var wbModeName = string.IsNullOrEmpty(WBName) 
                            ? WBModeText?.ToLower() 
                            : Path.GetFileNameWithoutExtension(WBName)?.Split('_')?.Skip(1)?.FirstOrDefault()?.ToLower();

                        // Strips all whitespace, so a text of "Same As Photo Settings" becomes
                        // "sameasphotosettings" after lower-casing. A null name becomes an empty
                        // string, which matches none of the three disabled names.
                        var str = Regex.Replace(wbModeName ?? string.Empty,"\\s+",string.Empty);
                        if (parent.IsMovieMode)
                        {
                            // The double cast goes through object, so it compiles whatever
                            // CurrentState's static type is. It throws at run time if the state
                            // object is not a MovieFileTypeState.
                            var movieFileType = ((MovieFileTypeState)(object)parent.MovieFileTypeCapability.CurrentState).MovieFileType;
                            if (movieFileType == MovieFileType.R3D_HE)
                            {
                                if (str.Equals("auto") ||
                                    str.Equals("natural") ||
                                    str.Equals("sameasphotosettings")
                                    )
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            public double IconOpacity
            {
                get { return IsEnabled ? 1.0 : 0.36; }
            }



            /// <summary>
            /// Setting the same value is ignored. Otherwise both WBName and the derived Icon are
            /// announced; IsEnabled and IconOpacity, which also read WBName, are not announced
            /// here.
            /// </summary>
            public string WBName
            {
                get { return _wBName; }
                set 
                {
                    if (value == _wBName)
                        return;
                    _wBName = value;
                    raisePropertyChange("WBName");
                    raisePropertyChange("Icon");
                }
            }

            /// <summary>
            /// Builds the icon with GetWhiteBalanceIcon from the same second name segment that
            /// IsEnabled uses. A null, empty or whitespace WBName gives no icon.
            /// </summary>
            public Geometry Icon
            {
                get
                {
                    return string.IsNullOrWhiteSpace(WBName) ? null : GetWhiteBalanceIcon(Path.GetFileNameWithoutExtension(WBName)?.Split('_')?.Skip(1)?.FirstOrDefault());
                }
            }
            /// <summary>
            /// WBModeText and WBToolTipName raise no change. IsEnabled reads WBModeText only when
            /// WBName is empty.
            /// </summary>
            public string WBModeText { get; set; }

            public string WBToolTipName { get; set; }
            private string _wBName;

            public Brush TxtBlk_WBmodeText_fgcolor
            {
                get { return _TxtBlk_WBmodeText_fgcolor; }
                set { _TxtBlk_WBmodeText_fgcolor = value; raisePropertyChange("TxtBlk_WBmodeText_fgcolor"); }
            }
            



            private bool _Ischecked;


            /// <summary>
            /// Raises "Ischecked" on every set, even when the value has not changed.
            /// </summary>
            public bool Ischecked
            {
                get { return _Ischecked; }
                set { _Ischecked = value; raisePropertyChange("Ischecked"); }
            }


            /// <summary>
            /// Same role as ReleaseMode.RefreshValues: call it after movie mode or the movie file
            /// type changes so the dimming is re-evaluated.
            /// </summary>
            public void RefreshValues()
            {
                raisePropertyChange(nameof(IsEnabled));
                raisePropertyChange(nameof(IconOpacity));
            }



            public event PropertyChangedEventHandler PropertyChanged;
            public void raisePropertyChange(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }



        /// <summary>
        /// Option item whose four properties each raise PropertyChanged on every set, unchanged
        /// values included.
        /// </summary>
        public class WhiteBalanceFlourescent : INotifyPropertyChanged
        {
            private bool isChecked;

            public bool IsChecked
            {
                get { return isChecked; }
                set
                {
                    isChecked = value;
                    raisePropertyChange("IsChecked");
                }
            }

            private string _toolTip;

            public string ToolTip
            {
                get { return _toolTip; }
                set { _toolTip = value; raisePropertyChange("ToolTip"); }
            }


            private string _content;


            public string Content
            {
                get { return _content; }
                set { _content = value; raisePropertyChange("Content"); }
            }

            private string name;

            public string Name
            {
                get { return name; }
                set { name = value; raisePropertyChange("Name"); }
            }


            public event PropertyChangedEventHandler PropertyChanged;
            public void raisePropertyChange(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Plain name-and-path pair with no change notification.
        /// </summary>
        public class Installedsoftware
        {
            public string SofwareName { get; set; }
            public string SofwarePath { get; set; }

        }

        /// <summary>
        /// setSettingsToggleStatus uses this to choose which settings toggle backing fields to
        /// disable.
        /// </summary>
        enum CurrentSettingsToggleStatus
        {
            Camera,
            SaveMedia,
            AllOff,
        }

        /// <summary>
        /// ResetSettingbutton uses this to choose which edit toggle to uncheck; NON unchecks all of
        /// them. CameraPanel, SaveMediaSelectPanel and Info have no case there, so passing them
        /// changes nothing.
        /// </summary>
        enum CurrentEditToggleStatus
        {
            Mode,
            ShutterSpeed,
            Aperture,
            ISO,
            WhiteBalance,
            Exposure,
            Light,
            ReleaseMode,
            Interval,
            AEL,
            Info,
            NON,
            CameraPanel,
            SaveMediaSelectPanel,


        }

        public enum DeviceCap
        {
            VERTRES = 10,
            DESKTOPVERTRES = 117,
        }

        /// <summary>
        /// setConnectionStatus stores this in devSound, writing Connected or Disconnected on those
        /// transitions. None is value 0 and so is the default.
        /// </summary>
        enum DeviceSoundStatus
        {
            None,
            Connected,
            Disconnected
        }

        /// <summary>
        /// setConnectionStatus has a case for each of the first four members. SHOOTING_STARTED has
        /// the same value as Connected, so it takes the Connected case and compares equal to it.
        /// </summary>
        enum ConnectionStatus
        {
            Connected,
            Disconnected,
            Error,
            Warning,
            // A connected camera, which can start shooting (ShootingUsingShortcut).
            SHOOTING_STARTED = Connected
        }

        /// <summary>
        /// ShowMessage uses this to choose which of the info, warning or error panels to show.
        /// </summary>
        enum MessageType
        {
            INFO,
            WARNING,
            ERROR
        }

        enum ButtonKind
        {
            CameraSelect,
            MediaSelect,
            PathSelect,
            Info,



            CameraSettingMode,
            CameraSettingShutterSpeed,
            CameraSettingApeture,
            CameraSettingISO,
            CameraSettingWB,
            CameraSettingExposureAdj,
            CameraSettingLightAdj,
            CameraSettingReleaseMode,
            CameraSettingInterval,
            CameraSettingAEL

        }

        /// <summary>
        /// High is pinned to 1, and the names after it count up implicitly: Normal 2, Low 3 and so
        /// on to ExtraHigh2 at 8. Unknown is pinned to 0, so reordering the implicitly numbered
        /// names would change their values.
        /// </summary>
        enum ActiveDlightingCCP2
        {
            High=1,
            Normal,
            Low,
            Off,
            ON,
            ExtraHigh,
            Auto,
            ExtraHigh2,
            Unknown=0
        }

        /// <summary>
        /// Every member has an explicit number, so the order of the names does not affect their
        /// values.
        /// </summary>
        enum CCDDataModeCCP2
        {

            Unknown=0,
            Full=1,
            CropFast=2,
            /// <summary>auto crop</summary>
            AutoDX=3,
            /// <summary>no crop</summary>
            FXFormat=4,
            /// <summary>1.5x crop</summary>
            DX=5,
            Crop5_4=6,
            Crop1_2X=7,
            Crop1_3X=8,
            Crop1_1=9,
            Crop16_9=10,

        }


        /// <summary>
        /// Every member is numbered explicitly, from Unknown at 0 to RawFine_quality at 14.
        /// </summary>
        enum CompressionLevelCCP2
        {
            Unknown = 0,
            Basic = 1,
            Normal = 2,
            Fine = 3,
            Tiff = 4,
            Raw = 5,
            RawBasic = 6,
            RawNormal = 7,
            RawFine = 8,
            Basic_quality = 9,
            Normal_quality = 10,
            Fine_quality = 11,
            RawBasic_quality = 12,
            RawNormal_quality = 13,
            RawFine_quality = 14
        }

        /// <summary>
        /// This numbering starts at ISO200 = 1 and places ISO72 to ISO160 after Hi5 and NoneFlash.
        /// The same name therefore has a different number than in ISOAutoHiLimitCCP2: ISO200 is 1
        /// here and 6 there. Convert between the two enums by name, not by casting the number.
        /// </summary>
        enum FlashISOAutoHighLimitCCP2
        {
            Unknown=00,
            ISO200 = 1,
            ISO250 = 2,
            ISO280 = 3,
            ISO320 = 4,
            ISO400 = 5,
            ISO500 = 6,
            ISO560 = 7,
            ISO640 = 8,
            ISO800 = 9,
            ISO1000 = 10,
            ISO1100 = 11,
            ISO1250 = 12,
            ISO1600 = 13,
            ISO2000 = 14,
            ISO2200 = 15,
            ISO2500 = 16,
            ISO3200 = 17,
            ISO4000 = 18,
            ISO4500 = 19,
            ISO5000 = 20,
            ISO6400 = 21,
            ISO8000 = 22,
            ISO9000 = 23,
            ISO10000 = 24,
            ISO12800 = 25,
            ISO16000 = 26,
            ISO18000 = 27,
            ISO20000 = 28,
            ISO25600 = 29,
            ISO32000 = 30,
            ISO36000 = 31,
            ISO40000 = 32,
            ISO51200 = 33,
            ISO64000 = 34,
            ISO72000 = 35,
            ISO81200 = 36,
            ISO102400 = 37,
            Hi03 = 38,
            Hi05 = 39,
            Hi07 = 40,
            Hi1 = 41,
            Hi2 = 42,
            Hi3 = 43,
            Hi4 = 44,
            Hi5 = 45,
            NoneFlash=46,
            ISO72 = 47,
            ISO80 = 48,
            ISO100 = 49,
            ISO125 = 50,
            ISO140 = 51,
            ISO160 = 52
        }

        /// <summary>
        /// Every member has an explicit value from 0 to 35. Unknown = 0 is listed last but is still
        /// the default value.
        /// </summary>
        enum FocusAreaModeCCP2
        {
            Dynamic = 1,
            Single = 2,
            Auto = 3,
            NearestInGroup = 4,
            Tracking_3D = 5,
            Dynamic_9p = 6,
            Dynamic_21p = 7,
            Dynamic_39p = 8,
            Dynamic_51p = 9,
            Group = 10,
            Dynamic_25p = 11,
            Dynamic_72p = 12,
            Dynamic_153p = 13,
            Group_VL = 14,
            Group_HL = 15,
            Pinpoint = 16,
            WideArea_S = 17,
            WideArea_L = 18,
            Dynamic_49p = 19,
            Dynamic_105p = 20,
            Group_C1 = 21,
            Group_C2 = 22,
            FaceDetection = 23,
            WideArea = 24,
            NormalArea = 25,
            TargetTracking = 26,
            WideArea_L_People = 27,
            WideArea_L_Animals = 28,
            Auto_People = 29,
            Auto_Animals = 30,
            Dynamic_S = 31,
            Dynamic_M = 32,
            Dynamic_L = 33,
            WideArea_C1 = 34,
            WideArea_C2 = 35,
            Unknown = 0
        }

        /// <summary>
        /// ISO steps run from 0 to 42 and the Hi steps jump to 100–107. There is no Unknown member,
        /// so the default value 0 means ISO72.
        /// </summary>
        enum ISOAutoHiLimitCCP2
        {
            ISO72 = 0,
            ISO80 = 1,
            ISO100 = 2,
            ISO125 = 3,
            ISO140 = 4,
            ISO160 = 5,
            ISO200 = 6,
            ISO250 = 7,
            ISO280 = 8,
            ISO320 = 9,
            ISO400 = 10,
            ISO500 = 11,
            ISO560 = 12,
            ISO640 = 13,
            ISO800 = 14,
            ISO1000 = 15,
            ISO1100 = 16,
            ISO1250 = 17,
            ISO1600 = 18,
            ISO2000 = 19,
            ISO2200 = 20,
            ISO2500 = 21,
            ISO3200 = 22,
            ISO4000 = 23,
            ISO4500 = 24,
            ISO5000 = 25,
            ISO6400 = 26,
            ISO8000 = 27,
            ISO9000 = 28,
            ISO10000 = 29,
            ISO12800 = 30,
            ISO16000 = 31,
            ISO18000 = 32,
            ISO20000 = 33,
            ISO25600 = 34,
            ISO32000 = 35,
            ISO36000 = 36,
            ISO40000 = 37,
            ISO51200 = 38,
            ISO64000 = 39,
            ISO72000 = 40,
            ISO81200 = 41,
            ISO102400 = 42,
            Hi03 = 100,
            Hi05 = 101,
            Hi07 = 102,
            Hi1 = 103,
            Hi2 = 104,
            Hi3 = 105,
            Hi4 = 106,
            Hi5 = 107,
        }

        /// <summary>
        /// Member names use '_' for a fraction bar and "dot" for a decimal point: ISO1_2dot5 reads
        /// as 1/2.5 and ISO1dot3 as 1.3. Values 1 to 40 follow one ordering, Auto is 41, and 42
        /// onward add further steps.
        /// </summary>
        enum ISOAutoShutterTimeCCP2
        {
            Unknown=0,
            ISO1_16000 = 1,
            ISO1_13000 = 2,
            ISO1_12000 = 3,
            ISO1_10000 = 4,
            ISO1_8000 = 5,
            ISO1_6400 = 6,
            ISO1_6000 = 7,
            ISO1_5000 = 8,
            ISO1_4000 = 9,
            ISO1_3200 = 10,
            ISO1_2500 = 11,
            ISO1_2000 = 12,
            ISO1_1600 = 13,
            ISO1_1250 = 14,
            ISO1_1000 = 15,
            ISO1_800 = 16,
            ISO1_640 = 17,
            ISO1_500 = 18,
            ISO1_400 = 19,
            ISO1_320 = 20,
            ISO1_250 = 21,
            ISO1_200 = 22,
            ISO1_160 = 23,
            ISO1_125 = 24,
            ISO1_100 = 25,
            ISO1_80 = 26,
            ISO1_60 = 27,
            ISO1_50 = 28,
            ISO1_40 = 29,
            ISO1_30 = 30,
            ISO1_15 = 31,
            ISO1_8 = 32,
            ISO1_4 = 33,
            ISO1_2 = 34,
            ISO1 = 35,
            ISO2 = 36,
            ISO4 = 37,
            ISO8 = 38,
            ISO15 = 39,
            ISO30 = 40,
            Auto = 41,
            ISO1_25 = 42,
            ISO1_20 = 43,
            ISO1_13 = 44,
            ISO1_10 = 45,
            ISO1_6 = 46,
            ISO1_5 = 47,
            ISO1_3 = 48,
            ISO1_2dot5 = 49,
            ISO1_1dot6 = 50,
            ISO1_1dot3 = 51,
            ISO1dot3 = 52,
            ISO1dot6 = 53,
            ISO2dot5 = 54,
            ISO3 = 55,
            ISO5 = 56,
            ISO6 = 57,
            ISO10 = 58,
            ISO13 = 59,
            ISO20 = 60,
            ISO25 = 61
        }

        /// <summary>
        /// Members are named after pixel dimensions, with either an N prefix or an L, M or S size
        /// prefix. Every value from 0 to 178 is assigned explicitly.
        /// </summary>
        enum ImageSizeCCP2
        {
            NUnknown = 0,
            N1504x1000 = 1,
            N2000x1312 = 2,
            N2240x1488 = 3,
            N3008x1960 = 4,
            N3008x2000 = 5,
            N1840x1224 = 6,
            N2464x1632 = 7,
            N1600x1064_Crop = 8,
            N2400x1600_Crop = 9,
            N3216x2136_Crop = 10,
            N2144x1424 = 11,
            N3216x2136 = 12,
            N4288x2848 = 13,
            N2256x1496 = 14,
            N3872x2592 = 15,
            N2896x1944 = 16,
            N1936x1296 = 17,
            N4256x2832 = 18,
            N3184x2120 = 19,
            N2128x1416 = 20,
            N2784x1848 = 21,
            N2080x1384 = 22,
            N1392x920 = 23,
            N3552x2832 = 24,
            N2656x2120 = 25,
            N1776x1416 = 26,

            N6048x4032 = 27,
            N4544x3024 = 28,
            N3024x2016 = 29,
            N3968x2640 = 30,
            N2976x1976 = 31,
            N1984x1320 = 32,
            N5056x4032 = 33,
            N3792x3024 = 34,
            N2528x2016 = 35,
            N3552x2368 = 36,
            N2656x1776 = 37,
            N1776x1184 = 38,


            L__4928x3264_ = 39,
            M__3696x2448_ = 40,
            S__2464x1632_ = 41,

            N7360x4912 = 42,
            N5520x3680 = 43,
            N3680x2456 = 44,
            N4800x3200 = 45,
            N3600x2400 = 46,
            N2400x1600 = 47,

            N6144x4912 = 48,
            N4608x3680 = 49,
            N3072x2456 = 50,
            N6144x4080 = 51,
            N4608x3056 = 52,
            N3072x2040 = 53,
            N6720x3776 = 54,
            N5040x2832 = 55,
            N3360x1888 = 56,
            N4800x2704 = 57,
            N3600x2024 = 58,
            N2400x1352 = 59,
            L__4928x3280_ = 60,
            M__3696x2456_ = 61,
            S__2464x1640_ = 62,

            L__3200x2128_ = 63,
            M__2400x1592_ = 64,
            S__1600x1064_ = 65,

            L__4096x3280_ = 66,
            M__3072x2456_ = 67,
            S__2048x1640_ = 68,
            L__4096x2720_ = 69,
            M__3072x2040_ = 70,
            S__2048x1360_ = 71,
            L__4928x2768_ = 72,
            M__3696x2072_ = 73,
            S__2464x1384_ = 74,
            L__3200x1792_ = 75,
            M__2400x1344_ = 76,
            S__1600x896_ = 77,

            N1920x1280_ = 78,
            N1600x1064 = 79,
            N1280x848 = 80,
            N1600x1280 = 81,
            N1920x1080 = 82,
            N1280x720 = 83,
            N640x424 = 84,

             L__6016x4016_ = 85,
             M__4512x3008_ = 86,

             S__3008x2008_ = 87,
             L__3936x2624_ = 88,
             M__2944x1968_ = 89,
             S__1968x1312_ = 90,
             L__6016x3376_ = 91,
             M__4512x2528_ = 92,

             S__3008x1688_ = 93,
             L__3936x2224_ = 94,
             M__2944x1664_ = 95,
             S__1968x1112_ = 96,
             L__6000x4000_ = 97,
             M__4496x3000_ = 98,
             S__2992x2000_ = 99,
             L__4800x3200_ = 100,

             M__3600x2400_ = 101,

             S__2400x1600_ = 102,
             L__4800x2696_ = 103,
             M__3600x2024_ = 104,
             S__2400x1344_ = 105,
             L__6000x3368_ = 106,
             M__4496x2528_ = 107,
             S__2992x1680_ = 108,
             L__5008x3336_ = 109,
             M__3752x2504_ = 110,
             S__2504x1664_ = 111,
             L__5232x3488_ = 112,
             M__3920x2616_ = 113,
             S__2608x1744_ = 114,
             S__1472x984_ = 115,
             L__5568x3712_ = 116,
             M__4176x2784_ = 117,
             S__2784x1856_ = 118,
             L__3648x2432_ = 119,
             M__2736x1824_ = 120,
             S__1824x1216_ = 121,
             L__4640x3712_ = 122,
             M__3472x2784_ = 123,
             S__2320x1856_ = 124,
             L__4640x3088_ = 125,
             M__3472x2312_ = 126,
             S__2320x1544_ = 127,
             L__5568x3128_ = 128,
             M__4176x2344_ = 129,
             S__2784x1560_ = 130,
             L__3648x2048_ = 131,
             M__2736x1536_ = 132,
             S__1824x1024_ = 133,
             N3840x2160 = 134,
             L__4272x2848_ = 135,
             M__3200x2136_ = 136,
             S__2128x1424_ = 137,
             L__4272x2400_ = 138,
             M__3200x1800_ = 139,
             S__2128x1192_ = 140,
             L__8256x5504_ = 141,
             M__6192x4128_ = 142,
             S__4128x2752_ = 143,

             L__5408x3600_ = 144,
             M__4048x2696_ = 145,
             S__2704x1800_ = 146,

             L__6880x5504_ = 147,
             M__5152x4120_ = 148,
             S__3440x2752_ = 149,

             L__6880x4584_ = 150,
             M__5152x3432_ = 151,
             S__3440x2288_ = 152,


             L__5504x5504_ = 153,
             M__4128x4128_ = 154,
             S__2752x2752_ = 155,

             L__8256x4640_ = 156,
             M__6192x3480_ = 157,
             S__4128x2320_ = 158,

             L__5408x3040_ = 159,
             M__4048x2272_ = 160,
             S__2704x1520_ = 161,

             L__6048x4024_ = 162,
             M__4528x3016_ = 163,
             S__3024x2016_ = 164,

             L__4016x4016_ = 165,
             M__3008x3008_ = 166,
             S__2000x2000_ = 167,


             L__6048x3400_ = 168,
             M__4528x2544_ = 169,
             S__3024x1696_ = 170,

             L__3712x3712_ = 171,
             M__2784x2784_ = 172,
             S__1856x1856_ = 173,

             L__6016x3384_ = 174,
             M__4512x2536_ = 175,

             L__5392x3592_ = 176,
             M__4032x2688_ = 177,
             S__2688x1792_ = 178

        }


        /// <summary>
        /// Members are numbered implicitly: Unknown is 0, Single 1, Auto 2, and so on up to C2 at
        /// 14. Inserting a member anywhere but the end shifts every value after it.
        /// </summary>
        enum MovieAFAreaModeCCP2
        {
            Unknown = 0,

            Single,

            Auto,
            WideArea_S,
            WideArea_L,

            FaceDetection,
            WideArea,
            NormalArea,

            TargetTracking,

            WideArea_L_People,
            WideArea_L_Animals,
            Auto_People,
            Auto_Animals,

            C1,
            C2
        }



        public delegate void CreateRectEventAction(int centerPoint, double margin, int totalRect, int step, string stackPanelName);

        /// <summary>
        /// Records a capability change for undo or redo, then refreshes that capability's bindings.
        /// Only changes with a non-null NewValue that differs from OldValue get through; a null
        /// NewValue makes the ?. comparison null, which is not false, so the change is ignored.
        /// Each entry stores the old value under "###" plus the name from FindPropertyName. Undo
        /// and Redo use that prefix to hand the entry to RevertCapability.
        /// </summary>
        private async void CapabilityValueChanged(object sender, ViewModel.CameraCapabilities.CapabilityBase.CapabilityChangedEventArgs args)
        {
            if (args.NewValue?.Equals(args.OldValue) == false)
            {

                var capability = sender as CameraCapabilities.CapabilityBase.ICapabilityBase;
                switch (args.Source)
                {
                    // A user change goes through RegisterAction. That call skips an exact repeat
                    // of the newest undo entry, clears the redo list and keeps the undo list at 16
                    // entries.
                    case CameraCapabilities.CapabilityBase.CapabilityChangedSource.UserInteraction:

                        var propertyName = FindPropertyName(capability);
                        var oldValue = args.OldValue;

                        var addactionobj = new AddAction("###" + propertyName, oldValue);
                        RegisterAction(addactionobj);
                        break;
                    // A change caused by Redo is appended straight to the undo list. This skips
                    // RegisterAction's duplicate check, redo clearing and 16-entry limit, so the
                    // redo list stays intact.
                    case CameraCapabilities.CapabilityBase.CapabilityChangedSource.Redo:

                        var redoPropertyName = FindPropertyName(capability);
                        var oldValue2 = args.OldValue;

                        var addactionobj2 = new AddAction("###" + redoPropertyName, oldValue2);
                        _undoStack.Add(addactionobj2);
                        break;
                    // A change caused by Undo puts its old value on the redo list, which Redo
                    // later pops for this capability.
                    case CameraCapabilities.CapabilityBase.CapabilityChangedSource.Undo:

                        var undoPropertyName = FindPropertyName(capability);
                        var oldValue3 = args.OldValue;

                        var addactionobj3 = new AddAction("###" + undoPropertyName, oldValue3);
                        _redoStack.Add(addactionobj3);
                        break;
                }

                // The binding refresh runs about 100 ms after the event. By then this async void
                // handler has already returned to whoever raised the event.
                await Task.Delay(100);

                
                
                capability.RefreshCurrentStateBindings();
            }
        }
        /// <summary>
        /// On any mouse press in the main window, raises HidePopup if the option or sModeDlg
        /// element is visible; a null element counts as not visible. The 10 ms await returns
        /// control at once, so the visibility check runs after the press has been handled
        /// elsewhere.
        /// </summary>
        private async void MainWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            await Task.Delay(10);
            if (option?.Visibility == Visibility.Visible || sModeDlg?.Visibility == Visibility.Visible)
            {
                HidePopup?.Invoke(this, null);
            }


        }


    }
}
