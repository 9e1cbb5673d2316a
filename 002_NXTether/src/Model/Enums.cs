/*
 * Declares enumerations that name small integer setting and status codes, with no methods or
 * state. A member without an explicit value takes the previous member's value plus one, and the
 * first member starts at 0. Each number therefore depends on the member's position, so reordering,
 * inserting or removing members changes the values that any stored or exchanged code maps to.
 */
namespace NXTether.Model
{
    public enum eNkMAIDCellKind
    {
        kNkMAIDCellKind_Alkaline,
        kNkMAIDCellKind_NiMH,
        kNkMAIDCellKind_Lithium,
        kNkMAIDCellKind_NiMn
    }

    public enum eNkMAIDCellKindPriority
    {
        /// <summary>
        /// Both priority names share the value 0, so they compare equal and cannot be told apart
        /// once stored. Camera follows the last explicit value and becomes 1.
        /// </summary>
        kNkMAIDCellKindPriority_MB_D11 = 0,
        kNkMAIDCellKindPriority_MB_D10 = 0,
        kNkMAIDCellKindPriority_Camera
    }

    public enum eNkMAIDContrastAF
    {
        kNkMAIDContrastAF_Start,
        kNkMAIDContrastAF_Stop,
        /// <summary>
        /// The jump to 0x10 keeps the result codes apart from the Start (0) and Stop (1) values.
        /// OutOfFocus follows as 0x11 and Busy as 0x12.
        /// </summary>
        kNkMAIDContrastAF_OK = 0x10,
        kNkMAIDContrastAF_OutOfFocus,
        kNkMAIDContrastAF_Busy
    }

    public enum eNkMAIDConverter
    {
        kNkMAIDConverter_None,
        kNkMAIDConverter_Wide,
        kNkMAIDConverter_FishEye
    }

    public enum eNkMAIDDataObjType
    {
        /// <summary>
        /// The values are distinct powers of two, so they can be combined with bitwise OR; for
        /// example, Image | Thumbnail gives 9. There is no [Flags] attribute, so ToString on a
        /// combined value prints the bare number.
        /// </summary>
        kNkMAIDDataObjType_Image = 1,
        kNkMAIDDataObjType_Sound = 2,
        kNkMAIDDataObjType_Video = 4,
        kNkMAIDDataObjType_Thumbnail = 8,
        kNkMAIDDataObjType_File = 0x10
    }

    public enum eNkMAIDDateCounterDispSetting
    {
        kNkMAIDDateCounterDispSetting_NumberOfDays,
        kNkMAIDDateCounterDispSetting_Years_Days,
        kNkMAIDDateCounterDispSetting_Years_Months_Days
    }

    public enum eNkMAIDDateCounterSelect
    {
        /// <summary>
        /// The names count from 1 but the values count from 0, so _1 is 0 and _3 is 2.
        /// </summary>
        kNkMAIDDateCounterSelect_1,
        kNkMAIDDateCounterSelect_2,
        kNkMAIDDateCounterSelect_3
    }

    public enum eNkMAIDDateFormat
    {
        kNkMAIDDateFormat_Off,
        kNkMAIDDateFormat_YMD,
        kNkMAIDDateFormat_MDY,
        kNkMAIDDateFormat_DMY
    }

    public enum eNkMAIDDateImprintSetting
    {
        kNkMAIDDateImprintSetting_Off,
        kNkMAIDDateImprintSetting_Date,
        kNkMAIDDateImprintSetting_Date_Time,
        kNkMAIDDateImprintSetting_DateCounter
    }

    public enum eNkMAIDDynamicAFArea
    {
        /// <summary>
        /// The number in each name is not its value: _9 is 0, _21 is 1, _51 is 2 and the 3D
        /// tracking variant is 3.
        /// </summary>
        kNkMAIDDynamicAFArea_9,
        kNkMAIDDynamicAFArea_21,
        kNkMAIDDynamicAFArea_51,
        kNkMAIDDynamicAFArea_51_3DTtracking
    }

    public enum eNkMAIDEasyExposureCompMode
    {
        kNkMAIDEasyExposureCompMode_Off,
        kNkMAIDEasyExposureCompMode_On,
        kNkMAIDEasyExposureCompMode_AutoReset
    }

    public enum eNkMAIDElectronicFrontCurtainShutter
    {
        kNkMAIDElectronicFrontCurtainShutter_Off,
        kNkMAIDElectronicFrontCurtainShutter_On
    }

    public enum eNkMAIDElectronicVR
    {
        kNkMAIDElectronicVR_OFF,
        kNkMAIDElectronicVR_ON
    }

