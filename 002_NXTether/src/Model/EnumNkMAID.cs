/*
 * Declares the numeric codes for camera settings and states as C# enums with the default int
 * underlying type. Most enums take implicit values counting up from 0 in declaration order, so
 * reordering or inserting a member changes the numbers of every later member. Others give explicit
 * values, either single bits meant to be OR-ed together or sizes written out directly. No enum
 * here refers to another, and none carries the [Flags] attribute.
 */
namespace NXTether.Model
{
	#region eNkMAIDIlluminationSetting
	public enum eNkMAIDIlluminationSetting
	{
		kNkMAIDIlluminationSetting_LCDBacklight,
		kNkMAIDIlluminationSetting_Both,
	}
	#endregion
	#region eNkMAIDImageMode
	/// <summary>
	/// Implicit numbering runs 6M_High = 0 through TV = 4, so a new member belongs at the end to
	/// keep the existing codes.
	/// </summary>
	public enum eNkMAIDImageMode
	{
		kNkMAIDImageMode_6M_High,
		kNkMAIDImageMode_6M_Normal,
		kNkMAIDImageMode_3M,
		kNkMAIDImageMode_PC,
		kNkMAIDImageMode_TV,
	}
	#endregion
	#region eNkMAIDIndicatorDisplay
	public enum eNkMAIDIndicatorDisplay
	{
		kNkMAIDIndicatorDisplay_Plus,
		kNkMAIDIndicatorDisplay_Minus,
	}
	#endregion
	#region eNkMAIDInfoDispSetting
	public enum eNkMAIDInfoDispSetting
	{
		kNkMAIDInfoDispSetting_Auto,
		kNkMAIDInfoDispSetting_M_DarkOnLight,
		kNkMAIDInfoDispSetting_M_LightOnDark,
	}
	#endregion
	#region eNkMAIDInternalFlashStatus
	public enum eNkMAIDInternalFlashStatus
	{
		kNkMAIDInternalFlashStatus_Ready,
		kNkMAIDInternalFlashStatus_NotReady,
		kNkMAIDInternalFlashStatus_Close,
		kNkMAIDInternalFlashStatus_TTL,
	}
	#endregion
	#region eNkMAIDInternalSplCmdGroupMode
	public enum eNkMAIDInternalSplCmdGroupMode
	{
		kNkMAIDInternalSplCmdGroupMode_TTL,
		kNkMAIDInternalSplCmdGroupMode_AA,
		kNkMAIDInternalSplCmdGroupMode_Manual,
		kNkMAIDInternalSplCmdGroupMode_Off,
	}
	#endregion
	#region eNkMAIDInternalSplCmdSelfMode
	public enum eNkMAIDInternalSplCmdSelfMode
	{
		kNkMAIDInternalSplCmdSelfMode_TTL,
		kNkMAIDInternalSplCmdSelfMode_Manual,
		kNkMAIDInternalSplCmdSelfMode_Off,
	}
	#endregion
	#region eNkMAIDInternalSplCommand
	public enum eNkMAIDInternalSplCommand
	{
		kNkMAIDInternalSplCommand_TTL,
		kNkMAIDInternalSplCommand_AA,
		kNkMAIDInternalSplCommand_Manual,
		kNkMAIDInternalSplCommand_Off,
	}
	#endregion
	#region eNkMAIDInternalSplCommandChannel
	/// <summary>
	/// Channel values are one less than the name suffix: _1 is 0 and _4 is 3.
	/// </summary>
	public enum eNkMAIDInternalSplCommandChannel
	{
		kNkMAIDInternalSplCommandChannel_1,
		kNkMAIDInternalSplCommandChannel_2,
		kNkMAIDInternalSplCommandChannel_3,
		kNkMAIDInternalSplCommandChannel_4,
	}
	#endregion
	#region eNkMAIDJpegCompressionPolicy
	public enum eNkMAIDJpegCompressionPolicy
	{
		kNkMAIDJpegCompressionPolicy_Size,
		kNkMAIDJpegCompressionPolicy_Quality,
	}
	#endregion
	#region eNkMAIDLVStatus
	/// <summary>
	/// Members use the eNkMAIDLVStatus_ prefix rather than kNkMAID; values still run OFF = 0 to
	/// ON_CameraLV = 4.
	/// </summary>
	public enum eNkMAIDLVStatus
	{
		eNkMAIDLVStatus_OFF,
		eNkMAIDLVStatus_ON,
		eNkMAIDLVStatus_ON_Menu,
		eNkMAIDLVStatus_ON_RemoteLV,
		eNkMAIDLVStatus_ON_CameraLV,
	}
	#endregion
	#region eNkMAIDLensType
	/// <summary>
	/// Each explicit member except the zero one and the aliases sets a single distinct bit, so
	/// values can be combined; D | VR gives 0x101. Members are not listed in bit order (E = 0x20
	/// follows RET = 0x01000000), so check every existing bit before adding one.
	/// </summary>
	public enum eNkMAIDLensType
	{
		/// <summary>
		/// Zero means no bits are set, and Enum.HasFlag with a zero argument returns true for any
		/// value, so test for this case with equality.
		/// </summary>
		kNkMAIDLensType_NonCpuOrNoLens = 0x00000000,
		kNkMAIDLensType_D              = 0x00000001,
		kNkMAIDLensType_G              = 0x00000010,
		kNkMAIDLensType_VR             = 0x00000100,
		kNkMAIDLensType_DX             = 0x00001000,
		kNkMAIDLensType_AFS            = 0x00010000,
		kNkMAIDLensType_AD             = 0x00100000,
		kNkMAIDLensType_RET            = 0x01000000,
		kNkMAIDLensType_E              = 0x00000020,
		kNkMAIDLensType_STM            = 0x00000040,
		kNkMAIDLensType_CD         = 0x00000080,
		kNkMAIDLensType_PowerZoom  = 0x00004000,
		kNkMAIDLensType_PowerZoom2 = 0x00008000,
		/// <summary>
		/// GType shares 0x10 with G and None shares 0 with NonCpuOrNoLens; for a value with more
		/// than one name, ToString may return either name.
		/// </summary>
		kNkMAIDLensType_GType      = kNkMAIDLensType_G,
		kNkMAIDLensType_None       = kNkMAIDLensType_NonCpuOrNoLens,
		/// <summary>
		/// Bit 30, far above the other flags.
		/// </summary>
		kNkMAIDLensType_NotSupport = 0x40000000,
	}
	#endregion
	#region eNkMAIDLensTypeBellerio1
	/// <summary>
	/// Each member is a single bit, so members can be OR-ed; MountAdapter | VR gives 0x20000001.
	/// </summary>
	public enum eNkMAIDLensTypeBellerio1
	{
		kNkMAIDLensTypeBellerio1_MountAdapter = 0x00000001,
		kNkMAIDLensTypeBellerio1_ShrinkLens   = 0x00000100,
		kNkMAIDLensTypeBellerio1_PowerZoom    = 0x00000200,
		kNkMAIDLensTypeBellerio1_VR           = 0x20000000,
	}
	#endregion
	#region eNkMAIDLimitAFAreaMode
	/// <summary>
	/// Members are bits 1, 2, 4, 5, 6 and 7 (2, 4, 16, 32, 64, 128), with bits 0 and 3 left unset;
	/// Dynamic9 | Auto gives 0x82.
	/// </summary>
	public enum eNkMAIDLimitAFAreaMode
	{
		kNkMAIDLimitAFAreaMode_Dynamic9 =   (1 << 1),
		kNkMAIDLimitAFAreaMode_Dynamic21 =  (1 << 2),
		kNkMAIDLimitAFAreaMode_Dynamic51 =  (1 << 4),
		kNkMAIDLimitAFAreaMode_3DTtracking =(1 << 5),
		kNkMAIDLimitAFAreaMode_Group =      (1 << 6),
		kNkMAIDLimitAFAreaMode_Auto =       (1 << 7),
	}
	#endregion
	#region eNkMAIDLimitAFAreaMode2
	/// <summary>
	/// Uses the same bit positions as eNkMAIDLimitAFAreaMode, so the two sets of values line up bit
	/// for bit; Dynamic25 is 2 just as Dynamic9 is.
	/// </summary>
	public enum eNkMAIDLimitAFAreaMode2
	{
		kNkMAIDLimitAFAreaMode2_Dynamic25 =   (1 << 1),
		kNkMAIDLimitAFAreaMode2_Dynamic72 =  (1 << 2),
		kNkMAIDLimitAFAreaMode2_Dynamic153 =  (1 << 4),
		kNkMAIDLimitAFAreaMode2_3DTtracking =(1 << 5),
		kNkMAIDLimitAFAreaMode2_Group =      (1 << 6),
		kNkMAIDLimitAFAreaMode2_Auto =       (1 << 7),
	}
	#endregion
	#region eNkMAIDLiveViewAF
	public enum eNkMAIDLiveViewAF
	{
		kNkMAIDLiveViewAF_Face,
		kNkMAIDLiveViewAF_Wide,
		kNkMAIDLiveViewAF_Normal,
		/// <summary>
		/// SubjectTracking is 3 by implicit numbering.
		/// </summary>
		kNkMAIDLiveViewAF_SubjectTracking
	}
	#endregion
	#region eNkMAIDLiveViewDriveMode
	public enum eNkMAIDLiveViewDriveMode
	{
		kNkMAIDLiveViewDriveMode_Single,
		kNkMAIDLiveViewDriveMode_ContinuousLow,
		kNkMAIDLiveViewDriveMode_ContinuousHigh
	}
	#endregion
	#region eNkMAIDLiveViewExposurePreview
	public enum eNkMAIDLiveViewExposurePreview
	{
		kNkMAIDLiveViewExposurePreview_Off,
		kNkMAIDLiveViewExposurePreview_On
	}
	#endregion
	#region eNkMAIDLiveViewImageSize
	/// <summary>
	/// Numbering starts at 1, so default(eNkMAIDLiveViewImageSize), which is 0, matches no named
	/// member.
	/// </summary>
	public enum eNkMAIDLiveViewImageSize
	{
		kNkMAIDLiveViewImageSize_QVGA = 1, kNkMAIDLiveViewImageSize_VGA = 2, kNkMAIDLiveViewImageSize_XGA = 3
	}
	#endregion
	#region eNkMAIDLiveViewMode
	public enum eNkMAIDLiveViewMode
	{
		kNkMAIDLiveViewMode_Handheld,
		kNkMAIDLiveViewMode_Tripod
	}
	#endregion
	#region eNkMAIDLiveViewPhotoShootingMode
	public enum eNkMAIDLiveViewPhotoShootingMode
	{
		kNkMAIDLiveViewPhotoShootingMode_Quiet,
		kNkMAIDLiveViewPhotoShootingMode_Silent
	}
	#endregion
	#region eNkMAIDLiveViewScreenDispSetting
	public enum eNkMAIDLiveViewScreenDispSetting
	{
		kNkMAIDLiveViewScreenDispSetting_ShowIndicators = 1,
		kNkMAIDLiveViewScreenDispSetting_HideIndicators = 2,
		kNkMAIDLiveViewScreenDispSetting_FramingGrid = 4,
		kNkMAIDLiveViewScreenDispSetting_ShowShootingInfo = 8,
		/// <summary>
		/// ALL is 1 | 2 | 4 | 8 = 15, and it includes both ShowIndicators and HideIndicators.
		/// </summary>
		kNkMAIDLiveViewScreenDispSetting_ALL = kNkMAIDLiveViewScreenDispSetting_ShowIndicators | kNkMAIDLiveViewScreenDispSetting_HideIndicators | kNkMAIDLiveViewScreenDispSetting_FramingGrid | kNkMAIDLiveViewScreenDispSetting_ShowShootingInfo
	}
	#endregion
	#region eNkMAIDLiveViewSelector
	/// <summary>
	/// None is -1, so default(eNkMAIDLiveViewSelector) is 0 and reads as Photo rather than None.
	/// </summary>
	public enum eNkMAIDLiveViewSelector
	{
		kNkMAIDLiveViewSelector_None = -1,
		kNkMAIDLiveViewSelector_Photo = 0,
		kNkMAIDLiveViewSelector_Movie = 1,
		/// <summary>
		/// ePhoto is a second name for 0, so ToString on Photo may return either name.
		/// </summary>
		ePhoto = kNkMAIDLiveViewSelector_Photo,
	}
	#endregion
	#region eNkMAIDLiveViewStatus
	public enum eNkMAIDLiveViewStatus
	{
		kNkMAIDLiveViewStatus_OFF,
		kNkMAIDLiveViewStatus_ON
	}
	#endregion
	#region eNkMAIDLiveViewZoomArea
	/// <summary>
	/// Each value equals its name's suffix, but the list is not in ascending order (1440 follows
	/// 2896, and 300 follows 3200). Every member is explicit, so a new one needs its own value, and
	/// sorting by declaration order does not sort by size.
	/// </summary>
	public enum eNkMAIDLiveViewZoomArea
	{
		kNkMAIDLiveViewZoomArea_0 = 0,
		kNkMAIDLiveViewZoomArea_256 = 256,
		kNkMAIDLiveViewZoomArea_320 = 320,
		kNkMAIDLiveViewZoomArea_360 = 360,
		kNkMAIDLiveViewZoomArea_512      = 512,
		kNkMAIDLiveViewZoomArea_640      = 640,
		kNkMAIDLiveViewZoomArea_720      = 720,
		kNkMAIDLiveViewZoomArea_800      = 800,
		kNkMAIDLiveViewZoomArea_1024     = 1024,
		kNkMAIDLiveViewZoomArea_1280     = 1280,
		kNkMAIDLiveViewZoomArea_1448     = 1448,
		kNkMAIDLiveViewZoomArea_1600     = 1600,
		kNkMAIDLiveViewZoomArea_2048 = 2048,
		kNkMAIDLiveViewZoomArea_2560 = 2560,
		kNkMAIDLiveViewZoomArea_2896 = 2896,
		kNkMAIDLiveViewZoomArea_1440 = 1440,
		kNkMAIDLiveViewZoomArea_3200 = 3200,
		kNkMAIDLiveViewZoomArea_300 = 300,
		kNkMAIDLiveViewZoomArea_600 = 600,
		kNkMAIDLiveViewZoomArea_1200 = 1200,
		kNkMAIDLiveViewZoomArea_2400 = 2400,
	}
	#endregion
	#region eNkMAIDMFDrive
	public enum eNkMAIDMFDrive
	{
		kNkMAIDMFDrive_InfinityToClosest,
		kNkMAIDMFDrive_ClosestToInfinity,
	}
	#endregion
	#region eNkMAIDMatrixMetering
	public enum eNkMAIDMatrixMetering
	{
		kNkMAIDMatrixMetering_Off,
		kNkMAIDMatrixMetering_On,
	}
	#endregion
	#region eNkMAIDMediaType
	public enum eNkMAIDMediaType
	{
		kNkMAIDMediaType_CFCard,
		kNkMAIDMediaType_1394,
	}
	#endregion
	#region eNkMAIDMirrorUpReleaseShootingCount
	/// <summary>
	/// The implicit values 0, 1 and 2 match the name suffixes.
	/// </summary>
	public enum eNkMAIDMirrorUpReleaseShootingCount
	{
		kNkMAIDMirrorUpReleaseShootingCount_0,
		kNkMAIDMirrorUpReleaseShootingCount_1,
		kNkMAIDMirrorUpReleaseShootingCount_2,
	}
	#endregion
	#region eNkMAIDMirrorUpStatus
	public enum eNkMAIDMirrorUpStatus
	{
		kNkMAIDMirrorUpStatus_Down,
		kNkMAIDMirrorUpStatus_Up,
	}
	#endregion
	#region eNkMAIDModuleMode
	public enum eNkMAIDModuleMode
	{
		kNkMAIDModuleMode_Browser,
		kNkMAIDModuleMode_Controller,
	}
	#endregion
	#region eNkMAIDModuleType
	/// <summary>
	/// Numbering starts at 1 (Scanner = 1, Camera = 2), so 0 matches no named member.
	/// </summary>
	public enum eNkMAIDModuleType
	{
		kNkMAIDModuleType_Scanner = 1,
		kNkMAIDModuleType_Camera = 2,
	}
	#endregion
	#region eNkMAIDMonochromeFilterEffect
	public enum eNkMAIDMonochromeFilterEffect
	{
		kNkMAIDMonochromeFilterEffect_NoBorder,
		kNkMAIDMonochromeFilterEffect_Yellow,
		kNkMAIDMonochromeFilterEffect_Orange,
		kNkMAIDMonochromeFilterEffect_Red,
		kNkMAIDMonochromeFilterEffect_Green,
	}
	#endregion
	#region eNkMAIDMonochromeSettingType
	public enum eNkMAIDMonochromeSettingType
	{
		kNkMAIDMonochromeSettingType_Standard,
		kNkMAIDMonochromeSettingType_Custom,
	}
	#endregion
	#region eNkMAIDMovManualSetting
	public enum eNkMAIDMovManualSetting
	{
		kNkMAIDMovManualSetting_OFF,
		kNkMAIDMovManualSetting_ON
	}
	#endregion
	#region eNkMAIDMovRecDestination
	/// <summary>
	/// XQD takes 2 by implicit numbering, following CF = 0 and SD = 1.
	/// </summary>
	public enum eNkMAIDMovRecDestination
	{
		kNkMAIDMovRecDestination_CF,
		kNkMAIDMovRecDestination_SD,
		kNkMAIDMovRecDestination_XQD
	}
	#endregion
	#region eNkMAIDMovRecDestination2
	/// <summary>
	/// Slot1 is 0 and Slot2 is 1, so each value is one less than the slot number in the name.
	/// </summary>
	public enum eNkMAIDMovRecDestination2
	{
		kNkMAIDMovRecDestination2_Slot1,
		kNkMAIDMovRecDestination2_Slot2
	}
	#endregion
	#region eNkMAIDMovRecHiISO
	public enum eNkMAIDMovRecHiISO
	{
		kNkMAIDMovRecHiISO_Off,
		kNkMAIDMovRecHiISO_On
	}
	#endregion
}
