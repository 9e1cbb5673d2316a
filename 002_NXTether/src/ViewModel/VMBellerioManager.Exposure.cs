/*
 * State of the exposure panels: mode, shutter speed, aperture, ISO, exposure and flash compensation, white balance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        #region Exposure fields

        /// <summary>
        /// Settings dialog whose aperture panel title LoadAperture rewrites with the aperture
        /// range; LoadAperture checks it for null and for the panel being visible before touching
        /// it.
        /// </summary>
        private Settings_ModeWindow sModeDlg;
        private int SSCOUNT;
        private bool _IsEnabled_TglBtn_ISO;
        private string _ShutterSpeedValue1_Txt;
        private int _Slider_Aperture_Value;
        private int _Slider_ExposureAdj;
        private string _TxtBlk_ShutterSpeedValue2;
        private string _ApetureValue1;
        private string _ColorTemperatureValueGM1_Txt;
        /// <summary>
        /// Last valid aperture index, Length - 1 of the camera's list, set together with
        /// AperatureMaximum in LoadAperture's multi-value branch; a 10-entry list gives 9.
        /// </summary>
        private int ACOUNT;
        private string _TxtBlk_ISOValue2;
        private bool _IsEnabled_TglBtn_WB;
        private bool _IsEnabled_TglBtn_ExposureAdj;
        private bool _IsEnabled_TglBtn_LightAdj;
        private bool _IsEnabled_TglBtn_AEL;
        private string _TxtBlk_ApetureValue2;
        private string _ExposureValue;
        private int _Slider_ISO_Value;
        /// <summary>
        /// Last index of the exposure compensation list, which LoadExposureComp also copies into
        /// ExposureMaximum; a 31-entry list gives 30.
        /// </summary>
        private int ExposureCount;
        private string[] WB_Array = new string[2];
        private bool _IsEnabled_ShutterSpeedPanel = true;
        private bool _Ischecked_ISOAutoSensitiity;
        public int ShutterPreviousIndex;
        private bool _Ischecked_chk_ISO;
        private double _ShutterArea_Opacity;
        private string _TxtBlk_ColorTemperature_Value2;
        private string _ColorTemperatureValue1_Txt;
        private string _ISOValue1;
        /// <summary>
        /// Last index of the flash compensation list, copied from LighAdjMaximum by LoadLightAdj.
        /// </summary>
        private int LACOUNT;
        private int ISOCount;
        private bool IsViewModechanged;
        private string _TxtBlk_ISOValue;
        private string _TxtBlk_ExposureValue;
        private int ColorTempCount;
        private int ColorTempCountGM;
        private EnumWBAuto _EnumWBAutoProperty;
        private bool _IsClose_AperaturePanel;
        private bool _IsClose_ISOPanel;
        private System.Windows.Media.Brush _TxtBlk_TextModeNon_fgColor;
        private int _Slider_ColorTemperature_Value;
        private int _Slider_ColorTemperatureGM_Value;
        private int _Slider_LightAdjValue;
        private double _Height_Mode_Panel;
        private double _Apeture_Panel_Height;
        private double _ISO_Panel_Height;
        private double _sModeDlg_Top;
        private bool IscheckedShutter;
        private bool IscheckedAperature;
        private bool _IsExModeNonPASMProp;
        private bool _isSwitchModeSupported;
        private bool shutterspeedChangedByUser;
        private Thickness _OldShutterSpeedValue_Margin;
        private Thickness _OldApetureValue_Margin;
        private Thickness _OldISOValue_Margin;
        private Thickness _OldWBColorTempValue_Margin;
        private Thickness _OldWBColorTempGMValue_Margin;
        private string _TxtBlk_ApetureValueCurrent;
        private string _TxtBlk_LightAdjValue;
        private DispatcherTimer BrokenSliderColorTempTimer;
        private DispatcherTimer BrokenSliderColorGMTimer;
        private string _MinShutterspeed;
        private double _sModeDlg_Left;
        private string _txt_SettingModeName;
        private bool IscheckedExposure;
        private string _ExpModeSubText;
        /// <summary>
        /// Exposure compensation values as shown text, one decimal with "+" for positives ("0.3"
        /// becomes "+0.3"). LoadExposureComp rebuilds it only when given a value to select, then
        /// searches it for that value's index.
        /// </summary>
        private List<string> ECompValueRounded = new List<string>();
        /// <summary>
        /// Flash compensation counterpart of ECompValueRounded, rebuilt and searched the same way
        /// by LoadLightAdj when it is given a value to select.
        /// </summary>
        private List<string> ELightAdjValueRounded = new List<string>();
        private bool _showShutterSpeed;
        private string _whiteBalanceState;
        private int _exposureSteps;
        private int _flashSteps;
        private string _EnumWBAutoPropertyCurrent;
        private ObservableCollection<SettingMode> _CameraSettingMode = new ObservableCollection<SettingMode>();
        private ObservableCollection<WBMode> _WBModeList = new ObservableCollection<WBMode>();
        private ObservableCollection<WhiteBalanceFlourescent> _flourescentList = new ObservableCollection<WhiteBalanceFlourescent>();
        private bool _ExpouserComp;
        private bool _FlashCompImage;
        private bool _Ischecked_ISOAutoSensitiityCurrent;
        private bool _IsEnabled_ISOAutoSensitivity;
        private double _Exposuresliderwidth;
        private double _Lightsliderwidth;
        private System.Windows.Media.Brush _RdiBtnMode_fgcolor;
        private System.Windows.Media.Brush _TxtBlk_AEL_ON_fgcolor;
        private System.Windows.Media.Brush _TxtBlk_AEL_OFF_fgcolor;
        private bool _get_ExposureComp;
        private bool _get_FlashComp;
        private bool _Ischecked_TglBtn_ShutterSpeed;
        private string _ExposureModeCurrent;
        private string _WBFluoroCurrent;
        private bool _Ischecked_RdiBtn_AEL_ON;
        private bool _Ischecked_RdiBtn_AEL_OFF;
        private BitmapImage _ModeImage;
        private BitmapImage _WBImage;
        private Thickness _OldExposureValue_Margin;
        private Thickness _OldLightAdjValue_Margin;
        private string _TxtBlk_ShutterSpeedValueCurrent;
        private string _TxtBlk_ShutterSpeedValuePrevious;
        private string _TxtBlk_ISOValueCurrent;
        private string _LightAdjustmentValue;
        private string _TxtBlk_ExposureValueCurrent;
        private string _TxtBlk_LightAdjValueCurrent;
        private int _Slider_ShutterSpeed_Value;
        private int _Slider_ColorTemperature_ValueCurrent;
        private int _Slider_ColorTemperatureGM_ValueCurrent;
        private int _WBColorSpeedMaximum;
        private string _MaxColorTemperature;
        private string _MinColorTemperature;
        private string _TxtBlk_ColorTemperatureGM_Value2;
        private string _MaxColorTemperatureGM;
        private string _MinColorTemperatureGM;
        private int _WBColorGMSpeedMaximum;
        private int _Slider_Zoom_Value;
        private int _Slider_Zoom_SpeedMaximum;
        private int _ShutterSpeedMaximum;
        private string _MaxShutterspeed;
        private int _AperatureMaximum;
        private string _MaxAperture;
        private string _MinAperture;
        private string _MaxISO;
        private string _MaxExposure;
        private string _MinExposure;
        private string _MaxLightAdj;
        private string _MinLightAdj;
        private string _MinISO;
        private int _ISOMaximum;
        private int _ExposureMaximum;
        private int _LighAdjMaximum;
        private string _Slider_Zoom_Maximum;
        private string _Slider_Zoom_Minimum;
        private string _TxtBlk_ISOPrevValue;
        private bool _IsShutterAreaVisible;
        private bool _IsClose_ModePanel;
        private bool _IsClose_ShutterPanel;
        private bool _Ischecked_TglBtn_Mode;
        private double _ScaleValue;
        private bool _IsFlickerShutterSpeed;
        private int ZoomValueCount;
        private DispatcherTimer BrokenSliderISOTimer;
        private DispatcherTimer BrokenSliderExposureTimer;
        private const string ISO = "ISO";
        private const string WB = "WB";
        private CurrentEditToggleStatus currentMode;

        /// <summary>
        /// Slider position of each green-magenta value: the slider runs over the camera's list in
        /// its own order, so position and index are the same.
        /// </summary>
        private int[] WBColorArr => Enumerable.Range(0, ColorTemperatureGMValue?.Length ?? 0).ToArray();

        #endregion
    }
}