    public enum eNkMAIDEnableCommandDialOnPlaybackEx
    {
        kNkMAIDEnableCommandDialOnPlaybackEx_Off,
        kNkMAIDEnableCommandDialOnPlaybackEx_On,
        kNkMAIDEnableCommandDialOnPlaybackEx_On_WithoutImageConf
    }

    public enum eNkMAIDExchangeDialsEx
    {
        kNkMAIDExchangeDialsEx_Off,
        kNkMAIDExchangeDialsEx_On,
        kNkMAIDExchangeDialsEx_On_Amode
    }

    public enum eNkMAIDExposureCompFlashUsed
    {
        kNkMAIDExposureCompFlashUsed_Entireframe,
        kNkMAIDExposureCompFlashUsed_Backgroundonly
    }

    public enum eNkMAIDExposureDelayEx
    {
        /// <summary>
        /// The values run opposite to the delay: 3sec is 0 and 1sec is 2, and Off is 3, the highest
        /// value. Comparing values numerically does not order the delays.
        /// </summary>
        kNkMAIDExposureDelayEx_3sec,
        kNkMAIDExposureDelayEx_2sec,
        kNkMAIDExposureDelayEx_1sec,
        kNkMAIDExposureDelayEx_Off
    }

    public enum eNkMAIDExposureMeterLinkage
    {
        kNkMAIDExposureMeterLinkage_AI,
        kNkMAIDExposureMeterLinkage_NON_AI
    }

    public enum eNkMAIDExternalFlashSort
    {
        kNkMAIDExternalFlashSort_NoCommunicate,
        kNkMAIDExternalFlashSort_OldType,
        kNkMAIDExternalFlashSort_NewType,
        kNkMAIDExternalFlashSort_NotExist,
        /// <summary>
        /// NewTypeControl comes after NotExist, so it is 4 rather than sitting beside the other
        /// type values.
        /// </summary>
        kNkMAIDExternalFlashSort_NewTypeControl
    }

    public enum eNkMAIDExternalFlashStatus
    {
        kNkMAIDExternalFlashStatus_Ready,
        kNkMAIDExternalFlashStatus_NotReady,
        kNkMAIDExternalFlashStatus_NotExist
    }

    public enum eNkMAIDFaceDetection
    {
        kNkMAIDFaceDetection_Off,
        kNkMAIDFaceDetection_On
    }

    public enum eNkMAIDFacePriority
    {
        kNkMAIDFacePriority_Off,
        kNkMAIDFacePriority_On
    }

    public enum eNkMAIDFilter
    {
        kNkMAIDFilter_White,
        kNkMAIDFilter_Infrared,
        kNkMAIDFilter_Red,
        kNkMAIDFilter_Green,
        kNkMAIDFilter_Blue,
        kNkMAIDFilter_Ultraviolet
    }

    public enum eNkMAIDFinderISODisplay
    {
        kNkMAIDFinderISODisplay_ISO,
        kNkMAIDFinderISODisplay_EasyISO,
        kNkMAIDFinderISODisplay_FrameCount
    }

    public enum eNkMAIDFlashRangeDisplay
    {
        kNkMAIDFlashRangeDisplay_m,
        kNkMAIDFlashRangeDisplay_ft
    }

    /// <summary>
    /// The first three names match eNkMAIDExternalFlashStatus with the same values 0 to 2.
    /// NormalTTL adds value 3, which that enum lacks.
    /// </summary>
    public enum eNkMAIDFlashStatus
    {
        kNkMAIDFlashStatus_Ready,
        kNkMAIDFlashStatus_NotReady,
        kNkMAIDFlashStatus_NotExist,
        kNkMAIDFlashStatus_NormalTTL
    }

    public enum eNkMAIDFlickerReductionSetting
    {
        kNkMAIDFlickerReductionSetting_Off,
        kNkMAIDFlickerReductionSetting_On
    }

    public enum eNkMAIDFocusAreaFrame
    {
        kNkMAIDFocusAreaFrame_Normal,
        kNkMAIDFocusAreaFrame_Wide
    }

    public enum eNkMAIDFocusGroupPreferred
    {
        kNkMAIDFocusGroupPreferred_Center,
        kNkMAIDFocusGroupPreferred_Upper,
        kNkMAIDFocusGroupPreferred_Bottom,
        kNkMAIDFocusGroupPreferred_Left,
        kNkMAIDFocusGroupPreferred_Right
    }

    public enum eNkMAIDFocusPointBrightness
    {
        /// <summary>
        /// The values rise with brightness, from Low at 0 to ExtraHigh at 3.
        /// </summary>
        kNkMAIDFocusPointBrightness_Low,
        kNkMAIDFocusPointBrightness_Normal,
        kNkMAIDFocusPointBrightness_High,
        kNkMAIDFocusPointBrightness_ExtraHigh
    }
}
