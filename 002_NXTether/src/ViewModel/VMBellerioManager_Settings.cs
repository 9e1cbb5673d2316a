/*
 * Holds the settings-related part of the view model: computed properties that the UI binds to for
 * enabling the shooting area, showing save progress and shooting messages, and labelling save
 * destinations, plus the setters that switch between photo and movie live view and start or stop
 * movie recording. Mode changes go through SwitchMode, which asks the camera to change the live
 * view selector and then runs OnSwitchToMovieMode or OnSwitchToPhotoMode. Those two reload
 * settings and make each mode's capabilities refresh their state. Recording start checks the PC
 * save folder before calling StartMovie. GetSDKConfigFiles keeps a per-user copy of a
 * configuration file in step with the copy shipped beside the executable.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using NXTether.Common;
using NXTether.Model;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        /// <summary>
        /// Yields a comma only when both the RAW size and the RAW quality capabilities exist and
        /// each offers at least one state, so the two values are shown separated. If either is
        /// missing or its state list is null or empty, the result is an empty string.
        /// </summary>
        public string MainImgPaneSeparatorDisplay { get { return (RawImageSizeCapability != null && (RawImageSizeCapability.AvailableStates?.Count ?? 0) > 0 && RawImageQualityCapability != null && (RawImageQualityCapability.AvailableStates?.Count ?? 0) > 0) ? "," : string.Empty; } }

        /// <summary>
        /// The checks run in a set order: saving a movie disables the area, then a camera-side
        /// focus shift or interval mode disables it, and only then is the capture state examined.
        /// </summary>
        public bool IsShootingAreaEnabled
        {
            get
            {
                if (SavingMovie)
                {
                    return false;
                }

                // A null capability or null current state gives a null mode, which fails both
                // HasValue tests below and falls through to the capture state check.
                NXTether.Model.SpecialShootingMode? curMode = SpecialShootingCapability?.CurrentState?.State;
                if ((curMode.HasValue && curMode.Value == NXTether.Model.SpecialShootingMode.FocusShift) ||
                    (curMode.HasValue && curMode.Value == NXTether.Model.SpecialShootingMode.Interval))
                {
                    return false;
                }

                // Disconnected and Recording are rejected outright. Any other state enables the
                // area only if it is one of the five standby or waiting states listed; for
                // example, SingleShooting returns false.
                switch (CaptureState)
                {
                    case CustomUserControl.CaptureState.CameraDisconnected:
                    case CustomUserControl.CaptureState.Recording:
                        return false;

                    default:
                        return
                            (CaptureState == CustomUserControl.CaptureState.PhotoStandby) ||
                            (CaptureState == CustomUserControl.CaptureState.MovieStandBy) ||
                            (CaptureState == CustomUserControl.CaptureState.BracketingWaiting) ||
                            (CaptureState == CustomUserControl.CaptureState.PixelShiftShooting) ||
                            (CaptureState == CustomUserControl.CaptureState.PixelShiftWaiting);
                }
            }
        }

        /// <summary>
        /// The setter has no equality check, so every assignment raises all five notifications and
        /// reruns UpdateSuppression, even when the value is unchanged.
        /// </summary>
        public bool SavingMovie
        {
            get { return _savingMovie; }
            set
            {
                _savingMovie = value;
                raisePropertyChange("SavingMovie");
                raisePropertyChange("IsShootingAreaEnabled");
                raisePropertyChange("ShowSavingProgress");
                raisePropertyChange("ShowNormalStatus");
                raisePropertyChange("IsActualRecording");
                UpdateSuppression();
            }
        }

        /// <summary>
        /// Unlike SavingMovie, this setter does nothing when the value is unchanged.
        /// </summary>
        public bool SavingFocusShiftShots
        {
            get { return _savingFocusShiftShots; }
            set
            {
                if (value != _savingFocusShiftShots)
                {
                    _savingFocusShiftShots = value;
                    raisePropertyChange("SavingFocusShiftShots");
                    raisePropertyChange("ShowSavingProgress");
                    UpdateSuppression();
                }
            }
        }

        /// <summary>
        /// Image transfer in progress forces the progress display on. Otherwise a movie save counts
        /// only when movie PC transfer is on and full function is supported, while a focus shift
        /// save counts on its own.
        /// </summary>
        public bool ShowSavingProgress
        {
            get
            {
                if (IsImgTransferring)
                {
                    return true;
                }

                return (SavingMovie && MoviePcTransferCapability.CurrentState && IsFullFuctionSupported) || SavingFocusShiftShots;
            }
        }

        /// <summary>
        /// A null capability or null state compares unequal to FocusShift, so the result is false.
        /// </summary>
        public bool IsFocusShiftShootingFromCamera
        {
            get
            {
                return (SpecialShootingCapability?.CurrentState?.State == NXTether.Model.SpecialShootingMode.FocusShift);
            }
        }

        /// <summary>
        /// Only the five active shooting states count. Standby, waiting and recording states all
        /// return false.
        /// </summary>
        public bool IsShooting
        {
            get
            {
                switch (CaptureState)
                {
                    case CustomUserControl.CaptureState.SingleShooting:
                    case CustomUserControl.CaptureState.ContinousShooting:
                    case CustomUserControl.CaptureState.IntervalShooting:
                    case CustomUserControl.CaptureState.BracketingShooting:
                    case CustomUserControl.CaptureState.FocusShiftShooting:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The backing field is not written here; SwitchMode sets it, and only if the camera
        /// accepts the change. The ISO and shutter speed updates that follow therefore read
        /// whichever mode is actually in effect.
        /// </summary>
        public bool IsMovieMode
        {
            get { return _isMovieMode; }
            set
            {
                if (value != _isMovieMode)
                {
                    SwitchMode(value);
                    UpdateISOValue();
                    raisePropertyChange("IsPcPlusCardApplicable");
                    raisePropertyChange("ShutterSpeed");
                    UpdateShutterSpeedTxtBlk();
                }
            }
        }

        /// <summary>
        /// A plain notifying flag. It is set elsewhere and is not computed from IsExModeNonPASM
        /// below.
        /// </summary>
        public bool IsExModeNonPASMProp
        {
            get { return _IsExModeNonPASMProp; }
            set
            {
                if (value != _IsExModeNonPASMProp)
                {
                    _IsExModeNonPASMProp = value;
                    raisePropertyChange("IsExModeNonPASMProp");
                }
            }
        }

        /// <summary>
        /// Returns true when GetExposure's text is exactly "P", "A", "S" or "M", and false for any
        /// other text or for null. GetExposure is called again for each comparison, up to four
        /// calls.
        /// </summary>
        public bool IsExModeNonPASM()
        {
            return GetExposure()?.ToString() == "P" ||
                   GetExposure()?.ToString() == "A" ||
                   GetExposure()?.ToString() == "S" ||
                   GetExposure()?.ToString() == "M";
        }

        /// <summary>
        /// Reads the flicker reduction capability that matches the current mode. A missing
        /// capability or state yields false.
        /// </summary>
        public bool IsFlickerShutterSpeedMenu
        {
            get
            {
                if (IsMovieMode)
                {
                    return MovieFlickerReductionCapability?.CurrentState?.State ?? false;
                }

                return PhotoFlickerReductionCapability?.CurrentState?.State ?? false;
            }
        }

        /// <summary>
        /// The setter stores the value without raising a change notification.
        /// </summary>
        public bool IsFocusAreaModeWide
        {
            get { return isFocusAreaModeWide; }
            set
            {
                if (value != isFocusAreaModeWide)
                {
                    isFocusAreaModeWide = value;
                }
            }
        }

        /// <summary>
        /// Parses the mode's focus area capability value as an integer and casts it to the matching
        /// enum. If the parse fails, the value stays 0, so the enum's zero member is used. The
        /// lowercased enum name is then checked for "wide".
        /// </summary>
        private void GetFocusAreaMode()
        {
            int focusModeValue;
            if (IsMovieMode)
            {
                int.TryParse(MovieFocusAreaModeCapability.CurrentValue, out focusModeValue);
                // In movie mode the custom entries "c1" and "c2" also count as wide. For example,
                // a name that lowercases to "c1" gives true even though it does not contain
                // "wide".
                string convertedFocusModeValue = ((MovieAfAreaMode)focusModeValue).ToString().ToLower();
                IsFocusAreaModeWide = convertedFocusModeValue.Contains("wide") || convertedFocusModeValue.Equals("c1") || convertedFocusModeValue.Equals("c2");
            }
            else
            {
                int.TryParse(PhotoFocusAreaModeCapability.CurrentValue, out focusModeValue);
                IsFocusAreaModeWide = ((FocusAreaMode)focusModeValue).ToString().ToLower().Contains("wide");
            }
        }

        /// <summary>
        /// Picks the display ISO for the current mode, which is null if that mode's ISO settings
        /// object is null. The status message is rebuilt only when the text actually changes.
        /// </summary>
        private void UpdateISOValue()
        {
            string isoValue = IsMovieMode ? MovieISOSettings?.DisplayISOValue : PhotoISOSettings?.DisplayISOValue;
            if (isoValue != _TxtBlk_ISOValue2)
            {
                _TxtBlk_ISOValue2 = isoValue;
                UpdatestatusMessage();
            }
        }

        /// <summary>
        /// Uses ShutterSpeedWithoutDash when it is not null and otherwise keeps the current text.
        /// In movie mode with the shutter mode off, the text becomes "--" instead.
        /// </summary>
        public void UpdateShutterSpeedTxtBlk()
        {
           string shutterSpeed = ShutterSpeedWithoutDash ?? TxtBlk_ShutterSpeedValue2;
           TxtBlk_ShutterSpeedValue2 = (IsMovieMode && !MovieShutterModeCapability.IsShutterModeOn) ? "--" : shutterSpeed;
           
           raisePropertyChange(nameof(TxtBlk_ShutterSpeedValue2));
           // The movie info bar shows the shutter speed too, so it is refreshed only in movie
           // mode.
           if (IsMovieMode)
           {
               LvViewModel.Infobar.RefreshValues();
           }
        }

        /// <summary>
        /// Maps an exposure mode code to its localized title. Any code not listed, including null,
        /// gives an empty string.
        /// </summary>
        private string UpdateExposureModeSubText(string settingModeValue)
        {
            switch (settingModeValue)
            {
                case "P":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_PROGRAM_TITLE);
                case "A":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_APERTUREPRIORITY_TITLE);
                case "S":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_SPEEDPRIORITY_TITLE);
                case "M":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_MANUAL_TITLE);
                case "Auto":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_AUTO_TITLE);
                case "Scene":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_SCENE_TITLE);
                case "U1":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_U1_TITLE);
                case "U2":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_U2_TITLE);
                case "U3":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_U3_TITLE);
                case "U4":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_U4_TITLE);
                case "Effects":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_EXPOSUREMODEVC_EFFECT_TITLE);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps release mode codes S, L, H and SelfTimer to localized titles. Anything else gives
        /// an empty string.
        /// </summary>
        private string UpdateReleaseModeSubText(string currentselection)
        {
            switch (currentselection)
            {
                case "S":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_RELEASEMODEVC_SINGLE_TITLE);
                case "L":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_RELEASEMODEVC_CONTINUOUS_LOW_TITLE);
                case "H":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_RELEASEMODEVC_CONTINUOUS_HIGH_TITLE);
                case "SelfTimer":
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_RELEASEMODEVC_SELFTIMER_TITLE);
                default:
                    return string.Empty;
            }
        }

        public bool IsConnected { get; set; }

        /// <summary>
        /// On true, StartMovieRecording sets the backing field itself, and only on a successful
        /// start. On false, the field is cleared only when StopMovie reports success. The
        /// notifications and UpdateSuppression after the branch run in both cases, so the UI
        /// re-reads the state whether or not the camera call worked.
        /// </summary>
        public bool IsRecording
        {
            get { return _isRecording; }
            set
            {
                if (value != _isRecording)
                {
                    if (value)
                    {
                        StartMovieRecording();
                        // A usage counter is incremented whenever a start is requested, whether or
                        // not recording actually begins.
                        BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_RELEASE_RECORD));
                    }
                    else // (false == value)
                    {
                        // When the stop fails, the field stays true, so the UI keeps showing
                        // recording after the notifications below.
                        if (bellerioManager.StopMovie()) // Stop recording succeeded.
                        {
                            _isRecording = false;
                            OnCamera_RecordingStopped();
                            SetTrayIcon("Connected");
                        }
                        // else: Fail to stop recording.
                    }
                    raisePropertyChange("IsRecording");
                    raisePropertyChange("IsActualRecording");
                    LvViewModel.Infobar.OnIsRecordingChanged();
                    UpdateSuppression();
                }
            }
        }

        /// <summary>
        /// Runs the save folder checks only for PC transfer. A missing folder, a path that is too
        /// long but under 260 characters, or a folder that is not writable causes a warning and a
        /// reset to the default folder, after which recording still starts. Low space and a path of
        /// 260 characters or more return without starting.
        /// </summary>
        private void StartMovieRecording()
        {
            if (VideoSettings.IsPcTransfer)
            {
                // Check if the target folder exists
                if (!Directory.Exists(TxtBlk_PcSavePath))
                {
                    const string title = "Bellerio";
                    string message = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TRANSFER_LOCATION_NOT_FOUND);

                    NotificationSound(NotificationType.Warning);
                    CustomMessageBox.Show(MainWindow._instance, message, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    SetDefaultPathOnValidation();
                }
                else
                {
                    // Check available disk space
                    if (GetDirectorySize() <= 100)
                    {
                        const string title = "Bellerio";
                        string message = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TRANSFER_FILE_INSUFFICIENT_PC);

                        NotificationSound(NotificationType.Warning);
                        CustomMessageBox.Show(MainWindow._instance, message, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // Validate save path
                    if (Directory.Exists(TxtBlk_PcSavePath))
                    {
                        // Check path length
                        if (!ValidateFolderpathlength(out int filePathLength, true))
                        {
                            // ValidateFolderpathlength reports the measured length through its out
                            // parameter. That length picks which message is shown and whether the
                            // method returns or falls back to the default folder.
                            if (filePathLength >= 260)
                            {
                                const string title1 = "Bellerio";
                                string message1 = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_FILE_FOLDER_PATH_TOO_LONG);
                                NotificationSound(NotificationType.Warning);
                                CustomMessageBox.Show(MainWindow._instance, message1, title1, MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }

                            const string title2 = "Bellerio";
                            string message2 = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_FILE_TRANSFER_PATH_TOO_LONG);
                            NotificationSound(NotificationType.Warning);
                            CustomMessageBox.Show(MainWindow._instance, message2, title2, MessageBoxButton.OK, MessageBoxImage.Warning);
                            SetDefaultPathOnValidation();
                        }
                        // Check writability
                        else if (!IsDirectoryWritable(TxtBlk_PcSavePath, false))
                        {
                            const string title = "Bellerio";
                            string message = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TRANSFER_LOCATION_NOT_FOUND);
                            NotificationSound(NotificationType.Warning);
                            CustomMessageBox.Show(MainWindow._instance, message, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                            SetDefaultPathOnValidation();
                        }
                    }
                }
            }

            // The movie PC path is passed only when PC transfer is on. Otherwise it is null, and
            // only the image save path is set.
            string moviePcPath = (VideoSettings.IsPcTransfer == true) ? TxtBlk_PcSavePath : null;
            bellerioManager.SetImageVideoSavePath(TxtBlk_PcSavePath, moviePcPath);

            // The backing field, the started handler and the tray icon change only when StartMovie
            // returns true. A false return leaves everything as it was.
            try
            {
                if (bellerioManager.StartMovie()) // Start recording succeeded.
                {
                    _isRecording = true;
                    OnCamera_RecordingStarted();
                    raisePropertyChange("IsRecording");
                    SetTrayIcon("Warning");
                }
            }
            catch (InvalidOperationException ex)
            {
                const string title = "Bellerio";
                string message = ex.Message;

                NotificationSound(NotificationType.Warning);
                // The dialog is marshalled to the UI dispatcher because this exception handler may
                // run off the UI thread.
                Application.Current.Dispatcher.Invoke(() =>
                    CustomMessageBox.Show(MainWindow._instance, message, title, MessageBoxButton.OK, MessageBoxImage.Warning)
                );
                _isRecording = false;
                UpdateSuppression();
            }
        }

        /// <summary>
        /// Resets the PC save folder to the user's Pictures folder, then calls UpdateSavePath with
        /// an empty string.
        /// </summary>
        private void SetDefaultPathOnValidation()
        {
            TxtBlk_PcSavePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
            UpdateSavePath("");
        }

        /// <summary>
        /// Keeps a per-user copy of the named file under the local application data folder. The
        /// source is found by replacing the executable's file name in the entry assembly's path
        /// with fileName. On first run the folder and file are created; later, the copy is
        /// overwritten when its version tag is missing or differs from the source's. Any exception
        /// is written to the console and otherwise ignored.
        /// </summary>
        private void GetSDKConfigFiles(string fileName)
        {
            try
            {
                string bellerioAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string bellerioFolder = Path.Combine(bellerioAppDataFolder, "Bellerio\\NXTether");
                string Sourcefile = System.Reflection.Assembly.GetEntryAssembly().Location.Replace("NXTether.exe", fileName);

                string destinationFileName = Path.Combine(bellerioAppDataFolder + "\\Bellerio\\NXTether", fileName);

                // If the folder is missing, it is created below and the file is copied without
                // overwrite.
                if (Directory.Exists(bellerioFolder))
                {
                    //Only First Time.
                    if (!File.Exists(destinationFileName))
                    {
                        try
                        {
                            File.Copy(Sourcefile, destinationFileName);
                        }
                        catch (IOException ioe)
                        {
                            Console.WriteLine(ioe.Message);
                        }
                    }
                    else
                    {
                        // Only the second line of each file is inspected, since Take(2) followed
                        // by LastOrDefault or Last returns it. A one-line file yields its first
                        // line. For an empty file, LastOrDefault gives null, which becomes an
                        // empty string, so the tag is not found and the copy is replaced.
                        try
                        {
                            //IN ORDER TO COMPARATE THE APP VERSION WITH FILE VERSION.
                            if (!Regex.IsMatch(File.ReadLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Bellerio\\NXTether\\" + fileName)).Take(2).LastOrDefault() ?? string.Empty, @"(?<=<AppCompatibilityVersion>)(.*?)(?=<\/AppCompatibilityVersion>)"))
                            {
                                File.Copy(Sourcefile, destinationFileName, true);
                            }
                            else if (Regex.Matches(File.ReadLines(destinationFileName).Take(2).Last(), @"(?<=<AppCompatibilityVersion>)(.*?)(?=<\/AppCompatibilityVersion>)")[0].Value != Regex.Matches(File.ReadLines(Sourcefile).Take(2).Last(), @"(?<=<AppCompatibilityVersion>)(.*?)(?=<\/AppCompatibilityVersion>)")[0].Value)
                            {
                                File.Copy(Sourcefile, destinationFileName, true);
                            }
                        }
                        catch (IOException ioe)
                        {
                            Console.WriteLine(ioe.Message);
                        }
                    }
                }
                else
                {
                    Directory.CreateDirectory(bellerioFolder);
                    File.Copy(Sourcefile, destinationFileName);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public bool IsSwitchModeSupported
        {
            get { return _isSwitchModeSupported; }
            set
            {
                if (value != _isSwitchModeSupported)
                {
                    _isSwitchModeSupported = value;
                    raisePropertyChange("IsSwitchModeSupported");
                }
            }
        }

        /// <summary>
        /// Shows the shooting message only for multi-frame shooting types, and then only while
        /// IsShooting is true. Single shots and unlisted types never show it.
        /// </summary>
        public bool ShowShootingMessage
        {
            get
            {
                switch (shootingType)
                {
                    case eNkMAIDShootingType.kNkSDKShootingTypeContinuous:
                    case eNkMAIDShootingType.kNkSDKShootingTypeInterval:
                    case eNkMAIDShootingType.kNkSDKShootingTypeBULB:
                    case eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval:
                    case eNkMAIDShootingType.kNkSDKShootingTypeFocusShift:
                    case eNkMAIDShootingType.kNkSDKShootingTypePixelShift:
                        return IsShooting;

                    case eNkMAIDShootingType.kNkSDKShootingTypeSingle:
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Raised by callers after the shooting type or capture state changes, because
        /// ShowShootingMessage is computed and has no setter of its own.
        /// </summary>
        public void OnShootingChanged()
        {
            raisePropertyChange("ShowShootingMessage");
        }

        /// <summary>
        /// Sends selector 1 for movie mode or 0 for photo mode to the camera. A result of 0 counts
        /// as success, and only then are the backing field and the manager's view mode updated.
        /// </summary>
        private void SwitchMode(bool isMovieMode)
        {
            uint uiSelector = isMovieMode ? 1u : 0u;
            var result = bellerioManager.SetCapability("LiveViewSelector", (uint)uiSelector);
            if ((int)result == 0)
            {
                _isMovieMode = isMovieMode;
                bellerioManager.viewMode = ((eNkMAIDLiveViewSelector)((int)uiSelector));
            }
            // The save path is reloaded and IsMovieMode is notified even when the camera rejects
            // the change. The branch below then follows the unchanged mode, so that mode's refresh
            // simply runs again.
            GetSavePath();

            raisePropertyChange("IsMovieMode");

            if (IsMovieMode)
            {
                OnSwitchToMovieMode();
            }
            else
            {
                OnSwitchToPhotoMode();
            }
        }

        /// <summary>
        /// Chooses the label by comparing the save media text with the PC+card and PC texts. Any
        /// other value falls back to the localized card label, or to an empty string if that lookup
        /// returns null.
        /// </summary>
        public string SaveMediaDestination
        {
            get
            {
                if (TxtBlk_SaveMedia == TxtBlk_Pc_Card)
                {
                    return "PC+" + bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_PCSELECTIONVC_CARD);
                }
                else if (TxtBlk_SaveMedia == TxtBlk_Pc)
                {
                    return "PC";
                }
                else
                {
                    return bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_PCSELECTIONVC_CARD) ?? "";
                }
            }
        }

        /// <summary>
        /// True only when the save media text equals the PC+card text.
        /// </summary>
        public bool PcPlusCard
        {
            get { return TxtBlk_SaveMedia == TxtBlk_Pc_Card ? true : false; }
        }

        /// <summary>
        /// Shows only the card label when RAW is not sent to the PC, the capture is RAW+JPEG and
        /// saving goes to PC plus card. In every other case it shows SaveMediaDestination.
        /// </summary>
        public string RawPcTransferCurrentState
        {
            get { return !IsRawPCTransfer && CompressionLevelCapability.IsRawPlusJpg && TxtBlk_SaveMedia == TxtBlk_Pc_Card ? bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_PCSELECTIONVC_CARD) : SaveMediaDestination; }
        }

        /// <summary>
        /// The capability's state is written as the inverse of this flag, so true here sets
        /// CurrentState to false.
        /// </summary>
        public bool IsRawPCTransfer
        {
            get { return isRawPCTransfer; }
            set
            {
                if (value != isRawPCTransfer)
                {
                    isRawPCTransfer = value;
                    RawPCTransferCapability.CurrentState = !value;
                    raisePropertyChange(nameof(IsRawPCTransfer));
                    raisePropertyChange("RawPcTransferCurrentState");
                }
            }
        }

        /// <summary>
        /// Clears undo and redo history, since entries recorded in photo mode would not apply to
        /// movie settings. It then reloads shared settings, ends any interval or focus shift setup,
        /// and makes each movie-side capability refresh its state.
        /// </summary>
        private void OnSwitchToMovieMode()
        {
            raisePropertyChange("WhiteBalanceTooltipId");
            raisePropertyChange("WhiteBalanceTitle");
            RefreshCaptureStates();
            _undoStack.Clear();
            _redoStack.Clear();
 
            raisePropertyChange("SettingWindowType");
            raisePropertyChange("SettingWindowDataContext");
            RefreshShooting();
            LoadLensType();
            LoadFlickerReductionwithShutterSpeed();
            LoadSettingMode();
            // Aperture is loaded only when its text is still empty, so an existing value is kept
            // across the mode switch.
            if (string.IsNullOrEmpty(TxtBlk_ApetureValue2))
            {
                LoadAperture();
            }
            LoadReleaseMode();
            LoadWBMode();
            LoadLightAdj();
            LoadExposureComp();
            LoadAELock();
            LoadHDRMode();
            // An active interval toggle is switched off, and the interval parameters are reset
            // only when capture interval was checked.
            if (Ischecked_TglBtn_Interval == true)
            {
                Ischecked_TglBtn_Interval = false;
            }
            if (Ischecked_CaptureInterval == true)
            {
                Ischecked_CaptureInterval = false;
                ResetIntervalShootingParameters();
            } Ischecked_CaptureFocusShift = false;
            ResetFocusShiftParameters();
            raisePropertyChange("WhiteBalanceComment");
            raisePropertyChange("ShowWhiteBalanceComment");
            raisePropertyChange("ChangeISOCommand");
            AutoISOSensitivityCapability.OnCapabilityStateChange();
            MovieVibrationReductionCapability.OnCapabilityStateChange();
            MovieFocusModeCapability.OnCapabilityStateChange();
            ElectronicVRCapability.OnCapabilityStateChange();
            MovieMeteringCapability.OnCapabilityStateChange();
            MovieActiveDLightingCapability.OnCapabilityStateChange();
            MicroPhoneSensitivityCapability.OnCapabilityStateChange();
            ManualMicroPhoneCapability.OnCapabilityStateChange();
            WindNoiseReductionCapability.OnCapabilityStateChange();
            RecordingBandCapability.OnCapabilityStateChange();
            AttenuatorCapability.OnCapabilityStateChange();
            VoiceInputCapability.OnCapabilityStateChange();
            PictureControlHLGCapability.OnCapabilityStateChange();
            MoviePictureControlCapability.OnCapabilityStateChange();
            MovieWBPresetCommentsCapability.OnCapabilityStateChange();
            MovieFocusAreaModeCapability.OnCapabilityStateChange();
            MovieFocusAreaSubjectCapability.OnCapabilityStateChange();
            MovieISOCapability.OnCapabilityStateChange();
            MovieAutoISOCapability.OnCapabilityStateChange();
            MovieMaxAutoSensitivityCapability.OnCapabilityStateChange();
            MovieFileTypeCapability.OnCapabilityStateChange();
            MovieImageQualityCapability.OnCapabilityStateChange();
            MovieImagingRangeCapability.OnCapabilityStateChange();
            MovieH265ToneModeCapability.OnCapabilityStateChange();
            MovieScreenSizeCapability.OnCapabilityStateChange();
            MovieNRaw12bitToneModeCapability.OnCapabilityStateChange();
            MovieProResToneModeCapability.OnCapabilityStateChange();
            MovieProResRawHq12BitToneModeCapability.OnCapabilityStateChange();
            MovieScreenSizeCapability.OnCapabilityStateChange();
            MovieSkinSofteningCapability.OnCapabilityStateChange();
            MoviePortraitImpressionBalanceCapability.OnCapabilityStateChange();
            PortraitImpressionBalanceDataSetCapability.OnCapabilityStateChange();
            CardSlotCapability.OnCapabilityStateChange();
            U1ExposureCapability.OnCapabilityStateChange();
            U2ExposureCapability.OnCapabilityStateChange();
            U3ExposureCapability.OnCapabilityStateChange();
            U4ExposureCapability.OnCapabilityStateChange();
            MovieFocusPointLockCapability.OnCapabilityStateChange();
            MovieFlickerReductionCapability.OnCapabilityStateChange();
            DropFrameCapability.OnCapabilityStateChange();
            MovieShutterModeCapability.OnCapabilityStateChange();
            SelfTimerStatusCapability.OnCapabilityStateChange();

            // Save destination radio buttons are changed on the UI dispatcher. With full function,
            // a PC-only choice is turned into PC plus card, and movie PC transfer follows the
            // final choice. Without full function, the destination is forced to card and PC
            // transfer is turned off.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (IsFullFuctionSupported)
                {
                    if (IsChecked_RdiBtn_Pc == true)
                    {
                        btn_PC_Card_Checked("OnSwitchToMovieMode");
                        IsChecked_RdiBtn_Pc_Card = true;
                        VideoSettings.IsPcTransfer = true;
                    }
                    else if (true == IsChecked_RdiBtn_Pc_Card)
                    {
                        // NO CHANGE.
                        VideoSettings.IsPcTransfer = true;
                    }
                    else if (IsChecked_RdiBtn_Card == true)
                    {
                        VideoSettings.IsPcTransfer = false;
                    }
                }
                else
                {
                    btn_Card_Checked("OnSwitchToMovieMode");
                    IsChecked_RdiBtn_Card = true;
                    VideoSettings.IsPcTransfer = false;
                }
            });

            // Runs after IsMovieMode already reports movie mode, so the movie focus area
            // capability is the one read.
            GetFocusAreaMode();
        }

        /// <summary>
        /// Mirrors OnSwitchToMovieMode: it clears history, reloads the shared settings and
        /// refreshes the photo-side capabilities, including bracketing, pixel shift and RAW
        /// transfer. It does not touch interval or focus shift setup or the save destination
        /// buttons.
        /// </summary>
        private void OnSwitchToPhotoMode()
        {
            raisePropertyChange("WhiteBalanceTooltipId");
            raisePropertyChange("WhiteBalanceTitle");
            RefreshCaptureStates();
            _undoStack.Clear();
            _redoStack.Clear();

            raisePropertyChange("SettingWindowType");
            raisePropertyChange("SettingWindowDataContext");
            RefreshShooting();
            LoadLensType();
            LoadFlickerReductionwithShutterSpeed();
            LoadSettingMode();
            if (string.IsNullOrEmpty(TxtBlk_ApetureValue2))
            {
                LoadAperture();
            }
            LoadReleaseMode();
            LoadWBMode();
            LoadLightAdj();
            LoadExposureComp();
            LoadAELock();
            LoadHDRMode();
            raisePropertyChange("WhiteBalanceComment");
            raisePropertyChange("ShowWhiteBalanceComment");
            raisePropertyChange("ChangeISOCommand");
            AutoISOSensitivityCapability.OnCapabilityStateChange();
            PhotoVibrationReductionCapability.OnCapabilityStateChange();
            PhotoFocusModeCapability.OnCapabilityStateChange();
            PhotoMeteringCapability.OnCapabilityStateChange();
            SilentModeCapability.OnCapabilityStateChange();
            PhotoActiveDLightingCapability.OnCapabilityStateChange();
            RawPCTransferCapability.OnCapabilityStateChange();
            PhotoImagingRangeCapability.OnCapabilityStateChange();
            RecordingTypeCapability.OnCapabilityStateChange();
            ColorSpaceCapability.OnCapabilityStateChange();
            JpgImageSizeCapability.OnCapabilityStateChange();
            RawImageSizeCapability.OnCapabilityStateChange();
            CompressionLevelCapability.OnCapabilityStateChange();
            RawImageQualityCapability.OnCapabilityStateChange();
            RecordingBitCapability.OnCapabilityStateChange();
            JpgSlotTwoSizeCapability.OnCapabilityStateChange();
            PhotoToneModeCapability.OnCapabilityStateChange();
            PhotoPictureControlCapability.OnCapabilityStateChange();
            PictureControlHLGCapability.OnCapabilityStateChange();
            AutoBracketingCapability.OnCapabilityStateChange();
            BracketingTypeCapability.OnCapabilityStateChange();
            BracketingFramesCapability.OnCapabilityStateChange();
            ADLBracketingFramesCapability.OnCapabilityStateChange();
            BracketingShootCountCapability.OnCapabilityStateChange();
            BracketingStepsCapability.OnCapabilityStateChange();
            WBBracketingStepsCapability.OnCapabilityStateChange();
            ADLBracketingStepsCapability.OnCapabilityStateChange();
            BracketingOrderCapability.OnCapabilityStateChange();
            PhotoWBPresetCommentsCapability.OnCapabilityStateChange();
            PhotoFocusAreaModeCapability.OnCapabilityStateChange();
            PhotoFocusAreaSubjectCapability.OnCapabilityStateChange();
            PhotoISOCapability.OnCapabilityStateChange();
            PhotoAutoISOCapability.OnCapabilityStateChange();
            PhotoMaxAutoSensitivityCapability.OnCapabilityStateChange();
            PhotoLowAutoSensitivityCapability.OnCapabilityStateChange();
            PhotoFlashMaxAutoSensitivityCapability.OnCapabilityStateChange();
            PhotoSkinSofteningCapability.OnCapabilityStateChange();
            PhotoPortraitImpressionBalanceCapability.OnCapabilityStateChange();
            PortraitImpressionBalanceDataSetCapability.OnCapabilityStateChange();
            CardSlotCapability.OnCapabilityStateChange();
            MirrorUpStatusCapability.OnCapabilityStateChange();
            U1ExposureCapability.OnCapabilityStateChange();
            U2ExposureCapability.OnCapabilityStateChange();
            U3ExposureCapability.OnCapabilityStateChange();
            U4ExposureCapability.OnCapabilityStateChange();
            SpecialShootingCapability.OnCapabilityStateChange();
            PhotoFocusPointLockCapability.OnCapabilityStateChange();
            PhotoFlickerReductionCapability.OnCapabilityStateChange();
            ViewModeCapability.OnCapabilityStateChange();
            PixelShiftShootingModeCapability.OnCapabilityStateChange();
            PixelShiftStatusCapability.OnCapabilityStateChange();
            PixelShiftShotsCapability.OnCapabilityStateChange();
            PixelShiftDelayCapability.OnCapabilityStateChange();
            PixelShiftIntervalCapability.OnCapabilityStateChange();
            LensIdCapability.OnCapabilityStateChange();
            PowerZoomPositionCapability.OnCapabilityStateChange();
            DehazeModeCapability.OnCapabilityStateChange();
            SelfTimerStatusCapability.OnCapabilityStateChange();
            // The focus area check runs last so that it reads the photo focus area capability
            // after that capability has refreshed.
            GetFocusAreaMode();
        }
    }
}
