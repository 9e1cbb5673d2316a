/*
 * Holds the bindable display state of the camera-control view model as plain properties, each
 * backed by a private field of its own. Most setters store the value and then call
 * raisePropertyChange with the property's own name. A few setters do more. The white-balance path
 * and text setters push their previous value into WBImgPathCurrent, which ignores some values
 * during undo/redo. The grid text setters copy into the Linegrid values, and IsRowHide switches
 * the expander flags. The enable setters for the save-media, exposure-mode, light, shutter-speed
 * and aperture buttons check connection and menu state when they are assigned, so the hyphen
 * Visibility flags and that state must be set before these enable flags.
 */
#region

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NkLoginCLI;
using NXTether.Views;
using System.Windows.Controls;
using System.Resources;
using System.Windows.Resources;

#endregion

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region Visible And Collapsed

        /// <summary>
        /// Starts false. No setter here compares the new value with the stored one, so assigning
        /// the same value again still raises a notification.
        /// </summary>
        private bool _IsTopmost = false;
        public bool IsTopmost
        {
            get { return _IsTopmost; }
            set
            {
                _IsTopmost = value;
                raisePropertyChange("IsTopmost");
            }
        }

        /// <summary>
        /// This field has no initializer, so it starts as Visibility.Visible, the enum's zero
        /// value. The panel therefore shows until something assigns it. The same holds for every
        /// Visibility field below that has no initializer.
        /// </summary>
        private Visibility _IsVisible_GridCameraSelectPanel;
        public Visibility IsVisible_GridCameraSelectPanel
        {
            get { return _IsVisible_GridCameraSelectPanel; }
            set
            {
                _IsVisible_GridCameraSelectPanel = value;
                raisePropertyChange("IsVisible_GridCameraSelectPanel");
            }
        }

        /// <summary>
        /// Any Visibility is stored as given. Hidden keeps the element's layout space, while
        /// Collapsed removes it from layout, so the choice between them affects the surrounding
        /// layout.
        /// </summary>
        private Visibility _IsVisible_SaveMediaSelectPanel;
        public Visibility IsVisible_SaveMediaSelectPanel
        {
            get { return _IsVisible_SaveMediaSelectPanel; }
            set
            {
                _IsVisible_SaveMediaSelectPanel = value;
                raisePropertyChange("IsVisible_SaveMediaSelectPanel");
            }
        }

        /// <summary>
        /// The message area and message panel are separate flags. Neither setter touches the other,
        /// so a caller that wants both to change has to assign both.
        /// </summary>
        private Visibility _IsVisible_MessageArea;
        public Visibility IsVisible_MessageArea
        {
            get { return _IsVisible_MessageArea; }
            set
            {
                _IsVisible_MessageArea = value;
                raisePropertyChange("IsVisible_MessageArea");
            }
        }

        private Visibility _IsVisible_MessagePanel;
        public Visibility IsVisible_MessagePanel
        {
            get { return _IsVisible_MessagePanel; }
            set
            {
                _IsVisible_MessagePanel = value;
                raisePropertyChange("IsVisible_MessagePanel");
            }
        }

        private Visibility _IsVisible_DisabledMsgPanel;
        public Visibility IsVisible_DisabledMsgPanel
        {
            get { return _IsVisible_DisabledMsgPanel; }
            set
            {
                _IsVisible_DisabledMsgPanel = value;
                raisePropertyChange("IsVisible_DisabledMsgPanel");
            }
        }

        /// <summary>
        /// The info, warning and error panels are three independent flags that all start Visible.
        /// Showing one of them alone means collapsing the other two explicitly, because no setter
        /// here hides its siblings.
        /// </summary>
        private Visibility _IsVisible_InfoPanel;
        public Visibility IsVisible_InfoPanel
        {
            get { return _IsVisible_InfoPanel; }
            set
            {
                _IsVisible_InfoPanel = value;
                raisePropertyChange("IsVisible_InfoPanel");
            }
        }

        private Visibility _IsVisible_WarningPanel;
        public Visibility IsVisible_WarningPanel
        {
            get { return _IsVisible_WarningPanel; }
            set
            {
                _IsVisible_WarningPanel = value;
                raisePropertyChange("IsVisible_WarningPanel");
            }
        }

        private Visibility _IsVisible_ErrorPanel;
        public Visibility IsVisible_ErrorPanel
        {
            get { return _IsVisible_ErrorPanel; }
            set
            {
                _IsVisible_ErrorPanel = value;
                raisePropertyChange("IsVisible_ErrorPanel");
            }
        }

        private Visibility _IsVisible_vb_Info;
        public Visibility IsVisible_vb_Info
        {
            get
            {
                return _IsVisible_vb_Info;
            }

            set
            {
                _IsVisible_vb_Info = value;
                raisePropertyChange("IsVisible_vb_Info");
            }
        }

        /// <summary>
        /// A single flag covers the warning-and-error case, separate from the separate warning and
        /// error panel flags above. Changing either panel flag leaves this one as it was.
        /// </summary>
        private Visibility _IsVisible_vb_WarningError;
        public Visibility IsVisible_vb_WarningError
        {
            get
            {
                return _IsVisible_vb_WarningError;
            }

            set
            {
                _IsVisible_vb_WarningError = value;
                raisePropertyChange("IsVisible_vb_WarningError");
            }
        }

        /// <summary>
        /// The close-button flags are stored apart from the message and panel flags. Changing
        /// IsVisible_MessagePanel or any panel flag leaves these values as they were.
        /// </summary>
        private Visibility _IsVisible_butClose;
        public Visibility IsVisible_butClose
        {
            get
            {
                return _IsVisible_butClose;
            }

            set
            {
                _IsVisible_butClose = value;
                raisePropertyChange("IsVisible_butClose");
            }
        }

        private Visibility _IsVisible_BtnWarningClose;
        public Visibility IsVisible_BtnWarningClose
        {
            get
            {
                return _IsVisible_BtnWarningClose;
            }

            set
            {
                _IsVisible_BtnWarningClose = value;
                raisePropertyChange("IsVisible_BtnWarningClose");
            }
        }

        private Visibility _IsVisible_BtnInfoMsgClose;
        public Visibility IsVisible_BtnInfoMsgClose
        {
            get
            {
                return _IsVisible_BtnInfoMsgClose;
            }

            set
            {
                _IsVisible_BtnInfoMsgClose = value;
                raisePropertyChange("IsVisible_BtnInfoMsgClose");
            }
        }

        private Visibility _IsVisible_txt_InfoMessage;
        public Visibility IsVisible_txt_InfoMessage
        {
            get
            {
                return _IsVisible_txt_InfoMessage;
            }

            set
            {
                _IsVisible_txt_InfoMessage = value;
                raisePropertyChange("IsVisible_txt_InfoMessage");
            }
        }

        /// <summary>
        /// This is distinct from Isvisible_ModePanel further down. The two have different backing
        /// fields and different starting values: this one starts Visible and that one starts
        /// Collapsed. Binding to the wrong one shows no error, only the wrong panel state.
        /// </summary>
        private Visibility _IsVisible_Mode_Panel;
        public Visibility IsVisible_Mode_Panel
        {
            get { return _IsVisible_Mode_Panel; }
            set
            {
                _IsVisible_Mode_Panel = value;
                raisePropertyChange("IsVisible_Mode_Panel");
            }
        }

        /// <summary>
        /// This panel starts Visible. The aperture, ISO, WB, exposure-adjust and light-adjust
        /// panels below are initialized to Collapsed instead.
        /// </summary>
        private Visibility _IsVisible_SutterSpeed_Panel;
        public Visibility IsVisible_SutterSpeed_Panel
        {
            get { return _IsVisible_SutterSpeed_Panel; }
            set
            {
                _IsVisible_SutterSpeed_Panel = value;
                raisePropertyChange("IsVisible_SutterSpeed_Panel");
            }
        }

        /// <summary>
        /// The explicit Collapsed initializer means a binding reads Collapsed before any code
        /// assigns the property. Without it the field would start as Visible.
        /// </summary>
        private Visibility _IsVisible_Apeture_Panel = Visibility.Collapsed;
        public Visibility IsVisible_Apeture_Panel
        {
            get { return _IsVisible_Apeture_Panel; }
            set
            {
                _IsVisible_Apeture_Panel = value;
                raisePropertyChange("IsVisible_Apeture_Panel");
            }
        }

        private Visibility _IsVisible_ISO_Panel = Visibility.Collapsed;
        public Visibility IsVisible_ISO_Panel
        {
            get { return _IsVisible_ISO_Panel; }
            set
            {
                _IsVisible_ISO_Panel = value;
                raisePropertyChange("IsVisible_ISO_Panel");
            }
        }

        private Visibility _IsVisible_WB_Panel = Visibility.Collapsed;
        public Visibility IsVisible_WB_Panel
        {
            get { return _IsVisible_WB_Panel; }
            set
            {
                _IsVisible_WB_Panel = value;
                raisePropertyChange("IsVisible_WB_Panel");
            }
        }

        private Visibility _IsVisible_ExposureAdj_Panel = Visibility.Collapsed;
        public Visibility IsVisible_ExposureAdj_Panel
        {
            get { return _IsVisible_ExposureAdj_Panel; }
            set
            {
                _IsVisible_ExposureAdj_Panel = value;
                raisePropertyChange("IsVisible_ExposureAdj_Panel");
            }
        }

        private Visibility _IsVisible_LightAdj_Panel = Visibility.Collapsed;
        public Visibility IsVisible_LightAdj_Panel
        {
            get { return _IsVisible_LightAdj_Panel; }
            set
            {
                _IsVisible_LightAdj_Panel = value;
                raisePropertyChange("IsVisible_LightAdj_Panel");
            }
        }

        /// <summary>
        /// This is a bool, not a Visibility. A binding that targets a Visibility property needs a
        /// converter on the view side for it.
        /// </summary>
        private bool _IsVisible_ReleaseMode_Panel;
        public bool IsVisible_ReleaseMode_Panel
        {
            get { return _IsVisible_ReleaseMode_Panel; }
            set
            {
                _IsVisible_ReleaseMode_Panel = value;
                raisePropertyChange("IsVisible_ReleaseMode_Panel");
            }
        }

        /// <summary>
        /// This bool is independent of the Visibility-typed IsVisible_TxtBlk_WBValue below. Setting
        /// one does not update the other.
        /// </summary>
        private bool _IsVisible_WBValue;

        public bool IsVisible_WBValue
        {
            get { return _IsVisible_WBValue; }
            set
            {
                _IsVisible_WBValue = value;
                raisePropertyChange("IsVisible_WBValue");
            }
        }

        /// <summary>
        /// At start the plain WB value text is Visible and the hyphen variant below is Collapsed.
        /// Switching between them means assigning both properties, since neither setter flips its
        /// counterpart.
        /// </summary>
        private Visibility _IsVisible_TxtBlk_WBValue = Visibility.Visible;

        public Visibility IsVisible_TxtBlk_WBValue
        {
            get { return _IsVisible_TxtBlk_WBValue; }
            set
            {
                _IsVisible_TxtBlk_WBValue = value;
                raisePropertyChange("IsVisible_TxtBlk_WBValue");
            }
        }

        private Visibility _IsVisible_TxtBlk_WBValue_WithHyphen =Visibility.Collapsed;

        public Visibility IsVisible_TxtBlk_WBValue_WithHyphen
        {
            get { return _IsVisible_TxtBlk_WBValue_WithHyphen; }
            set
            {
                _IsVisible_TxtBlk_WBValue_WithHyphen = value;
                raisePropertyChange("IsVisible_TxtBlk_WBValue_WithHyphen");
            }
        }

        private Visibility _IsVisible_IntervalMode_Panel;

        public Visibility IsVisible_IntervalMode_Panel
        {
            get { return _IsVisible_IntervalMode_Panel; }
            set
            {
                _IsVisible_IntervalMode_Panel = value;
                raisePropertyChange("IsVisible_IntervalMode_Panel");
            }
        }

        private Visibility _IsVisible_AEL_Panel;

        public Visibility IsVisible_AEL_Panel
        {
            get { return _IsVisible_AEL_Panel; }
            set
            {
                _IsVisible_AEL_Panel = value;
                raisePropertyChange("IsVisible_AEL_Panel");
            }
        }

        /// <summary>
        /// This is a separate field from IsVisible_InfoPanel despite the similar name. Each has its
        /// own notification name.
        /// </summary>
        private Visibility _IsVisible_Infomation_Panel;
        public Visibility IsVisible_Infomation_Panel
        {
            get { return _IsVisible_Infomation_Panel; }
            set
            {
                _IsVisible_Infomation_Panel = value;
                raisePropertyChange("IsVisible_Infomation_Panel");
            }
        }

        /// <summary>
        /// This is independent of Isvisible_SettingVisible, which starts Collapsed, while this one
        /// starts Visible.
        /// </summary>
        private Visibility _IsVisible_SettingPanel;
        public Visibility IsVisible_SettingPanel
        {
            get { return _IsVisible_SettingPanel; }
            set
            {
                _IsVisible_SettingPanel = value;
                raisePropertyChange("IsVisible_SettingPanel");
            }
        }

        /// <summary>
        /// The not-connected and connected flags both start Visible and are not linked. Until code
        /// collapses one of them, bindings to both show their elements at the same time.
        /// </summary>
        private Visibility _IsVisible_NonConnetedCamera;
        public Visibility IsVisible_NonConnetedCamera
        {
            get { return _IsVisible_NonConnetedCamera; }
            set
            {
                _IsVisible_NonConnetedCamera = value;
                raisePropertyChange("IsVisible_NonConnetedCamera");
            }
        }

        private Visibility _IsVisible_HaveConnetedCamera;
        public Visibility IsVisible_HaveConnetedCamera
        {
            get { return _IsVisible_HaveConnetedCamera; }
            set
            {
                _IsVisible_HaveConnetedCamera = value;
                raisePropertyChange("IsVisible_HaveConnetedCamera");
            }
        }

        /// <summary>
        /// At start the capacity flag is Collapsed and the Middle and Small flags are Collapsed.
        /// Isvisible_BatteryFull has no initializer, so it is the only battery-level flag that
        /// begins Visible.
        /// </summary>
        private Visibility _Isvisible_BatteryCapacity = Visibility.Collapsed;
        public Visibility Isvisible_BatteryCapacity
        {
            get { return _Isvisible_BatteryCapacity; }
            set
            {
                _Isvisible_BatteryCapacity = value;
                raisePropertyChange("Isvisible_BatteryCapacity");
            }
        }

        private Visibility _Isvisible_BatteryFull;
        public Visibility Isvisible_BatteryFull
        {
            get { return _Isvisible_BatteryFull; }
            set
            {
                _Isvisible_BatteryFull = value;
                raisePropertyChange("Isvisible_BatteryFull");
            }
        }

        private Visibility _Isvisible_BatteryMiddle = Visibility.Collapsed;
        public Visibility Isvisible_BatteryMiddle
        {
            get { return _Isvisible_BatteryMiddle; }
            set
            {
                _Isvisible_BatteryMiddle = value;
                raisePropertyChange("Isvisible_BatteryMiddle");
            }
        }

        private Visibility _Isvisible_BatterySmall = Visibility.Collapsed;
        public Visibility Isvisible_BatterySmall
        {
            get { return _Isvisible_BatterySmall; }
            set
            {
                _Isvisible_BatterySmall = value;
                raisePropertyChange("Isvisible_BatterySmall");
            }
        }

        /// <summary>
        /// This one starts Collapsed, unlike IsVisible_Mode_Panel, which starts Visible.
        /// </summary>
        private Visibility _Isvisible_ModePanel = Visibility.Collapsed;
        public Visibility Isvisible_ModePanel
        {
            get { return _Isvisible_ModePanel; }
            set
            {
                _Isvisible_ModePanel = value;
                raisePropertyChange("Isvisible_ModePanel");
            }
        }

        private Visibility _IsVisibleWindow;
        public Visibility IsVisibleWindow
        {
            get
            {
                return _IsVisibleWindow;
            }

            set
            {
                _IsVisibleWindow = value;
                raisePropertyChange("IsVisibleWindow");
            }
        }
        private Visibility _Isvisible_SettingVisible= Visibility.Collapsed;
        public Visibility Isvisible_SettingVisible
        {
            get
            {
                return _Isvisible_SettingVisible;
            }

            set
            {
                _Isvisible_SettingVisible = value;
                raisePropertyChange("Isvisible_SettingVisible");
            }
        }

        /// <summary>
        /// No setter in this class part reads this hyphen flag. It only feeds its own binding.
        /// </summary>
        private Visibility _Isvisible_TxtBlk_ISO_Value_Hyphen;

        public Visibility Isvisible_TxtBlk_ISO_Value_Hyphen
        {
            get { return _Isvisible_TxtBlk_ISO_Value_Hyphen; }
            set
            {
                _Isvisible_TxtBlk_ISO_Value_Hyphen = value;
                raisePropertyChange("Isvisible_TxtBlk_ISO_Value_Hyphen");
            }
        }

        private Visibility _IsVisible_TxtBlk_WBLabel;

        public Visibility IsVisible_TxtBlk_WBLabel
        {
            get { return _IsVisible_TxtBlk_WBLabel; }
            set
            {
                _IsVisible_TxtBlk_WBLabel = value;
                raisePropertyChange("IsVisible_TxtBlk_WBLabel");
            }
        }

        private Visibility _Isvisible_TxtBlk_ISOLabel;

        public Visibility Isvisible_TxtBlk_ISOLabel
        {
            get { return _Isvisible_TxtBlk_ISOLabel; }
            set
            {
                _Isvisible_TxtBlk_ISOLabel = value;
                raisePropertyChange("Isvisible_TxtBlk_ISOLabel");
            }
        }

        private Visibility _IsVisible_TxtBlk_AELLabel;

        public Visibility IsVisible_TxtBlk_AELLabel
        {
            get { return _IsVisible_TxtBlk_AELLabel; }
            set
            {
                _IsVisible_TxtBlk_AELLabel = value;
                raisePropertyChange("IsVisible_TxtBlk_AELLabel");
            }
        }

        private Visibility _IsVisible_TxtBlk_IntervalLabel;
        public Visibility IsVisible_TxtBlk_IntervalLabel
        {
            get { return _IsVisible_TxtBlk_IntervalLabel; }
            set
            {
                _IsVisible_TxtBlk_IntervalLabel = value;
                raisePropertyChange("IsVisible_TxtBlk_IntervalLabel");
            }
        }

        /// <summary>
        /// The interval and AEL disconnect texts have their own flags. The label flags above are
        /// not changed when these are set.
        /// </summary>
        private Visibility _IsVisible_TxtBlk_Interval_Disconnect;
        public Visibility IsVisible_TxtBlk_Interval_Disconnect
        {
            get { return _IsVisible_TxtBlk_Interval_Disconnect; }
            set
            {
                _IsVisible_TxtBlk_Interval_Disconnect = value;
                raisePropertyChange("IsVisible_TxtBlk_Interval_Disconnect");
            }
        }
        private Visibility _IsVisible_TxtBlk_AEL_Disconnect;
        public Visibility IsVisible_TxtBlk_AEL_Disconnect
        {
            get { return _IsVisible_TxtBlk_AEL_Disconnect; }
            set
            {
                _IsVisible_TxtBlk_AEL_Disconnect = value;
                raisePropertyChange("IsVisible_TxtBlk_AEL_Disconnect");
            }
        }
        private Visibility _IsVisible_ExpoImage;
        public Visibility IsVisible_ExpoImage
        {
            get { return _IsVisible_ExpoImage; }
            set
            {
                _IsVisible_ExpoImage = value;
                raisePropertyChange("IsVisible_ExpoImage");
            }
        }
        /// <summary>
        /// The exposure-value hyphen flag has no initializer and starts Visible. No enable setter
        /// here reads it.
        /// </summary>
        private Visibility _IsVisible_TxtBlk_ExposureValue_WithHyphen;
        public Visibility IsVisible_TxtBlk_ExposureValue_WithHyphen
        {
            get { return _IsVisible_TxtBlk_ExposureValue_WithHyphen; }
            set
            {
                _IsVisible_TxtBlk_ExposureValue_WithHyphen = value;
                raisePropertyChange("IsVisible_TxtBlk_ExposureValue_WithHyphen");
            }
        }

        private Visibility _IsVisible_FlashCompImage;
        public Visibility IsVisible_FlashCompImage
        {
            get { return _IsVisible_FlashCompImage; }
            set
            {
                _IsVisible_FlashCompImage = value;
                raisePropertyChange("IsVisible_FlashCompImage");
            }
        }

        /// <summary>
        /// IsEnabled_LightBtn_Mode reads this flag as a gate. While it is Visible, including its
        /// starting state, every assignment to that enable property is dropped. It has to be set to
        /// Collapsed first.
        /// </summary>
        private Visibility _IsVisible_TxtBlk_FlashComp_WithHyphen;
        public Visibility IsVisible_TxtBlk_FlashComp_WithHyphen
        {
            get { return _IsVisible_TxtBlk_FlashComp_WithHyphen; }
            set
            {
                _IsVisible_TxtBlk_FlashComp_WithHyphen = value;
                raisePropertyChange("IsVisible_TxtBlk_FlashComp_WithHyphen");
            }
        }

        private Visibility _IsVisible_TxtBlk_Release_Disconnect;
        public Visibility IsVisible_TxtBlk_Release_Disconnect
        {
            get
            {
                return _IsVisible_TxtBlk_Release_Disconnect;
            }

            set
            {
                _IsVisible_TxtBlk_Release_Disconnect = value;
                raisePropertyChange("IsVisible_TxtBlk_Release_Disconnect");
            }
        }

        private Visibility _IsVisible_TxtBlk_ApetureValue2;

        public Visibility IsVisible_TxtBlk_ApetureValue2
        {
            get { return _IsVisible_TxtBlk_ApetureValue2; }
            set
            {
                _IsVisible_TxtBlk_ApetureValue2 = value;
                raisePropertyChange("IsVisible_TxtBlk_ApetureValue2");
            }
        }

        private Visibility _Isvisible_TxtBlk_ShutterSpeed_Value;
        public Visibility Isvisible_TxtBlk_ShutterSpeed_Value
        {
            get { return _Isvisible_TxtBlk_ShutterSpeed_Value; }
            set
            {
                _Isvisible_TxtBlk_ShutterSpeed_Value = value;
                raisePropertyChange("Isvisible_TxtBlk_ShutterSpeed_Value");
            }
        }

        /// <summary>
        /// IsEnabled_TglBtn_Apeture reads this flag. It starts Visible, so aperture-enable
        /// assignments store nothing until this is set to Collapsed.
        /// </summary>
        private Visibility _Isvisible_TxtBlk_Aperature_Value_Hyphen;

        public Visibility Isvisible_TxtBlk_Aperature_Value_Hyphen
        {
            get { return _Isvisible_TxtBlk_Aperature_Value_Hyphen; }
            set
            {
                _Isvisible_TxtBlk_Aperature_Value_Hyphen = value;
                raisePropertyChange("Isvisible_TxtBlk_Aperature_Value_Hyphen");
            }
        }

        /// <summary>
        /// IsEnabled_TglBtn_ShutterSpeed reads this flag with the same rule: the enable flag only
        /// changes once this is Collapsed.
        /// </summary>
        private Visibility _Isvisible_TxtBlk_ShutterSpeed_Value_Hyphen;

        public Visibility Isvisible_TxtBlk_ShutterSpeed_Value_Hyphen
        {
            get { return _Isvisible_TxtBlk_ShutterSpeed_Value_Hyphen; }
            set
            {
                _Isvisible_TxtBlk_ShutterSpeed_Value_Hyphen = value;
                raisePropertyChange("Isvisible_TxtBlk_ShutterSpeed_Value_Hyphen");
            }
        }

        /// <summary>
        /// IsEnabled_TglBtn_Mode reads this flag. It starts Visible, so that setter only raises a
        /// notification and keeps the old value until this becomes Collapsed.
        /// </summary>
        private Visibility _Isvisible_TxtBlk_Mode_Hyphen;
        public Visibility Isvisible_TxtBlk_Mode_Hyphen
        {
            get { return _Isvisible_TxtBlk_Mode_Hyphen; }
            set
            {
                _Isvisible_TxtBlk_Mode_Hyphen = value;
                raisePropertyChange("Isvisible_TxtBlk_Mode_Hyphen");
            }
        }

        private Visibility _Isvisible_TxtBlk_Mode;
        public Visibility Isvisible_TxtBlk_Mode
        {
            get
            {
                return _Isvisible_TxtBlk_Mode;
            }

            set
            {
                _Isvisible_TxtBlk_Mode = value;
                raisePropertyChange("Isvisible_TxtBlk_Mode");
            }
        }

        /// <summary>
        /// The sModeDlg_ flags form a separate set from IsVisible_Mode_Panel,
        /// IsVisible_SutterSpeed_Panel, IsVisible_Apeture_Panel and IsVisible_ISO_Panel. Assigning
        /// one set never changes the other. All four of these start Visible, while some of the
        /// matching main-panel flags start Collapsed.
        /// </summary>
        private Visibility _sModeDlg_IsVisible_Mode_Panel;
        public Visibility sModeDlg_IsVisible_Mode_Panel
        {
            get { return _sModeDlg_IsVisible_Mode_Panel; }
            set
            {
                _sModeDlg_IsVisible_Mode_Panel = value;
                raisePropertyChange("sModeDlg_IsVisible_Mode_Panel");
            }
        }

        private Visibility _sModeDlg_IsVisible_SutterSpeed_Panel;
        public Visibility sModeDlg_IsVisible_SutterSpeed_Panel
        {
            get { return _sModeDlg_IsVisible_SutterSpeed_Panel; }
            set
            {
                _sModeDlg_IsVisible_SutterSpeed_Panel = value;
                raisePropertyChange("sModeDlg_IsVisible_SutterSpeed_Panel");
            }
        }

        private Visibility _sModeDlg_IsVisible_Apeture_Panel;
        public Visibility sModeDlg_IsVisible_Apeture_Panel
        {
            get { return _sModeDlg_IsVisible_Apeture_Panel; }
            set
            {
                _sModeDlg_IsVisible_Apeture_Panel = value;
                raisePropertyChange("sModeDlg_IsVisible_Apeture_Panel");
            }
        }

        private Visibility _sModeDlg_IsVisible_ISO_Panel;
        public Visibility sModeDlg_IsVisible_ISO_Panel
        {
            get { return _sModeDlg_IsVisible_ISO_Panel; }
            set
            {
                _sModeDlg_IsVisible_ISO_Panel = value;
                raisePropertyChange("sModeDlg_IsVisible_ISO_Panel");
            }
        }

        /// <summary>
        /// This starts Collapsed.
        /// </summary>
        private Visibility _Isvisible_TxtBlk_TextModeNon = Visibility.Collapsed;
        public Visibility Isvisible_TxtBlk_TextModeNon
        {
            get { return _Isvisible_TxtBlk_TextModeNon; }
            set
            {
                _Isvisible_TxtBlk_TextModeNon = value;
                raisePropertyChange("Isvisible_TxtBlk_TextModeNon");
            }
        }

        /// <summary>
        /// The five cnv_Battery flags are independent and all start Visible. No code here derives
        /// them from one level value, so whatever sets a level has to assign each of the five
        /// itself.
        /// </summary>
        private Visibility _cnv_Battery_1;
        public Visibility cnv_Battery_1
        {
            get { return _cnv_Battery_1; }
            set
            {
                _cnv_Battery_1 = value;
                raisePropertyChange("cnv_Battery_1");
            }
        }

        private Visibility _cnv_Battery_2;
        public Visibility cnv_Battery_2
        {
            get { return _cnv_Battery_2; }
            set
            {
                _cnv_Battery_2 = value;
                raisePropertyChange("cnv_Battery_2");
            }
        }

        private Visibility _cnv_Battery_3;
        public Visibility cnv_Battery_3
        {
            get { return _cnv_Battery_3; }
            set
            {
                _cnv_Battery_3 = value;
                raisePropertyChange("cnv_Battery_3");
            }
        }

        private Visibility _cnv_Battery_4;
        public Visibility cnv_Battery_4
        {
            get { return _cnv_Battery_4; }
            set
            {
                _cnv_Battery_4 = value;
                raisePropertyChange("cnv_Battery_4");
            }
        }

        private Visibility _cnv_Battery_5;
        public Visibility cnv_Battery_5
        {
            get { return _cnv_Battery_5; }
            set
            {
                _cnv_Battery_5 = value;
                raisePropertyChange("cnv_Battery_5");
            }
        }

        private Visibility _IsVisible_MovieRecordingMode;
        public Visibility IsVisible_MovieRecordingMode
        {
            get { return _IsVisible_MovieRecordingMode; }
            set
            {
                _IsVisible_MovieRecordingMode = value;
                raisePropertyChange("IsVisible_MovieRecordingMode");
            }
        }

        private Visibility _IsVisible_ReleaseMode_Framesetting;
        public Visibility IsVisible_ReleaseMode_Framesetting
        {
            get { return _IsVisible_ReleaseMode_Framesetting; }
            set
            {
                _IsVisible_ReleaseMode_Framesetting = value;
                raisePropertyChange("IsVisible_ReleaseMode_Framesetting");
            }
        }

        /// <summary>
        /// Disabled is set explicitly. Unlike Hidden, it also stops the content from scrolling in
        /// that direction, not only the bar from showing.
        /// </summary>
        private ScrollBarVisibility _IsVisible_Scrollbar = ScrollBarVisibility.Disabled;
        public ScrollBarVisibility IsVisible_Scrollbar
        {
            get { return _IsVisible_Scrollbar; }
            set
            {
                _IsVisible_Scrollbar = value;
                raisePropertyChange("IsVisible_Scrollbar");
            }
        }
        /// <summary>
        /// This is a bool like IsVisible_SoundButton further down. The two are separate fields, and
        /// setting one does not notify for the other.
        /// </summary>
        private bool _IsVisible_MuteButton;
        public bool IsVisible_MuteButton
        {
            get { return _IsVisible_MuteButton; }
            set
            {
                _IsVisible_MuteButton = value;
                raisePropertyChange("IsVisible_MuteButton");
            }
        }
        #endregion

        #region Value

        /// <summary>
        /// The setter runs in a fixed order: it hands the previous path to WBImgPathCurrent, stores
        /// the new path, then notifies. On the first assignment the field is null, so nothing is
        /// handed on. Example: the path is "a.png" and "b.png" is assigned. WBImgPathCurrent
        /// receives "a.png", subject to its own undo/redo check, and the property then returns
        /// "b.png".
        /// </summary>
        string _WBImgPath;
        public string WBImgPath
        {
            get
            {
                return _WBImgPath;
            }
            set
            {
                // Null or empty previous values are not passed on, so WBImgPathCurrent keeps
                // whatever it last held.
                if (!string.IsNullOrEmpty(_WBImgPath))
                {
                    WBImgPathCurrent = _WBImgPath;
                }
                _WBImgPath = value;
                raisePropertyChange("WBImgPath");
            }
        }



        /// <summary>
        /// This setter writes into the same WBImgPathCurrent slot as the WBImgPath setter, but it
        /// hands over the previous mode text rather than a path. Whichever of the two setters ran
        /// last decides what WBImgPathCurrent holds.
        /// </summary>
        private string _Txt_WBModeText;
        public string Txt_WBModeText
        {
            get
            {

                return _Txt_WBModeText;
            }
            set
            {
                if (!string.IsNullOrEmpty(_Txt_WBModeText))
                {
                    WBImgPathCurrent = _Txt_WBModeText;
                }
                _Txt_WBModeText = value;
                raisePropertyChange("Txt_WBModeText");

                // The comment and show-comment properties are notified together with the text.
                // Bindings to them then re-read after every text change, even though neither is
                // assigned here.
                raisePropertyChange("WhiteBalanceComment");
                raisePropertyChange("ShowWhiteBalanceComment");


                // The icon is cleared only when the new text has visible characters. Null, empty
                // or whitespace-only text leaves WhiteBalanceIcon as it was before
                // UpdateWhiteBalanceDisplay runs.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    WhiteBalanceIcon = null;
                }

                // This is called last, after the text is stored and the icon reset, so it sees the
                // new text and the cleared icon.
                UpdateWhiteBalanceDisplay();
            }
        }

        private string _WBImgPathCurrent;

        /// <summary>
        /// Neither branch of this setter raises a change notification, so bindings to
        /// WBImgPathCurrent are not told about new values. Outside undo/redo, or when WB_Array is
        /// empty, every value is stored.
        /// </summary>
        public string WBImgPathCurrent
        {
            get { return _WBImgPathCurrent; }
            set
            {
                //Undo/Redo中は、WB_Arrayで最初に値の入っている要素と
                //同じ値ならば更新しない

                if (ActionUndoRedo && WB_Array.Length != 0)
                {
                    // FirstOrDefault skips null and empty entries. If every entry is null or empty
                    // it yields null, and then the comparison below is false and the value is
                    // stored. Example: for WB_Array {"", "a.png", "b.png"} this gives "a.png".
                    var firstnotemptyvalue = WB_Array.FirstOrDefault(x => !string.IsNullOrEmpty(x));
                    // Continuing the example, assigning "a.png" during undo/redo returns here and
                    // keeps the old value. Assigning "b.png" is stored.
                    if (value.Equals(firstnotemptyvalue))
                    {
                        return;
                    }
                }
                _WBImgPathCurrent = value;
                return;
            }
        }

        private string _LiveViewImgPath;
        public string LiveViewImgPath
        {
            get
            {
                return _LiveViewImgPath;
            }
            set
            {
                _LiveViewImgPath = value;
                raisePropertyChange("LiveViewImgPath");
            }
        }

        private bool _IsEnableLiveView;
        public bool IsEnableLiveView
        {
            get
            {
                return _IsEnableLiveView;
            }
            set
            {
                _IsEnableLiveView = value;
                raisePropertyChange("IsEnableLiveView");
            }
        }

        /// <summary>
        /// Linegrid_Col is assigned first, so its notification fires before the one for
        /// Txt_GridCol. The copy only goes one way: assigning Linegrid_Col directly leaves
        /// Txt_GridCol unchanged.
        /// </summary>
        private string _Txt_GridCol;
        public string Txt_GridCol
        {
            get { return _Txt_GridCol; }
            set
            {
                Linegrid_Col = value;
                _Txt_GridCol = value;
                raisePropertyChange("Txt_GridCol");
            }
        }
        /// <summary>
        /// This follows the same order and the same one-way copy as Txt_GridCol, here into
        /// Linegrid_row.
        /// </summary>
        private string _Txt_GridRow;
        public string Txt_GridRow
        {
            get { return _Txt_GridRow; }
            set
            {
                Linegrid_row = value;
                _Txt_GridRow = value;
                raisePropertyChange("Txt_GridRow");
            }
        }

        private string _Linegrid_Col;
        public string Linegrid_Col
        {
            get { return _Linegrid_Col; }
            set
            {

                _Linegrid_Col = value;
                raisePropertyChange("Linegrid_Col");
            }
        }
        private string _Linegrid_row;
        public string Linegrid_row
        {
            get { return _Linegrid_row; }
            set
            {
                _Linegrid_row = value;
                raisePropertyChange("Linegrid_row");
            }
        }
        /// <summary>
        /// The colour is kept as a string with no parsing or check. Anything it is bound to has to
        /// accept that text form.
        /// </summary>
        private string _gridLineColor;
        public string GridLineColor
        {
            get { return _gridLineColor; }
            set
            {

                _gridLineColor = value;
                raisePropertyChange("GridLineColor");
            }
        }


        /// <summary>
        /// No range check is applied, so zero or negative thicknesses are stored and passed on as
        /// given.
        /// </summary>
        private int _lineThickness;
        public int LineThickness
        {
            get { return _lineThickness; }
            set
            {

                _lineThickness = value;

                raisePropertyChange("LineThickness");
            }
        }
        private bool _IsVisible_SoundButton;
        public bool IsVisible_SoundButton
        {
            get
            {
                return _IsVisible_SoundButton;
            }

            set
            {
                _IsVisible_SoundButton = value;
                raisePropertyChange("IsVisible_SoundButton");
            }
        }
        /// <summary>
        /// The expander flags are assigned before IsRowHide's own notification. Anything reacting
        /// to IsRowHide therefore already sees the expanders in their new state. Example: setting
        /// true makes both IsConnectionExpanderEnable and IsSettingExpanderEnable false.
        /// </summary>
        private bool _IsRowHide;
        public bool IsRowHide
        {
            get { return _IsRowHide; }
            set
            {
                _IsRowHide = value;
                //行の表示状態に合わせてExpanderの有効・無効を切り替える
                if (IsRowHide)
                {
                    IsConnectionExpanderEnable = false;
                    IsSettingExpanderEnable = false;
                }
                else
                {
                    IsConnectionExpanderEnable = true;
                    IsSettingExpanderEnable = true;
                }

                raisePropertyChange("IsRowHide");
            }
        }

        private bool _IsDividerHide;

        public bool IsDividerHide
        {
            get { return _IsDividerHide; }
            set
            {
                _IsDividerHide = value;
                raisePropertyChange("IsDividerHide");
            }
        }


        /// <summary>
        /// The without-title image starts true and the with-title image starts false. The two flags
        /// are not linked, so changing which image shows means assigning both.
        /// </summary>
        bool _IsVisible_ReleaseImage_WithoutTitle = true;
        bool _IsVisible_ReleaseImage_WithTitle;

        public bool IsVisible_ReleaseImage_WithoutTitle
        {
            get { return _IsVisible_ReleaseImage_WithoutTitle; }
            set
            {
                _IsVisible_ReleaseImage_WithoutTitle = value;
                raisePropertyChange("IsVisible_ReleaseImage_WithoutTitle");
            }
        }

        public bool IsVisible_ReleaseImage_WithTitle
        {
            get { return _IsVisible_ReleaseImage_WithTitle; }
            set
            {
                _IsVisible_ReleaseImage_WithTitle = value;
                raisePropertyChange("IsVisible_ReleaseImage_WithTitle");
            }
        }

        /// <summary>
        /// These text properties store any string, including null, and notify unconditionally.
        /// </summary>
        private string _Txt_DoNothing;
        public string Txt_DoNothing
        {
            get { return _Txt_DoNothing; }
            set
            {
                _Txt_DoNothing = value;
                raisePropertyChange("Txt_DoNothing");
            }
        }

        private string _TxtOnOff;
        public string TxtOnOff
        {
            get { return _TxtOnOff; }
            set
            {
                _TxtOnOff = value;
                raisePropertyChange("TxtOnOff");
            }
        }

        private string _Txt_SelectApp;
        public string Txt_SelectApp
        {
            get { return _Txt_SelectApp; }
            set
            {
                _Txt_SelectApp = value;
                raisePropertyChange("Txt_SelectApp");
            }
        }

        /// <summary>
        /// The scale is stored without clamping. Zero or negative values reach the binding as they
        /// are.
        /// </summary>
        private int _viewScale;
        public int viewScale
        {
            get { return _viewScale; }
            set { _viewScale = value; raisePropertyChange("viewScale"); }
        }

        /// <summary>
        /// Language and Region are stored as plain strings with no check against any list.
        /// </summary>
        private string _Language;
        public string Language
        {
            get { return _Language; }
            set { _Language = value; raisePropertyChange("Language"); }
        }

        private string _Region;
        public string Region
        {
            get { return _Region; }
            set { _Region = value; raisePropertyChange("Region"); }
        }

        /// <summary>
        /// The number, date and date-time grids are three unlinked flags that all start Visible.
        /// Showing one alone requires collapsing the other two.
        /// </summary>
        private Visibility _Isvisible_Grd_NameSettings_Number;
        public Visibility Isvisible_Grd_NameSettings_Number
        {
            get { return _Isvisible_Grd_NameSettings_Number; }
            set
            {
                _Isvisible_Grd_NameSettings_Number = value;
                raisePropertyChange("Isvisible_Grd_NameSettings_Number");
            }
        }

        private Visibility _Isvisible_Grd_NameSettings_Date;
        public Visibility Isvisible_Grd_NameSettings_Date
        {
            get { return _Isvisible_Grd_NameSettings_Date; }
            set
            {
                _Isvisible_Grd_NameSettings_Date = value;
                raisePropertyChange("Isvisible_Grd_NameSettings_Date");
            }
        }

        private Visibility _Isvisible_Grd_NameSettings_DateTime;
        public Visibility Isvisible_Grd_NameSettings_DateTime
        {
            get { return _Isvisible_Grd_NameSettings_DateTime; }
            set
            {
                _Isvisible_Grd_NameSettings_DateTime = value;
                raisePropertyChange("Isvisible_Grd_NameSettings_DateTime");
            }
        }

        /// <summary>
        /// Key defaults to Key.None and ModifierKeys to None. A key and its modifiers live in
        /// separate properties, so a full shortcut needs both KeyValue and ModifierValue assigned.
        /// </summary>
        private Key _KeyValue;
        public Key KeyValue
        {
            get { return _KeyValue; }
            set
            {
                _KeyValue = value;
                raisePropertyChange("KeyValue");
            }
        }

        /// <summary>
        /// The NumKey variants are separate from the main-keyboard keys above and below. The
        /// explicit Key.None initializers match the default these fields would have anyway.
        /// </summary>
        private Key _KeyValueNumkey;
        public Key KeyValueNumkey
        {
            get { return _KeyValueNumkey; }
            set
            {
                _KeyValueNumkey = value;
                raisePropertyChange("KeyValueNumkey");
            }
        }
        private Key _AFPhotographyKeyNumKey = Key.None;
        public Key AFPhotographyKeyNumKey
        {
            get { return _AFPhotographyKeyNumKey; }
            set
            {
                _AFPhotographyKeyNumKey = value;
                raisePropertyChange("AFPhotographyKeyNumKey");
            }
        }
        private Key _VideoRecordingKeyNumKey = Key.None;
        public Key VideoRecordingKeyNumKey
        {
            get { return _VideoRecordingKeyNumKey; }
            set
            {
                _VideoRecordingKeyNumKey = value;
                raisePropertyChange("VideoRecordingKeyNumKey");
            }
        }

        private ModifierKeys _ModifierValue;
        public ModifierKeys ModifierValue
        {
            get { return _ModifierValue; }
            set
            {
                _ModifierValue = value;
                raisePropertyChange("ModifierValue");
            }
        }

       
        /// <summary>
        /// ModifierKeys is a flags enum, so a combination such as Control and Shift fits in one
        /// value. Setting the key does not notify for the modifiers, or the other way round.
        /// </summary>
        private Key _AFPhotographyKey;
        public Key AFPhotographyKey
        {
            get { return _AFPhotographyKey; }
            set
            {
                _AFPhotographyKey = value;
                raisePropertyChange("AFPhotographyKey");
            }
        }
        private ModifierKeys _AFPhotographyModifiers;
        public ModifierKeys AFPhotographyModifiers
        {
            get { return _AFPhotographyModifiers; }
            set
            {
                _AFPhotographyModifiers = value;
                raisePropertyChange("AFPhotographyModifiers");
            }
        }
        /// <summary>
        /// The video-recording key and modifiers follow the same split into two properties as the
        /// AF-photography pair.
        /// </summary>
        private Key _VideoRecordingKey;
        public Key VideoRecordingKey
        {
            get { return _VideoRecordingKey; }
            set
            {
                _VideoRecordingKey = value;
                raisePropertyChange("VideoRecordingKey");
            }
        }
        private ModifierKeys _VideoRecordingModifiers;
        public ModifierKeys VideoRecordingModifiers
        {
            get { return _VideoRecordingModifiers; }
            set
            {
                _VideoRecordingModifiers = value;
                raisePropertyChange("VideoRecordingModifiers");
            }
        }

        /// <summary>
        /// The shutter area enable flag has no gate: any bool is stored and notified.
        /// </summary>
        private bool _IsEnabled_ShutterArea;
        public bool IsEnabled_ShutterArea
        {
            get { return _IsEnabled_ShutterArea; }
            set
            {
                _IsEnabled_ShutterArea = value;
                raisePropertyChange("IsEnabled_ShutterArea");
            }
        }

        /// <summary>
        /// IsDisconnected is read at assignment time. While it is true, the flag is forced to false
        /// whatever is assigned. For example, assigning true while disconnected stores false.
        /// Reconnecting later does not restore the flag, so it has to be assigned again.
        /// </summary>
        private bool _IsEnabled_TglBtn_SaveMedia;
        public bool IsEnabled_TglBtn_SaveMedia
        {
            get { return _IsEnabled_TglBtn_SaveMedia; }
            set
            {
                if (!IsDisconnected)
                {
                    _IsEnabled_TglBtn_SaveMedia = value;
                }
                else
                {
                    _IsEnabled_TglBtn_SaveMedia = false;
                }

                {
                    //テキストのみ無効化の色へ移行
                    TextDisableColor("SaveMedia");
                }
                // TextDisableColor("SaveMedia") has already run in both branches by this point,
                // and then the notification is raised unconditionally.
                raisePropertyChange("IsEnabled_TglBtn_SaveMedia");
            }
        }
        /// <summary>
        /// Unlike the neighbouring button flags, Info has no gate and stores any value.
        /// </summary>
        private bool _IsEnabled_TglBtn_Info;
        public bool IsEnabled_TglBtn_Info
        {
            get { return _IsEnabled_TglBtn_Info; }
            set
            {
                _IsEnabled_TglBtn_Info = value;
                raisePropertyChange("IsEnabled_TglBtn_Info");
            }
        }

        /// <summary>
        /// Three conditions are read at assignment time: IsEnabled_Menu, IsDisconnected and the
        /// mode hyphen flag. If any of them fails, nothing is stored and TextDisableColor is not
        /// called. The notification below still fires, so bindings re-read the unchanged old value.
        /// </summary>
        private bool _IsEnabled_TglBtn_Mode;
        public bool IsEnabled_TglBtn_Mode
        {
            get { return _IsEnabled_TglBtn_Mode; }
            set
            {                
                if (IsEnabled_Menu && !IsDisconnected &&
                    Isvisible_TxtBlk_Mode_Hyphen == Visibility.Collapsed)
                {
                    // The single & evaluates both operands, but for bools the result matches &&.
                    // True is stored only when cameraConnected and value are both true. Example:
                    // with the camera not connected, assigning true stores false.
                    if (cameraConnected & value)
                    {
                        _IsEnabled_TglBtn_Mode = value;
                    }
                    else
                    {
                        _IsEnabled_TglBtn_Mode = false;
                    }

                    {
                        //テキストのみ無効化の色へ移行
                        TextDisableColor("ExposureMode");
                    }
                }
                raisePropertyChange("IsEnabled_TglBtn_Mode");
            }
        }

        /// <summary>
        /// This setter has no cameraConnected check and makes no TextDisableColor call. When the
        /// gate fails, both storing and notifying are skipped, unlike the mode, shutter-speed and
        /// aperture setters, which notify anyway.
        /// </summary>
        private bool _IsEnabled_LightBtn_Mode;
        public bool IsEnabled_LightBtn_Mode
        {
            get { return _IsEnabled_LightBtn_Mode; }
            set
            {
                if (IsEnabled_Menu && !IsDisconnected &&
                                        IsVisible_TxtBlk_FlashComp_WithHyphen == Visibility.Collapsed)
                {
                    _IsEnabled_LightBtn_Mode = value;
                    raisePropertyChange("IsEnabled_LightBtn_Mode");
                }
            }       
        }

        /// <summary>
        /// This has the same gate-then-store pattern as IsEnabled_TglBtn_Mode, using the
        /// shutter-speed hyphen flag and the "Shutter" key for TextDisableColor.
        /// </summary>
        private bool _IsEnabled_TglBtn_ShutterSpeed;
        public bool IsEnabled_TglBtn_ShutterSpeed
        {
            get { return _IsEnabled_TglBtn_ShutterSpeed; }
            set
            {
                if (IsEnabled_Menu && !IsDisconnected && Isvisible_TxtBlk_ShutterSpeed_Value_Hyphen == Visibility.Collapsed)
                {
                    if (cameraConnected & value)
                    {
                        _IsEnabled_TglBtn_ShutterSpeed = value;
                    }
                    else
                    {
                        _IsEnabled_TglBtn_ShutterSpeed = false;
                    }

                    {
                        //テキストのみ無効化の色へ移行
                        TextDisableColor("Shutter");
                    }
                }
                raisePropertyChange("IsEnabled_TglBtn_ShutterSpeed");
            }
        }

        /// <summary>
        /// This follows the same pattern again. The gate reads the aperture hyphen flag, and
        /// TextDisableColor gets the "Aperature" key as it is spelled here, which must stay matched
        /// to whatever that method expects.
        /// </summary>
        private bool _IsEnabled_TglBtn_Apeture;
        public bool IsEnabled_TglBtn_Apeture
        {
            get { return _IsEnabled_TglBtn_Apeture; }
            set
            {
                if (IsEnabled_Menu && !IsDisconnected && Isvisible_TxtBlk_Aperature_Value_Hyphen == Visibility.Collapsed)
                {
                    if (cameraConnected & value)
                    {
                        _IsEnabled_TglBtn_Apeture = value;
                    }
                    else
                    {
                        _IsEnabled_TglBtn_Apeture = false;
                    }

                    {
                        //テキストのみ無効化の色へ移行
                        TextDisableColor("Aperature");
                    }
                }
                raisePropertyChange("IsEnabled_TglBtn_Apeture");
            }
        }


        #endregion
    }
}
