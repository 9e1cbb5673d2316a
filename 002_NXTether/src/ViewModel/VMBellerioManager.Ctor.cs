/*
 * The constructor of the main window's view model. It takes the camera layer that MainWindow's
 * resources created, refuses a second running instance, opens the configuration file, creates every
 * capability (each with the eNkMAIDCapability that BellerioBase's photo or movie dictionary gives
 * for its key), the view models grouped over them, the window layout and the live view, binds each
 * Cmd_... command to its handler, creates the timers, runs the start-up steps and, once the main
 * window is up, signs in.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using NkLoginCLI;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.ShortcutCommands;
using Prism.Commands;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region Ctor

        /// <summary>
        /// Delay after the last move of a slider before its value is sent to the camera.
        /// </summary>
        private static readonly TimeSpan BrokenSliderDelay = TimeSpan.FromMilliseconds(500);

        /// <summary>
        /// Period at which the battery level of the connected camera is read again.
        /// </summary>
        private const double BatteryPollMilliseconds = 30000;

        /// <summary>
        /// Reads the battery level on its period; it runs from the constructor on.
        /// </summary>
        private readonly System.Timers.Timer BatteryTimer;

        /// <summary>
        /// Each step relies on earlier ones. GetConfigData comes before every read of
        /// xconfiguration, and the capabilities come before the view models that receive them.
        /// VideoSettings comes before MoviePictureControl, and LvViewModel comes before
        /// LiveViewSettings and InitializeCommands. The commands and timers exist before
        /// OnIntialization runs. On the early return for a second instance, every field keeps its
        /// default value, BatteryTimer included, and no timer is started.
        /// </summary>
        public VMBellerioManager()
        {
            // Only one NXTether runs at a time: a second one ends before it builds anything.
            if (mutexId.isAlreadyRunning())
            {
                // Shutdown only asks the application to end once control returns to the
                // dispatcher; it neither throws nor leaves this constructor, which is why the
                // return below is needed to skip the rest of the start-up.
                Application.Current.Shutdown();
                return;
            }

            // MainWindow's resources create the camera layer before this view model.
            bellerioManager = (BellerioManager)MainWindow._instance.Resources["VMBellerioManager"];

            // Must precede the configuration reads that follow: the MuteStatus check, the Theme
            // and ScalingTransform indexes and
            // RecordingCommand.RestoreFromConfiguration(xconfiguration) all go through the object
            // it sets up.
            GetConfigData();

            // The sound and mute buttons and the Mute menu item start as MuteStatus was last saved.
            Ischecked_Mute = IsContainsKey("MuteStatus") && xconfiguration.AppSettings.Settings["MuteStatus"].Value == Convert.ToString(true);
            // IsContainsKey is checked first, so a missing MuteStatus key leaves the sound button
            // shown. Otherwise the stored text must equal Convert.ToString(true), which is "True".
            // The == comparison is ordinal and case-sensitive: "True" mutes, while "true" or "1"
            // does not. The two visibilities are set opposite, so exactly one of the two buttons
            // shows.
            IsVisible_MuteButton = Ischecked_Mute;
            IsVisible_SoundButton = !Ischecked_Mute;

            // Looked up through the camera layer, so bellerioManager must already have been taken
            // from MainWindow's resources above.
            TxtBlk_Card = bellerioManager.getLocalizedString(IDS_ENUM.IDS_PCSELECTIONVC_CARD);
            // Unlike the card and the PC-and-card texts, this one is a fixed literal and is not
            // looked up.
            TxtBlk_Pc = "PC";
            TxtBlk_Pc_Card = bellerioManager.getLocalizedString(IDS_ENUM.IDS_PCSELECTIONVC_PCCARD);
            // The array keeps the three strings as they are at this point. Assigning TxtBlk_Card,
            // TxtBlk_Pc or TxtBlk_Pc_Card again later does not change its entries, because it
            // holds the string references read here.
            SaveMediaValue = new[] { TxtBlk_Card, TxtBlk_Pc, TxtBlk_Pc_Card };
            // The viewer list's entry for opening no program, named as the options' other None choices.
            Txt_DoNothing = bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NONE_TITLE);
            // The AE lock choices carry the words that TxtBlk_AELValue shows for the two states.
            TxtBlk_AEL_ON = "ON";
            // Fixed literals, like TxtBlk_Pc, rather than looked-up strings.
            TxtBlk_AEL_OFF = "OFF";

            #region capabilities

            // movie image and video
            MovieImageQualityCapability = new MovieImageQualityCapability(bellerioManager);
            // One class serves both photo and movie. The capability constant passed in is the only
            // difference between the two instances, and as separate objects they keep separate
            // state. The same pattern holds for each Photo/Movie pair below.
            PhotoVibrationReductionCapability = new VibrationReductionCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_VibrationReduction);
            MovieVibrationReductionCapability = new VibrationReductionCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieVibrationReduction);
            PhotoFocusModeCapability = new FocusModeCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView);
            MovieFocusModeCapability = new FocusModeCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieFocusMode);
            ElectronicVRCapability = new ElectronicVRCapability(bellerioManager);
            SilentModeCapability = new SilentModeCapability(bellerioManager);
            PhotoMeteringCapability = new MeteringCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MeteringMode);
            MovieMeteringCapability = new MeteringCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieMeteringMode);
            PhotoActiveDLightingCapability = new ActiveDLightingCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting);
            MovieActiveDLightingCapability = new ActiveDLightingCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieActive_D_Lighting);

            // audio
            MicroPhoneSensitivityCapability = new MicroPhoneSensitivityCapability(bellerioManager);
            ManualMicroPhoneCapability = new ManualMicroPhoneCapability(bellerioManager);
            WindNoiseReductionCapability = new WindNoiseReductionCapability(bellerioManager);
            RecordingBandCapability = new RecordingBandCapability(bellerioManager);
            AttenuatorCapability = new AttenuatorCapability(bellerioManager);
            VoiceInputCapability = new VoiceInputCapability(bellerioManager);

            // photo image
            RawPCTransferCapability = new RawPCTransferCapability(bellerioManager);
            // This photo instance goes into PhotoSettings, and the movie instance built further
            // down goes into VideoSettings, so each settings group holds only its own imaging
            // range.
            PhotoImagingRangeCapability = new ImagingRangeCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_CCDDataMode);
            RecordingTypeCapability = new RecordingTypeCapability(bellerioManager);
            ColorSpaceCapability = new ColorSpaceCapability(bellerioManager);
            JpgImageSizeCapability = new JpgImageSizeCapability(bellerioManager);
            RawImageSizeCapability = new RawImageSizeCapability(bellerioManager);
            CompressionLevelCapability = new CompressionLevelCapability(bellerioManager);
            RawImageQualityCapability = new RawImageQualityCapability(bellerioManager);
            RecordingBitCapability = new RecordingBitCapability(bellerioManager);
            JpgSlotTwoSizeCapability = new JpgSlotTwoSizeCapability(bellerioManager);

            // motion and flicker
            DropFrameCapability = new DropFrameCapability(bellerioManager);
            PhotoFlickerReductionCapability = new FlickerReductionCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_HighSpeedFlickerReduction);
            MovieFlickerReductionCapability = new FlickerReductionCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieHighSpeedFlickerReduction);

            // movie files and tone modes
            MovieFileTypeCapability = new MovieFileTypeCapability(bellerioManager);
            MovieImagingRangeCapability = new ImagingRangeCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieCCDDataMode);
            MovieH265ToneModeCapability = new MovieH265ToneModeCapability(bellerioManager);
            MovieScreenSizeCapability = new MovieScreenSizeCapability(bellerioManager);
            MovieNRaw12bitToneModeCapability = new MovieNRaw12bitToneModeCapability(bellerioManager);
            MovieProResToneModeCapability = new MovieProResToneModeCapability(bellerioManager);
            MovieProResRawHq12BitToneModeCapability = new MovieProResRawHq12bitToneModeCapability(bellerioManager);
            // The only capability here built without bellerioManager; VideoSettings receives it as
            // its last argument.
            MoviePcTransferCapability = new PlaceholderBooleanCapability();

            // picture control
            PhotoPictureControlCapability = new PictureControlCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_PictureControl);
            MoviePictureControlCapability = new PictureControlCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MoviePictureControl);
            // A single instance shared by PhotoPictureControl and MoviePictureControl, so both
            // view models hold the same object.
            PictureControlHLGCapability = new PictureControlHLGCapability(bellerioManager);
            // Given only to PhotoPictureControl; the movie picture control takes VideoSettings in
            // that position instead.
            PhotoToneModeCapability = new PhotoToneModeCapability(bellerioManager);

            // bracketing
            AutoBracketingCapability = new AutoBracketingCapability(bellerioManager);
            BracketingTypeCapability = new BracketingTypeCapability(bellerioManager);
            BracketingFramesCapability = new BracketingFramesCapability(bellerioManager);
            ADLBracketingFramesCapability = new ADLBracketingFramesCapability(bellerioManager);
            BracketingShootCountCapability = new BracketingShootCountCapability(bellerioManager);
            BracketingStepsCapability = new BracketingStepsCapability(bellerioManager);
            WBBracketingStepsCapability = new WBBracketingStepsCapability(bellerioManager);
            ADLBracketingStepsCapability = new ADLBracketingStepsCapability(bellerioManager);
            BracketingOrderCapability = new BracketingOrderCapability(bellerioManager);

            // focus
            PhotoFocusAreaModeCapability = new FocusAreaModeCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode);
            MovieFocusAreaModeCapability = new FocusAreaModeCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieAfAreaMode);
            PhotoFocusAreaSubjectCapability = new FocusAreaSubjectCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_AFSubjectDetection);
            MovieFocusAreaSubjectCapability = new FocusAreaSubjectCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieAFSubjectDetection);
            PhotoFocusPointLockCapability = new FocusPointLockCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_FocusPointLock);
            MovieFocusPointLockCapability = new FocusPointLockCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieFocusPointLock);

            // ISO
            PhotoISOCapability = new ISOCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_Sensitivity);
            MovieISOCapability = new ISOCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieSensitivity);
            PhotoAutoISOCapability = new AutoISOCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_IsoControl);
            MovieAutoISOCapability = new AutoISOCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieISOControl);
            PhotoMaxAutoSensitivityCapability = new MaxAutoSensitivityCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ISOAutoHiLimit);
            MovieMaxAutoSensitivityCapability = new MaxAutoSensitivityCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieISOAutoHiLimit);
            // The low and flash limits exist for photo only; MovieISOSettings is built without
            // them.
            PhotoLowAutoSensitivityCapability = new LowAutoSensitivityCapability(bellerioManager);
            PhotoFlashMaxAutoSensitivityCapability = new FlashMaxAutoSensitivityCapability(bellerioManager);
            // One instance shared by PhotoISOSettings and MovieISOSettings.
            AutoISOSensitivityCapability = new AutoISOSensitivityCapability(bellerioManager);

            // people
            PhotoSkinSofteningCapability = new SkinSofteningCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_SkinSoftening);
            MovieSkinSofteningCapability = new SkinSofteningCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieSkinSoftening);
            PhotoPortraitImpressionBalanceCapability = new PortraitImpressionBalanceCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_PortraitImpressionBalance);
            MoviePortraitImpressionBalanceCapability = new PortraitImpressionBalanceCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MoviePortraitImpressionBalance);
            // Takes this view model as well as the camera layer. It is the single data-set
            // instance given to both PhotoPortraitImpression and MoviePortraitImpression.
            PortraitImpressionBalanceDataSetCapability = new PortraitImpressionBalanceDataSetCapability(this, bellerioManager);

            // hardware
            MonitorStatusCapability = new MonitorStatusCapability(bellerioManager);
            ExternalHdmiCapability = new ExternalHdmiCapability(bellerioManager);
            // Like the portrait data-set capability, it also receives this view model.
            CardSlotCapability = new CardSlotCapability(this, bellerioManager);
            SelectedCardSlotCapability = new SelectedCardSlotCapability(bellerioManager);
            MirrorUpStatusCapability = new MirrorUpStatusCapability(bellerioManager);
            PowerZoomCapability = new PowerZoomCapability(bellerioManager);
            LensIdCapability = new LensIdCapability(bellerioManager);
            PowerZoomPositionCapability = new PowerZoomPositionCapability(bellerioManager);
            FocalLengthCapability = new FocalLengthCapability(bellerioManager);

            // pixel shift, special shooting, user modes, continuous release
            PixelShiftShootingModeCapability = new PixelShiftShootingModeCapability(bellerioManager);
            PixelShiftStatusCapability = new PixelShiftStatusCapability(bellerioManager);
            PixelShiftIntervalCapability = new PixelShiftIntervalCapability(bellerioManager);
            PixelShiftDelayCapability = new PixelShiftDelayCapability(bellerioManager);
            PixelShiftShotsCapability = new PixelShiftShotsCapability(bellerioManager);
            SpecialShootingCapability = new SpecialShootingCapability(bellerioManager);
            // Four instances of one class, U1 to U4, told apart only by the user mode constant
            // each is given.
            U1ExposureCapability = new UserModeExposureCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_UserMode1);
            U2ExposureCapability = new UserModeExposureCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_UserMode2);
            U3ExposureCapability = new UserModeExposureCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_UserMode3);
            U4ExposureCapability = new UserModeExposureCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_UserMode4);
            ContinuousShootCountCapability = new ContinuousShootCountCapability(bellerioManager);

            // view, shutter, dehaze, self-timer
            ViewModeCapability = new ViewModeCapability(bellerioManager);
            MovieShutterModeCapability = new ShutterModeCapability(bellerioManager);
            MovieShutterAngleCapability = new ShutteAngleCapability(bellerioManager);
            DehazeModeCapability = new DehazeModeCapability(bellerioManager);
            SelfTimerStatusCapability = new SelfTimerStatusCapability(bellerioManager);

            // white balance preset comments
            PhotoWBPresetCommentsCapability = new WBPresetCommentsCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_WBPresetName);
            MovieWBPresetCommentsCapability = new WBPresetCommentsCapability(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieWBPresetName);
            // Both instances report property changes to the same handler, so it runs for a change
            // on either one. The subscriptions are made before OnIntialization runs.
            PhotoWBPresetCommentsCapability.PropertyChanged += WBPresetCommentsCapability_PropertyChanged;
            MovieWBPresetCommentsCapability.PropertyChanged += WBPresetCommentsCapability_PropertyChanged;

            #endregion

            #region view models and layout

            // Built after every capability because each constructor receives the instances created
            // above; placed earlier, it would receive properties that are not yet set.
            RecordingSettings = new RecordingSettingsViewModel(MicroPhoneSensitivityCapability, ManualMicroPhoneCapability, AttenuatorCapability,
                RecordingBandCapability, WindNoiseReductionCapability, VoiceInputCapability);
            // PhotoSettings, PhotoISOSettings, MovieISOSettings and PowerZoomViewModel also
            // receive this view model besides their capabilities.
            PhotoSettings = new PhotoSettingsViewModel(RawPCTransferCapability, PhotoImagingRangeCapability, RecordingTypeCapability, ColorSpaceCapability,
                JpgImageSizeCapability, RawImageSizeCapability, CompressionLevelCapability, RawImageQualityCapability, RecordingBitCapability,
                JpgSlotTwoSizeCapability, this);
            // Groups the movie file type, screen size, imaging range and the three movie tone-mode
            // capabilities with the PC transfer one. MoviePictureControl below depends on it.
            VideoSettings = new VideoSettingsViewModel(MovieFileTypeCapability, MovieScreenSizeCapability, MovieImagingRangeCapability,
                MovieH265ToneModeCapability, MovieNRaw12bitToneModeCapability, MovieProResToneModeCapability,
                MovieProResRawHq12BitToneModeCapability, MoviePcTransferCapability);
            PhotoPictureControl = new PictureControlViewModel(PhotoPictureControlCapability, PictureControlHLGCapability, PhotoToneModeCapability);
            // Takes VideoSettings where the photo control takes PhotoToneModeCapability, so
            // VideoSettings has to be built first, as it is a few lines above.
            MoviePictureControl = new PictureControlViewModel(MoviePictureControlCapability, PictureControlHLGCapability, VideoSettings);
            Bracketing = new BracketingViewModel(AutoBracketingCapability, BracketingTypeCapability, BracketingFramesCapability,
                ADLBracketingFramesCapability, BracketingShootCountCapability, BracketingStepsCapability, WBBracketingStepsCapability,
                ADLBracketingStepsCapability, BracketingOrderCapability);
            // Photo and movie focus areas use one class, each over its own mode, subject and
            // point-lock capabilities.
            PhotoFocusAreaSettings = new FocusAreaSettingsViewModel(PhotoFocusAreaModeCapability, PhotoFocusAreaSubjectCapability, PhotoFocusPointLockCapability);
            MovieFocusAreaSettings = new FocusAreaSettingsViewModel(MovieFocusAreaModeCapability, MovieFocusAreaSubjectCapability, MovieFocusPointLockCapability);
            PhotoISOSettings = new PhotoISOSettingsViewModel(PhotoISOCapability, PhotoAutoISOCapability, PhotoMaxAutoSensitivityCapability,
                PhotoLowAutoSensitivityCapability, PhotoFlashMaxAutoSensitivityCapability, AutoISOSensitivityCapability, this);
            MovieISOSettings = new MovieISOSettingsViewModel(MovieISOCapability, MovieAutoISOCapability, MovieMaxAutoSensitivityCapability,
                AutoISOSensitivityCapability, this);
            PhotoPortraitImpression = new PortraitImpressionViewModel(PhotoPortraitImpressionBalanceCapability, PortraitImpressionBalanceDataSetCapability, false);
            // Same class and same data-set capability as the photo one. The last argument, false
            // for photo and true here for movie, is the only other difference.
            MoviePortraitImpression = new PortraitImpressionViewModel(MoviePortraitImpressionBalanceCapability, PortraitImpressionBalanceDataSetCapability, true);
            PowerZoomViewModel = new PowerZoomViewModel(LensIdCapability, PowerZoomPositionCapability, FocalLengthCapability, PowerZoomCapability, this);
            PixelShooting = new PixelShootingViewModel(PixelShiftShootingModeCapability, PixelShiftStatusCapability, PixelShiftIntervalCapability,
                PixelShiftDelayCapability, PixelShiftShotsCapability);

            Layout = new NxTetherLayout(this);
            // Receives both this view model and the camera layer. It must exist before
            // LiveViewSettings, which reads its LiveImageProps, and before InitializeCommands,
            // which reuses its OpenLvWindowCommand.
            LvViewModel = new LvViewModel(this, bellerioManager);
            LiveViewSettings = new LiveViewSettings(LvViewModel.LiveImageProps);
            // Its saved state is loaded later by RestoreFromConfiguration, after OnIntialization
            // and the shortcut rows are set up.
            RecordingCommand = new RecordingCommand(this);
            RecordingShortcutSettings = new ShortCutSettings();

            #endregion

            // Runs after LvViewModel exists. The command fields it fills are in place before the
            // timers, OnIntialization and the deferred sign-in.
            InitializeCommands();

            #region timers

            // Each DispatcherTimer belongs to the dispatcher of the thread that creates it, so its
            // Tick runs on that thread. None of the four slider timers is started here, and all
            // four share the 500 ms BrokenSliderDelay.
            BrokenSliderColorTempTimer = new DispatcherTimer { Interval = BrokenSliderDelay };
            BrokenSliderColorTempTimer.Tick += timer_Tick_ColorTemp;
            BrokenSliderColorGMTimer = new DispatcherTimer { Interval = BrokenSliderDelay };
            BrokenSliderColorGMTimer.Tick += timer_Tick_ColorGM;
            BrokenSliderISOTimer = new DispatcherTimer { Interval = BrokenSliderDelay };
            BrokenSliderISOTimer.Tick += timer_Tick_ISO;
            BrokenSliderExposureTimer = new DispatcherTimer { Interval = BrokenSliderDelay };
            BrokenSliderExposureTimer.Tick += timer_Tick_Exposure;
            // The interval is set where the timer is started.
            PredictionIntervalTimer = new DispatcherTimer();
            // Not started here either; its Tick runs PredictionIntervalTimer_Tick on the
            // dispatcher thread.
            PredictionIntervalTimer.Tick += PredictionIntervalTimer_Tick;
            // Unlike the timers above, a System.Timers.Timer raises Elapsed on a thread-pool
            // thread, so BatteryTimer_Elapsed does not run on the dispatcher thread. With
            // AutoReset at its default of true, it fires every 30000 ms, that is every 30 s, until
            // stopped.
            BatteryTimer = new System.Timers.Timer(BatteryPollMilliseconds);
            BatteryTimer.Elapsed += BatteryTimer_Elapsed;
            // Started during construction, before the deferred sign-in, so the first Elapsed comes
            // about 30 s after start-up, whether or not a camera is attached by then.
            BatteryTimer.Start();

            #endregion

            // Called once the commands, timers and view models exist, and before the theme, icon
            // size and shortcut settings below are read.
            OnIntialization();
            // The theme and the icon size start as Options last saved them; the shortcut rows
            // offer the keys of GetShortcuts, and the connection and setting areas start shown.
            SelectedIndex_Theme = IsContainsKey("Theme") ? Convert.ToInt32(xconfiguration.AppSettings.Settings["Theme"].Value) : 0;
            // A missing Theme key gives index 0. A stored value that is not an integer makes
            // Convert.ToInt32 throw a FormatException out of the constructor. SetThemeColors comes
            // right after the index is set.
            SetThemeColors();
            // A missing ScalingTransform key also gives index 0. GetIconsizetext turns the index
            // into its text, and scalingTransform turns that text into ScaleValue.
            SelectedIndex_iconsize = IsContainsKey("ScalingTransform") ? Convert.ToInt32(xconfiguration.AppSettings.Settings["ScalingTransform"].Value) : 0;
            ScaleValue = scalingTransform(GetIconsizetext(SelectedIndex_iconsize));
            // The shortcut rows are filled before RestoreShortcutAssignment runs, so they are in
            // place when it does.
            Shortcut = GetShortcuts();
            IsRowHide = false;
            RestoreShortcutAssignment();
            // Receives the same configuration object that GetConfigData opened at the start of the
            // constructor.
            RecordingCommand.RestoreFromConfiguration(xconfiguration);
            // A click on the main window closes an open setting popup.
            MainWindow._instance.PreviewMouseDown += MainWindow_PreviewMouseDown;

            // The sign-in asks the user, so it waits until the main window is shown.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(SignIn));
        }

        /// <summary>
        /// Binds each Cmd_... command to its handler; the handlers take the command parameter.
        /// </summary>
        private void InitializeCommands()
        {
            // Each command is a Prism DelegateCommand<object> built without a canExecute delegate,
            // so CanExecute always returns true. The handler gets the binding's CommandParameter
            // as object, which may be null.
            _Cmd_RotateImge_Button1_click = new DelegateCommand<object>(RotateImge_Button1_click);
            _Cmd_RotateImge_Button2_click = new DelegateCommand<object>(RotateImge_Button2_click);
            _Cmd_TglBtn_WB_Checked = new DelegateCommand<object>(TglBtn_WB_Checked);
            _Cmd_TglBtn_WB_Unchecked = new DelegateCommand<object>(TglBtn_WB_Unchecked);
            _Cmd_BtnExposure1_Click = new DelegateCommand<object>(Btn_Exposure1_Click);
            _Cmd_BtnExposure2_Click = new DelegateCommand<object>(Btn_Exposure2_Click);
            _Cmd_BtnExposure3_Click = new DelegateCommand<object>(Btn_Exposure3_Click);
            _Cmd_BtnExposure4_Click = new DelegateCommand<object>(Btn_Exposure4_Click);
            _Cmd_BtnLightAdj1_Click = new DelegateCommand<object>(BtnLightAdj1_Click);
            _Cmd_BtnLightAdj2_Click = new DelegateCommand<object>(BtnLightAdj2_Click);
            _Cmd_BtnLightAdj3_Click = new DelegateCommand<object>(BtnLightAdj3_Click);
            _Cmd_BtnLightAdj4_Click = new DelegateCommand<object>(BtnLightAdj4_Click);
            _Cmd_TglBtn_ExposureAdj_Checked = new DelegateCommand<object>(TglBtn_ExposureAdj_Checked);
            _Cmd_TglBtn_ExposureAdj_Unchecked = new DelegateCommand<object>(TglBtn_ExposureAdj_Unchecked);
            _Cmd_TglBtn_ExposureAdj_Click = new DelegateCommand<object>(TglBtn_ExposureAdj_Click);
            _Cmd_WBMode_Checked = new DelegateCommand<object>(WBMode_Checked);
            _Cmd_TglBtn_LightAdj_Checked = new DelegateCommand<object>(TglBtn_LightAdj_Checked);
            _Cmd_TglBtn_LightAdj_Unchecked = new DelegateCommand<object>(TglBtn_LightAdj_Unchecked);
            _Cmd_TglBtn_AEL_Checked = new DelegateCommand<object>(TglBtn_AEL_Checked);
            _Cmd_TglBtn_AEL_Unchecked = new DelegateCommand<object>(TglBtn_AEL_Unchecked);
            _Cmd_RdiBtn_AEL_OFF_Checked = new DelegateCommand<object>(RdiBtn_AEL_OFF_Checked);
            _Cmd_RdiBtn_AEL_ON_Checked = new DelegateCommand<object>(RdiBtn_AEL_ON_Checked);
            _Cmd_RdiBtn_AEL_OFF_unchecked = new DelegateCommand<object>(RdiBtn_AEL_OFF_unchecked);
            // The Click and Checked commands of the AEL ON radio button run the same handler,
            // RdiBtn_AEL_ON_Checked.
            _Cmd_RdiBtn_AEL_ON_Click = new DelegateCommand<object>(RdiBtn_AEL_ON_Checked);
            _Cmd_TglBtn_Interval_Checked = new DelegateCommand<object>(TglBtn_Interval_Checked);
            _Cmd_TglBtn_Interval_Unchecked = new DelegateCommand<object>(TglBtn_Interval_Unchecked);
            _Cmd_RdiBtn_Timelapme_OFF_Checked = new DelegateCommand<object>(RdiBtn_Timelapme_OFF_Checked);
            _Cmd_RdiBtn_Interval_ON_Checked = new DelegateCommand<object>(RdiBtn_Interval_ON_Checked);
            _Cmd_Btn_HoursUp_Click = new DelegateCommand<object>(Btn_HoursUp_Click);
            _Cmd_Btn_HoursDown_Click = new DelegateCommand<object>(Btn_HoursDown_Click);
            _Cmd_Btn_NumberofShotsUp_Click = new DelegateCommand<object>(Btn_NumberofShotsUp_Click);
            _Cmd_Btn_NumberofShotsDown_Click = new DelegateCommand<object>(Btn_NumberofShotsDown_Click);
            _Cmd_RdiBtn_RelaseMode_Checked = new DelegateCommand<object>(RdiBtn_RelaseMode_Checked);
            _Cmd_TglBtn_ReleaseMode_Checked = new DelegateCommand<object>(TglBtn_ReleaseMode_Checked);
            _Cmd_TglBtn_ReleaseMode_Unchecked = new DelegateCommand<object>(TglBtn_ReleaseMode_Unchecked);
            _Cmd_RdiBtn_ReleaseMode_Pressed = new DelegateCommand<object>(RdiBtn_ReleaseMode_Pressed);
            _Cmd_RdiBtn_ReleaseMode_UnChecked = new DelegateCommand<object>(RdiBtn_ReleaseMode_UnChecked);
            _Cmd_MenuEnd_Click = new DelegateCommand<object>(MenuEnd_Click);
            _Cmd_MenuHelp_Click = new DelegateCommand<object>(MenuHelp_Click);
            _Cmd_MenuVersion_Click = new DelegateCommand<object>(MenuVersion_Click);
            _Cmd_MenuCheckUpdate_Click = new DelegateCommand<object>(MenuCheckUpdate_Click);
            _Cmd_MainWindow_Closing = new DelegateCommand<object>(MainWindow_Closing);
            _Cmd_MainWindow_PreviewKeyDown = new DelegateCommand<object>(MainWindow_PreviewKeyDown);
            _Cmd_MouseWheelCommand = new DelegateCommand<object>(MouseWheel);
            _Cmd_Btn_ColorTemperature1_Click = new DelegateCommand<object>(Btn_ColorTemperature1_Click);
            _Cmd_Btn_ColorTemperature2_Click = new DelegateCommand<object>(Btn_ColorTemperature2_Click);
            _Cmd_Btn_ColorTemperature3_Click = new DelegateCommand<object>(Btn_ColorTemperature3_Click);
            _Cmd_Btn_ColorTemperature4_Click = new DelegateCommand<object>(Btn_ColorTemperature4_Click);
            _Cmd_Btn_ColorTemperatureGM1_Click = new DelegateCommand<object>(Btn_ColorTemperatureGM1_Click);
            _Cmd_Btn_ColorTemperatureGM2_Click = new DelegateCommand<object>(Btn_ColorTemperatureGM2_Click);
            _Cmd_Btn_ColorTemperatureGM3_Click = new DelegateCommand<object>(Btn_ColorTemperatureGM3_Click);
            _Cmd_Btn_ColorTemperatureGM4_Click = new DelegateCommand<object>(Btn_ColorTemperatureGM4_Click);
            // Not a new command: the field takes LvViewModel's own OpenLvWindowCommand object, so
            // this method must run after LvViewModel is created.
            _Cmd_Open_LiveView_Window = LvViewModel.OpenLvWindowCommand;
            _Cmd_Btn_NumberofDigits_Up = new DelegateCommand<object>(Btn_NumberofDigits_Up);
            _Cmd_Btn_NumberofDigits_Down = new DelegateCommand<object>(Btn_NumberofDigits_Down);
            _Cmd_ReadFile = new DelegateCommand<object>(ReadFile);
            _Cmd_WriteFile = new DelegateCommand<object>(WriteFile);
            _Cmd_SelectSoftware = new DelegateCommand<object>(SelectSoftware);
            _Cmd_HotKeysPhotography = new DelegateCommand<object>(HotKeysPhotography);
            _Cmd_HotKeysAFPhotography = new DelegateCommand<object>(HotKeysAFPhotography);
            _Cmd_HotKeysVideoRecording = new DelegateCommand<object>(HotKeysVideoRecording);
            _Cmd_SpinControlKeyPress = new DelegateCommand<object>(SpinControlKeyPress);
            _Cmd_EnableISOAutoSensitivity = new DelegateCommand<object>(EnableISOAutoSensitivity);
            _Cmd_DisableISOAutoSensitivity = new DelegateCommand<object>(DisableISOAutoSensitivity);
            _Cmd_MovieRecording = new DelegateCommand<object>(StartMovieRecording);
            _Cmd_StopMovieRecording = new DelegateCommand<object>(StopMovieRecording);
            _Cmd_Mute_Checked = new DelegateCommand<object>(Mute_Checked);
            _Cmd_Mute_Unchecked = new DelegateCommand<object>(Mute_Unchecked);
            _cmd_StartNum_TextChanged = new DelegateCommand<object>(StartNum_TextChanged);
            _cmd_ImgPrefixSuffix_TextChanged = new DelegateCommand<object>(ImgPrefixSuffix_TextChanged);
            _Cmd_TglBtn_Apeture_BtnClick = new DelegateCommand<object>(TglBtn_Apeture_BtnClick);
            _Cmd_ReleaseNoOfShots_MouseLeave = new DelegateCommand<object>(ReleaseNoOfShots_MouseLeave);
            _Cmd_BulbMin_TextChanged = new DelegateCommand<object>(BulbMin_TextChanged);
            _Cmd_Btn_InfoBtn_Click = new DelegateCommand<object>(Btn_InfoBtn_Click);
            _Cmd_Btn_FocusShift_Click = new DelegateCommand<object>(Btn_FocusShift_Click);
            // The three power zoom commands point at handlers named in lower camel case:
            // powerZoomPlusButton, powerZoomDeleteButton and powerZoomToggleButton.
            _Cmd_Btn_PowerZoomPlus_Click = new DelegateCommand<object>(powerZoomPlusButton);
            _Cmd_Btn_PowerZoomDelete_Click = new DelegateCommand<object>(powerZoomDeleteButton);
            _Cmd_Btn_PowerZoomToggleButton_Click = new DelegateCommand<object>(powerZoomToggleButton);
            _cmd_SaveMediaSelectPanel_Checked = new DelegateCommand<object>(SaveMediaSelectPanel_Checked);
            _cmd_SaveMediaSelectPanel_Unchecked = new DelegateCommand<object>(SaveMediaSelectPanel_Unchecked);
            _Cmd_btn_Close_SaveMediaSelectPanel_Click = new DelegateCommand<object>(btn_Close_SaveMediaSelectPanel_Click);
            _cmd_btn_PC_Checked = new DelegateCommand<object>(btn_PC_Checked);
            _cmd_btn_Card_Checked = new DelegateCommand<object>(btn_Card_Checked);
            _cmd_btn_PC_Card_Checked = new DelegateCommand<object>(btn_PC_Card_Checked);
            _cmd_PcCameraMode_Checked = new DelegateCommand<object>(PcCameraMode_Checked);
            _cmd_PcCameraMode_Unchecked = new DelegateCommand<object>(PcCameraMode_Unchecked);
            _cmd_CameraModeChange_Shortcutkey = new DelegateCommand<object>(CameraModeChange_Shortcutkey);
            _Cmd_TglBtn_Camera_Checked = new DelegateCommand<object>(TglBtn_Camera_Checked);
            _Cmd_TglBtn_Camera_UnChecked = new DelegateCommand<object>(TglBtn_Camera_Unchecked);
            _Cmd_AfMouseEnter = new DelegateCommand<object>(AfMouseEnter);
            _Cmd_AfMouseLeave = new DelegateCommand<object>(AfMouseLeave);
            _Cmd_AfMouseDown = new DelegateCommand<object>(AfMouseDown);
            _Cmd_AfMouseUp = new DelegateCommand<object>(AfMouseUp);
            _Cmd_AfKeyDown = new DelegateCommand<object>(AfKeyDown);
            // Closing the camera panel runs btnCloseCameraSelectPanel_Click, whose name differs
            // from the command's.
            _Cmd_TglBtn_Close_CameraPanel = new DelegateCommand<object>(btnCloseCameraSelectPanel_Click);
            _Cmd_TglBtn_Checked = new DelegateCommand<object>(TglBtn_Checked);
            _Cmd_TglBtn_Unchecked = new DelegateCommand<object>(TglBtn_Unchecked);
            _Cmd_btn_Close_Click = new DelegateCommand<object>(btn_Close_Click);
            _Cmd_Window_Closed = new DelegateCommand<object>(Window_Closed);
            _Cmd_LiveViewWindow_Closed = new DelegateCommand<object>(LiveView_Window_Closed);
            _Cmd_Btn_PathSeleter_Click = new DelegateCommand<object>(Btn_PathSeleter_Click);
            _Cmd_RdiBtn_Flourscent_Checked = new DelegateCommand<object>(RdiBtn_Flourscent_Checked);
            _Cmd_TglBtn_Mode_Checked = new DelegateCommand<object>(TglBtn_Mode_Checked);
            _Cmd_TglBtn_Mode_Unchecked = new DelegateCommand<object>(TglBtn_Mode_Unchecked);
            _Cmd_RdiBtn_Mode_Checked = new DelegateCommand<object>(RdiBtn_Mode_Checked);
            _Cmd_RdiBtn_Mode_Pressed = new DelegateCommand<object>(RdiBtn_Mode_Pressed);
            _Cmd_RdiBtn_Mode_UnChecked = new DelegateCommand<object>(RdiBtn_Mode_UnChecked);
            _Cmd_btn_Close_ModePanel_Click = new DelegateCommand<object>(btn_Close_ModePanel_Click);
            _Cmd_TglBtn_StartMovie_Checked = new DelegateCommand<object>(TglBtn_StartMovie_Checked);
            _Cmd_TglBtn_StartMovie_Unchecked = new DelegateCommand<object>(TglBtn_StartMovie_Unchecked);
            _Cmd_TglBtn_ShutterSpeed_Checked = new DelegateCommand<object>(TglBtn_ShutterSpeed_Checked);
            _Cmd_TglBtn_ShutterSpeed_Unchecked = new DelegateCommand<object>(TglBtn_ShutterSpeed_UnChecked);
            _Cmd_TglBtn_ShutterSpeed_Click = new DelegateCommand<object>(TglBtn_ShutterSpeed_Click);
            _Cmd_Btn_ShutterSpeed1_Click = new DelegateCommand<object>(Btn_ShutterSpeed1_Click);
            _Cmd_Btn_ShutterSpeed2_Click = new DelegateCommand<object>(Btn_ShutterSpeed2_Click);
            _Cmd_Btn_ShutterSpeed3_Click = new DelegateCommand<object>(Btn_ShutterSpeed3_Click);
            _Cmd_Btn_ShutterSpeed4_Click = new DelegateCommand<object>(Btn_ShutterSpeed4_Click);
            _Cmd_btn_Close_ShutterSpeedPanel_Click = new DelegateCommand<object>(btn_Close_ShutterSpeedPanel_Click);
            _Cmd_Btn_DisconnectButton_Click = new DelegateCommand<object>(Btn_DisconnectButton_Click);
            _Cmd_Chk_Bulb_Checked = new DelegateCommand<object>(Chk_Bulb_Checked);
            _Cmd_Chk_Bulb_Click = new DelegateCommand<object>(Chk_Bulb_Click);
            _Cmd_Window_Loaded = new DelegateCommand<object>(Window_Loaded);
            _Cmd_TglBtn_Aperture_Checked = new DelegateCommand<object>(TglBtn_Aperture_Checked);
            _Cmd_TglBtn_Aperture_Unchecked = new DelegateCommand<object>(TglBtn_Aperture_Unchecked);
            _Cmd_TglBtn_ISO_Checked = new DelegateCommand<object>(TglBtn_ISO_Checked);
            _Cmd_TglBtn_ISO_Unchecked = new DelegateCommand<object>(TglBtn_ISO_Unchecked);
            _Cmd_ChkBox_ISO_Checked = new DelegateCommand<object>(ChkBox_ISO_Checked);
            _Cmd_ChkBox_ISO_UnChecked = new DelegateCommand<object>(ChkBox_ISO_UnChecked);
            _Cmd_Btn_Apeture1_Click = new DelegateCommand<object>(Btn_Apeture1_Click);
            _Cmd_Btn_Apeture2_Click = new DelegateCommand<object>(Btn_Apeture2_Click);
            _Cmd_Btn_Apeture3_Click = new DelegateCommand<object>(Btn_Apeture3_Click);
            _Cmd_Btn_Apeture4_Click = new DelegateCommand<object>(Btn_Apeture4_Click);
            _Cmd_Btn_ISO1_Click = new DelegateCommand<object>(Btn_ISO1_Click);
            _Cmd_Btn_ISO2_Click = new DelegateCommand<object>(Btn_ISO2_Click);
            _Cmd_Btn_ISO3_Click = new DelegateCommand<object>(Btn_ISO3_Click);
            _Cmd_Btn_ISO4_Click = new DelegateCommand<object>(Btn_ISO4_Click);
            _Cmd_btn_Close_Apeture_Panel_Click = new DelegateCommand<object>(btn_Close_Apeture_Panel_Click);
            _Cmd_btn_Close_ISO_Panel_Click = new DelegateCommand<object>(btn_Close_ISO_Panel_Click);
            _Cmd_Btn_BlubMinuteUp_Click = new DelegateCommand<object>(Btn_BlubMinuteUp_Click);
            _Cmd_Btn_BlubMinuteDown_Click = new DelegateCommand<object>(Btn_BlubMinuteDown_Click);
            _Cmd_Btn_BlubSecondUp_Click = new DelegateCommand<object>(Btn_BlubSecondUp_Click);
            _Cmd_Btn_BlubSecondDown_Click = new DelegateCommand<object>(Btn_BlubSecondDown_Click);
            // The release command runs Btn_ReleaseButton_Click.
            _Cmd_Btn_Release_Click = new DelegateCommand<object>(Btn_ReleaseButton_Click);
            _Cmd_Btn_Stop_Click = new DelegateCommand<object>(Btn_Stop_Click);
            _Cmd_btn_OpenCloseButton_Click = new DelegateCommand<object>(btn_OpenClose_Click);
            _Cmd_btn_SoundButton_Click = new DelegateCommand<object>(btn_SoundButton_Click);
            _Cmd_btn_MuteButton_Click = new DelegateCommand<object>(btn_MuteButton_Click);
            _Cmd_MenuItem_Checked = new DelegateCommand<object>(MenuItem_Checked);
            _Cmd_Env_OKbutton_Click = new DelegateCommand<object>(Env_OKbutton_Click);
            _Cmd_Env_CancelButton_Click = new DelegateCommand<object>(Env_CancelButton_Click);
        }

        /// <summary>
        /// Signs in to the account service, as Logout_Click does after a sign-out: a fresh sign-in
        /// or a sign-in kept offline (IsBellerioIdOffline) sets loggedIn; a closed sign-in window
        /// is reported, and every other outcome ends the application. A failing call leaves
        /// loggedIn false and its error on the console.
        /// </summary>
        private void SignIn()
        {
            // Queued by the constructor at Loaded priority. The sign-in window gets viewScale cast
            // to ViewScale. When Login returns false, the error goes to the console and the method
            // returns. The application keeps running, loggedIn is left as it was and
            // ConnectAttachedCamera is not called.
            if (!cBellerioIDLoginCLI.Login((ViewScale)viewScale))
            {
                Console.WriteLine(cBellerioIDLoginCLI.GetLastError());
                return;
            }
            // Three login states count as signed in, and IsBellerioIdOffline counts whatever the
            // state is. For example, CLICKED_CLOSE_BUTTON with IsBellerioIdOffline true still
            // takes this branch and connects.
            var checkLogin = cBellerioIDLoginCLI.GetLoginState();
            if (checkLogin == LoginState.NOT_SAVED || checkLogin == LoginState.INVALID_ACCESS_TOKEN || checkLogin == LoginState.REQUESTED_GRANT_AGAIN || IsBellerioIdOffline)
            {
                loggedIn = true;
                // The attached camera is connected only after loggedIn is set, so no connection is
                // tried on any path that ends the application.
                ConnectAttachedCamera();
            }
            else
            {
                // A closed sign-in window is the only outcome that gets a message: the warning
                // sound plays first, then the dialog is shown.
                if (checkLogin == LoginState.CLICKED_CLOSE_BUTTON)
                {
                    NotificationSound(NotificationType.Warning);
                    CheckBoxDialogCustomHelper.Show(MainWindow._instance, (int)MessageListCustomID.IDS_SSP_AUTH_SYS_ERR_MSG_CLICK_CLOSE, MessageBoxImage.Asterisk, MessageBoxButtonCustom.Ok, BellerioManager.GetLocalizedString(IDS_ENUM.IDS_MENU_APP));
                }
                // Reached by every state that is neither counted as signed in nor offline, after
                // the message when the window was closed. As in the constructor, Shutdown takes
                // effect once the dispatcher gets control back, and nothing follows it here.
                Application.Current.Shutdown();
            }
        }

        #endregion
    }
}
