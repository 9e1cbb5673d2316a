/*
 * Holds one capability object per camera setting and forwards UI requests to them, as part of a
 * view model that raises property change notifications. Each setting is exposed as a get-only
 * property. Where a setting exists for both photo and movie, there are two instances of the same
 * capability type. Aggregate view models cover groups such as recording, bracketing, ISO, focus
 * areas and picture control. For each setting, a Check method calls the capability's
 * CheckForCapability and the matching Load method calls its OnCapabilityStateChange, so callers
 * never reach into the capability directly. GetExposure turns the current mode text and the U1 to
 * U4 exposure states into a short mode label, and the bracketing handler copies the bracketing
 * shot count into the release counter on the UI thread.
 */
using System;
using System.ComponentModel;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region -> Layout

        // layout
        public NxTetherLayout Layout { get; }

        // LiveView
        public LiveViewSettings LiveViewSettings { get; }
        #endregion

        #region -> Movie

        #region Image/Video

        /// <summary>
        /// Like every property in this class, this one is get-only. It can be assigned only in a
        /// constructor or initializer, so the same instance stays in place for the object's
        /// lifetime and bindings never see it replaced.
        /// </summary>
        public MovieImageQualityCapability MovieImageQualityCapability { get; }

        // vib reduction
        public VibrationReductionCapability PhotoVibrationReductionCapability { get; }
        /// <summary>
        /// Movie counterpart of the photo vibration reduction setting. It is a second instance of
        /// the same capability type, so the photo and movie values are checked and loaded
        /// independently through their own Check and Load methods.
        /// </summary>
        public VibrationReductionCapability MovieVibrationReductionCapability { get; }

        // focus mode
        public FocusModeCapability PhotoFocusModeCapability { get; }
        /// <summary>
        /// Same photo and movie split as vibration reduction. Each focus mode instance has its own
        /// Check and Load pair further down.
        /// </summary>
        public FocusModeCapability MovieFocusModeCapability { get; }

        // Electronic VR
        public ElectronicVRCapability ElectronicVRCapability { get; }

        // Silent Mode
        public SilentModeCapability SilentModeCapability { get; }

        // metering
        public MeteringCapability PhotoMeteringCapability { get; }
        /// <summary>
        /// Movie metering is its own instance, so loading it leaves PhotoMeteringCapability
        /// untouched.
        /// </summary>
        public MeteringCapability MovieMeteringCapability { get; }

        // ADL
        public ActiveDLightingCapability PhotoActiveDLightingCapability { get; }
        /// <summary>
        /// Movie Active D-Lighting; its methods further down use the short name ADL.
        /// </summary>
        public ActiveDLightingCapability MovieActiveDLightingCapability { get; }

        #endregion

        #region Audio

        /// <summary>
        /// The audio capabilities exist once each, with no photo and movie split. Every one of them
        /// has its own Check and Load pair in the movie and photo enums region.
        /// </summary>
        public MicroPhoneSensitivityCapability MicroPhoneSensitivityCapability { get; }
        public ManualMicroPhoneCapability ManualMicroPhoneCapability { get; }
        public WindNoiseReductionCapability WindNoiseReductionCapability { get; }
        public RecordingBandCapability RecordingBandCapability { get; }
        public AttenuatorCapability AttenuatorCapability { get; }
        public VoiceInputCapability VoiceInputCapability { get; }

        #endregion

        #region Recording
        public RecordingSettingsViewModel RecordingSettings { get; }
        #endregion

        #endregion

        #region -> Photo

        #region Image/JPEG/TIFF

        /// <summary>
        /// Photo image-format settings. The photo imaging range here and
        /// MovieImagingRangeCapability further down share the ImagingRangeCapability type but are
        /// separate instances.
        /// </summary>
        public RawPCTransferCapability RawPCTransferCapability { get; }
        public ImagingRangeCapability PhotoImagingRangeCapability { get; }
        public RecordingTypeCapability RecordingTypeCapability { get; }
        public ColorSpaceCapability ColorSpaceCapability { get; }
        public JpgImageSizeCapability JpgImageSizeCapability { get; }
        public RawImageSizeCapability RawImageSizeCapability { get; }
        public CompressionLevelCapability CompressionLevelCapability { get; }
        public RawImageQualityCapability RawImageQualityCapability { get; }
        public RecordingBitCapability RecordingBitCapability { get; }

        // JPEG size for slot 2
        public JpgSlotTwoSizeCapability JpgSlotTwoSizeCapability { get; }

        #endregion
        #region Recording
        public PhotoSettingsViewModel PhotoSettings { get; }
        #endregion

        #endregion

        #region -> Motion&Flicker
        // DropFrame
        public DropFrameCapability DropFrameCapability { get; }

        // Flicker
        public FlickerReductionCapability PhotoFlickerReductionCapability { get; }
        /// <summary>
        /// Flicker reduction follows the photo and movie split. Drop frame, above it, has a single
        /// instance.
        /// </summary>
        public FlickerReductionCapability MovieFlickerReductionCapability { get; }

        #endregion
            
        #region -> picture control

        #region MOVIE
        /// <summary>
        /// Movie format capabilities: file type and screen size, plus one tone-mode capability each
        /// for H265, NRaw12bit, ProRes and ProResRawHq12bit. Each is checked and loaded on its own.
        /// </summary>
        public MovieFileTypeCapability MovieFileTypeCapability { get; }
        public ImagingRangeCapability MovieImagingRangeCapability { get; }
        public MovieH265ToneModeCapability MovieH265ToneModeCapability { get; }
        public MovieScreenSizeCapability MovieScreenSizeCapability { get; }
        public MovieNRaw12bitToneModeCapability MovieNRaw12bitToneModeCapability { get; }
        public MovieProResToneModeCapability MovieProResToneModeCapability { get; }
        /// <summary>
        /// The property name spells 12Bit with a capital B, while the type and the Check and Load
        /// method names use 12bit. Searches for this setting need both spellings.
        /// </summary>
        public MovieProResRawHq12bitToneModeCapability MovieProResRawHq12BitToneModeCapability { get; }
        public PlaceholderBooleanCapability MoviePcTransferCapability { get; }
        #endregion

        #region Recordlaying
        public VideoSettingsViewModel VideoSettings { get; }
        #endregion

        #region picture control

        #region picture control
        /// <summary>
        /// Photo and movie picture control are separate capability instances. The
        /// PhotoPictureControl and MoviePictureControl view models below mirror the same split.
        /// </summary>
        public PictureControlCapability PhotoPictureControlCapability { get; }
        public PictureControlCapability MoviePictureControlCapability { get; }
        #endregion
        #region otheres
        /// <summary>
        /// The HLG picture control and the photo tone mode each have a single instance, with no
        /// movie counterpart in this group.
        /// </summary>
        public PictureControlHLGCapability PictureControlHLGCapability { get; }

        public PhotoToneModeCapability PhotoToneModeCapability { get; }
        #endregion
        #region Recording
        public PictureControlViewModel PhotoPictureControl { get; }
        public PictureControlViewModel MoviePictureControl { get; }
        #endregion

        #endregion

        #endregion
        #region -> Bracketing
        /// <summary>
        /// Bracketing capabilities cover type, frames, shot count, steps and order. There are ADL
        /// variants for frames and steps and a WB variant for steps, and each has its own Check and
        /// Load pair in the Bracketing enums region.
        /// </summary>
        public AutoBracketingCapability AutoBracketingCapability { get; }
        public BracketingTypeCapability BracketingTypeCapability { get; }
        public BracketingFramesCapability BracketingFramesCapability { get; }
        public ADLBracketingFramesCapability ADLBracketingFramesCapability { get; }
        public BracketingShootCountCapability BracketingShootCountCapability { get; }
        public BracketingStepsCapability BracketingStepsCapability { get; }
        public WBBracketingStepsCapability WBBracketingStepsCapability { get; }
        public ADLBracketingStepsCapability ADLBracketingStepsCapability { get; }
        public BracketingOrderCapability BracketingOrderCapability { get; }
        /// <summary>
        /// Its BracketingShots value is what BracketingCapability_StateChanged copies into
        /// Release_TopValue.
        /// </summary>
        public BracketingViewModel Bracketing { get;  }
        #endregion

        #region -> Focus

        // area mode
        public FocusAreaModeCapability PhotoFocusAreaModeCapability { get; }
        /// <summary>
        /// Focus area mode and focus area subject both come in photo and movie instances, checked
        /// and loaded separately.
        /// </summary>
        public FocusAreaModeCapability MovieFocusAreaModeCapability { get; }

        // focus ares subject
        public FocusAreaSubjectCapability PhotoFocusAreaSubjectCapability { get; }
        public FocusAreaSubjectCapability MovieFocusAreaSubjectCapability { get; }

        // Focus
        public FocusAreaSettingsViewModel PhotoFocusAreaSettings { get; }
        /// <summary>
        /// The aggregate focus area view models are separate objects from the area mode and subject
        /// capabilities, and the Check and Load methods below never touch them.
        /// </summary>
        public FocusAreaSettingsViewModel MovieFocusAreaSettings { get; }

        #endregion

        #region -> ISO

        /// <summary>
        /// Photo and movie ISO are two instances of ISOCapability.
        /// </summary>
        public ISOCapability PhotoISOCapability { get; }
        public ISOCapability MovieISOCapability { get; }

        // auto iso
        public AutoISOCapability PhotoAutoISOCapability { get; }
        public AutoISOCapability MovieAutoISOCapability { get; }

        // max autoiso 
        public MaxAutoSensitivityCapability PhotoMaxAutoSensitivityCapability { get; }
        /// <summary>
        /// Only the maximum auto sensitivity has both photo and movie instances. The low and flash
        /// maximum auto sensitivity settings exist for photo only.
        /// </summary>
        public MaxAutoSensitivityCapability MovieMaxAutoSensitivityCapability { get; }

        // low autoiso
        public LowAutoSensitivityCapability PhotoLowAutoSensitivityCapability { get; }

        // fash autoiso
        public FlashMaxAutoSensitivityCapability PhotoFlashMaxAutoSensitivityCapability { get; }

        // auto ISO sensitivity
        public AutoISOSensitivityCapability AutoISOSensitivityCapability { get; }

        // ISO Settings
        public PhotoISOSettingsViewModel PhotoISOSettings { get; }
        /// <summary>
        /// Photo and movie ISO settings use two different view model types. This differs from the
        /// paired capabilities, which share one type per setting.
        /// </summary>
        public MovieISOSettingsViewModel MovieISOSettings { get; }
       
        #endregion

        #region -> People

        /// <summary>
        /// Skin softening and portrait impression balance are paired by photo and movie, each pair
        /// sharing one capability type.
        /// </summary>
        public SkinSofteningCapability PhotoSkinSofteningCapability { get; }
        public SkinSofteningCapability MovieSkinSofteningCapability { get; }

        public PortraitImpressionBalanceCapability PhotoPortraitImpressionBalanceCapability { get; }
        public PortraitImpressionBalanceCapability MoviePortraitImpressionBalanceCapability { get; }

        /// <summary>
        /// A single data-set capability, not split by photo and movie, sits beside the two balance
        /// instances.
        /// </summary>
        public PortraitImpressionBalanceDataSetCapability PortraitImpressionBalanceDataSetCapability { get; }

        /// <summary>
        /// Photo and movie portrait impression view models are two instances of the same type.
        /// </summary>
        public PortraitImpressionViewModel PhotoPortraitImpression { get; }
        public PortraitImpressionViewModel MoviePortraitImpression { get; }

        #endregion

        #region -> other stuff that is hardware related

        // for Z50 only
        public MonitorStatusCapability MonitorStatusCapability { get; }

        // external hdmi stuff
        public ExternalHdmiCapability ExternalHdmiCapability { get; }

        // card slot stuff
        public CardSlotCapability CardSlotCapability { get; }
        /// <summary>
        /// Card slot and selected card slot are two separate capabilities, each with its own state.
        /// </summary>
        public SelectedCardSlotCapability SelectedCardSlotCapability { get; }

        // focus point lock
        public FocusPointLockCapability PhotoFocusPointLockCapability { get; }
        /// <summary>
        /// Focus point lock follows the photo and movie split like the other focus settings.
        /// </summary>
        public FocusPointLockCapability MovieFocusPointLockCapability { get; }

        //Mirror up status (user mode)
        public MirrorUpStatusCapability MirrorUpStatusCapability { get; }

        // power zoom
        public PowerZoomCapability PowerZoomCapability { get; }

        // lens NIKKORZ 50-250mm 1:4.5-643 VR
        public LensIdCapability LensIdCapability { get; }
        /// <summary>
        /// Power zoom position has its own capability, separate from PowerZoomCapability, with a
        /// PowerZoomViewModel exposed beside it.
        /// </summary>
        public PowerZoomPositionCapability PowerZoomPositionCapability { get; }
        public PowerZoomViewModel PowerZoomViewModel { get; }

        // FocalLengthCapability
        public FocalLengthCapability FocalLengthCapability { get; }

        #endregion

        #region -> Pixel Shift

        /// <summary>
        /// Pixel shift settings cover mode, status, interval, delay and shot count, with
        /// PixelShooting as the aggregate view model for the group.
        /// </summary>
        public PixelShiftShootingModeCapability PixelShiftShootingModeCapability { get; }
        public PixelShiftStatusCapability PixelShiftStatusCapability { get; }
        public PixelShiftIntervalCapability PixelShiftIntervalCapability { get; }
        public PixelShiftDelayCapability PixelShiftDelayCapability { get; }
        public PixelShiftShotsCapability PixelShiftShotsCapability { get; }
        public PixelShootingViewModel PixelShooting { get; }

        #endregion

        #region -> Special Shooting

        /// <summary>
        /// Special shooting is a single capability with no photo or movie variant.
        /// </summary>
        public SpecialShootingCapability SpecialShootingCapability { get; }

        #endregion

        #region -> User Mode Helper

        // U1
        public UserModeExposureCapability U1ExposureCapability { get; }

        // U2
        public UserModeExposureCapability U2ExposureCapability { get; }

        // U3
        public UserModeExposureCapability U3ExposureCapability { get; }
        
        // U4
        public UserModeExposureCapability U4ExposureCapability { get; }

        #endregion

        #region -> Continuous Release Mode

        /// <summary>
        /// Continuous release shot count is a single capability.
        /// </summary>
        public ContinuousShootCountCapability ContinuousShootCountCapability { get; }
        #endregion

        #region -> View, Shutter, Dehaze & Self Timer

        /// <summary>
        /// View mode, dehaze mode and self-timer status are single capabilities. Only the shutter
        /// settings between them are movie specific.
        /// </summary>
        public ViewModeCapability ViewModeCapability { get; }

        // movie shutter
        public ShutterModeCapability MovieShutterModeCapability { get; }
        /// <summary>
        /// The property is typed ShutteAngleCapability; use that spelling when looking up the type.
        /// </summary>
        public ShutteAngleCapability MovieShutterAngleCapability { get; }

        public DehazeModeCapability DehazeModeCapability { get; }

        public SelfTimerStatusCapability SelfTimerStatusCapability { get; }

        #endregion
        /// <summary>
        /// Builds the short exposure-mode label. TxtBlk_TextModeNon is matched case-insensitively:
        /// U1 to U4 are replaced by the exposure mode stored for that user setting, effects and
        /// scene become EFCT and SCN, and any other text, including null, is returned unchanged.
        /// </summary>
        public string GetExposure()
        {
            // Maps a raw user-mode value to a letter or word. A null value falls back to the
            // current mode text, so a user setting whose state can't be read shows its own name,
            // such as U2, instead of an empty label.
            string GetMode(uint? value)
            {
                if (value == null)
                {
                    return TxtBlk_TextModeNon;
                }

                // The uint is cast straight to UserMode. Any value that matches none of the five
                // listed members reaches default and falls back to the mode text, just as null
                // does.
                switch ((UserMode) value)
                {
                    // modes
                    case UserMode.P:
                        return "P";
                    case UserMode.S:
                        return "S";
                    case UserMode.A:
                        return "A";
                    case UserMode.M:
                        return "M";
                    case UserMode.Auto:
                        return "Auto";
                    default:
                        return TxtBlk_TextModeNon;
                }
            }

            // ToLower makes the match case-insensitive, so U3 and u3 both select
            // U3ExposureCapability. If the text is null, the null-conditional yields null, no case
            // matches, and default returns null.
            switch (TxtBlk_TextModeNon?.ToLower())
            {
                case "u1":
                    // Example: text U1 with U1ExposureCapability.CurrentState.Value equal to
                    // UserMode.M returns M. If the capability or its CurrentState is null, the
                    // chain passes null and the result is the original text U1, in its original
                    // casing.
                    return GetMode(U1ExposureCapability?.CurrentState?.Value);
                case "u2":
                    return GetMode(U2ExposureCapability?.CurrentState?.Value);
                case "u3":
                    return GetMode(U3ExposureCapability?.CurrentState?.Value);
                case "u4":
                    return GetMode(U4ExposureCapability?.CurrentState?.Value);
                case "effects":
                    // These are fixed abbreviations; unlike U1 to U4, they consult no capability.
                    return "EFCT";
                case "scene":
                    return "SCN";
                default:
                    return TxtBlk_TextModeNon;
            }
        }
        #region LocalMethods
        /// <summary>
        /// Capability state-change handler that keeps the release counter in step with bracketing.
        /// When the current release image is one of the ReleaseL or ReleaseH icons, and auto
        /// bracketing is on with a positive shot count, Release_TopValue takes the bracketing shot
        /// count.
        /// </summary>
        private void BracketingCapability_StateChanged(ICapabilityBase capability, CapabilityChangedEventArgs args)
        {
            // Dispatcher.Invoke runs the body synchronously on the application's dispatcher
            // thread. So even if the event is raised on another thread, ReleaseImage is read and
            // Release_TopValue is set on the UI thread, and the handler returns only after that is
            // done.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Convert.ToString turns a null image into an empty string, which matches no case
                // below. Example: Images/ReleaseH_Black.png loses .png to become
                // Images/ReleaseH_Black, and GetFileName then gives ReleaseH_Black.
                var releaseName = System.IO.Path.GetFileName(System.Convert.ToString(ReleaseImage).Replace(".png", ""));

                // Stripping _Black lets the dark and light variants of the same release icon share
                // one case, so ReleaseH_Black and ReleaseH both reach ReleaseH.
                switch (releaseName.Replace("_Black", ""))
                {
                    case "ReleaseL":
                    case "ReleaseH":
                        // Both conditions must hold, otherwise Release_TopValue keeps its previous
                        // value rather than being reset. Example: bracketing on with 5 shots sets
                        // it to 5; bracketing on with 0 shots, or bracketing off, changes nothing.
                        if (AutoBracketingCapability.CurrentState && Bracketing.BracketingShots > 0)
                        {
                            Release_TopValue = Bracketing.BracketingShots;
                        }
                        break;
                }
            }));
        }
        #endregion
        /// <summary>
        /// Asks the camera through bellerioManager whether the live view selector capability
        /// supports the Set operation. Only kNkMAIDResult_NoError counts as supported; any other
        /// result sets IsSwitchModeSupported to false. The obj argument is ignored.
        /// </summary>
        public void CheckLiveViewMode(object obj = null)
        {
            // select liveview mode via icon
            eNkMAIDResult iRes = bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_LiveViewSelector, eNkMAIDCapOperation.kNkMAIDCapOperation_Set);
            IsSwitchModeSupported = iRes == eNkMAIDResult.kNkMAIDResult_NoError;
        }
        #region -> movie & photo enums

        /// <summary>
        /// Each Check method calls CheckForCapability on one capability, and the matching Load
        /// method calls OnCapabilityStateChange on the same one. obj defaults to null, so the
        /// methods can be called with no argument or with one object argument, which they ignore.
        /// </summary>
        public void CheckPhotoVibrationReduction(object obj = null)
        {
            PhotoVibrationReductionCapability.CheckForCapability();
        }

        /// <summary>
        /// Check and Load never call each other, so any order needed between checking a capability
        /// and loading its state is up to the caller.
        /// </summary>
        public void LoadPhotoVibrationReduction(object obj = null)
        {
            PhotoVibrationReductionCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// The movie variant works on MovieVibrationReductionCapability, a different instance, so
        /// checking the photo setting leaves this one untouched.
        /// </summary>
        public void CheckMovieVibrationReduction(object obj = null)
        {
            MovieVibrationReductionCapability.CheckForCapability();
        }

        public void LoadMovieVibrationReduction(object obj = null)
        {
            MovieVibrationReductionCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// These methods dereference the property with no null check, so the capability must
        /// already be assigned before any of them is called. The same holds for every Check and
        /// Load method here.
        /// </summary>
        public void CheckPhotoFocusMode(object obj = null)
        {
            PhotoFocusModeCapability.CheckForCapability();
        }   

        public void LoadPhotoFocusMode(object obj = null)
        {
            PhotoFocusModeCapability.OnCapabilityStateChange();
        }

        public void CheckMovieFocusMode(object obj = null)
        {
            MovieFocusModeCapability.CheckForCapability();
        }

        public void LoadMovieFocusMode(object obj = null)
        {
            MovieFocusModeCapability.OnCapabilityStateChange();
        }


        /// <summary>
        /// Focus area mode and subject act only on their capabilities. The PhotoFocusAreaSettings
        /// and MovieFocusAreaSettings view models are not touched by these methods.
        /// </summary>
        public void CheckPhotoFocusAreaMode(object obj = null)
        {
            PhotoFocusAreaModeCapability.CheckForCapability();
        }

        public void LoadPhotoFocusAreaMode(object obj = null)
        {
            PhotoFocusAreaModeCapability.OnCapabilityStateChange();
        }

        public void CheckMovieFocusAreaMode(object obj = null)
        {
            MovieFocusAreaModeCapability.CheckForCapability();
        }

        public void LoadMovieFocusAreaMode(object obj = null)
        {
            MovieFocusAreaModeCapability.OnCapabilityStateChange();
        }

        public void CheckPhotoFocusAreaSubject(object obj = null)
        {
            PhotoFocusAreaSubjectCapability.CheckForCapability();
        }

        public void LoadPhotoFocusAreaSubject(object obj = null)
        {
            PhotoFocusAreaSubjectCapability.OnCapabilityStateChange();
        }

        public void CheckMovieFocusAreaSubject(object obj = null)
        {
            MovieFocusAreaSubjectCapability.CheckForCapability();
        }

        public void LoadMovieFocusAreaSubject(object obj = null)
        {
            MovieFocusAreaSubjectCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// Photo metering and movie metering each go to their own instance, so calling one pair
        /// never refreshes the other mode.
        /// </summary>
        public void CheckPhotoMetering(object obj = null)
        {
            PhotoMeteringCapability.CheckForCapability();
        }

        public void LoadPhotoMetering(object obj = null)
        {
            PhotoMeteringCapability.OnCapabilityStateChange();
        }

        public void CheckMovieMetering(object obj = null)
        {
            MovieMeteringCapability.CheckForCapability();
        }

        public void LoadMovieMetering(object obj = null)
        {
            MovieMeteringCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// Silent mode and electronic VR have a single capability each, so each gets one Check and
        /// Load pair rather than photo and movie pairs.
        /// </summary>
        public void CheckSilentMode(object obj = null)
        {
            SilentModeCapability.CheckForCapability();
        }

        public void LoadSilentMode(object obj = null)
        {
            SilentModeCapability.OnCapabilityStateChange();
        }

        public void CheckElectronicVR(object obj = null)
        {
            ElectronicVRCapability.CheckForCapability();
        }

        public void LoadElectronicVR(object obj = null)
        {
            ElectronicVRCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// CheckMicrophone and LoadMicrophone act on MicroPhoneSensitivityCapability, the
        /// sensitivity setting. ManualMicroPhoneCapability has its own pair below.
        /// </summary>
        public void CheckMicrophone(object obj = null)
        {
            MicroPhoneSensitivityCapability.CheckForCapability();
        }

        public void LoadMicrophone(object obj = null)
        {
            MicroPhoneSensitivityCapability.OnCapabilityStateChange();
        }

        public void CheckManualMicrophone(object obj = null)
        {
            ManualMicroPhoneCapability.CheckForCapability();
        }

        public void LoadManualMicrophone(object obj = null)
        {
            ManualMicroPhoneCapability.OnCapabilityStateChange();
        }

        public void CheckAttenuator(object obj = null)
        {
            AttenuatorCapability.CheckForCapability();
        }

        public void LoadAttenuator(object obj = null)
        {
            AttenuatorCapability.OnCapabilityStateChange();
        }

        public void CheckRecordingBand(object obj = null)
        {
            RecordingBandCapability.CheckForCapability();
        }

        public void LoadRecordingBand(object obj = null)
        {
            RecordingBandCapability.OnCapabilityStateChange();
        }

        public void CheckWindNoiseReduction(object obj = null)
        {
            WindNoiseReductionCapability.CheckForCapability();
        }

        public void LoadWindNoiseReduction(object obj = null)
        {
            WindNoiseReductionCapability.OnCapabilityStateChange();
        }

        public void CheckVoiceInput(object obj = null)
        {
            VoiceInputCapability.CheckForCapability();
        }

        public void LoadVoiceInput(object obj = null)
        {
            VoiceInputCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// ADL in these method names refers to the PhotoActiveDLightingCapability and
        /// MovieActiveDLightingCapability properties.
        /// </summary>
        public void CheckPhotoADL(object obj = null)
        {
            PhotoActiveDLightingCapability.CheckForCapability();
        }

        public void LoadPhotoADL(object obj = null)
        {
            PhotoActiveDLightingCapability.OnCapabilityStateChange();
        }

        public void CheckMovieADL(object obj = null)
        {
            MovieActiveDLightingCapability.CheckForCapability();
        }

        public void LoadMovieADL(object obj = null)
        {
            MovieActiveDLightingCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// These act on the picture control capabilities, not on the PhotoPictureControl and
        /// MoviePictureControl view models.
        /// </summary>
        public void CheckPhotoPictureControl(object obj = null)
        {
            PhotoPictureControlCapability.CheckForCapability();
        }

        public void LoadPhotoPictureControl(object obj = null)
        {
            PhotoPictureControlCapability.OnCapabilityStateChange();
        }

        public void CheckMoviePictureControl(object obj = null)
        {
            MoviePictureControlCapability.CheckForCapability();
        }

        public void LoadMoviePictureControl(object obj = null)
        {
            MoviePictureControlCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// HLG picture control has one instance and one pair, shared by whatever mode is active.
        /// </summary>
        public void CheckPictureControlHLG(object obj = null)
        {
            PictureControlHLGCapability.CheckForCapability();
        }

        public void LoadPictureControlHLG(object obj = null)
        {
            PictureControlHLGCapability.OnCapabilityStateChange();
        }

        public void CheckCompressionLevel(object obj = null)
        {
            CompressionLevelCapability.CheckForCapability();
        }

        public void CheckRawImageSize(object obj = null)
        {
            RawImageSizeCapability.CheckForCapability();
        }

        public void LoadRawImageSize(object obj = null)
        {
            RawImageSizeCapability.OnCapabilityStateChange();
        }

        public void CheckJpgImageSize(object obj = null)
        {
            JpgImageSizeCapability.CheckForCapability();
        }

        public void LoadJpgImageSize(object obj = null)
        {
            JpgImageSizeCapability.OnCapabilityStateChange();
        }

        #endregion

        /// <summary>
        /// Slot 2 JPEG size is a separate capability from JpgImageSizeCapability, so the two slot
        /// sizes are checked and loaded independently.
        /// </summary>
        public void CheckJpgImageSizeSlot2(object obj = null)
        {
            JpgSlotTwoSizeCapability.CheckForCapability();
        }

        public void LoadJpgImageSizeSlot2(object obj = null)
        {
            JpgSlotTwoSizeCapability.OnCapabilityStateChange();
        }


        public void CheckRawImageQuality(object obj = null)
        {
            RawImageQualityCapability.CheckForCapability();
        }

        public void LoadRawImageQuality(object obj = null)
        {
            RawImageQualityCapability.OnCapabilityStateChange();
        }

         /// <summary>
         /// These act on RecordingBitCapability; the method names say BitMode while the property
         /// has no Mode in its name.
         /// </summary>
         public void CheckRecordingBitMode(object obj = null)
        {
            RecordingBitCapability.CheckForCapability();
        }
          public void LoadRecordingBitMode(object obj = null)
        {
            RecordingBitCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// The RawImageTransfer methods act on RawPCTransferCapability.
        /// </summary>
        public void CheckRawImageTransfer(object obj = null)
        {
            RawPCTransferCapability.CheckForCapability();
        }

        public void LoadRawImageTransfer(object obj = null)
        {
            RawPCTransferCapability.OnCapabilityStateChange();
        }

        public void CheckPhotoImagingRange(object obj = null)
        {
            PhotoImagingRangeCapability.CheckForCapability();
        }

        public void LoadPhotoImagingRange(object obj = null)
        {
            PhotoImagingRangeCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// Color space and recording type are single photo capabilities from the Image/JPEG/TIFF
        /// group.
        /// </summary>
        public void CheckColorSpace(object obj = null)
        {
            ColorSpaceCapability.CheckForCapability();
        }

        public void LoadColorSpace(object obj = null)
        {
            ColorSpaceCapability.OnCapabilityStateChange();
        }
        public void CheckRecordingType(object obj = null)
        {
            RecordingTypeCapability.CheckForCapability();
        }

        public void LoadRecordingType(object obj = null)
        {
            RecordingTypeCapability.OnCapabilityStateChange();
        }


        #region -> movie enums

        public void CheckMovieFileType(object obj = null)
        {
            MovieFileTypeCapability.CheckForCapability();
        }

        public void LoadMovieFileType(object obj = null)
        {
            MovieFileTypeCapability.OnCapabilityStateChange();
        }

        public void CheckMovieImageQuality(object obj = null)
        {
            MovieImageQualityCapability.CheckForCapability();
        }

        public void LoadMovieImageQuality(object obj = null)
        {
            MovieImageQualityCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// Movie imaging range is the second ImagingRangeCapability instance;
        /// CheckPhotoImagingRange and LoadPhotoImagingRange work on the other one.
        /// </summary>
        public void CheckMovieImagingRange(object obj = null)
        {
            MovieImagingRangeCapability.CheckForCapability();
        }

        public void LoadMovieImagingRange(object obj = null)
        {
            MovieImagingRangeCapability.OnCapabilityStateChange();
        }

        public void CheckMovieScreenSize(object obj = null)
        {
            MovieScreenSizeCapability.CheckForCapability();
        }

        public void LoadMovieScreenSize(object obj = null)
        {
            MovieScreenSizeCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// Each codec's tone mode is a separate capability, so loading the H265 tone mode does not
        /// refresh the ProRes or NRaw ones.
        /// </summary>
        public void CheckMovieH265ToneMode(object obj = null)
        {
            MovieH265ToneModeCapability.CheckForCapability();
        }

        public void LoadMovieH265ToneMode(object obj = null)
        {
            MovieH265ToneModeCapability.OnCapabilityStateChange();
        }

         public void CheckMovieProResToneMode(object obj = null)
        {
            MovieProResToneModeCapability.CheckForCapability();
        }
        public void LoadMovieProResToneMode(object obj = null)
        {
            MovieProResToneModeCapability.OnCapabilityStateChange();
        }

        public void CheckMovieNRaw12bitToneMode(object obj = null)
        {
            MovieNRaw12bitToneModeCapability.CheckForCapability();
        }

        public void LoadMovieNRaw12bitToneMode(object obj = null)
        {
            MovieNRaw12bitToneModeCapability.OnCapabilityStateChange();
        }

        public void CheckMovieProResRawHq12bitToneMode(object obj = null)
        {
            MovieProResRawHq12BitToneModeCapability.CheckForCapability();
        }

        public void LoadMovieProResRawHq12bitToneMode(object obj = null)
        {
            MovieProResRawHq12BitToneModeCapability.OnCapabilityStateChange();
        }


        /// <summary>
        /// Photo tone mode sits in the movie enums region but acts on PhotoToneModeCapability, the
        /// photo setting declared with the picture control members.
        /// </summary>
        public void CheckPhotoToneMode(object obj = null)
        {
            PhotoToneModeCapability.CheckForCapability();
        }

        public void LoadPhotoToneMode(object obj = null)
        {
            PhotoToneModeCapability.OnCapabilityStateChange();
        }

        #endregion

        #region -> Bracketing enums

        /// <summary>
        /// Bracketing on and off is held by AutoBracketingCapability. Its CurrentState also gates
        /// the release counter update in BracketingCapability_StateChanged.
        /// </summary>
        public void CheckEnableBracketing(object obj = null)
        {
            AutoBracketingCapability.CheckForCapability();
        }
        public void LoadEnableBracketing(object obj = null)
        {
            AutoBracketingCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// The BracketingVary methods act on BracketingTypeCapability.
        /// </summary>
        public void CheckBracketingVary(object obj = null)
        {
            BracketingTypeCapability.CheckForCapability();
        }

        public void LoadBracketingVary(object obj = null)
        {
            BracketingTypeCapability.OnCapabilityStateChange();
        }

        public void CheckBracketingFrames(object obj = null)
        {
            BracketingFramesCapability.CheckForCapability();
        }

        public void LoadBracketingFrames(object obj = null)
        {
            BracketingFramesCapability.OnCapabilityStateChange();
        }

        // ADL bracketing frames
        public void CheckADLBracketingFrames(object obj = null)
        {
            ADLBracketingFramesCapability.CheckForCapability();
        }

        public void LoadADLBracketingFrames(object obj = null)
        {
            ADLBracketingFramesCapability.OnCapabilityStateChange();
        }

        public void CheckBracketingSteps(object obj = null)
        {
            BracketingStepsCapability.CheckForCapability();
        }

        public void LoadBracketingSteps(object obj = null)
        {
            BracketingStepsCapability.OnCapabilityStateChange();
        }

         /// <summary>
         /// WB bracketing steps has its own capability, separate from BracketingStepsCapability and
         /// ADLBracketingStepsCapability.
         /// </summary>
         public void CheckWBBracketingSteps(object obj = null)
        {
            WBBracketingStepsCapability.CheckForCapability();
        }

        public void LoadWBBracketingSteps(object obj = null)
        {
            WBBracketingStepsCapability.OnCapabilityStateChange();
        }

    // ADL bracketing steps
        public void CheckADLBracketingSteps(object obj = null)
        {
            ADLBracketingStepsCapability.CheckForCapability();
        }

        public void LoadADLBracketingSteps(object obj = null)
        {
            ADLBracketingStepsCapability.OnCapabilityStateChange();
        }

        public void CheckBracketingOrder(object obj = null)
        {
            BracketingOrderCapability.CheckForCapability();
        }

        public void LoadBracketingOrder(object obj = null)
        {
            BracketingOrderCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// The BracketingCount methods act on BracketingShootCountCapability. That is not the
        /// Bracketing view model's BracketingShots value read by the state-change handler.
        /// </summary>
        public void CheckBracketingCount(object obj = null)
        {
            BracketingShootCountCapability.CheckForCapability();
        }

        public void LoadBracketingCount(object obj = null)
        {
            BracketingShootCountCapability.OnCapabilityStateChange();
        }

        #endregion

        #region -> ISO enums

        /// <summary>
        /// The low auto sensitivity exists for photo only, so it has a single Check and Load pair.
        /// </summary>
        public void CheckPhotoLowAutoSensitivity(object obj = null)
        {
            PhotoLowAutoSensitivityCapability.CheckForCapability();
        }

        public void LoadPhotoLowAutoSensitivity(object obj = null)
        {
            PhotoLowAutoSensitivityCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// AutoISOSensitivityCapability is distinct from the PhotoAutoISOCapability and
        /// MovieAutoISOCapability pair declared under ISO.
        /// </summary>
        public void CheckAutoISOSensitivity(object obj = null)
        {
            AutoISOSensitivityCapability.CheckForCapability();
        }

        public void LoadAutoISOSensitivity(object obj = null)
        {
            AutoISOSensitivityCapability.OnCapabilityStateChange();
        }

        public void CheckPhotoMaxAutoSensitivity(object obj = null)
        { 
            PhotoMaxAutoSensitivityCapability.CheckForCapability();
        }

        public void LoadPhotoMaxAutoSensitivity(object obj = null)
        {
            PhotoMaxAutoSensitivityCapability.OnCapabilityStateChange();
        }

        /// <summary>
        /// Movie maximum auto sensitivity is its own instance, so it is checked and loaded
        /// independently of the photo one above.
        /// </summary>
        public void CheckMovieMaxAutoSensitivity(object obj = null)
        {
            MovieMaxAutoSensitivityCapability.CheckForCapability();
        }

        public void LoadMovieMaxAutoSensitivity(object obj = null)
        {
            MovieMaxAutoSensitivityCapability.OnCapabilityStateChange();
        }

        #endregion
    }
}
