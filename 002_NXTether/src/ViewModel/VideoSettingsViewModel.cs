/*
 * Turns the camera's movie capability objects into properties that WPF can bind to, and keeps
 * those bindings current as the camera reports changes. The constructor stores each capability and
 * subscribes to its events. A change to the file type or to any tone-mode state re-raises the four
 * tone-mode properties through pd. A tone-mode property change either refreshes
 * IsToneModeFunctional or recomputes IsHLG. Every tone-mode member switches on the current file
 * type to pick one of four tone-mode capabilities, so the same selector control serves whichever
 * format is chosen. Turning PC transfer on or off writes to its capability and passes a save path
 * to the view model of the main window.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using System.ComponentModel;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System.Windows;

namespace NXTether.ViewModel
{
    /// <summary>
    /// Acts as the tone-mode selector for movie settings: the region below implements
    /// IPictureControlModeSelector by forwarding to whichever tone-mode capability matches the
    /// current file type.
    /// </summary>
    public class VideoSettingsViewModel : INotifyPropertyChanged, IPictureControlModeSelector
    {
        /// <summary>
        /// Backing field for IsHLG; it stays false until a tone-mode property change finds the
        /// selected state to be hlg.
        /// </summary>
        public bool _isHLG = false;
        /// <summary>
        /// Every argument must be non-null, because the constructor dereferences each one at once
        /// to attach handlers; a null throws NullReferenceException here.
        /// </summary>
        public VideoSettingsViewModel(MovieFileTypeCapability          movieFileTypeCapability,
                                      MovieScreenSizeCapability        movieScreenSizeCapability,
                                      ImagingRangeCapability           movieImagingRangeCapability,
                                      MovieH265ToneModeCapability      movieH265ToneModeCapability,
                                      MovieNRaw12bitToneModeCapability movieNRaw12BitToneModeCapability,
                                      MovieProResToneModeCapability    movieProResToneModeCapability,
                                      MovieProResRawHq12bitToneModeCapability movieProResRawHq12BitToneModeCapability,
                                      PlaceholderBooleanCapability moviePcTransferCapability)
        {
            MovieFileTypeCapability = movieFileTypeCapability;
            MovieScreenSizeCapability = movieScreenSizeCapability;
            MovieImagingRangeCapability = movieImagingRangeCapability;
            MovieH265ToneModeCapability = movieH265ToneModeCapability;
            MovieNRaw12bitToneModeCapability = movieNRaw12BitToneModeCapability;
            MovieProResToneModeCapability = movieProResToneModeCapability;
            MovieProResRawHq12bitToneModeCapability = movieProResRawHq12BitToneModeCapability;
            MoviePcTransferCapability = moviePcTransferCapability;

            // A new file type changes which tone-mode capability the selector routes to, so all
            // derived tone-mode properties must be re-raised, not just the file type.
            MovieFileTypeCapability.StateChanged += (s, e) => { pd(); };


            MovieH265ToneModeCapability.StateChanged += (s, e) => { pd(); };

            MovieProResToneModeCapability.StateChanged += (s, e) => { pd(); };
            MovieNRaw12bitToneModeCapability.StateChanged += (s, e) => { pd(); };
            MovieProResRawHq12bitToneModeCapability.StateChanged += (s, e) => { pd(); };
            // When the camera changes the transfer flag, IsPcTransfer and MovieSavePath are
            // re-raised here, as on the setter path below.
            MoviePcTransferCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(IsPcTransfer));
                OnPropertyChanged(nameof(MovieSavePath));
            };

            // One shared handler serves all four tone-mode capabilities, so it reads
            // SelectedToneMode instead of the sender to find the state that matters now.
            MovieH265ToneModeCapability.PropertyChanged += ToneModeCapability_PropertyChanged;
            MovieNRaw12bitToneModeCapability.PropertyChanged += ToneModeCapability_PropertyChanged;
            MovieProResToneModeCapability.PropertyChanged += ToneModeCapability_PropertyChanged;
            movieProResRawHq12BitToneModeCapability.PropertyChanged += ToneModeCapability_PropertyChanged;
        }



        private void ToneModeCapability_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An IsFuctional change on any capability may alter the routed answer, so
            // IsToneModeFunctional is raised and the HLG check is skipped.
            if(e.PropertyName == nameof(ICapabilityBase.IsFuctional))
            {
                OnPropertyChanged(nameof(IsToneModeFunctional));
                return;
            }
            if (e.PropertyName == nameof(MovieH265ToneModeCapability.CurrentState))
            {
                // Case-insensitive match: a state of "HLG" lowercases to "hlg" and sets true. If
                // the file type has no tone mode, SelectedToneMode is null, the comparison sees
                // null and IsHLG becomes false.
                IsHLG = SelectedToneMode?.State?.ToLower() == "hlg";
            }
        }

        /// <summary>
        /// Reads straight from the capability, so the value always mirrors the camera's current
        /// state and is never cached here.
        /// </summary>
        public bool IsPcTransfer
        {
            get => MoviePcTransferCapability.CurrentState;
            set
            {
                // Skipping equal values stops redundant writes to the camera and duplicate
                // notifications when a binding echoes the current value back.
                if (value == MoviePcTransferCapability.CurrentState)
                    return;
                MoviePcTransferCapability.CurrentState = value;                
                OnPropertyChanged(nameof(IsPcTransfer));
                // MovieSavePath is computed from IsPcTransfer, so it must be raised with it, or
                // the label would keep showing the old location.
                OnPropertyChanged(nameof(MovieSavePath));

                // The save path goes through the main window's DataContext; if that is not a
                // VMBellerioManager, the cast gives null and only the flag itself changes.
                VMBellerioManager vm = Application.Current.MainWindow.DataContext as VMBellerioManager;
                // The first argument is always the PC path text; the second is that same path when
                // transfer is on and null when it is off.
                if(vm != null)
                    vm.LvViewModel.BellerioManager.SetImageVideoSavePath(vm.TxtBlk_PcSavePath, value ? vm.TxtBlk_PcSavePath : null);
            }
        }


        /// <summary>
        /// Picks between two localized strings: with transfer on it shows the PC save-path text,
        /// otherwise the in-camera text.
        /// </summary>
        public string MovieSavePath => BellerioManager.GetLocalizedString(IsPcTransfer? IDS_ENUM.IDS_SAVEPATH_PC : IDS_ENUM.IDS_SAVEPATH_INCAMERA);

        /// <summary>
        /// Raises a notification only when the value really changes, so repeated tone-mode updates
        /// with the same result stay silent.
        /// </summary>
        public bool IsHLG
        {
            get { return _isHLG; }
            set {
                if (_isHLG == value)
                    return;
                _isHLG = value;
                OnPropertyChanged(nameof(IsHLG));
            }
        }



        public MovieFileTypeCapability MovieFileTypeCapability { get; }
        public MovieScreenSizeCapability MovieScreenSizeCapability { get; }
        public ImagingRangeCapability MovieImagingRangeCapability { get; }
        public MovieH265ToneModeCapability MovieH265ToneModeCapability { get; }
        public MovieNRaw12bitToneModeCapability MovieNRaw12bitToneModeCapability { get; }
        public MovieProResToneModeCapability MovieProResToneModeCapability { get; }
        public MovieProResRawHq12bitToneModeCapability MovieProResRawHq12bitToneModeCapability { get; }
        public PlaceholderBooleanCapability MoviePcTransferCapability { get; }




        #region IPictureControlModeSelector

        /// <summary>
        /// Formats without a tone mode, and a file type that is unknown or unset, report false. The
        /// four formats that have one defer to their own capability's IsFuctional.
        /// </summary>
        public bool IsToneModeFunctional
        {
            get
            {
                // The as cast yields null when the state is not a MovieFileTypeState; the
                // null-conditional then gives a null file type, which falls to default.
                switch ((MovieFileTypeCapability?.CurrentState as MovieFileTypeState)?.MovieFileType)
                {
                    case MovieFileType.MOV:
                    case MovieFileType.MP4:
                    case MovieFileType.H264_8bit_MP4:
                    case MovieFileType.H265_8bit_MOV:
                    case MovieFileType.R3D_HE:
                        return false;

                    case MovieFileType.H265_10bit_MOV:
                        return MovieH265ToneModeCapability.IsFuctional;
                    case MovieFileType.ProRes422HQ_10bit_MOV:
                        return MovieProResToneModeCapability.IsFuctional;
                    case MovieFileType.Raw_12bit_NEV:
                        return MovieNRaw12bitToneModeCapability.IsFuctional;
                    case MovieFileType.ProRes422HQ_12bit_MOV:
                        return MovieProResRawHq12bitToneModeCapability.IsFuctional;

                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// Returns -1 when the format has no tone mode, the value WPF selectors treat as no
        /// selection.
        /// </summary>
        public int SelectedToneModeIndex
        {
            get
            {
                switch ((MovieFileTypeCapability?.CurrentState as MovieFileTypeState)?.MovieFileType)
                {
                    case MovieFileType.MOV:
                    case MovieFileType.MP4:
                    case MovieFileType.H264_8bit_MP4:
                    case MovieFileType.H265_8bit_MOV:
                    case MovieFileType.R3D_HE:
                        return -1;

                    case MovieFileType.H265_10bit_MOV:
                        return MovieH265ToneModeCapability.SelectedStateIndex;
                    case MovieFileType.ProRes422HQ_10bit_MOV:
                        return MovieProResToneModeCapability.SelectedStateIndex;
                    case MovieFileType.Raw_12bit_NEV:
                        return MovieNRaw12bitToneModeCapability.SelectedStateIndex;
                    case MovieFileType.ProRes422HQ_12bit_MOV:
                        return MovieProResRawHq12bitToneModeCapability.SelectedStateIndex;

                    default:
                        return -1;
                }
            }
            // For formats without a tone mode the incoming value is dropped, but the notification
            // below still fires, so a bound control reads back -1 and clears.
            set
            {
                switch ((MovieFileTypeCapability?.CurrentState as MovieFileTypeState)?.MovieFileType)
                {
                    case MovieFileType.MOV:
                    case MovieFileType.MP4:
                    case MovieFileType.H264_8bit_MP4:
                    case MovieFileType.H265_8bit_MOV:
                    case MovieFileType.R3D_HE:
                        break;

                    case MovieFileType.H265_10bit_MOV:
                        MovieH265ToneModeCapability.SelectedStateIndex = value;
                        break;
                    case MovieFileType.ProRes422HQ_10bit_MOV:
                        MovieProResToneModeCapability.SelectedStateIndex = value;
                        break;
                    case MovieFileType.Raw_12bit_NEV:
                        MovieNRaw12bitToneModeCapability.SelectedStateIndex = value;
                        break;
                    case MovieFileType.ProRes422HQ_12bit_MOV:
                        MovieProResRawHq12bitToneModeCapability.SelectedStateIndex = value;
                        break;
                }

                // Raised after the write, so bindings re-read the index from the capability that
                // now holds it.
                OnPropertyChanged(nameof(SelectedToneModeIndex));
            }
        }
        /// <summary>
        /// Null when the current format has no tone mode; IsHLG relies on this to come out false.
        /// </summary>
        public ICapabilityState<string, string> SelectedToneMode
        {
            get
            {
                switch ((MovieFileTypeCapability?.CurrentState as MovieFileTypeState)?.MovieFileType)
                {
                    case MovieFileType.MOV:
                    case MovieFileType.MP4:
                    case MovieFileType.H264_8bit_MP4:
                    case MovieFileType.H265_8bit_MOV:
                    case MovieFileType.R3D_HE:
                        return null;

                    case MovieFileType.H265_10bit_MOV:
                        return MovieH265ToneModeCapability.CurrentState;
                    case MovieFileType.ProRes422HQ_10bit_MOV:
                        return MovieProResToneModeCapability.CurrentState;
                    case MovieFileType.Raw_12bit_NEV:
                        return MovieNRaw12bitToneModeCapability.CurrentState;
                    case MovieFileType.ProRes422HQ_12bit_MOV:
                        return MovieProResRawHq12bitToneModeCapability.CurrentState;

                    default:
                        return null;
                }
            }
        }
        /// <summary>
        /// Null for formats without a tone mode, which leaves a bound list with no items instead of
        /// showing another format's modes.
        /// </summary>
        public IEnumerable<ICapabilityState<string, string>> AvailableToneModes
        {
            get
            {
                switch ((MovieFileTypeCapability?.CurrentState as MovieFileTypeState)?.MovieFileType)
                {
                    case MovieFileType.MOV:
                    case MovieFileType.MP4:
                    case MovieFileType.H264_8bit_MP4:
                    case MovieFileType.H265_8bit_MOV:
                    case MovieFileType.R3D_HE:
                        return null;

                    case MovieFileType.H265_10bit_MOV:
                        return MovieH265ToneModeCapability.AvailableStates;
                    case MovieFileType.ProRes422HQ_10bit_MOV:
                        return MovieProResToneModeCapability.AvailableStates;
                    case MovieFileType.Raw_12bit_NEV:
                        return MovieNRaw12bitToneModeCapability.AvailableStates;
                    case MovieFileType.ProRes422HQ_12bit_MOV:
                        return MovieProResRawHq12bitToneModeCapability.AvailableStates;

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Localized captions for the settings screen, each looked up again on every read through
        /// BellerioManager.
        /// </summary>
        public string PhotoSettingAreaTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGS_TITLE);
        public string Title => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_TITLE);
        public string FileTypeTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_RECORDINGFORMAT_TITLE);
        public string ScreenSizeTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_FRAMERATE_TITLE);
        public string ImagingRangeTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_IMAGERANGE_TITLE);
        public string ToneModeTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_TONE_MODE);
        public string VdoTransferToPCTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_TRANSFERTOPC);

        #endregion




        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
       
        /// <summary>
        /// CallerMemberName fills in the calling member's name when no name is passed; every call
        /// in this class passes an explicit nameof.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion





        /// <summary>
        /// Re-raises everything that depends on the file type and the active tone-mode capability.
        /// The list is raised before the index and the selection, so a control bound to both sees
        /// the new list before the index into it.
        /// </summary>
        private void pd()
        {
            OnPropertyChanged(nameof(AvailableToneModes));
            OnPropertyChanged(nameof(SelectedToneModeIndex));
            OnPropertyChanged(nameof(SelectedToneMode));
            OnPropertyChanged(nameof(IsToneModeFunctional));
        }
    }
}
