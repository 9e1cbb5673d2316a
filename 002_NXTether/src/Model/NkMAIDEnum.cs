namespace NXTether.Model
{
  /// <summary>
  /// Structuring the reference direction of the image received from the digital camera  
  /// </summary>
  public enum eNkMAIDReverseState
  {
    kNkMAIDReverseState_None = 0, //!< If it does not invert, it is received in the form of an image as it is.
    kNkMAIDReverseState_Horizontal = 1, //!< Receive an image that was inverted horizontally.
    kNkMAIDReverseState_Vertical = 2, //!< Receive an image that was inverted vertically.
    kNkMAIDReverseState_Both = 3, //!< Receive an image inverted in both vertical and horizontal directions
  }
  /// <summary>
  /// Enumerator for SB-5000&#39;s capability.  
  ///  
  /// This enumerator enumerates the capabilities for SB-5000. 
  /// </summary>
  public enum eNkMAIDSBAttribute
  {
    kNkMAIDSBAttribute_ALL = 0, //!<  All attributes.
    kNkMAIDSBAttribute_MaxNum = 4, //!<  Max number of bounce-light reflections. READ ONLY.
    kNkMAIDSBAttribute_Name = 4097, //!<  Name. READ ONLY. UINT32.
    kNkMAIDSBAttribute_GroupID = 4098, //!<  Group Channel ID Number. UINT32.
    kNkMAIDSBAttribute_Status = 4099, //!<  Current connection condition. READ ONLY. UINT32.
    kNkMAIDSBAttribute_TestFlashDisable = 4101, //!<  Flash. READ ONLY. UINT32.
  }
  public enum eNkMAIDSBHandle
  {
    kNkMAIDSBHandle_ALL = 0, //!<  All units.
  }
  public enum eNkMAIDSBIntegrationFlashReady
  {
    kNkMAIDSBIntegrationFlashReady_NotReady = 0, //!< Not Ready(standby).
    kNkMAIDSBIntegrationFlashReady_Ready = 1, //!< Ready(standby).
  }
  public enum eNkMAIDSBSettingMemberLock
  {
    kNkMAIDSBSettingMemberLock_Off = 0, //!< Off
    kNkMAIDSBSettingMemberLock_On = 1, //!< On
  }
  public enum eNkMAIDSBUsableGroup
  {
    kNkMAIDSBUsableGroup_Disable = 0, //!<  Stop using.
  }
  public enum eNkMAIDSBWirelessMode
  {
    kNkMAIDSBWirelessMode_Off = 0, //!<  Off
    kNkMAIDSBWirelessMode_Radio = 1, //!<  Radio
    kNkMAIDSBWirelessMode_Optical = 2, //!<  Optical
    kNkMAIDSBWirelessMode_OpticalandRadio = 3, //!<  Optical and Radio
  }
  public enum eNkMAIDSBWirelessMultipleFlashMode
  {
    kNkMAIDSBWirelessMultipleFlashMode_Group = 0, //!<  Group
    kNkMAIDSBWirelessMultipleFlashMode_QuickWireless = 1, //!<  QuickWireless
    kNkMAIDSBWirelessMultipleFlashMode_Repeat = 2, //!<  Repeat
  }
  public enum eNkMAIDSaturationSetting
  {
    kNkMAIDSaturationSetting_Normal = 0, //!< &#39;Normal&#39; x1
    kNkMAIDSaturationSetting_Low = 1, //!< &#39;-&#39;
    kNkMAIDSaturationSetting_High = 2, //!< &#39;+&#39;
    kNkMAIDSaturationSetting_Auto = 3, //!< &#39;Auto&#39;
  }
  /// <summary>
  /// Structuring the save media of a digital camera. 
  ///  
  /// This structure describes the position where the image taken will be saved.  
  ///  
  /// [Note]  
  /// Is not using special in this SDK version. 
  /// </summary>
  public enum eNkMAIDSaveMedia
  {
    kNkMAIDSaveMedia_Card = 0, //!< Save in the memory of the digital camera. This is a default setting of the digital camera.
    kNkMAIDSaveMedia_SDRAM = 1, //!<  Save in the RAM of a PC. 
    kNkMAIDSaveMedia_Card_SDRAM = 2, //!<  Save it in the memory of the digital camera and the RAM of the PC.
  }
  public enum eNkMAIDScreenTips
  {
    kNkMAIDScreenTips_On = 0, //!< On
    kNkMAIDScreenTips_Off = 1, //!< Off
  }
  /// <summary>
  /// Structuring the shooting status of a digital camera. 
  ///  
  /// This structure describes the status of the shooting.  
  ///  
  /// For cancel a shooting, set the kNkMAIDShootingStatus_Cancelled to kNkMAIDAttribute.Data attribute as a value. 
  ///  
  /// When stop monitoring in capturemode and the picture-taking process is under execution, the shooting is cancelled by calling the kNkMAIDCommand_StopShutterRelease command. 
  /// </summary>
  public enum eNkMAIDShootingStatus
  {
    kNkSDKShootingFinishedOrNotStarted = 0, //!< Shooting has finished or has not started yet.
    kNkSDKShootingWaiting = 1, //!< Waiting for start of shooting.
    kNkSDKShootingExecuting = 2, //!< Shooting.
    kNkMAIDShootingCancelled = 3, //!< Cancel the shooting.
    kNkMAIDShootingInvalidStatus = 4, //!<  Failure due to other factors. (e.g. It is remained in the RAM, Camera protects itself, insufficient memory etc.)
    kNkSDKShootingReady = kNkSDKShootingFinishedOrNotStarted, //!< Idle: ready for a new shooting.
  }
  public enum eNkMAIDShutterSpeedLockSetting
  {
    kNkMAIDShutterSpeedLockSetting_Off = 0, //!<  Turn OFF.
    kNkMAIDShutterSpeedLockSetting_On = 1, //!<  Turn ON.
  }
  public enum eNkMAIDSilentPhotography
  {
    kNkMAIDSilentPhotography_Off = 0, //!< Off
    kNkMAIDSilentPhotography_On = 1, //!< On
  }
  public enum eNkMAIDSlowMotionMovieRecordScreenSize
  {
    kNkMAIDSlowMotionMovieRecordScreenSize_1280x720_120fps = 0,
    kNkMAIDSlowMotionMovieRecordScreenSize_768x288_400fps = 1,
    kNkMAIDSlowMotionMovieRecordScreenSize_416x144_1200fps = 2,
  }
  public enum eNkMAIDSlowMotionMovieScreenSize
  {
    kNkMAIDSlowMotionMovieScreenSize_1280x720_120fps = 0,
    kNkMAIDSlowMotionMovieScreenSize_768x288_400fps = 1,
    kNkMAIDSlowMotionMovieScreenSize_416x144_1200fps = 2,
  }
  public enum eNkMAIDSpotWBMode : uint
  {
    kNkMAIDSpotWBMode_OFF = 0, 
    kNkMAIDSpotWBMode_ON = 1, 
  }
  public enum eNkMAIDTestFlash
  {
    kNkMAIDTestFlash_Test = 0,
  }
  public enum eNkMAIDThumbnailRotate
  {
    kNkMAIDThumbnailRotate_0 = 0, //!< Thumbnail: normal  
    kNkMAIDThumbnailRotate_90 = 1, //!< Thumbnail: -90 degrees  
    kNkMAIDThumbnailRotate_270 = 2, //!< Thumbnail: +90 degrees
  }
  public enum eNkMAIDTypicalFlashMode
  {
    kNkMAIDTypicalFlashMode_Auto = 0, //!< Auto flash mode
    kNkMAIDTypicalFlashMode_ForcedOn = 1, //!< Forced on mode
    kNkMAIDTypicalFlashMode_Off = 2, //!< Off mode
    kNkMAIDTypicalFlashMode_RedEyeReduction = 3, //!< Red eye reduction mode
    kNkMAIDTypicalFlashMode_SlowSync = 4, //!< Slow sync mode
  }
  /// <summary>
  /// Structuring the result of user interaction. 
  ///  
  /// This structure describes the status of the user interaction which is specified by NkMAIDUIRequestType. The possible results are dependent upon the UI shown to the user.  
  ///  
  /// [Note]  
  /// kNkMAIDUIRequestResult_Cancel is invalid in this SDK version. 
  /// </summary>
  public enum eNkMAIDUIRequestResult
  {
    kNkMAIDUIRequestResult_None = 0, //!< Indicate that result does not exist.
    kNkMAIDUIRequestResult_Ok = 1, //!<  &#39;Ok&#39; button is pressed.
    kNkMAIDUIRequestResult_Cancel = 2, //!<  &#39;Cancel&#39; button is pressed.
    kNkMAIDUIRequestResult_Yes = 3, //!<  &#39;Yes&#39; button is pressed.
    kNkMAIDUIRequestResult_No = 4, //!<  &#39;No&#39; button is pressed.
  }
  /// <summary>
  /// Structuring the request of user interaction. 
  ///  
  /// This structure describes the status of the user interaction which is specified by NkMAIDUIRequestType. The possible results are dependent upon the UI shown to the user.  
  ///  
  /// [Note]  
  /// Not used in the current SDK version. 
  /// </summary>
  public enum eNkMAIDUIRequestType
  {
    kNkMAIDUIRequestType_Ok = 0, //!<  &#39;Ok&#39; button.
    kNkMAIDUIRequestType_OkCancel = 1, //!<  &#39;Ok&#39; button and &#39;Cancel&#39; button.
    kNkMAIDUIRequestType_YesNo = 2, //!<  &#39;Yes&#39; button and &#39;No&#39; button.
    kNkMAIDUIRequestType_YesNoCancel = 3, //!<  &#39;Yes&#39; button and &#39;No&#39; button and &#39;Cancel&#39; button.
  }
  /// <summary>
  /// Specifies the speed of a USB IF device. 
  /// </summary>
  public enum eNkMAIDUSBSpeed
  {
    kNkMAIDUSBSpeed_FullSpeed = 0, //!< Full speed.
    kNkMAIDUSBSpeed_HighSpeed = 1, //!< High speed.
    kNkMAIDUSBSpeed_SuperSpeed = 2, //!<  Super speed.
  }
  /// <summary>
  /// Structuring the image output of a type. 
  ///  
  /// This structure describes the output format of the image. 
  /// </summary>
  public enum eNkMAIDVideoMode
  {
    kNkMAIDVideoMode_NTSC = 0, //!< Use NTSC output.  
    kNkMAIDVideoMode_PAL = 1, //!< Use PAL output.
  }
  public enum eNkMAIDVignetteControl
  {
    kNkMAIDVignetteControl_High = 0, //!< &#39;High&#39;
    kNkMAIDVignetteControl_Normal = 1, //!< &#39;Normal&#39;
    kNkMAIDVignetteControl_Low = 2, //!< &#39;Low&#39;
    kNkMAIDVignetteControl_Off = 3, //!< &#39;Off&#39;
  }
  /// <summary>
  /// Structuring the setup of a display status of warning. 
  /// </summary>
  public enum eNkMAIDWarningDisp
  {
    kNkMAIDWarningDisp_On = 0, //!< On  
    kNkMAIDWarningDisp_Off = 1, //!< Off
  }
  public enum eNkMAIDWirelessCLSEntryMode
  {
    kNkMAIDWirelessCLSEntryMode_Peering = 0, //!<  Peering
    kNkMAIDWirelessCLSEntryMode_PINCode = 1, //!<  PIN code
  }
  public enum eNkMovieWBAutoType
  {
    kNkMovieWBAutoType_Normal = 0, //!< Normal movie white balance.
    kNkMovieWBAutoType_WarmWhite = 1, //!< &#39;White stands out&#39; priority.
    kNkMovieWBAutoType_KeepWhite = 2, //!< Keep whiteness of&#160;white.
  }
  /// <summary>
  /// Enumerator for getting setting&#39;s type.
  /// </summary>
  /// <remarks>
  /// This enumeration is for specifying the type of the setting's supported value is specified with NkMAIDArray. 
  /// </remarks>
  public enum eNkSDKGetSettingRequestType
  {
    kNkSDKGetSettingValue = 0, //!<  Request to get setting value. This value will be set to value[0].
    kNkSDKGetSettingSupportedValueArray = 1, //!<  Request to get setting supported value array. The type of each supported value does not mention to kNkMAIDCapability_GetArray. 
    kNkSDKGetSettingDefaultValue = 2, //!<  Request to get setting default value. This value will be set to value[0].
    kNkSDKGetCapabilityInfo = 3
  }
  public enum eNkWBAutoType
  {
    kNkWBAutoType_Normal = 0, //!<  Normal.
    kNkWBAutoType_WarmWhite = 1, //!<  &#39;White stands out&#39; priority.
    kNkWBAutoType_KeepWhite = 2, //!<  Keep whiteness of&#160;white.
    kNkWBAutoType_KeepAtmosphere = 3, //!<  Keep atmosphere.
  }
  public enum eSrcD2CameraType
  {
    kSrcD2CameraType_D2H_VER1 = 1, //!<  D2H ver.1
    kSrcD2CameraType_D2H_VER2 = 2, //!<  D2H ver.2
    kSrcD2CameraType_D2X = 3, //!<  D2X
    kSrcD2CameraType_D2HS = 4, //!<  D2HS
    kSrcD2CameraType_D2X_VER2 = 5, //!<  D2X ver.2
    kSrcD2CameraType_D2XS = 6, //!<  D2XS
    kSrcD2CameraType_D2HS_VER2 = 7, //!<  D2HS ver.2
    kSrcD2CameraType_Unknown = 0, //!<  Unknown
    kSrcD3CameraType_D5000 = 8, //!<  D5000
    kSrcD3CameraType_D5100 = 9, //!<  D5100
  }
  /// <summary>
  /// Structuring the D3 camera type. 
  /// 
  /// This structure is used to save the model name of the camera connected. 
  /// </summary>
  public enum eSrcD3CameraType
  {
    kSrcD3CameraType_D3 = 1, //!<  D3
    kSrcD3CameraType_D3_FU1 = 2, //!<  D3 installed Firmware Update 1.0
    kSrcD3CameraType_D3_FU2 = 3, //!<  D3 installed Firmware Update 2.0
    kSrcD3CameraType_D300 = 4, //!<  D300
    kSrcD3CameraType_D300_FU = 5, //!<  D300 installed Firmware Update
    kSrcD3CameraType_D700 = 6, //!<  D700
    kSrcD3CameraType_D90 = 7, //!<  D90
    kSrcD3CameraType_D3X = 8, //!<  D3X
    kSrcD3CameraType_D5000 = 9, //!<  D5000
    kSrcD3CameraType_D300S = 10, //!<  D300S
    kSrcD3CameraType_D3S = 11, //!<  D3S
    kSrcD3CameraType_D3_FU3 = 12, //!<  D3 installed Firmware Update 3.0
    kSrcD3CameraType_D700_FU1 = 13, //!<  D700. The firmware has been upgraded.
    kSrcD3CameraType_D7000 = 14, //!<  D7000
    kSrcD3CameraType_D5100 = 15, //!<  D5100
    kSrcD3CameraType_D800 = 16, //!<  D800
    kSrcD3CameraType_D800E = 17, //!<  D800E
    kSrcD3CameraType_D4 = 18, //!<  D4
    kSrcD3CameraType_D600 = 19, //!<  D600
    kSrcD3CameraType_D5200 = 20, //!<  D5200
    kSrcD3CameraType_D7100 = 21, //!<  D7100
    kSrcD3CameraType_D5300 = 22, //!<  D5300
    kSrcD3CameraType_Df = 23, //!<  Df
    kSrcD3CameraType_D610 = 24, //!<  D610
    kSrcD3CameraType_D4S = 25, //!<  D4S
    kSrcD3CameraType_D810 = 26, //!<  D810
    kSrcD3CameraType_D750 = 27, //!<  D750
    kSrcD3CameraType_D5500 = 28, //!<  D5500,D3400
    kSrcD3CameraType_D7200 = 29, //!<  D7200
    kSrcD3CameraType_Bellerio1 = 30, //!<  Bellerio 1
    kSrcD3CameraType_D810A = 31, //!<  D810A
    kSrcD3CameraType_D5 = 32, //!<  D5
    kSrcD3CameraType_D500 = 33, //!<  D500
    kSrcD3CameraType_D5_FU1 = 34, //!<  D5 . The firmware has been upgraded.
    kSrcD3CameraType_D5600 = 35, //!<  D5600,D3300
    kSrcD3CameraType_Q1450 = 36, //!<  COOLPIX A
    kSrcD3CameraType_D7500 = 36, //!<  D7500
    kSrcD3CameraType_Q1330 = 37, //!<  COOLPIX A1000
    kSrcD3CameraType_D850 = 37, //!<  D850
    kSrcD3CameraType_D5_FU2 = 38, //!<  D5. The firmware has been upgraded.
    kSrcD3CameraType_Z_7 = 39, //!<  Bellerio Z 7
    kSrcD3CameraType_Z_6 = 40, //!<  Bellerio Z 6
    kSrcD3CameraType_Z_50 = 41, //!<  Bellerio Z 50
    kSrcD3CameraType_D780 = 42, //!<  D780
    kSrcD3CameraType_Q1340 = 43, //!<  COOLPIX P1000
    kSrcD3CameraType_D6 = 43, //!<  D6
    kSrcD3CameraType_Q1650 = 44, //!<  COOLPIX P950
    kSrcD3CameraType_Z_5 = 44, //!<  Z 5
    kSrcD3CameraType_Q1850 = 45, //!<  COOLPIX W300
    kSrcD3CameraType_Z_6II = 45, //!<  Z 6II
    kSrcD3CameraType_Q1840 = 46, //!<  COOLPIX P7800
    kSrcD3CameraType_Q1990 = 47, //!<  COOLPIX P1000(JP,EUR)
    kSrcD3CameraType_Z_9_FU1 = 48, //!<  Z 9 Firmware Version 1.00
    kSrcD3CameraType_Q2070 = 49, //!<  COOLPIX P950(JP,EUR)
    kSrcD3CameraType_Z_8 = 49, //!<  Z 8 Firmware Version 1.00
    kSrcD3CameraType_Z_9_FU2 = 50, //!<  Z 9 Firmware Version 2.00
    kSrcD3CameraType_Z_9_FU3 = 51, //!<  Z 9 Firmware Version 3.00
    kSrcD3CameraType_Z_9_FU4 = 52, //!<  Z 9 Firmware Version 4.00
    kSrcD3CameraType_Z_8_FU1 = 53, //!<  Z 8 Firmware Version 1.10
    kSrcD3CameraType_Unknown = 0, //!<  Unknown
  }
  public enum eSrcD40CameraType
  {
    kSrcD40CameraType_D40 = 16, //!< D40
    kSrcD40CameraType_D40X = 17, //!< D40X
    kSrcD40CameraType_D60 = 18, //!< D60
    kSrcD40CameraType_Unknown = 0, //!<  Unknown
  }
  /// <summary>
  /// Enumerator for setting present value of kNkMAIDCapability_ExposureMode.
  /// </summary>
  /// <remarks>
  /// This enumeration is for eNkMAIDCapability.kNkMAIDCapability_ExposureMode's type.
  /// </remarks>
  internal enum eSrcExpMode
  {
    kSrcExpMode_Unknown = 0, //!<  Unknown.
    kSrcExpMode_P = 1, //!<  Program Auto.
    kSrcExpMode_S = 2, //!<  Shutter Speed Priority Auto.
    kSrcExpMode_A = 3, //!<  Aperture Priority Auto.
    kSrcExpMode_M = 4, //!<  Manual.
    kSrcExpMode_Auto = 5, //!<  Auto.
    kSrcExpMode_Portrait = 6, //!<  Portrait.
    kSrcExpMode_Landscape = 7, //!<  Landscape.
    kSrcExpMode_Closeup = 8, //!<  Close-up.
    kSrcExpMode_Sports = 9, //!<  Action.
    kSrcExpMode_NightPortrait = 10, //!<  Night portrait.
    kSrcExpMode_NightLandscape = 11, //!<  Night landscape.
    kSrcExpMode_Child = 12, //!<  Child.
    kSrcExpMode_FlashOff = 13, //!<  Flash off.
    kSrcExpMode_Scene = 14, //!<  Scene Auto Selector.
    kSrcExpMode_U1 = 15, //!<  U1
    kSrcExpMode_U2 = 16, //!<  U2
    kSrcExpMode_U3 = 17, //!<  U3
    kSrcExpMode_Effects = 18, //!<  Effects.
  }
  /// <summary>
  /// Enumerator for setting present value of kNkMAIDCapability_MovieWBMode.
  /// </summary>
  /// <remarks>
  /// This enumeration is for eNkMAIDCapability.kNkMAIDCapability_MovieWBMode's type.
  /// </remarks>
  internal enum eSrcMovieWBMode
  {
    kSrcMovieWBMode_Unknown = 0, //!<  Unknown.
    kSrcMovieWBMode_Auto = 1, //!<  Auto
    kSrcMovieWBMode_Incandescent = 2, //!<  Incandescent.
    kSrcMovieWBMode_Fluorescent = 3, //!<  Fluorescent.
    kSrcMovieWBMode_Sunny = 4, //!<  Direct sunlight.
    kSrcMovieWBMode_Shade = 6, //!<  Shade.
    kSrcMovieWBMode_Cloudy = 7, //!<  Cloudy.
    kSrcMovieWBMode_Preset1 = 8, //!<  Movie Preset WB1.
    kSrcMovieWBMode_Preset2 = 9, //!<  Movie Preset WB2.
    kSrcMovieWBMode_Preset3 = 10, //!<  Movie Preset WB3.
    kSrcMovieWBMode_Preset4 = 11, //!<  Movie Preset WB4.
    kSrcMovieWBMode_Preset5 = 12, //!<  Movie Preset WB5.
    kSrcMovieWBMode_Preset6 = 13, //!<  Movie Preset WB6.
    kSrcMovieWBMode_ColorTemperature = 14, //!<  Direct color temperature.
    kSrcMovieWBMode_Off = 15, //!<  WB uses photo white balance mode.
    kSrcMovieWBMode_SameAsPhotoSettings = 16, //!<  Same as white balance using in still photo mode.
    kSrcMovieWBMode_Natural = 17, //!<  Natural.
  }
  public enum eSrcShootingMode
  {
    eSrcShootingMode_S = 0, //!< S(single)  
    eSrcShootingMode_L = 1, //!< L(low-speed continuous shooting)  
    eSrcShootingMode_H = 2, //!< H(high-speed continuous shooting)  
    eSrcShootingMode_SelfTimer = 3, //!< SelfTimer(self-timer shooting)
    eSrcShootingMode_MirrorUp = 4, //!< Mirror up
    eSrcShootingMode_RemoteTimer_Instant = 5, //!< Remote timer, instantaneous time
    eSrcShootingMode_RemoteTimer_2sec = 6, //!< Remote timer, 2 seconds later
    eSrcShootingMode_LiveView = 7, //!< Live view shooting
    eSrcShootingMode_Quiet = 8, //!< Quiet shutter-release
    eSrcShootingMode_RemoteCtrl = 9, //!< Remote shooting mode
    eSrcShootingMode_QuietC = 10, //!< Quiet shutter-release of continuous shooting mode
    eSrcShootingMode_CHPriorityFrame = 11, //!< CHPriorityFrame shooting
    eSrcShootingMode_C30 = 241, //!< CUSTOM SHOOTING MODE C30
    eSrcShootingMode_C120 = 242, //!< CUSTOM SHOOTING MODE C120
    eCustomShootingMode_C60 = 243, //!< CUSTOM SHOOTING MODE C60
    eCustomShootingMode_C15 = 244, //!< CUSTOM SHOOTING MODE C15
    eSrcShootingMode_Unknown = 255, //!<  Unknown
  }
  internal enum eSrcWBAutoType
  {
    kSrcWBAutoType_Unknown = 0, //!<  Unknown.
    kSrcWBAutoType_Normal = 1, //!<  Normal.
    kSrcWBAutoType_KeepWarmLightingColors = 2, //!<  Keep warm lighting colors.
    kSrcWBAutoType_Strong = 3, //!<  Strong.
    kSrcWBAutoType_KeepAtmosphere = 4, //!<  Keep atmosphere.
  }
  internal enum eSrcWBFluorescent
  {
    kSrcWBFluorescent_Unknown = 0, //!<  Unknown.
    kSrcWBFluorescent_SodiumVaporLamps = 1, //!<  Sodium-vapor lamps.
    kSrcWBFluorescent_WarmWhite = 2, //!<  Warm white fluorescent.
    kSrcWBFluorescent_White = 3, //!<  White fluorescent.
    kSrcWBFluorescent_CoolWhite = 4, //!<  Cool white fluorescent.
    kSrcWBFluorescent_DayWhite = 5, //!<  Day white fluorescent.
    kSrcWBFluorescent_Daylight = 6, //!<  Day light fluorescent.
    kSrcWBFluorescent_HighTempMercuryVapor = 7, //!< High temp. mercury-vapor.
  }
  /// <summary>
  ///  White balance
  /// </summary>
  internal enum eSrcWBMode : ushort
  {
    kSrcWBMode_Unknown = 0,
    kSrcWBMode_Auto = 1,
    kSrcWBMode_Incandescent = 2,
    kSrcWBMode_Fluorescent = 3,
    kSrcWBMode_Sunny = 4,
    kSrcWBMode_Flash = 5,
    kSrcWBMode_Shade = 6,
    kSrcWBMode_Cloudy = 7,
    kSrcWBMode_Preset1 = 8,
    kSrcWBMode_Preset2 = 9,
    kSrcWBMode_Preset3 = 10,
    kSrcWBMode_Preset4 = 11,
    kSrcWBMode_Preset5 = 12,
    kSrcWBMode_Preset6 = 13,
    kSrcWBMode_ColorTemperature = 14,
    kSrcWBMode_Off = 15,
    kSrcWBMode_Dummy = 16,
    kSrcWBMode_Natural = 17,
    kSrcWBMode_None = 18,
  }
}
