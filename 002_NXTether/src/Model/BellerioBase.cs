/*
 * Forms the shared base for camera-control classes that work with a native camera library. The
 * static constructor runs before any instance exists: it requires a language-string library beside
 * this assembly and builds one loader for it, shared by every instance. The instance constructor
 * then requires the control library and builds a separate loader for each instance; if either file
 * is missing, construction stops with an exception. Two lookup tables turn setting names into a
 * value-kind tag and a capability identifier, one table for still shooting and one for movie
 * shooting. Delegate fields hold native entry points, two helpers wrap the unmanaged global heap,
 * and a virtual hook receives device events for subclasses to handle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

namespace NXTether.Model
{
    /// <summary>
    /// Abstract, so only subclasses are created. Because its constructor is internal, only
    /// subclasses compiled into this assembly can derive from it.
    /// </summary>
    public abstract class BellerioBase
    {
        #region Variable Declarations

        /// <summary>Result of a capability call that succeeded.</summary>
        public const eNkMAIDResult CAPSTE_OK = eNkMAIDResult.kNkMAIDResult_NoError;

        /// <summary>Lens type value that stands for no usable lens.</summary>
        public const eNkMAIDLensType CAST_INVALID_VALUE = eNkMAIDLensType.kNkMAIDLensType_None;

        /// <summary>
        /// Assigned once in the instance constructor and exposed read-only through SDK. Each
        /// instance gets its own loader object, so two instances mean two separate loaders for the
        /// control library.
        /// </summary>
        private readonly BellerioSdkLoader _libLoader;
        /// <summary>
        /// Static and readonly, so it is assigned exactly once, in the static constructor. All
        /// instances and subclasses share it, and RC3Lang exposes it.
        /// </summary>
        protected static readonly BellerioRC3LangLoader _RC3LangLoader;

        /// <summary>
        /// Each delegate field starts as null, and nothing in this class assigns it. Invoking one
        /// before it has been set throws NullReferenceException, so any call through these must
        /// come after they are filled in.
        /// </summary>
        internal MAIDInitializeSDKProcDelegate _InitializeSDKProcDelegate = null;
        internal RC3LoadStringsProcDelegate _RC3LoadStringsProcDelegate = null;
        internal RC3GetLocalizedStringProcDelegate _RC3GetLocalizedStringProcDelegate = null;
        internal MAIDConnectDeviceProcDelegate _ConnectDeviceProcDelegate = null;

        /// <summary>
        /// These start null like the entry-point delegates above. MAIDAllocateMemory and
        /// MAIDDeAllocateMemory below are ordinary methods and are not assigned to these fields
        /// anywhere in this class.
        /// </summary>
        internal MAIDMemoryAllocateProcDelegate _memoryAllocProcDelegate = null;
        internal MAIDMemoryDeAllocateProcDelegate _memoryDeAllocateProcDelegate = null;

        /// <summary>
        /// Maps each still-shooting setting name to a pair: Item1 is a tag for the shape of the
        /// value (Bool, Integer, Enum, Range, String, Point or StringStep) and Item2 is the
        /// capability identifier. For example, "ISO" yields ("Enum",
        /// kNkMAIDCapability_Sensitivity). The initializer calls Add for each entry, so a repeated
        /// key throws ArgumentException while the object is built. Lookups use the default
        /// case-sensitive comparer, so keys must match exactly as written, including
        /// SlientShooting. The field is public, non-readonly and per instance, so editing one
        /// instance's table leaves the others unchanged.
        /// </summary>
        public Dictionary<string, Tuple<string, eNkMAIDCapability>> CapabilityDictionary = new Dictionary<string, Tuple<string, eNkMAIDCapability>>
        {
            { "AELock", new Tuple<string, eNkMAIDCapability>("Bool", eNkMAIDCapability.kNkMAIDCapability_LockExposure) },
            { "BatteryLevel", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_BatteryLevel) },
            { "PCHostMode", new Tuple<string, eNkMAIDCapability>("Bool", eNkMAIDCapability.kNkMAIDCapability_LockCamera) },
            { "ISO", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_Sensitivity) },
            { "SettingMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ExposureMode) },
            { "U1", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_UserMode1) },
            { "U2", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_UserMode2) },
            { "U3", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_UserMode3) },
            { "U4", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_UserMode4) },
            { "Aperture", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_Aperture) },
            { "ApertureLock", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_ApertureLockSetting) },
            { "ShutterSpeed", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed) },
            { "ShutterSpeedLock", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_ShutterSpeedLockSetting) },

            { "WhiteBalance", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_WBMode) },
            { "WhiteBalanceAuto", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_WBAutoType) },
            { "WhiteBalanceFluorescent", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_WBFluorescentType) },
            { "WhiteBalanceKelvin", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_WBTuneColorTempEx) },


            { "SaveMedia", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_SaveMedia) },
            { "ExposureComp", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_ExposureComp) },
            { "FlashComp", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_InternalFlashComp) },
            { "ReleaseMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ShootingMode) },

            { "LiveViewZoomArea", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_LiveViewZoomArea) },
            { "LiveViewSelector", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_LiveViewSelector) },
            { "LiveViewImageSize", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_LiveViewImageSize) },
            { "GMDirection", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_WBTuneColorAdjust) },
            { "LensType", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_LensType) },

            { "ISOAuto", new Tuple<string, eNkMAIDCapability>("Bool", eNkMAIDCapability.kNkMAIDCapability_IsoControl) },
            { "LowAutoSensitivity", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ISOAutoShutterTime) },
            { "MaxAutoSensitivity", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ISOAutoHiLimit) },
            { "FlashMaxAutoSensitivity", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_FlashISOAutoHighLimit) },
            { "AutoISOSensitivity", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ISOControlSensitivity) },

            { "HDRMode", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_HDRMode) },
            { "MirrorUpReleaseShootingCount", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_MirrorUpReleaseShootingCount) },
            { "MirrorUpStatus", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_MirrorUpStatus) },
            { "RemainContinuousShooting", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_RemainContinuousShooting) },

            { "Metering", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MeteringMode) },
            { "PhotoFocusMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_FocusMode) },
            { "FocusMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView) },
            { "FocusAreaMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode) },
            { "FocusAreaSubject", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_AFSubjectDetection) },

            // PC
            { "PictureControl", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_PictureControl) },
            { "PictureControlHLG", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_PictureControlHlg) },

            { "ADL", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting) },
            { "AutoBracketing", new Tuple<string, eNkMAIDCapability>("Bool", eNkMAIDCapability.kNkMAIDCapability_EnableBracketing) },
            { "SetBracketing", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_BracketingVary) },
            { "BracketingCount", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_BracketingCount) },
            { "BracketingFrames", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_BracketingType) },
            { "ADLBracketingFrames", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ADLBracketingType) },
            { "AEBracketingSteps", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_AEBracketingStep) },
            { "WBBracketingSteps", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_WBBracketingStep) },
            { "ADLBracketingSteps", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ADLBracketingStep) },
            { "BracketingOrder", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_BracketingOrder) },
            { "SlientShooting", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_LiveViewPhotoShootingMode) },
            { "VibrationReduction", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_VibrationReduction) },
            { "PresetComment", new Tuple<string, eNkMAIDCapability>("String", eNkMAIDCapability.kNkMAIDCapability_WBPresetName) },

            { "CompressionLevel", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_CompressionLevel) },
            { "RawTransfer", new Tuple<string, eNkMAIDCapability>("Bool", eNkMAIDCapability.kNkMAIDCapability_RawJpegTransferStatus) },
            { "RawImageSize", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_RawImageSize) },

            { "JpgImageSize", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ImageSize) },
            { "JpgImageSizeSlot2", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_Slot2JpegImageSize) },
            { "RecordingType", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_Slot2ImageSaveMode) },
            { "ImagingRange", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_CCDDataMode) },
            { "RawImageQuality", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_CompressRAWEx) },
            { "RecordingBitMode", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_CompressRAWBitMode) },
            { "ColorSpace", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ImageColorSpace) },

            { "Microphone", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_MovieRecMicrophone) },
            { "ManualMicrophone", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_MovieRecMicrophoneValue) },
            { "Attenuator", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieAttenuator) },
            { "RecordingBand", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_MovieRecordingZone) },
            { "NoiseReduction", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_MovieWindNoiseReduction) },
            { "VoiceInput", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_AudioInputSelection) },

            { "PhotoToneMode", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_ToneMode) },
            { "SkinSoftening", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_SkinSoftening) },
            { "PortraitImpressionBalance", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_PortraitImpressionBalance) },
            { "PortraitImpressionBalanceDataSet", new Tuple<string, eNkMAIDCapability>("String", eNkMAIDCapability.kNkMAIDCapability_PortraitImpressionBalanceDataSet) },
            { "MonitorStatus", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ChangeMonitorOffStatus) },
            { "ExternalHdmi", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_ExternalRecordingControl) },

            { "SelectedCardSlot", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_SelectedSlot) },
            { "CardSlot", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_ActiveSlot) },
            { "NumberOfShots", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_RemainCountInMedia) },
            { "SpecialShootingMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_SpecialShootingMode) },

            { "ContrastAF", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_ContrastAF) },
            { "ContrastAFArea", new Tuple<string, eNkMAIDCapability>("Point", eNkMAIDCapability.kNkMAIDCapability_ContrastAFArea) },
            { "FocusPointLock", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_FocusPointLock) },
            { "FocusAdjustmentStep", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_MFDriveStep) },
            { "FocusAdjustmentDirection", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_MFDrive) },
            { "FocalLength", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_FocalLength) },

            { "HighlightBrightness", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_HighlightBrightness) },
            { "SpotWBMode", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_SpotWBMode) },
            { "SpotWBChangeArea", new Tuple<string, eNkMAIDCapability>("Point", eNkMAIDCapability.kNkMAIDCapability_SpotWBChangeArea) },

            { "FlickerReductionShutterSpeed", new Tuple<string, eNkMAIDCapability>("StringStep", eNkMAIDCapability.kNkMAIDCapability_FlickerReductionShutterSpeed) },
            { "FlickerReduction", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_HighSpeedFlickerReduction) },

            { "DropFrameTC", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_DropFrame) },
            { "CountUpTC", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_CountUpMethod) },
            { "PixelShiftMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_PixelShiftShootingMode) },
            { "PixelShiftShots", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_PixelShiftShootingNumberOfShots) },
            { "PixelShiftDelay", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_PixelShiftShootingDelay) },
            { "PixelShiftStatus", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_PixelShiftShootingStatus) },
            { "PixelShiftInterval", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_PixelShiftShootingInterval) },
            { "ViewMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_Viewmode) },
            { "ShutterMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieShutterMode) },
            { "ShutterAngle", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieShutterAngle) },
            { "LensId", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_LensId) },
            { "PowerZoomPosition", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_PowerZoomPosition) },
            { "DehazeMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_DehazeMode) },



            { "SelfTimerStatus", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_SelfTimerShootingStatus) }
        };

        /// <summary>
        /// Uses the same key names as the photo table, so the same name resolves here to its movie
        /// capability: for example, "ISO" gives kNkMAIDCapability_MovieSensitivity instead of
        /// kNkMAIDCapability_Sensitivity. Many photo keys, such as "BatteryLevel", are absent here,
        /// and an indexer lookup for one throws KeyNotFoundException. Some keys exist only here,
        /// such as ElectronicVR and MovieFileType. MirrorUpReleaseShootingCount, SpotWBMode and
        /// SpotWBChangeArea map to the same capability in both tables.
        /// </summary>
        public Dictionary<string, Tuple<string, eNkMAIDCapability>> MovieCapabilityDictionary = new Dictionary<string, Tuple<string, eNkMAIDCapability>>
        {
            { "ISO", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieSensitivity) },
            { "Aperture", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieAperture) },
            { "ShutterSpeed", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieShutterSpeed) },

            { "WhiteBalance", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieWBMode) },
            { "WhiteBalanceAuto", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_MovieWBAutoType) },
            { "WhiteBalanceFluorescent", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieWBFluorescentType) },
            { "WhiteBalanceKelvin", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_MovieWBTuneColorTempEx) },
            { "ExposureComp", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_MovieExposureComp) },
            { "GMDirection", new Tuple<string, eNkMAIDCapability>("Range", eNkMAIDCapability.kNkMAIDCapability_MovieWBTuneColorAdjust) },

            { "ISOAuto", new Tuple<string, eNkMAIDCapability>("Bool", eNkMAIDCapability.kNkMAIDCapability_MovieISOControl) },
            { "MaxAutoSensitivity", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieISOAutoHiLimit) },
            { "MirrorUpReleaseShootingCount", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_MirrorUpReleaseShootingCount) },

            { "FocusMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieFocusMode) },
            { "FocusAreaMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieAfAreaMode) },
            { "FocusAreaSubject", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieAFSubjectDetection) },

            { "Metering", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieMeteringMode) },

            { "PictureControl", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MoviePictureControl) },

            { "ADL", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieActive_D_Lighting) },
            { "VibrationReduction", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieVibrationReduction) },
            { "ElectronicVR", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_ElectronicVR) },
            { "PresetComment", new Tuple<string, eNkMAIDCapability>("String", eNkMAIDCapability.kNkMAIDCapability_MovieWBPresetName) },

            { "MovieFileType", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieFileType) },
            { "ImageQuality", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieImageQuality) },

            { "ImagingRange", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieCCDDataMode) },
            { "MovieScreenSize", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieScreenSize) },
            { "MovieH265ToneMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieH265ToneMode) },
            { "MovieNRaw12bitToneMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieNRaw12bitToneMode) },
            { "MovieProResToneMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieProResToneMode) },
            { "MovieProResRawHq12bitToneMode", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieProResRawHq12bitToneMode) },
            { "SkinSoftening", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieSkinSoftening) },
            { "PortraitImpressionBalance", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MoviePortraitImpressionBalance) },

            { "FocusPointLock", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieFocusPointLock) },
            { "SpotWBMode", new Tuple<string, eNkMAIDCapability>("Integer", eNkMAIDCapability.kNkMAIDCapability_SpotWBMode) },
            { "SpotWBChangeArea", new Tuple<string, eNkMAIDCapability>("Point", eNkMAIDCapability.kNkMAIDCapability_SpotWBChangeArea) },

            { "FlickerReduction", new Tuple<string, eNkMAIDCapability>("Enum", eNkMAIDCapability.kNkMAIDCapability_MovieHighSpeedFlickerReduction) }
        };

        /// <summary>
        /// The static constructor has already finished by the time this runs, so the shared
        /// language-string loader exists before the control loader is created.
        /// </summary>
        internal BellerioBase()
        {
            // Looks for the library in the folder of this assembly, not in the process working
            // directory.
            var filePath = GetExecutingDirectoryName();
            // Keeps only the bare file name; it is combined with the folder just for the existence
            // check below.
            var libCamera = ("ControlServiceLayer.dll");

            // A missing file throws a plain Exception before any loader is created, so no instance
            // is left with a null _libLoader. The object is simply never returned to the caller.
            if (!File.Exists(Path.Combine(filePath, libCamera))) { throw new Exception("File Not found"); }
            // Gives the loader the same bare name that was used in the check above.
            _libLoader = new BellerioSdkLoader(libCamera);
        }

        /// <summary>
        /// Runs once per application domain, before the first instance is created or any static
        /// member is used. If it throws, the error surfaces wrapped in TypeInitializationException
        /// and the type stays unusable. Every later construction or static access rethrows, even if
        /// the file is added afterwards.
        /// </summary>
        static BellerioBase()
        {
            // Applies the same folder rule as the instance constructor, which is why
            // GetExecutingDirectoryName is static.
            var filePath = GetExecutingDirectoryName();
            // The name is used exactly as written, both for the existence check and for the
            // loader.
            var libCamera = "RC3LangDlll.dll";

            // Throwing here makes a missing language library fatal for the whole type, not just
            // one instance. Callers see a TypeInitializationException whose InnerException carries
            // this message, which tells it apart from the same message thrown by the instance
            // constructor.
            if (!File.Exists(Path.Combine(filePath, libCamera))) { throw new Exception("File Not found"); }

            // The only assignment of the static readonly field, which the language allows only
            // inside the static constructor.
            _RC3LangLoader = new BellerioRC3LangLoader(libCamera);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Returns the folder that holds the assembly containing this code. Both constructors use
        /// it as the place where the native libraries must sit. It reads no instance state, so it
        /// is safe to call from the static constructor.
        /// </summary>
        public static string GetExecutingDirectoryName()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Allocates memory_size bytes from the unmanaged process heap through
        /// Marshal.AllocHGlobal. The block is not zeroed and is not tracked by the garbage
        /// collector. The caller owns it and must release it exactly once with
        /// MAIDDeAllocateMemory. If the allocation fails, AllocHGlobal throws OutOfMemoryException
        /// instead of returning IntPtr.Zero.
        /// </summary>
        public IntPtr MAIDAllocateMemory(int memory_size)
        {
            return Marshal.AllocHGlobal(memory_size);
        }

        /// <summary>
        /// Frees a block obtained from MAIDAllocateMemory; FreeHGlobal must be paired with
        /// AllocHGlobal because both use the same heap. Passing IntPtr.Zero does nothing. Freeing
        /// the same pointer twice, or a pointer from another allocator, is undefined behavior and
        /// can corrupt the process heap.
        /// </summary>
        public void MAIDDeAllocateMemory(IntPtr memoryPtr)
        {
            Marshal.FreeHGlobal(memoryPtr);
        }

        /// <summary>
        /// Empty by default, so a subclass that does not override it ignores every event. The data
        /// pointer is passed through untouched; this base method neither reads nor frees it.
        /// </summary>
        internal virtual void HandleEvent(BellerioObject obj, eNkMAIDEvent currentEvent, IntPtr data) { }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only access to the per-instance control-library loader. It is never null on an
        /// instance whose constructor completed.
        /// </summary>
        internal BellerioSdkLoader SDK { get { return _libLoader; } }

        /// <summary>
        /// Static counterpart that returns the shared language-string loader. The first access runs
        /// the static constructor if it has not run yet.
        /// </summary>
        internal static BellerioRC3LangLoader RC3Lang { get { return _RC3LangLoader; } }

        #endregion
    }
}
