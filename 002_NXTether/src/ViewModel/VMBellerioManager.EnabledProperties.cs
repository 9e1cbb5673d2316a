/*
 * Declares the bindable state of the view model: enable flags, check states, brushes, texts, sizes
 * and shortcut keys. Each is backed by a field and announced through raisePropertyChange so WPF
 * bindings refresh. Most setters store the value as given. The camera-setting toggles instead pass
 * it through a gate built from IsEnabled_Menu, IsDisconnected, a per-setting visibility and
 * cameraConnected, then call TextDisableColor. Because those setters read IsEnabled_Menu and
 * IsDisconnected at the moment they run, both must hold their new values before the toggles are
 * assigned. The ISO auto setter talks to the camera through bellerioManager, and
 * Txt_ReleaseModeNon drives several visibility flags.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region Public properties
        /// <summary>
        /// The setter considers a value only while the menu is enabled, the link is up and the ISO
        /// hyphen text is collapsed. It then keeps the value if cameraConnected is true and stores
        /// false otherwise. Outside that gate the field keeps its old value. Example: menu enabled,
        /// connected, hyphen collapsed, cameraConnected false, value true gives a stored false.
        /// </summary>
        public bool IsEnabled_TglBtn_ISO
        {
            get
            {
                return _IsEnabled_TglBtn_ISO;
            }
            set
            {
                if (IsEnabled_Menu && !IsDisconnected && Isvisible_TxtBlk_ISO_Value_Hyphen == Visibility.Collapsed)
                {
                    // The single & evaluates both operands. On bools it gives the same result as
                    // &&, so true is stored only when both are true.
                    if (cameraConnected & value)
                    {
                        _IsEnabled_TglBtn_ISO = value;
                    }
                    else
                    {
                        _IsEnabled_TglBtn_ISO = false;
                    }

                    // Runs only inside the gate, with the key "ISO". A set that the gate ignores
                    // does not recolour the text.
                    TextDisableColor(nameof(ISO));
                }

                // Raised on every set, including sets the gate ignored, so a bound toggle re-reads
                // and shows the stored value.
                raisePropertyChange(nameof(IsEnabled_TglBtn_ISO));
            }
        }

        /// <summary>
        /// Same gate and storage rule as IsEnabled_TglBtn_ISO, but the gate reads the WB hyphen
        /// text visibility and the recolour key is "WB".
        /// </summary>
        public bool IsEnabled_TglBtn_WB
        {
            get
            {
                return _IsEnabled_TglBtn_WB;
            }
            set
            {
                if (IsEnabled_Menu && !IsDisconnected && IsVisible_TxtBlk_WBValue_WithHyphen == Visibility.Collapsed)
                {
                    if (cameraConnected & value)
                    {
                        _IsEnabled_TglBtn_WB = value;
                    }
                    else
                    {
                        _IsEnabled_TglBtn_WB = false;
                    }

                    TextDisableColor(nameof(WB));
                }

                raisePropertyChange(nameof(IsEnabled_TglBtn_WB));
            }
        }

        /// <summary>
        /// Same rule as IsEnabled_TglBtn_ISO, gated on the exposure hyphen text. The key passed to
        /// TextDisableColor is a literal rather than nameof, so renaming members will not update
        /// it.
        /// </summary>
        public bool IsEnabled_TglBtn_ExposureAdj
        {
            get
            {
                return _IsEnabled_TglBtn_ExposureAdj;
            }
            set
            {
                if (IsEnabled_Menu && !IsDisconnected && IsVisible_TxtBlk_ExposureValue_WithHyphen == Visibility.Collapsed)
                {
                    if (cameraConnected & value)
                    {
                        _IsEnabled_TglBtn_ExposureAdj = value;
                    }
                    else
                    {
                        _IsEnabled_TglBtn_ExposureAdj = false;
                    }

                    TextDisableColor("ExposureAdj");
                }

                raisePropertyChange(nameof(IsEnabled_TglBtn_ExposureAdj));
            }
        }

        /// <summary>
        /// Gated on the flash-compensation hyphen text visibility, with the literal key "LightAdj".
        /// Otherwise the same store-or-false rule applies.
        /// </summary>
        public bool IsEnabled_TglBtn_LightAdj
        {
            get
            {
                return _IsEnabled_TglBtn_LightAdj;
            }
            set
            {
                if (IsEnabled_Menu && !IsDisconnected && IsVisible_TxtBlk_FlashComp_WithHyphen == Visibility.Collapsed)
                {
                    if (cameraConnected & value)
                    {
                        _IsEnabled_TglBtn_LightAdj = value;
                    }
                    else
                    {
                        _IsEnabled_TglBtn_LightAdj = false;
                    }

                    TextDisableColor("LightAdj");
                }
                raisePropertyChange(nameof(IsEnabled_TglBtn_LightAdj));
            }
        }

        /// <summary>
        /// Gated on IsVisible_TxtBlk_Release_Disconnect rather than on a hyphen text. It stores the
        /// value when cameraConnected is true and false otherwise.
        /// </summary>
        public bool IsEnabled_TglBtn_ReleaseMode
        {
            get
            {
                return _IsEnabled_TglBtn_ReleaseMode;
            }
            set
            {
                if (IsEnabled_Menu && !IsDisconnected && IsVisible_TxtBlk_Release_Disconnect == Visibility.Collapsed)
                {
                    if (cameraConnected & value)
                    {
                        _IsEnabled_TglBtn_ReleaseMode = value;
                    }
                    else
                    {
                        _IsEnabled_TglBtn_ReleaseMode = false;
                    }

                    TextDisableColor(nameof(ReleaseMode));
                }

                raisePropertyChange(nameof(IsEnabled_TglBtn_ReleaseMode));
            }
        }

        /// <summary>
        /// Unlike the other toggles, this gate also lets a disable through when the release mode is
        /// "MirrorUp", even if the menu is disabled or the camera is disconnected.
        /// </summary>
        public bool IsEnabled_TglBtn_Interval
        {
            get
            {
                return _IsEnabled_TglBtn_Interval;
            }
            set
            {
                // && binds tighter than ||, so this reads (menu enabled and connected) or (value
                // false and mode "MirrorUp"). Example: with the menu disabled, value false and
                // mode "MirrorUp", the outer test passes. If the interval disconnect text is
                // collapsed, the field becomes false and the text is recoloured.
                if (IsEnabled_Menu && !IsDisconnected || (!value && Txt_ReleaseModeNon == "MirrorUp"))
                {
                    // Second gate: while the interval disconnect text is shown, nothing is stored
                    // or recoloured, and only the notification below is raised.
                    if (IsVisible_TxtBlk_Interval_Disconnect == Visibility.Collapsed)
                    {
                        if (cameraConnected & value)
                        {
                            _IsEnabled_TglBtn_Interval = value;
                        }
                        else
                        {
                            _IsEnabled_TglBtn_Interval = false;
                        }

                        TextDisableColor(nameof(Interval));
                    }
                }
                raisePropertyChange(nameof(IsEnabled_TglBtn_Interval));
            }
        }

        /// <summary>
        /// Gated on the AE-lock disconnect text. The recolour key passed is "AELock", not the
        /// property's AEL suffix.
        /// </summary>
        public bool IsEnabled_TglBtn_AEL
        {
            get
            {
                return _IsEnabled_TglBtn_AEL;
            }
            set
            {
                if (IsEnabled_Menu && !IsDisconnected && IsVisible_TxtBlk_AEL_Disconnect == Visibility.Collapsed)
                {
                    if (cameraConnected & value)
                    {
                        _IsEnabled_TglBtn_AEL = value;
                    }
                    else
                    {
                        _IsEnabled_TglBtn_AEL = false;
                    }

                    TextDisableColor("AELock");
                }

                raisePropertyChange(nameof(IsEnabled_TglBtn_AEL));
            }
        }

        /// <summary>
        /// While IsDisconnected is true, the button is forced disabled whatever value is assigned;
        /// otherwise the value is stored. No recolouring happens here.
        /// </summary>
        public bool IsEnabled_btn_DisconnectButton
        {
            get
            {
                return _IsEnabled_btn_DisconnectButton;
            }
            set
            {
                if (!IsDisconnected)
                {
                    _IsEnabled_btn_DisconnectButton = value;
                }
                else
                {
                    _IsEnabled_btn_DisconnectButton = false;
                }

                raisePropertyChange(nameof(IsEnabled_btn_DisconnectButton));
            }
        }

        /// <summary>
        /// Stored as given, with none of the gating the other camera toggles apply.
        /// </summary>
        public bool IsEnabled_TglBtn_Camera
        {
            get
            {
                return _IsEnabled_TglBtn_Camera;
            }
            set
            {
                _IsEnabled_TglBtn_Camera = value;
                raisePropertyChange(nameof(IsEnabled_TglBtn_Camera));
            }
        }

        /// <summary>
        /// Forced false while IsImgTransferring is true. TextDisableColor runs on every set rather
        /// than only inside a gate, so the connected-camera text is recoloured even when the value
        /// is unchanged.
        /// </summary>
        public bool IsEnabled_Connected_Camera
        {
            get
            {
                return _IsEnabled_Connected_Camera;
            }
            set
            {
                if (!IsImgTransferring)
                {
                    _IsEnabled_Connected_Camera = value;
                }
                else
                {
                    _IsEnabled_Connected_Camera = false;
                }

                TextDisableColor(nameof(ConnectedCamera));
                raisePropertyChange(nameof(IsEnabled_Connected_Camera));
            }
        }

        public bool IsEnabled_btn_Browse
        {
            get
            {
                return _IsEnabled_btn_Browse;
            }
            set
            {
                _IsEnabled_btn_Browse = value;
                raisePropertyChange(nameof(IsEnabled_btn_Browse));
            }
        }

        public bool IsEnabled_btn_Release
        {
            get
            {
                return _IsEnabled_btn_Release;
            }
            set
            {
                _IsEnabled_btn_Release = value;
                raisePropertyChange(nameof(IsEnabled_btn_Release));
            }
        }

        /// <summary>
        /// Enabling is refused while Ischecked_chk_Bulb is true. Disabling is always applied.
        /// </summary>
        public bool IsEnabled_btn_AFRelease
        {
            get
            {
                return _IsEnabled_btn_AFRelease;
            }
            set
            {
                // The test reduces to !value || !Ischecked_chk_Bulb. Example: value true with the
                // bulb box checked leaves the old value in place, though the notification still
                // fires. Value false is stored whatever the bulb state.
                if ((value && !Ischecked_chk_Bulb) || !value)
                {
                    _IsEnabled_btn_AFRelease = value;
                }

                raisePropertyChange(nameof(IsEnabled_btn_AFRelease));
            }
        }

        public bool IsEnabled_Release_Panel
        {
            get
            {
                return _IsEnabled_Release_Panel;
            }
            set
            {
                _IsEnabled_Release_Panel = value;
                raisePropertyChange(nameof(IsEnabled_Release_Panel));
            }
        }

        public bool IsEnabled_Ground_Panel
        {
            get
            {
                return _IsEnabled_Ground_Panel;
            }
            set
            {
                _IsEnabled_Ground_Panel = value;
                raisePropertyChange(nameof(IsEnabled_Ground_Panel));
            }
        }

        public bool IsEnabled_EidtGrid
        {
            get
            {
                return _IsEnabled_EidtGrid;
            }
            set
            {
                _IsEnabled_EidtGrid = value;
                raisePropertyChange(nameof(IsEnabled_EidtGrid));
            }
        }

        /// <summary>
        /// These panel enable flags are stored as given and are not tied to the gate used by the
        /// camera toggles.
        /// </summary>
        public bool IsEnabled_ShutterSpeedPanel
        {
            get { return _IsEnabled_ShutterSpeedPanel; }
            set { _IsEnabled_ShutterSpeedPanel = value; raisePropertyChange(nameof(IsEnabled_ShutterSpeedPanel)); }
        }

        public bool IsEnabled_BluBTimePanel
        {
            get { return _IsEnabled_BluBTimePanel; }
            set { _IsEnabled_BluBTimePanel = value; raisePropertyChange(nameof(IsEnabled_BluBTimePanel)); }
        }

        public bool IsEnabled_PcCameraMode
        {
            get { return _IsEnabled_PcCameraMode; }
            set { _IsEnabled_PcCameraMode = value; raisePropertyChange(nameof(IsEnabled_PcCameraMode)); }
        }
        /// <summary>
        /// The path, cancel flag, name and index for the software selection are plain stored
        /// values. No setter checks them against the others.
        /// </summary>
        public string SelectedSoftwarePath
        {
            get
            {
                return _SelectedSoftwarePath;
            }
            set
            {
                _SelectedSoftwarePath = value;
                raisePropertyChange(nameof(SelectedSoftwarePath));
            }
        }
        public bool IsSelectSoftwareDialogCancelled
        {
            get
            {
                return _IsSelectSoftwareDialogCancelled;
            }
            set
            {
                _IsSelectSoftwareDialogCancelled = value;
                raisePropertyChange(nameof(IsSelectSoftwareDialogCancelled));
            }
        }
        public string SelectedSoftwareName
        {
            get { return _SelectedSoftwareName; }
            set
            {
                _SelectedSoftwareName = value;
                raisePropertyChange(nameof(SelectedSoftwareName));
            }
        }
        /// <summary>
        /// Notifies with a string literal, which must equal the property name for bindings to
        /// SoftwareIndex to refresh.
        /// </summary>
        public int SoftwareIndex
        {
            get { return _SoftwareIndex; }
            set
            {
                _SoftwareIndex = value;
                raisePropertyChange("SoftwareIndex");
            }
        }

        public bool IsEnabled_SoftwareNameDisplay
        {
            get { return _IsEnabled_SoftwareNameDisplay; }
            set { _IsEnabled_SoftwareNameDisplay = value; raisePropertyChange(nameof(IsEnabled_SoftwareNameDisplay)); }
        }

        public bool IsEnabled_ReadFile
        {
            get { return _IsEnabled_ReadFile; }
            set { _IsEnabled_ReadFile = value; raisePropertyChange(nameof(IsEnabled_ReadFile)); }
        }

        public bool IsEnabled_WriteFile
        {
            get { return _IsEnabled_WriteFile; }
            set { _IsEnabled_WriteFile = value; raisePropertyChange(nameof(IsEnabled_WriteFile)); }
        }

        public bool IsEnabled_SettingArea
        {
            get { return _IsEnabled_SettingArea; }
            set { _IsEnabled_SettingArea = value; raisePropertyChange(nameof(IsEnabled_SettingArea)); }
        }

        public bool IsEnabled_ConnectArea
        {
            get { return _IsEnabled_ConnectArea; }
            set { _IsEnabled_ConnectArea = value; raisePropertyChange(nameof(IsEnabled_ConnectArea)); }
        }

        /// <summary>
        /// Stored without side effects. Changing it does not re-run the toggle setters that read
        /// it, so their flags keep the values computed under the old menu state until they are
        /// assigned again.
        /// </summary>
        public bool IsEnabled_Menu
        {
            get { return _IsEnabled_Menu; }
            set { _IsEnabled_Menu = value; raisePropertyChange(nameof(IsEnabled_Menu)); }
        }
        public bool Isenabled_BtnStop
        {
            get
            {
                return _Isenabled_BtnStop;
            }
            set
            {
                _Isenabled_BtnStop = value;
                raisePropertyChange(nameof(Isenabled_BtnStop));
            }
        }
        /// <summary>
        /// Keeps the ISO auto flag in step with the camera's ISOAuto capability. The camera is read
        /// first, and the field changes only when that read succeeds and, where a change is needed,
        /// the write succeeds too.
        /// </summary>
        public bool Ischecked_ISOAutoSensitiity
        {
            get
            {
                return _Ischecked_ISOAutoSensitiity;
            }
            set
            {
                // Saves the previous value before any camera call, so
                // Ischecked_ISOAutoSensitiityCurrent holds the state from before this set even
                // when the read or write below fails.
                Ischecked_ISOAutoSensitiityCurrent = _Ischecked_ISOAutoSensitiity;

                int value1;
                string[] strValue;
                // value1 receives the camera's current ISOAuto setting. strValue is not used after
                // the call.
                getCapResult = bellerioManager.GetCapability(out value1, out strValue, "ISOAuto");
                // A result of 0 is taken as success. On any other result the field is left
                // untouched, but the notification below still fires.
                if ((int)getCapResult == 0)
                {
                    // The camera reports ISOAuto off (value1 is 0). Turning it on writes 1 and
                    // stores true only if the write returns 0. Turning it off stores false without
                    // a camera call.
                    if (!Convert.ToBoolean(value1))
                    {
                        if (value)
                        {
                            if ((int)bellerioManager.SetCapability("ISOAuto", 1u, 0.0d) == 0)
                            {
                                _Ischecked_ISOAutoSensitiity = value;
                            }
                        }
                        else
                        {
                            _Ischecked_ISOAutoSensitiity = false;
                        }
                    }
                    else if (!value || !Convert.ToBoolean(value1))
                    {
                        if ((int)bellerioManager.SetCapability("ISOAuto", 0u, 0.0d) == 0)
                        {
                            _Ischecked_ISOAutoSensitiity = value;
                        }
                    }
                    else if (Convert.ToBoolean(value1))
                    {
                        _Ischecked_ISOAutoSensitiity = true;
                    }
                }
                // Raised in every case, so after a failed write the bound checkbox re-reads the
                // stored value.
                raisePropertyChange(nameof(Ischecked_ISOAutoSensitiity));
            }
        }
        /// <summary>
        /// The ISO auto setter writes here the value it held before its latest assignment. The
        /// property can also be set directly.
        /// </summary>
        public bool Ischecked_ISOAutoSensitiityCurrent
        {
            get
            {
                return _Ischecked_ISOAutoSensitiityCurrent;
            }
            set
            {
                _Ischecked_ISOAutoSensitiityCurrent = value;
                raisePropertyChange(nameof(Ischecked_ISOAutoSensitiityCurrent));
            }
        }
        public bool IsClose_AperaturePanel
        {
            get { return _IsClose_AperaturePanel; }
            set { _IsClose_AperaturePanel = value; raisePropertyChange(nameof(IsClose_AperaturePanel)); }
        }

        public bool IsClose_ISOPanel
        {
            get { return _IsClose_ISOPanel; }
            set { _IsClose_ISOPanel = value; raisePropertyChange(nameof(IsClose_ISOPanel)); }
        }
        /// <summary>
        /// The photograph flag and its Ctrl, Alt and Shift companions are independent fields stored
        /// as given, so any combination of the four can be true at once.
        /// </summary>
        public bool Ischecked_photograph
        {
            get { return _Ischecked_photograph; }
            set { _Ischecked_photograph = value; raisePropertyChange(nameof(Ischecked_photograph)); }
        }

        public bool Ischecked_photograph_Ctrl
        {
            get { return _Ischecked_photograph_Ctrl; }
            set { _Ischecked_photograph_Ctrl = value; raisePropertyChange(nameof(Ischecked_photograph_Ctrl)); }
        }

        public bool Ischecked_photograph_Alt
        {
            get { return _Ischecked_photograph_Alt; }
            set { _Ischecked_photograph_Alt = value; raisePropertyChange(nameof(Ischecked_photograph_Alt)); }
        }

        public bool Ischecked_photograph_Shift
        {
            get { return _Ischecked_photograph_Shift; }
            set { _Ischecked_photograph_Shift = value; raisePropertyChange(nameof(Ischecked_photograph_Shift)); }
        }

        public bool IsEnabled_Bulb
        {
            get
            {
                return _IsEnabled_Bulb;
            }
            set
            {
                _IsEnabled_Bulb = value;
                raisePropertyChange("IsEnabled_Bulb");
            }
        }

        public bool IsEnabled_ISOAutoSensitivity
        {
            get
            {
                return _IsEnabled_ISOAutoSensitivity;
            }
            set
            {
                _IsEnabled_ISOAutoSensitivity = value;
                raisePropertyChange("IsEnabled_ISOAutoSensitivity");
            }
        }

        /// <summary>
        /// Kept as a string, with no parsing or range check here.
        /// </summary>
        public string Ischecked_photograph_Number
        {
            get
            {
                return _Ischecked_photograph_Number;
            }
            set
            {
                _Ischecked_photograph_Number = value;
                raisePropertyChange(nameof(Ischecked_photograph_Number));
            }
        }
        /// <summary>
        /// Notifies with a literal name that must equal the property name for bindings to update.
        /// MainWindow_ReleaseHeight follows the same pattern.
        /// </summary>
        public double MainWindow_Releasewidth
        {
            get
            {
                return _MainWindow_Releasewidth;
            }
            set
            {
                _MainWindow_Releasewidth = value;
                raisePropertyChange("MainWindow_Releasewidth");
            }
        }

        public double MainWindow_ReleaseHeight
        {
            get
            {
                return _MainWindow_ReleaseHeight;
            }
            set
            {
                _MainWindow_ReleaseHeight = value;
                raisePropertyChange("MainWindow_ReleaseHeight");
            }
        }

        /// <summary>
        /// Slider widths are stored as given, with no range check on the double.
        /// </summary>
        public double Exposuresliderwidth
        {
            get
            {
                return _Exposuresliderwidth;
            }
            set
            {
                _Exposuresliderwidth = value;
                raisePropertyChange(nameof(Exposuresliderwidth));
            }
        }

        public double Lightsliderwidth
        {
            get
            {
                return _Lightsliderwidth;
            }
            set
            {
                _Lightsliderwidth = value;
                raisePropertyChange(nameof(Lightsliderwidth));
            }
        }

        /// <summary>
        /// The AF photograph group follows the photograph group above: independent flags plus a
        /// string number, all stored without checks.
        /// </summary>
        public bool Ischecked_AF_photograph
        {
            get { return _Ischecked_AF_photograph; }
            set { _Ischecked_AF_photograph = value; raisePropertyChange(nameof(Ischecked_AF_photograph)); }
        }

        public bool Ischecked_AF_photograph_Ctrl
        {
            get { return _Ischecked_AF_photograph_Ctrl; }
            set { _Ischecked_AF_photograph_Ctrl = value; raisePropertyChange(nameof(Ischecked_AF_photograph_Ctrl)); }
        }

        public bool Ischecked_AF_photograph_Alt
        {
            get { return _Ischecked_AF_photograph_Alt; }
            set { _Ischecked_AF_photograph_Alt = value; raisePropertyChange(nameof(Ischecked_AF_photograph_Alt)); }
        }

        public bool Ischecked_AF_photograph_Shift
        {
            get { return _Ischecked_AF_photograph_Shift; }
            set { _Ischecked_AF_photograph_Shift = value; raisePropertyChange(nameof(Ischecked_AF_photograph_Shift)); }
        }

        public string Ischecked_AF_photograph_Number
        {
            get
            {
                return _Ischecked_AF_photograph_Number;
            }
            set
            {
                _Ischecked_AF_photograph_Number = value;
                raisePropertyChange(nameof(Ischecked_AF_photograph_Number));
            }
        }

        /// <summary>
        /// The video recording group follows the same pattern of four independent flags and a
        /// string number.
        /// </summary>
        public bool Ischecked_VideoRecording
        {
            get { return _Ischecked_VideoRecording; }
            set { _Ischecked_VideoRecording = value; raisePropertyChange(nameof(Ischecked_VideoRecording)); }
        }

        public bool Ischecked_VideoRecording_Ctrl
        {
            get { return _Ischecked_VideoRecording_Ctrl; }
            set { _Ischecked_VideoRecording_Ctrl = value; raisePropertyChange(nameof(Ischecked_VideoRecording_Ctrl)); }
        }
        public bool Ischecked_VideoRecording_Shift
        {
            get { return _Ischecked_VideoRecording_Shift; }
            set { _Ischecked_VideoRecording_Shift = value; raisePropertyChange(nameof(Ischecked_VideoRecording_Shift)); }
        }

        public bool Ischecked_VideoRecording_Alt
        {
            get { return _Ischecked_VideoRecording_Alt; }
            set { _Ischecked_VideoRecording_Alt = value; raisePropertyChange(nameof(Ischecked_VideoRecording_Alt)); }
        }

        public string Ischecked_VideoRecording_Number
        {
            get
            {
                return _Ischecked_VideoRecording_Number;
            }
            set
            {
                _Ischecked_VideoRecording_Number = value;
                raisePropertyChange(nameof(Ischecked_VideoRecording_Number));
            }
        }
        public System.Windows.Media.Brush AF_EllipseColor
        {
            get { return _AF_EllipseColor; }
            set { _AF_EllipseColor = value; raisePropertyChange(nameof(AF_EllipseColor)); }
        }

        /// <summary>
        /// A solid brush whose colour equals #F5F5F5 is ignored while IsDisconnected is true: the
        /// old brush stays and no notification fires. Any other brush, a non-solid brush or null is
        /// stored and announced.
        /// </summary>
        public System.Windows.Media.Brush AF_EllipseStrok
        {
            get { return _AF_EllipseStrok; }
            set
            {
                var solidValue = value as SolidColorBrush;
                // The colour string is parsed on each set, and the comparison is by colour value.
                // A new SolidColorBrush with that colour is therefore caught, not only one
                // particular instance.
                if (solidValue != null
                    && solidValue.Color == (Color)ColorConverter.ConvertFromString("#F5F5F5")
                    && IsDisconnected)
                    return;

                _AF_EllipseStrok = value; raisePropertyChange(nameof(AF_EllipseStrok));
            }
        }

        public System.Windows.Media.Brush AF_fg_Color
        {
            get { return _AF_fg_Color; }
            set { _AF_fg_Color = value; raisePropertyChange(nameof(AF_fg_Color)); }
        }

        /// <summary>
        /// The foreground and background brushes below are stored and announced as given, without
        /// the disconnect check that AF_EllipseStrok applies.
        /// </summary>
        public System.Windows.Media.Brush TxtBlk_ConnectedCName_fgColor
        {
            get
            {
                return _TxtBlk_ConnectedCName_fgColor;
            }
            set
            {
                _TxtBlk_ConnectedCName_fgColor = value;
                raisePropertyChange(nameof(TxtBlk_ConnectedCName_fgColor));
            }
        }
        public System.Windows.Media.Brush TxtBlk_TextModeNon_fgColor
        {
            get
            {
                return _TxtBlk_TextModeNon_fgColor;
            }
            set
            {
                _TxtBlk_TextModeNon_fgColor = value;
                raisePropertyChange(nameof(TxtBlk_TextModeNon_fgColor));
            }
        }

        public System.Windows.Media.Brush RdiBtnMode_fgcolor
        {
            get
            {
                return _RdiBtnMode_fgcolor;
            }
            set
            {
                _RdiBtnMode_fgcolor = value;
                raisePropertyChange(nameof(RdiBtnMode_fgcolor));
            }
        }
        public System.Windows.Media.Brush TxtBlk_AEL_ON_fgcolor
        {
            get
            {
                return _TxtBlk_AEL_ON_fgcolor;
            }
            set
            {
                _TxtBlk_AEL_ON_fgcolor = value;
                raisePropertyChange(nameof(TxtBlk_AEL_ON_fgcolor));
            }
        }
        public System.Windows.Media.Brush TxtBlk_AEL_OFF_fgcolor
        {
            get
            {
                return _TxtBlk_AEL_OFF_fgcolor;
            }
            set
            {
                _TxtBlk_AEL_OFF_fgcolor = value;
                raisePropertyChange(nameof(TxtBlk_AEL_OFF_fgcolor));
            }
        }
        public System.Windows.Media.Brush TxtBlk_IntervalLabel_fgcolor
        {
            get
            {
                return _TxtBlk_IntervalLabel_fgcolor;
            }
            set
            {
                _TxtBlk_IntervalLabel_fgcolor = value;
                raisePropertyChange(nameof(TxtBlk_IntervalLabel_fgcolor));
            }
        }
        public System.Windows.Media.Brush TxtBlk_IntervalValue_fgcolor
        {
            get { return _TxtBlk_IntervalValue_fgcolor; }
            set
            {
                _TxtBlk_IntervalValue_fgcolor = value;
                raisePropertyChange(nameof(TxtBlk_IntervalValue_fgcolor));
            }
        }

        public System.Windows.Media.Brush TxtBlk_Interval_ON_fgcolor
        {
            get { return _TxtBlk_Interval_ON_fgcolor; }
            set
            {
                _TxtBlk_Interval_ON_fgcolor = value;
                raisePropertyChange(nameof(TxtBlk_Interval_ON_fgcolor));
            }
        }

        public System.Windows.Media.Brush TxtBlk_Interval_OFF_fgcolor
        {
            get { return _TxtBlk_Interval_OFF_fgcolor; }
            set
            {
                _TxtBlk_Interval_OFF_fgcolor = value;
                raisePropertyChange(nameof(TxtBlk_Interval_OFF_fgcolor));
            }
        }

        public string TxtBlk_IntervalLabel
        {
            get
            {
                return _TxtBlk_IntervalLabel;
            }
            set
            {
                _TxtBlk_IntervalLabel = value;
                raisePropertyChange(nameof(TxtBlk_IntervalLabel));
            }
        }
        public System.Windows.Media.Brush Bgcolor_SettingGrid
        {
            get
            {
                return _Bgcolor_SettingGrid;
            }
            set
            {
                _Bgcolor_SettingGrid = value;
                raisePropertyChange(nameof(Bgcolor_SettingGrid));
            }
        }

        public System.Windows.Media.Brush Bgcolor_ConnectArea
        {
            get
            {
                return _Bgcolor_ConnectArea;
            }
            set
            {
                _Bgcolor_ConnectArea = value;
                raisePropertyChange(nameof(Bgcolor_ConnectArea));
            }
        }

        public System.Windows.Media.Brush Bgcolor_SettingPanel
        {
            get
            {
                return _Bgcolor_SettingPanel;
            }
            set
            {
                _Bgcolor_SettingPanel = value;
                raisePropertyChange(nameof(Bgcolor_SettingPanel));
            }
        }

        public System.Windows.Media.Brush Bgcolor_OpenClosePanel
        {
            get
            {
                return _Bgcolor_OpenClosePanel;
            }
            set
            {
                _Bgcolor_OpenClosePanel = value;
                raisePropertyChange(nameof(Bgcolor_OpenClosePanel));
            }
        }
        /// <summary>
        /// Setting the release mode text announces it along with three other names, then recomputes
        /// the frame-setting visibility and the release-image flags from it.
        /// </summary>
        public string Txt_ReleaseModeNon
        {
            get { return _Txt_ReleaseModeNon; }
            set
            {
                _Txt_ReleaseModeNon = value;
                raisePropertyChange("Txt_ReleaseModeNon");
                // IsSelfTimerReleaseMode, IsIntervalShootingApplied and
                // IsReleaseModeNoOfShotsFunctional are announced here so their bindings re-read
                // them whenever the mode text changes. The literals must match those property
                // names.
                raisePropertyChange("IsSelfTimerReleaseMode");
                raisePropertyChange("IsIntervalShootingApplied");
                raisePropertyChange("IsReleaseModeNoOfShotsFunctional");

                // Removes every "_Black" substring, and null or empty gives "". Only the second
                // test below uses this stripped name.
                string videoPressName = string.IsNullOrEmpty(Txt_ReleaseModeNon) ? "" : Txt_ReleaseModeNon.Replace("_Black", "");
                // The frame-setting tests use the raw text, so "S_Black" matches neither list and
                // makes the frame setting Visible.
                if (Txt_ReleaseModeNon == "S" ||
                    Txt_ReleaseModeNon == "ReleaseS.png")
                {
                    IsVisible_ReleaseMode_Framesetting = Visibility.Hidden;
                }
                else if (Txt_ReleaseModeNon == "C30" || Txt_ReleaseModeNon == "C120" ||
                   Txt_ReleaseModeNon == "C60" || Txt_ReleaseModeNon == "C15"
                   || Txt_ReleaseModeNon == "CHPriorityFrame" || Txt_ReleaseModeNon == "QuietC")
                {
                    // The listed continuous modes hide the frame setting, just as S does.
                    IsVisible_ReleaseMode_Framesetting = Visibility.Hidden;
                }
                else if (Txt_ReleaseModeNon != "MirrorUp")
                {
                    // "MirrorUp" falls through every branch and leaves the frame-setting
                    // visibility as it was. A null text also reaches this branch and gives
                    // Visible.
                    IsVisible_ReleaseMode_Framesetting = Visibility.Visible;
                }

                // Uses the stripped name, so "L_Black" becomes "L" and matches. Example:
                // "ReleaseH.png" shows the shot count and the titled image, while "C30" takes the
                // else branch.
                if (videoPressName == "ReleaseL.png" || videoPressName == "L" ||
                  videoPressName == "ReleaseH.png" || videoPressName == "H" ||
                  videoPressName == "ReleaseSelfTimer.png" || videoPressName == "SelfTimer")
                {
                    IsReleaseNoOfShotsVisible = true;
                    IsVisible_ReleaseImage_WithTitle = true;
                    IsVisible_ReleaseImage_WithoutTitle = false;
                }
                else
                {
                    // Applied only while the menu is enabled. With the menu disabled, a
                    // non-matching mode leaves all three flags unchanged.
                    if (IsEnabled_Menu)
                    {
                        IsReleaseNoOfShotsVisible = false;
                        IsVisible_ReleaseImage_WithoutTitle = true;
                        IsVisible_ReleaseImage_WithTitle = false;
                    }
                }

            }
        }

        public bool IsReleaseNoOfShotsVisible
        {
            get
            {
                return _IsReleaseNoOfShotsVisible;
            }
            set
            {
                _IsReleaseNoOfShotsVisible = value;
                raisePropertyChange("IsReleaseNoOfShotsVisible");
            }
        }

        public string Txt_btn_AF
        {
            get { return _Txt_btn_AF; }
            set
            {
                _Txt_btn_AF = value;
                raisePropertyChange(nameof(Txt_btn_AF));
            }
        }

        public string Txt_MovieRecordingTime
        {
            get { return _Txt_MovieRecordingTime; }
            set
            {
                _Txt_MovieRecordingTime = value;
                raisePropertyChange(nameof(Txt_MovieRecordingTime));
            }
        }
        /// <summary>
        /// The shortcut modifier and key properties below are stored and announced as given. Any
        /// combination is accepted, including one already held by another pair.
        /// </summary>
        public ModifierKeys EndModifiers
        {
            get { return _EndModifiers; }
            set
            {
                _EndModifiers = value;
                raisePropertyChange(nameof(EndModifiers));
            }
        }
        public ModifierKeys OptionModifiers
        {
            get { return _OptionModifiers; }
            set
            {
                _OptionModifiers = value;
                raisePropertyChange(nameof(OptionModifiers));
            }
        }
        public ModifierKeys VersionModifiers
        {
            get { return _VersionModifiers; }
            set
            {
                _VersionModifiers = value;
                raisePropertyChange(nameof(VersionModifiers));
            }
        }
        public ModifierKeys EnableCameraBodyModifiers
        {
            get { return _EnableCameraBodyModifiers; }
            set
            {
                _EnableCameraBodyModifiers = value;
                raisePropertyChange(nameof(EnableCameraBodyModifiers));
            }
        }
        public ModifierKeys ReadModifiers
        {
            get { return _ReadModifiers; }
            set
            {
                _ReadModifiers = value;
                raisePropertyChange(nameof(ReadModifiers));
            }
        }
        public ModifierKeys WriteModifiers
        {
            get { return _WriteModifiers; }
            set
            {
                _WriteModifiers = value;
                raisePropertyChange(nameof(WriteModifiers));
            }
        }
        public Key Endkey
        {
            get { return _Endkey; }
            set
            {
                _Endkey = value;
                raisePropertyChange(nameof(Endkey));
            }
        }
        public Key Optionkey
        {
            get { return _Optionkey; }
            set
            {
                _Optionkey = value;
                raisePropertyChange(nameof(Optionkey));
            }
        }
        public Key Versionkey
        {
            get { return _Versionkey; }
            set
            {
                _Versionkey = value;
                raisePropertyChange(nameof(Versionkey));
            }
        }
        public Key EnableCameraBodykey
        {
            get { return _EnableCameraBodykey; }
            set
            {
                _EnableCameraBodykey = value;
                raisePropertyChange(nameof(EnableCameraBodykey));
            }
        }
        public Key Helpkey
        {
            get { return _Helpkey; }
            set
            {
                _Helpkey = value;
                raisePropertyChange(nameof(Helpkey));
            }
        }
        public Key Readkey
        {
            get { return _Readkey; }
            set
            {
                _Readkey = value;
                raisePropertyChange(nameof(Readkey));
            }
        }

        public Key Writekey
        {
            get { return _Writekey; }
            set
            {
                _Writekey = value;
                raisePropertyChange(nameof(Writekey));
            }
        }

        /// <summary>
        /// Collapsing the area also sets IsDividerHide to false before this property's own
        /// notification. Expanding leaves IsDividerHide as it is.
        /// </summary>
        public bool IsConnectionAreaExpeded
        {
            get { return _IsConnectionAreaExpeded; }
            set
            {
                _IsConnectionAreaExpeded = value;

                if (!IsConnectionAreaExpeded)
                {
                    IsDividerHide = false;
                }

                raisePropertyChange(nameof(IsConnectionAreaExpeded));
            }
        }

        public bool IsSettingAreaExpeded
        {
            get { return _IsSettingAreaExpeded; }
            set
            {
                _IsSettingAreaExpeded = value; raisePropertyChange(nameof(IsSettingAreaExpeded));
            }
        }

        public bool IsSettingExpanderEnable
        {
            get { return _IsSettingExpanderEnable; }
            set
            {
                _IsSettingExpanderEnable = value;
                raisePropertyChange(nameof(IsSettingExpanderEnable));
            }
        }

        public bool IsConnectionExpanderEnable
        {
            get { return _IsConnectionExpanderEnable; }
            set
            {
                _IsConnectionExpanderEnable = value;
                raisePropertyChange(nameof(IsConnectionExpanderEnable));
            }
        }

        /// <summary>
        /// Notifies with a literal that matches the property name. get_FlashComp uses the same
        /// pattern.
        /// </summary>
        public bool get_ExposureComp
        {
            get { return _get_ExposureComp; }
            set
            {
                _get_ExposureComp = value;
                raisePropertyChange("get_ExposureComp");
            }
        }
        /// <summary>
        /// Unlike most setters here, this one returns early when the value is unchanged, so
        /// repeated assignments raise no notification. ShutterspeedChangedByUser behaves the same
        /// way.
        /// </summary>
        public bool ApertureChangedByUser
        {
            get { return apertureChangedByUser; }
            set
            {
                if (apertureChangedByUser == value) return;
                apertureChangedByUser = value;
                raisePropertyChange(nameof(ApertureChangedByUser));
            }
        }
        public bool ShutterspeedChangedByUser
        {
            get { return shutterspeedChangedByUser; }
            set
            {
                if (shutterspeedChangedByUser == value) return;
                shutterspeedChangedByUser = value;
                raisePropertyChange(nameof(ShutterspeedChangedByUser));
            }
        }
        public bool get_FlashComp
        {
            get { return _get_FlashComp; }
            set
            {
                _get_FlashComp = value;
                raisePropertyChange("get_FlashComp");
            }
        }
        /// <summary>
        /// The camera toggle, the save-media flag and the PC, card and PC-plus-card radio flags are
        /// independent fields. Setting one does not clear the others.
        /// </summary>
        public bool Ischecked_TglBtn_Camera
        {
            get { return _Ischecked_TglBtn_Camera; }
            set
            {
                _Ischecked_TglBtn_Camera = value;
                raisePropertyChange("Ischecked_TglBtn_Camera");
            }
        }
        public bool Ischecked_TglBtn_SaveMedia
        {
            get { return _Ischecked_TglBtn_SaveMedia; }
            set
            {
                _Ischecked_TglBtn_SaveMedia = value;
                raisePropertyChange(nameof(Ischecked_TglBtn_SaveMedia));
            }
        }
        public bool IsChecked_RdiBtn_Pc
        {
            get { return _IsChecked_RdiBtn_Pc; }
            set
            {
                _IsChecked_RdiBtn_Pc = value;
                raisePropertyChange("IsChecked_RdiBtn_Pc");
            }
        }
        public bool IsChecked_RdiBtn_Card
        {
            get
            {
                return _IsChecked_RdiBtn_Card;
            }
            set
            {
                _IsChecked_RdiBtn_Card = value;
                raisePropertyChange("IsChecked_RdiBtn_Card");
            }
        }
        public bool IsChecked_RdiBtn_Pc_Card
        {
            get { return _IsChecked_RdiBtn_Pc_Card; }
            set
            {
                _IsChecked_RdiBtn_Pc_Card = value;
                raisePropertyChange(nameof(IsChecked_RdiBtn_Pc_Card));
            }
        }

        public bool Ischecked_TglBtn_ShutterSpeed
        {
            get { return _Ischecked_TglBtn_ShutterSpeed; }
            set
            {
                _Ischecked_TglBtn_ShutterSpeed = value;
                raisePropertyChange(nameof(Ischecked_TglBtn_ShutterSpeed));
            }
        }

        /// <summary>
        /// Turning AF on is ignored while disconnected: the field stays unchanged and no
        /// notification is raised. Otherwise the value is stored and announced, and only then
        /// passed to SetAFOnOff so it sees the new state. SetAFOnOff runs even when the value did
        /// not change.
        /// </summary>
        public bool Ischecked_btn_AF
        {
            get
            {
                return _Ischecked_btn_AF;
            }
            set
            {
                if (value && IsDisconnected) return;

                _Ischecked_btn_AF = value;
                raisePropertyChange(nameof(Ischecked_btn_AF));

                SetAFOnOff(Ischecked_btn_AF);
            }
        }

        /// <summary>
        /// No disconnect check here. Every assignment is stored, announced and passed to
        /// setContrastAF, including a repeated value.
        /// </summary>
        public bool Ischecked_LView_btn_AF
        {
            get
            {
                return _Ischecked_LView_btn_AF;
            }
            set
            {
                _Ischecked_LView_btn_AF = value;
                raisePropertyChange(nameof(Ischecked_LView_btn_AF));

                setContrastAF(Ischecked_LView_btn_AF);
            }
        }
        #endregion Public properties
    }
}
