/*
 * Holds the text and icons of the camera status bar and tells WPF bindings when to reread them.
 * Most display strings (TimeOrSlot, RecordingTimeOrCode, ISO, ShutterSpeed and others) are
 * computed on every read from VMBellerioManager and LvViewModel state; the constructor subscribes
 * to capability StateChanged and LvViewModel.PropertyChanged events only to re-raise their names.
 * SetDisplayInformation takes each live-view header and pushes remaining time, timecode, white
 * balance, temperature and HDMI state into backing fields, whose setters notify only on a real
 * change. OnIsRecordingChanged drives a stopwatch and a 100 ms polling loop that refresh the
 * elapsed time while recording. The connect, disconnect and RefreshValues methods re-raise the
 * exposure values so bindings pick up new camera state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

using SelectedSlot = NXTether.Model.SelectedSlot;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel
{
    public sealed class Infobar : INotifyPropertyChanged
    {
        private TimeSpan _remainingTime;
        private Int32 _slots;
        private TimeSpan _timeCode;
        private Boolean _isTimeCodeOn;
        private Int32 _remainingBattery;
        private Boolean _isLvWBOn;
        private Boolean? _recOrStandby;
        private CustomUserControl.TempratureLevel _tempratureLevel;
        /// <summary>
        /// Measures elapsed movie recording time; only OnIsRecordingChanged starts and resets it,
        /// always on the UI dispatcher, and RecordingTime reads it live.
        /// </summary>
        private readonly Stopwatch _recordingWatch;
        private Geometry _lvWbIcon;

        /// <summary>
        /// Throws ArgumentNullException when the live-view model or its VMBellerioManager is null.
        /// The lambdas attached below are never detached, so this instance stays reachable as long
        /// as the objects it listens to.
        /// </summary>
        public Infobar(LvViewModel lvViewModel)
        {
            LvViewModel = lvViewModel ?? throw new ArgumentNullException("LvViewModel");
            VMBellerioManager = lvViewModel.VMBellerioManager ?? throw new ArgumentNullException("LvViewModel");

            _recordingWatch = new Stopwatch();

            // Switching between photo and movie, or turning live view on or off, changes which
            // branch TimeOrSlot and RecordingTimeOrCode take, so both are re-raised.
            LvViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "IsMovieMode")
                {
                    OnPropertyChanged("TimeOrSlot");
                    OnPropertyChanged("RecordingTimeOrCode");
                    OnPropertyChanged("TimeOrSlot");
                }
                else if (e.PropertyName == "IsLiveViewOn")
                {
                    OnPropertyChanged("TimeOrSlot");
                    OnPropertyChanged("RecordingTimeOrCode");
                }

            };


            // States that mean the card selection changed reload the shot count from the camera
            // first; error and no-space states need no reload because TimeOrSlot handles them
            // directly, and every state still ends in the TimeOrSlot notification.
            VMBellerioManager.SelectedCardSlotCapability.StateChanged += (s, e) =>
            {
                // A null anywhere in this chain matches no case, so it falls through to the
                // notification without reloading.
                switch (VMBellerioManager?.SelectedCardSlotCapability?.CurrentState?.State)
                {
                    case SelectedSlot.NoCard:
                    case SelectedSlot.Slot1:
                    case SelectedSlot.Slot2:
                    case SelectedSlot.Slot1_Slot2:
                    case SelectedSlot.Single:
                        LoadNumberOfSlots();
                        break;
                }

                OnPropertyChanged("TimeOrSlot");
            };
            // The drop-frame state picks the separator before the frame field of the timecode
            // text.
            VMBellerioManager.DropFrameCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged("RecordingTimeOrCode");
            };
            // The handlers below all feed branches of the ISO getter, so any change among the six
            // ISO-related capabilities re-raises ISO.
            VMBellerioManager.MovieISOCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged("ISO");
            };
            VMBellerioManager.MovieAutoISOCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged("ISO");
            };
            VMBellerioManager.MovieMaxAutoSensitivityCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged("ISO");
            };
            VMBellerioManager.PhotoISOCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged("ISO");
            };
            VMBellerioManager.PhotoAutoISOCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged("ISO");
            };
            VMBellerioManager.AutoISOSensitivityCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged("ISO");
            };
            // This only re-raises the name; the stored icon itself is rebuilt by SetLvWBIndicator
            // on the next SetDisplayInformation call.
            VMBellerioManager.ViewModeCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged("LvWBIcon");
            };
        }

        public LvViewModel LvViewModel { get; }

        public VMBellerioManager VMBellerioManager { get; }

        public CustomUserControl.TempratureLevel TempratureLevel
        {
            get => _tempratureLevel;
            // The equality check matters because SetDisplayInformation assigns this on every
            // header, and a notification would otherwise fire each time.
            set
            {
                if (value == _tempratureLevel)
                    return;
                _tempratureLevel = value;
                OnPropertyChanged("TempratureLevel");
            }
        }

        public Int32 RemainingBattery
        {
            get => _remainingBattery;
            set
            {
                if (value == _remainingBattery)
                    return;
                _remainingBattery = value;
                OnPropertyChanged("RemainingBattery");
            }
        }

        public Boolean IsLvWBOn
        {
            get => _isLvWBOn;
            set
            {
                if (_isLvWBOn == value)
                    return;
                _isLvWBOn = value;
                // LvWBIcon is raised too, because the icon shown depends on whether white balance
                // is on.
                OnPropertyChanged("IsLvWBOn");
                OnPropertyChanged("LvWBIcon");
            }
        }

        public Geometry LvWBIcon
        {
            get => _lvWbIcon;
            set
            {
                // Geometry is compared by reference, so a freshly parsed path is always a new
                // object and passes this check.
                if (_lvWbIcon == value)
                    return;
                _lvWbIcon = value;
                OnPropertyChanged("LvWBIcon");
            }
        }

        public Boolean IsRecording => LvViewModel.VMBellerioManager.IsRecording;
        /// <summary>
        /// IsRecording stays true while the movie is being saved; IsActualRecording drops that
        /// saving phase.
        /// </summary>
        public Boolean IsActualRecording => LvViewModel.VMBellerioManager.IsRecording && !LvViewModel.VMBellerioManager.SavingMovie;

        /// <summary>
        /// Three-state HDMI recording flag set from the header: false for standby, true for
        /// recording, null for any other status.
        /// </summary>
        public Boolean? RecOrStandby
        {
            get => _recOrStandby;
            set
            {
                if (value == _recOrStandby) return;
                _recOrStandby = value;
                OnPropertyChanged("RecOrStandby");
            }
        }

        public Boolean IsTimeCodeOn
        {
            get => _isTimeCodeOn;
            set
            {
                if (value == _isTimeCodeOn)
                    return;
                _isTimeCodeOn = value;
                OnPropertyChanged("IsTimeCodeOn");
                OnPropertyChanged("RecordingTimeOrCode");
            }
        }

        public void RefreshTimeCode()
        {
            OnPropertyChanged("TimeOrSlot");
            OnPropertyChanged("RecordingTimeOrCode");
        }

        /// <summary>
        /// Has no backing field or setter, so bindings see a new value only when TrackRecordingTime
        /// or OnIsRecordingChanged raise this name.
        /// </summary>
        public TimeSpan RecordingTime => _recordingWatch.Elapsed;

        public TimeSpan TimeCode
        {
            get => _timeCode;
            private set
            {
                if (value == _timeCode)
                    return;
                _timeCode = value;
                OnPropertyChanged("TimeCode");
                OnPropertyChanged("RecordingTimeOrCode");
            }
        }

        /// <summary>
        /// Shot count from LoadNumberOfSlots; it drives the photo branch of TimeOrSlot.
        /// </summary>
        public Int32 Slots
        {
            get => _slots;
            private set
            {
                if (value == _slots)
                    return;
                _slots = value;
                OnPropertyChanged("Slots");
                OnPropertyChanged("TimeOrSlot");
            }
        }
        /// <summary>
        /// Comes from the live-view header; it drives the movie branch of TimeOrSlot.
        /// </summary>
        public TimeSpan RemainingTime
        {
            get => _remainingTime;
            private set
            {
                if (value == _remainingTime)
                    return;
                _remainingTime = value;
                OnPropertyChanged("RemainingTime");
                OnPropertyChanged("TimeOrSlot");
            }
        }



        /// <summary>
        /// Checks run in order: disconnected camera, then photo or movie mode, and within each mode
        /// the card state before any number is shown.
        /// </summary>
        public String TimeOrSlot
        {
            get
            {
                if (!LvViewModel.VMBellerioManager.cameraConnected)
                    return "[--]";

                
                if (!VMBellerioManager.IsMovieMode)
                {
                    switch (VMBellerioManager?.SelectedCardSlotCapability?.CurrentState?.State)
                    {

                        case SelectedSlot.NoCard:
                        case SelectedSlot.CardError:
                            return "[-E-]";

                        case SelectedSlot.NoSpace:
                        case SelectedSlot.Slot1_NoSpace:
                        case SelectedSlot.Slot2_NoSpace:
                        case SelectedSlot.Slot1_Slot2_NoSpace:
                            return "[0]";
                    }
                    // Counts of 1000 and up are shown in thousands with one decimal, truncated:
                    // 12345 becomes 123 by integer division, then 12.3, giving "[12.3k]"; 1050
                    // gives "[1.0k]", and 999 stays "[999]".
                    if (Slots < 1000)
                        return $"[{Slots}]";
                    else
                        return $"[{Slots / 100 / (float)10:#.0}k]";
                }

                // Movie mode uses the same error states, but with no space left the zero time is
                // shown only while the live-view window is open.
                switch (VMBellerioManager?.SelectedCardSlotCapability?.CurrentState?.State)
                {

                    case SelectedSlot.NoCard:
                    case SelectedSlot.CardError:
                        return "[-E-]";

                    case SelectedSlot.NoSpace:
                    case SelectedSlot.Slot1_NoSpace:
                    case SelectedSlot.Slot2_NoSpace:
                    case SelectedSlot.Slot1_Slot2_NoSpace:
                        if (!LvViewModel.OpenLvWindowCommand.LiveViewIsOpen)
                            return $"[--]";
                        return "[00h00m00s]";
                }

                // RemainingTime is fed by live-view headers, so without an open window only "[--]"
                // is shown; 3,725,000 ms reads "[01h02m05s]".
                if (!LvViewModel.OpenLvWindowCommand.LiveViewIsOpen)
                    return $"[--]";
                return $"[{RemainingTime.Hours:00}h{RemainingTime.Minutes:00}m{RemainingTime.Seconds:00}s]";
    }
        }

        public String RecordingTimeOrCode
        {
            get
            {
                // The timecode is shown only when the camera reports it on and live view is
                // running; otherwise the stopwatch time is shown.
                if (IsTimeCodeOn && LvViewModel.IsLiveViewOn)
                {
                    var deli = VMBellerioManager?.DropFrameCapability?.CurrentState?.State == true ? '.' : ':';
                    // The frame number is stored in the TimeSpan's milliseconds by
                    // GetTimeFromCTimeCode, so frame 12 at 01:02:03 reads "TC:01:02:03:12", or
                    // "TC:01:02:03.12" with drop frame on.
                    return $"TC:{TimeCode.Hours:00}:{TimeCode.Minutes:00}:{TimeCode.Seconds:00}{deli}{TimeCode.Milliseconds:00}";
                }
                return $"{RecordingTime.Hours:00}h{RecordingTime.Minutes:00}m{RecordingTime.Seconds:00}s";
            }
        }

        public String ExposureMode
        {
            get
            {
                if (!VMBellerioManager.cameraConnected)
                {
                    return string.Empty;
                }

                // The text is read fresh from VMBellerioManager on every get; nothing is cached
                // here.
                return VMBellerioManager.GetExposure();
            }
        }
        /// <summary>
        /// True when the trimmed mode text has fewer than three characters: "M" or the empty
        /// disconnected text give true, while a null mode compares as false.
        /// </summary>
        public Boolean ShortExposureMode => ExposureMode?.Trim()?.Length < 3;

        /// <sumary>
        /// don't put "s".
        /// </sumary>
        public string ShutterSpeed
        {
            // Checks run in order: disconnected, Bulb checkbox, empty text, movie mode with
            // shutter mode off; only then is the camera text normalised.
            get
            {
                if (!VMBellerioManager.cameraConnected)
                {
                    return "--";
                }

                var shutterSpeedTxt = VMBellerioManager.ShutterSpeedValue1_Txt;
                if (VMBellerioManager.Ischecked_chk_Bulb)
                {
                    return "Bulb";
                }else if (string.IsNullOrEmpty(shutterSpeedTxt))
                {
                    return string.Empty;
                }else if (VMBellerioManager.IsMovieMode && !VMBellerioManager.MovieShutterModeCapability.IsShutterModeOn)
                {
                    return "--";
                }

                // Newlines are removed so a multi-line camera value fits the single-line bar.
                shutterSpeedTxt = shutterSpeedTxt.Replace("\n", string.Empty);
                // Whole-second values get a seconds mark: "30" becomes "30''", while "1/250",
                // Bulb, Time or text already marked stay unchanged.
                if (!shutterSpeedTxt.Contains("Bulb") && !shutterSpeedTxt.Contains("Time") && !shutterSpeedTxt.Contains("/") && !shutterSpeedTxt.Contains("''"))
                {
                    shutterSpeedTxt += "''";
                }

                return shutterSpeedTxt;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event on the caller's thread; every caller in this class passes the property
        /// name explicitly.
        /// </summary>
        private void OnPropertyChanged(
            [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Asks the camera for "NumberOfShots"; a result of 0 means success, and any other result
        /// leaves Slots at its previous value.
        /// </summary>
        public void LoadNumberOfSlots()
        {
            int numberOfSlots;
            string[] propertyList;

            var result = LvViewModel.BellerioManager.GetCapability(out numberOfSlots, out propertyList, "NumberOfShots");

            if (result == 0)
                Slots = numberOfSlots;
        }

        /// <summary>
        /// Runs while IsRecording is true, raising the elapsed-time names on the dispatcher about
        /// every 100 ms; it returns on its own once recording ends.
        /// </summary>
        private async void TrackRecordingTime()
        {
            while (IsRecording)
            {
                await Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    OnPropertyChanged("RecordingTimeOrCode");
                    OnPropertyChanged("RecordingTime");
                });
                await Task.Delay(100);
            }
        }

        /// <summary>
        /// Called with each live-view header. IsLvWBOn is set before the icon is built because
        /// SetLvWBIndicator takes it as its argument.
        /// </summary>
        public void SetDisplayInformation(NKMAIDLiveViewHeader header)
        {
            RemainingTime = TimeSpan.FromMilliseconds(header.m_MovieRemainTimeMSec);
            TimeCode = GetTimeFromCTimeCode(header.m_stTimeCode);

            IsLvWBOn = Convert.ToBoolean(header.m_LiveViewWBStatus);
            LvWBIcon = SetLvWBIndicator(IsLvWBOn);

            IsTimeCodeOn = Convert.ToBoolean(header.m_cTimeCodeStatus);

            // Status 1 maps to Low, 2 to Medium, 3 and 4 to High; any other value clears the
            // warning.
            switch (header.m_cPictureTakingTemperatureStatus)
            {
                case 1:
                    TempratureLevel = CustomUserControl.TempratureLevel.Low;
                    break;
                case 2:
                    TempratureLevel = CustomUserControl.TempratureLevel.Medium;
                    break;
                case 3:
                case 4:
                    TempratureLevel = CustomUserControl.TempratureLevel.High;
                    break;
                default:
                    TempratureLevel = CustomUserControl.TempratureLevel.None;
                    break;
            }
            // Status 1 means standby (false), 2 means recording (true); anything else hides the
            // indicator with null.
            switch (header.m_cHDMIRecStatus)
            {
                case 1:
                    RecOrStandby = false;
                    break;
                case 2:
                    RecOrStandby = true;
                    break;
                default:
                    RecOrStandby = null;
                    break;
            }
        }

        /// <summary>
        /// Cameras with a supported view mode always get one of two icons by view mode, whatever
        /// isLvWBOn is; other cameras get an icon only while white balance is on and Geometry.Empty
        /// otherwise.
        /// </summary>
        private Geometry SetLvWBIndicator(bool isLvWBOn)
        {
            if (VMBellerioManager.ViewModeCapability?.CapabilityIsSupported ?? false)
            {
                // A null state also compares unequal to 0, so a missing state takes this first
                // icon.
                if (VMBellerioManager.ViewModeCapability?.CurrentState?.State != 0)
                    return Geometry.Parse("M16.5 0C24.316 0 32 1 32 1C32 1 33 4.616 33 10C33 14.616 32 19 32 19C32 19 25.618 20 16.5 20C8.684 20 1 19 1 19C1 19 0 15.385 0 10C0 5.385 1 1 1 1C1 1 7.381 0 16.5 0ZM38.575 18L52 10.393L52 8.607L38.575 1L37 1L37 1.893L39.716 3.432C38.455 5.395 37.789 7.476 37.789 9.5C37.789 11.524 38.455 13.605 39.716 15.568L37 17.107L37 18L38.575 18ZM31 10C31 12.919 30.332 15.874 30.092 17.41C27.859 17.615 22.816 18 16.5 18C10.941 18 5.318 17.593 2.88 17.392C2.642 15.991 2 13.301 2 10C2 7.081 2.668 4.126 2.908 2.59C5.141 2.385 10.184 2 16.5 2C22.059 2 27.682 2.408 30.12 2.609C30.358 4.01 31 6.699 31 10ZM7 4L8 12L9 4L11 4L9 16L7 16L5 4L7 4ZM14 16L12 16L12 4L14 4L14 16ZM15 16L18.978 16L19 14L17 14L17 11L19 11L19 9L17 9L17 6L19 6L19 4L15 4L15 16ZM25.5 10L25 4L23 4L22.5 10L22 4L20 4L21 16L23 16L24 10.5L25 16L27 16L28 4L26 4L25.5 10ZM50 9.5L40.579 4C40.382 4.314 40.186 4.659 40 5.026C41.014 6.233 41.631 7.792 41.631 9.5C41.631 11.208 41.014 12.767 40 13.974C40.186 14.341 40.382 14.686 40.579 15L50 9.5Z");
                return Geometry.Parse("M16.5 0C24.316 0 32 1 32 1C32 1 33 4.616 33 10C33 14.616 32 19 32 19C32 19 25.618 20 16.5 20C8.684 20 1 19 1 19C1 19 0 15.385 0 10C0 5.385 1 1 1 1C1 1 7.381 0 16.5 0ZM31 10C31 12.919 30.332 15.874 30.092 17.41C27.859 17.615 22.816 18 16.5 18C10.941 18 5.318 17.593 2.88 17.392C2.642 15.991 2 13.301 2 10C2 7.081 2.668 4.126 2.908 2.59C5.141 2.385 10.184 2 16.5 2C22.059 2 27.682 2.408 30.12 2.609C30.358 4.01 31 6.699 31 10ZM52 7.5C52 6 50.588 6 50.588 6L47.765 6L46.353 3L41.647 3L40.235 6L37.412 6C36 6 36 7.5 36 7.5L36 15.5C36 17 37.412 17 37.412 17L50.588 17C52 17 52 15.5 52 15.5L52 7.5ZM7 4L8 12L9 4L11 4L9 16L7 16L5 4L7 4ZM14 16L12 16L12 4L14 4L14 16ZM15 16L18.978 16L19 14L17 14L17 11L19 11L19 9L17 9L17 6L19 6L19 4L15 4L15 16ZM25.5 9.5L25 4L23 4L22.5 9.5L22 4L20 4L21 16L23 16L24 10.5L25 16L27 16L28 4L26 4L25.5 9.5ZM44 15C46.209 15 48 13.209 48 11C48 8.791 46.209 7 44 7C41.791 7 40 8.791 40 11C40 13.209 41.791 15 44 15Z");
            }
            else{
                if(!isLvWBOn)
                    return Geometry.Empty;
                return Geometry.Parse("M8.38867 16.2695L8.38867 14.4727L2.08008 14.4727L2.08008 0L0 0L0 16.2695L8.38867 16.2695ZM22.4219 16.2695L23.6426 4.91211L24.8828 16.2695L27.0117 16.2695L28.2813 0L26.6309 0L25.8887 12.168L24.6387 0L22.6465 0L21.416 12.1582L20.6641 0L19.0137 0L20.2832 16.2695L22.4219 16.2695ZM35.0146 15.9912Q33.9648 16.2695 32.3926 16.2695L29.6289 16.2695L29.6289 0L33.2031 0Q37.6074 0 37.6074 3.99414Q37.6074 7.01172 35.2246 7.73438C37.015 8.20313 37.9102 9.47266 37.9102 11.543C37.9102 13.1706 37.5033 14.362 36.6895 15.1172C36.2728 15.5143 35.7145 15.8057 35.0146 15.9912ZM33.0859 6.94336L31.709 6.94336L31.709 1.79688L32.8223 1.79688C33.7598 1.79688 34.4368 1.99219 34.8535 2.38281C35.2767 2.78646 35.4883 3.43424 35.4883 4.32617Q35.4883 6.94336 33.0859 6.94336ZM17.9492 4.33594L14.7656 16.2695L12.4219 16.2695L9.33594 4.33594L11.4941 4.33594L13.6426 13.4473L15.8887 4.33594L17.9492 4.33594ZM31.709 14.4727L33.0859 14.4727C34.0039 14.4727 34.6842 14.2415 35.127 13.7793C35.5827 13.2975 35.8105 12.5618 35.8105 11.5723Q35.8105 8.73047 33.0859 8.73047L31.709 8.73047L31.709 14.4727Z");
            }
        }

        public String Aperture
        {
            get {
                if (!VMBellerioManager.cameraConnected)
                {
                    return "F --";
                }

                // Connected cameras show the manager's aperture text as it is; only the
                // disconnected case is formatted here.
                return VMBellerioManager.TxtBlk_ApetureValue2;
            }
        }
        public String ISO
        {
            get
            {
                if (!VMBellerioManager.cameraConnected)
                {
                    return "ISO: --";
                }


                // In movie manual exposure the set movie ISO is shown unless it reads "auto" in
                // any case or movie auto ISO is on, in which case the auto sensitivity value is
                // used; other movie exposure modes always show the auto value.
                if (VMBellerioManager.IsMovieMode)
                {
                    if (VMBellerioManager.IsManualExposureMode)
                    {
                        if (VMBellerioManager.MovieISOCapability?.CurrentState?.State?.ToLower() == "auto" || VMBellerioManager?.MovieAutoISOCapability?.CurrentState == true)
                            return "ISO " + (VMBellerioManager?.AutoISOSensitivityCapability?.CurrentState?.State);
                        else
                            return "ISO " + (VMBellerioManager.MovieISOCapability?.CurrentState?.State);
                    }
                    else
                        return "ISO " + (VMBellerioManager?.AutoISOSensitivityCapability?.CurrentState?.State);
                }
                else
                {
                    // Photo mode follows the same auto rule with the photo capabilities; a null
                    // state leaves just "ISO ".
                    if (VMBellerioManager.PhotoISOCapability?.CurrentState?.State?.ToLower() == "auto" || VMBellerioManager?.PhotoAutoISOCapability?.CurrentState == true)
                        return "ISO " + (VMBellerioManager?.AutoISOSensitivityCapability?.CurrentState?.State);
                    else
                        return "ISO " + (VMBellerioManager.PhotoISOCapability?.CurrentState?.State);
                }
            }
        }

        /// <summary>
        /// These getters read straight from VMBellerioManager, so raising their names is what makes
        /// bindings pick up new exposure values.
        /// </summary>
        public void RefreshValues()
        {
            OnPropertyChanged("ExposureMode");
            OnPropertyChanged("ShortExposureMode");
            OnPropertyChanged("ShutterSpeed");
            OnPropertyChanged("Aperture");
            OnPropertyChanged("ISO");
        }

        /// <summary>
        /// The frame count goes into the milliseconds argument, so frame 24 becomes 24 ms;
        /// RecordingTimeOrCode reads it back through TimeCode.Milliseconds.
        /// </summary>
        private static TimeSpan GetTimeFromCTimeCode(CTimeCode code)
        {
            var cHours=code.m_cHours;
            var cMinutes=code.m_cMinutes;
            var cSeconds=code.m_cSeconds;
            var cFrame=code.m_cFrame;
            return new TimeSpan(0, cHours, cMinutes, cSeconds, cFrame);
        }

        /// <summary>
        /// Stopwatch work runs on the dispatcher so it happens on the same thread as the bindings
        /// that read RecordingTime.
        /// </summary>
        public void OnIsRecordingChanged()
        {
            if (LvViewModel.VMBellerioManager.IsRecording)
            {
                Application.Current.Dispatcher?.Invoke(() =>
                {
                    _recordingWatch.Start();
                    TrackRecordingTime();
                    // While the movie is saving, IsRecording is still true, so the watch is zeroed
                    // and the zero time is published at once.
                    if (LvViewModel.VMBellerioManager.SavingMovie)
                    {
                        _recordingWatch.Reset();
                        _recordingWatch.Stop();
                        OnPropertyChanged("RecordingTime");
                        OnPropertyChanged("RecordingTimeOrCode");
                    }
                });
            }
            else
            {
                // Recording has ended: the watch goes back to zero and the display shows
                // 00h00m00s.
                Application.Current.Dispatcher?.Invoke(() =>
                {
                    _recordingWatch.Reset();
                    _recordingWatch.Stop();
                    OnPropertyChanged("RecordingTime");
                    OnPropertyChanged("RecordingTimeOrCode");
                });
            }

            OnPropertyChanged("IsRecording");
            OnPropertyChanged("IsActualRecording");
        }

        public void OnCamera_Disconnected()
        {
            OnPropertyChanged("ExposureMode");
            OnPropertyChanged("ShortExposureMode");
            OnPropertyChanged("ShutterSpeed");
            OnPropertyChanged("Aperture");
            OnPropertyChanged("ISO");
            OnPropertyChanged("TimeOrSlot");
        }

        /// <summary>
        /// Same refresh as on disconnect, plus a fresh shot count from the newly connected camera.
        /// </summary>
        public void OnCamera_Connected()
        {
            OnPropertyChanged("ExposureMode");
            OnPropertyChanged("ShortExposureMode");
            OnPropertyChanged("ShutterSpeed");
            OnPropertyChanged("Aperture");
            OnPropertyChanged("ISO");
            OnPropertyChanged("TimeOrSlot");
            LoadNumberOfSlots();
        }
    }
}
