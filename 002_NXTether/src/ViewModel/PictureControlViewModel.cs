/*
 * Presents two camera capabilities, a standard picture-control one and an HLG one, as a single
 * panel. Outside HLG mode, state indexes are sorted into three groups: below LowerBound, from
 * LowerBound up to UpperBound, and UpperBound and above; in HLG mode a single HLG group replaces
 * them. The constructor subscribes to both capabilities and the mode selector, and every relevant
 * change ends in SynchronizeStateType. That method re-derives SelectedControlType from the active
 * state and raises notifications for the bound lists, icon and text. Changing ShowPicureControl
 * snapshots both current values for RevertCommand. When the state is the same-as-photo entry, the
 * icon and display text come from a ###-separated string fetched through the main window's
 * DataContext.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace NXTether.ViewModel
{
    using CameraCapabilities.CapabilityBase;
    using Commands;
    using System.Windows.Media;

    public class PictureControlViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Index boundaries: below 101 is the standard group, 101 through 200 the creative group,
        /// and 201 and above the custom group. The group checks, AvailableStates, StateIcon and
        /// SynchronizeStateType all use these constants, so changing one moves every group at once.
        /// </summary>
        public const int LowerBound = 101;
        public const int UpperBound = 201;

        /// <summary>
        /// Both capabilities' PropertyChanged events go to Capability_PropertyChanged, and their
        /// StateChanged events call SynchronizeStateType directly, so any new active state re-picks
        /// the group and refreshes the icon and text. RevertCommand receives this instance before
        /// PictureControlModeSelector is assigned. No handler is ever removed, so the capabilities
        /// and the selector hold a reference to this object for as long as they live.
        /// </summary>
        public PictureControlViewModel(PictureControlCapability pictureControlCapability, PictureControlHLGCapability pictureControlHLGCapability, IPictureControlModeSelector pictureControlModeSelector)
        {
            PictureControlCapability = pictureControlCapability;
            PictureControlHLGCapability = pictureControlHLGCapability;
            RevertCommand = new RestorePictureControlStateCommand(this);
            PictureControlModeSelector = pictureControlModeSelector;

            PictureControlCapability.PropertyChanged += Capability_PropertyChanged;
            pictureControlHLGCapability.PropertyChanged += Capability_PropertyChanged;

            PictureControlCapability.StateChanged += (s, e) =>
            {
                SynchronizeStateType();
            };
            PictureControlHLGCapability.StateChanged += (s, e) =>
            {
                SynchronizeStateType();
            };

            PictureControlModeSelector.PropertyChanged += PictureControlMode_PropertyChanged;
        }

        public RestorePictureControlStateCommand RevertCommand { get; }

        public PictureControlCapability PictureControlCapability { get; }
        public PictureControlHLGCapability PictureControlHLGCapability { get; }
        public PhotoToneModeCapability PhotoToneModeCapability { get; }
        public IPictureControlModeSelector PictureControlModeSelector { get; }

        public string Title => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_TITLE);
        public string ControlTypeLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_TYPE);
        public string PictureControlLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_TYPE_PICTURE_CONTROL);
        public string CreativePictureControlLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_TYPE_CREATIVE_PICTURE_CONTROL);
        public string PictureControlHLGLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_TYPE_PICTURE_CONTROL_HLG);
        public string CustomPictureControlLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_TYPE_CUSTOM_PICTURE_CONTROL);

        /// <summary>
        /// Both snapshots hold the capability's CurrentState.Value taken on each change of
        /// ShowPicureControl. Each is null when its capability or that capability's current state
        /// is null.
        /// </summary>
        public string SavedHlgState { get; set; }
        public string SavedState { get; set; }

        /// <summary>
        /// Reads the HLG capability's IsFuctional while the selector is in HLG mode and the
        /// standard capability's otherwise, so it always reports the capability that is in use.
        /// </summary>
        public bool IsFuctional => PictureControlModeSelector.IsHLG ? PictureControlHLGCapability.IsFuctional : PictureControlCapability.IsFuctional;

        bool _showPicureControl = false;
        /// <summary>
        /// Assigning the current value does nothing. A real change first notifies, then records
        /// both current values, then re-syncs the group, so the snapshot is retaken on both opening
        /// and closing.
        /// </summary>
        public bool ShowPicureControl
        {
            get => _showPicureControl;
            set
            {
                if (value == _showPicureControl)
                    return;

                _showPicureControl = value;
                OnPropertyChanged();

                SavedState = PictureControlCapability?.CurrentState?.Value;
                SavedHlgState = PictureControlHLGCapability?.CurrentState?.Value;

                SynchronizeStateType();
            }
        }

        /// <summary>
        /// True as soon as one valid PictureControlState has an Index below LowerBound. Items of
        /// other types and invalid states are skipped, and an empty list gives false.
        /// </summary>
        public bool HasPictureControlItems
        {
            get {
                foreach (var item in PictureControlCapability.AvailableStates)
                {
                    if (item is PictureControlState state && state.IsValid && state.Index < LowerBound)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Same scan as HasPictureControlItems, but matches Index values from LowerBound up to, but
        /// not including, UpperBound.
        /// </summary>
        public bool HasCreativePictureControlItems
        {
            get
            {
                foreach (var item in PictureControlCapability.AvailableStates)
                {
                    if (item is PictureControlState state && state.IsValid && state.Index >= LowerBound && state.Index < UpperBound)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Same scan, matching Index values of UpperBound and above; this range has no upper limit.
        /// </summary>
        public bool HasCustomPictureControlItems
        {
            get
            {
                foreach (var item in PictureControlCapability.AvailableStates)
                {
                    if (item is PictureControlState state && state.IsValid && state.Index >= UpperBound)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Re-evaluated on every enumeration. HLG mode yields only the HLG label; otherwise the
        /// code yields one label per non-empty group, in standard, creative, custom order. For
        /// example, valid states at indexes 3 and 205 produce only the standard and custom labels,
        /// and no valid states produce an empty sequence.
        /// </summary>
        public IEnumerable<string> AvailableControlTypes
        {
            get
            {
                if (PictureControlModeSelector.IsHLG)
                {
                    yield return PictureControlHLGLabel;
                    yield break;
                }
                    
                if (HasPictureControlItems)
                        yield return PictureControlLabel;
                if (HasCreativePictureControlItems)
                    yield return CreativePictureControlLabel;
                if (HasCustomPictureControlItems)
                    yield return CustomPictureControlLabel;
            }
        }

        string _selectedControlType;
        /// <summary>
        /// An equal value returns before any notification. AvailableControlTypes is raised before
        /// SelectedControlType, and AvailableStates follows because that list is filtered by this
        /// label.
        /// </summary>
        public string SelectedControlType
        {
            get => _selectedControlType;
            set
            {
                if (value == _selectedControlType)
                    return;

                _selectedControlType = value;
                OnPropertyChanged(nameof(AvailableControlTypes));
                OnPropertyChanged(nameof(SelectedControlType));
                OnPropertyChanged(nameof(AvailableStates));
            }
        }

        /// <summary>
        /// Returns one of three parsed path geometries, building a new Geometry on every read. In
        /// HLG mode with a functional HLG capability, the HLG icon wins. For the same-as-photo
        /// entry, the group is taken from the photo picture control string; otherwise it is taken
        /// from the active state's Index.
        /// </summary>
        public System.Windows.Media.Geometry StateIcon
        {
            get
            {
                if (PictureControlModeSelector.IsHLG && PictureControlHLGCapability?.IsFuctional is true)
                    return (System.Windows.Media.Geometry.Parse("M0 22L0 0L26 0L26 11.111C25.672 11.042 25.339 11 25 11C24.658 11 24.323 11.035 24 11.101L24 2L2 2L2 20L6 20L6 22L0 22ZM10 8.5L6.75 11L6 7L10 4L10 8.5ZM18 4L15 4L12 6.5L12 8L14.25 8L18 5L18 4ZM17 8.5L20 11L23 9.5L20 7L17 8.5ZM4 14.75L6 16.25L6 12.5L4 11L4 14.75ZM12 17L10 17L10 13L8 13L8 23L10 23L10 19L12 19L12 23L14 23L14 13L12 13L12 17ZM21 21L18 21L18 13L16 13L16 23L21 23L21 21ZM25 19L25 17L28 17L28 20C28 21.657 26.657 23 25 23C23.343 23 22 21.657 22 20L22 16C22 14.343 23.343 13 25 13C25.772 13 26.468 13.3 27 13.779L27 15.5C27 15.5 26 14.8 25 14.8C24.338 14.8 23.8 15.338 23.8 16L23.8 20C23.8 20.662 24.338 21.2 25 21.2C25.662 21.2 26.2 20.662 26.2 20L26.2 19L25 19Z"));

                // Read once, so StateText's lookups and string splitting run a single time for
                // this getter.
                var stateText = StateText;

                // Compares against the localized same-as-photo string cut at its first underscore,
                // the same trimming StateText applies, so both sides are in the same form.
                if (stateText == BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_00_SAMEASPHOTO)?.Split('_')?.FirstOrDefault())
                {
                    // When the DataContext is not a VMBellerioManager, control falls through to the
                    // default icon at the end.
                    if (Application.Current.MainWindow.DataContext is VMBellerioManager vnikonManager)
                    {
                        var photoPictureControl = vnikonManager.LvViewModel.BellerioManager.GetPhotoPictureControl();
                        int id;
                        // The first ###-separated field is parsed as the index. A null string or a
                        // failed parse leaves id at 0, which lands in the standard group. For
                        // example, a string starting with 205### gives id 205, the custom group.
                        int.TryParse(photoPictureControl?.Split(new string[] { "###" }, StringSplitOptions.None)?.FirstOrDefault(), out id);

                        if (id < LowerBound)
                            return (System.Windows.Media.Geometry.Parse("M26 0L26 12.511L28 14.956L28 16.289L26 16.289L26 22L0 22L0 0L26 0ZM24 20L2 20L2 2L24 2L24 12.289L20 12.289L20 12.956L22.182 16.289L24 16.289L24 20ZM6.75 11L10 8.5L10 4L6 7L6.75 11ZM15 4L18 4L18 5L14.25 8L12 8L12 6.5L15 4ZM23 9.5L20 7L17 8.5L20 11L23 9.5ZM7 17L4 14.75L4 11L7 13.25L7 17ZM21.4141 13.2891L22.7231 15.2891L26.9811 15.2891L25.3451 13.2891L21.4141 13.2891Z"));

                        if (id >= LowerBound && id < UpperBound)
                            return (Geometry.Parse("M0 22L16 22L15 20L2 20L2 2L24 2L24 8L26 9L26 0L0 0L0 22ZM10 4L6 7L6.75 11L10 8.5L10 4ZM12 6.5L15 4L18 4L18 5L14.25 8L12 8L12 6.5ZM17 8.5L18.694 9.911C19.592 9.089 20.552 8.507 21.462 8.218L20 7L17 8.5ZM22.261 20.1105C24.652 20.1105 27.203 16.7405 27.203 16.7405L28 16.7405C28 16.7405 25.609 22.9995 20.826 22.9995C19.391 22.9995 17 21.0735 17 18.6665C17 13.3705 20.826 9.99951 22.739 9.99951C24.174 9.99951 25 10.9625 25 10.9625L25 12.4075C25 12.8885 24.008 12.8885 24.008 12.8885C24.008 12.8885 23.696 11.9255 22.739 11.9255C20.348 11.9255 19.391 15.2965 19.391 16.7405C19.391 18.1845 19.87 20.1105 22.261 20.1105ZM7 17L4 14.75L4 11L7 13.25L7 17Z"));

                        if (id >= UpperBound)
                        {
                            // For custom entries, the fourth field is parsed as a second index
                            // that chooses between the standard and creative icons. An unparsable
                            // fourth field gives 0, which selects the standard icon, and fewer
                            // than four fields also fall back to the standard icon.
                            var presets = photoPictureControl?.Split(new string[] { "###" }, StringSplitOptions.None);

                            if (presets.Length > 3)
                            {
                                int iconId;
                                int.TryParse(presets[3], out iconId);
                                if (iconId < LowerBound)
                                    return (System.Windows.Media.Geometry.Parse("M26 0L26 12.511L28 14.956L28 16.289L26 16.289L26 22L0 22L0 0L26 0ZM24 20L2 20L2 2L24 2L24 12.289L20 12.289L20 12.956L22.182 16.289L24 16.289L24 20ZM6.75 11L10 8.5L10 4L6 7L6.75 11ZM15 4L18 4L18 5L14.25 8L12 8L12 6.5L15 4ZM23 9.5L20 7L17 8.5L20 11L23 9.5ZM7 17L4 14.75L4 11L7 13.25L7 17ZM21.4141 13.2891L22.7231 15.2891L26.9811 15.2891L25.3451 13.2891L21.4141 13.2891Z"));
                                else
                                    return (Geometry.Parse("M0 22L16 22L15 20L2 20L2 2L24 2L24 8L26 9L26 0L0 0L0 22ZM10 4L6 7L6.75 11L10 8.5L10 4ZM12 6.5L15 4L18 4L18 5L14.25 8L12 8L12 6.5ZM17 8.5L18.694 9.911C19.592 9.089 20.552 8.507 21.462 8.218L20 7L17 8.5ZM22.261 20.1105C24.652 20.1105 27.203 16.7405 27.203 16.7405L28 16.7405C28 16.7405 25.609 22.9995 20.826 22.9995C19.391 22.9995 17 21.0735 17 18.6665C17 13.3705 20.826 9.99951 22.739 9.99951C24.174 9.99951 25 10.9625 25 10.9625L25 12.4075C25 12.8885 24.008 12.8885 24.008 12.8885C24.008 12.8885 23.696 11.9255 22.739 11.9255C20.348 11.9255 19.391 15.2965 19.391 16.7405C19.391 18.1845 19.87 20.1105 22.261 20.1105ZM7 17L4 14.75L4 11L7 13.25L7 17Z"));
                            }
                            return (System.Windows.Media.Geometry.Parse("M26 0L26 12.511L28 14.956L28 16.289L26 16.289L26 22L0 22L0 0L26 0ZM24 20L2 20L2 2L24 2L24 12.289L20 12.289L20 12.956L22.182 16.289L24 16.289L24 20ZM6.75 11L10 8.5L10 4L6 7L6.75 11ZM15 4L18 4L18 5L14.25 8L12 8L12 6.5L15 4ZM23 9.5L20 7L17 8.5L20 11L23 9.5ZM7 17L4 14.75L4 11L7 13.25L7 17ZM21.4141 13.2891L22.7231 15.2891L26.9811 15.2891L25.3451 13.2891L21.4141 13.2891Z"));
                        }                            
                    }
                }
                else
                {
                    // The active state is the first item with IsActiveState set. If there is none,
                    // or it is not a PictureControlState, the default icon at the end is returned.
                    var selectedState = PictureControlCapability.AvailableStates?.FirstOrDefault(x => x.IsActiveState);
                    if (selectedState is PictureControlState pictureControlItem)
                    {
                        int id = pictureControlItem.Index;
                        if (id < LowerBound)
                            return (System.Windows.Media.Geometry.Parse("M26 0L26 12.511L28 14.956L28 16.289L26 16.289L26 22L0 22L0 0L26 0ZM24 20L2 20L2 2L24 2L24 12.289L20 12.289L20 12.956L22.182 16.289L24 16.289L24 20ZM6.75 11L10 8.5L10 4L6 7L6.75 11ZM15 4L18 4L18 5L14.25 8L12 8L12 6.5L15 4ZM23 9.5L20 7L17 8.5L20 11L23 9.5ZM7 17L4 14.75L4 11L7 13.25L7 17ZM21.4141 13.2891L22.7231 15.2891L26.9811 15.2891L25.3451 13.2891L21.4141 13.2891Z"));
                        else if (id >= LowerBound && id < UpperBound)
                            return (Geometry.Parse("M0 22L16 22L15 20L2 20L2 2L24 2L24 8L26 9L26 0L0 0L0 22ZM10 4L6 7L6.75 11L10 8.5L10 4ZM12 6.5L15 4L18 4L18 5L14.25 8L12 8L12 6.5ZM17 8.5L18.694 9.911C19.592 9.089 20.552 8.507 21.462 8.218L20 7L17 8.5ZM22.261 20.1105C24.652 20.1105 27.203 16.7405 27.203 16.7405L28 16.7405C28 16.7405 25.609 22.9995 20.826 22.9995C19.391 22.9995 17 21.0735 17 18.6665C17 13.3705 20.826 9.99951 22.739 9.99951C24.174 9.99951 25 10.9625 25 10.9625L25 12.4075C25 12.8885 24.008 12.8885 24.008 12.8885C24.008 12.8885 23.696 11.9255 22.739 11.9255C20.348 11.9255 19.391 15.2965 19.391 16.7405C19.391 18.1845 19.87 20.1105 22.261 20.1105ZM7 17L4 14.75L4 11L7 13.25L7 17Z"));
                        else if (id >= UpperBound)
                        {
                            // Custom entries take their icon from Icon rather than from Index: 2
                            // selects the creative icon, while 1 and every other value select the
                            // standard one.
                            switch(pictureControlItem.Icon)
                            {
                                case (1):
                                    return (System.Windows.Media.Geometry.Parse("M26 0L26 12.511L28 14.956L28 16.289L26 16.289L26 22L0 22L0 0L26 0ZM24 20L2 20L2 2L24 2L24 12.289L20 12.289L20 12.956L22.182 16.289L24 16.289L24 20ZM6.75 11L10 8.5L10 4L6 7L6.75 11ZM15 4L18 4L18 5L14.25 8L12 8L12 6.5L15 4ZM23 9.5L20 7L17 8.5L20 11L23 9.5ZM7 17L4 14.75L4 11L7 13.25L7 17ZM21.4141 13.2891L22.7231 15.2891L26.9811 15.2891L25.3451 13.2891L21.4141 13.2891Z"));
                                case (2):
                                    return (Geometry.Parse("M0 22L16 22L15 20L2 20L2 2L24 2L24 8L26 9L26 0L0 0L0 22ZM10 4L6 7L6.75 11L10 8.5L10 4ZM12 6.5L15 4L18 4L18 5L14.25 8L12 8L12 6.5ZM17 8.5L18.694 9.911C19.592 9.089 20.552 8.507 21.462 8.218L20 7L17 8.5ZM22.261 20.1105C24.652 20.1105 27.203 16.7405 27.203 16.7405L28 16.7405C28 16.7405 25.609 22.9995 20.826 22.9995C19.391 22.9995 17 21.0735 17 18.6665C17 13.3705 20.826 9.99951 22.739 9.99951C24.174 9.99951 25 10.9625 25 10.9625L25 12.4075C25 12.8885 24.008 12.8885 24.008 12.8885C24.008 12.8885 23.696 11.9255 22.739 11.9255C20.348 11.9255 19.391 15.2965 19.391 16.7405C19.391 18.1845 19.87 20.1105 22.261 20.1105ZM7 17L4 14.75L4 11L7 13.25L7 17Z"));
                                default:
                                    return (System.Windows.Media.Geometry.Parse("M26 0L26 12.511L28 14.956L28 16.289L26 16.289L26 22L0 22L0 0L26 0ZM24 20L2 20L2 2L24 2L24 12.289L20 12.289L20 12.956L22.182 16.289L24 16.289L24 20ZM6.75 11L10 8.5L10 4L6 7L6.75 11ZM15 4L18 4L18 5L14.25 8L12 8L12 6.5L15 4ZM23 9.5L20 7L17 8.5L20 11L23 9.5ZM7 17L4 14.75L4 11L7 13.25L7 17ZM21.4141 13.2891L22.7231 15.2891L26.9811 15.2891L25.3451 13.2891L21.4141 13.2891Z"));
                            }
                        }
                    }
                }

                // Reached only when no branch above returned, for example in the same-as-photo
                // case when the DataContext is not a VMBellerioManager.
                return System.Windows.Media.Geometry.Parse("M26 0L26 12.511L28 14.956L28 16.289L26 16.289L26 22L0 22L0 0L26 0ZM24 20L2 20L2 2L24 2L24 12.289L20 12.289L20 12.956L22.182 16.289L24 16.289L24 20ZM6.75 11L10 8.5L10 4L6 7L6.75 11ZM15 4L18 4L18 5L14.25 8L12 8L12 6.5L15 4ZM23 9.5L20 7L17 8.5L20 11L23 9.5ZM7 17L4 14.75L4 11L7 13.25L7 17ZM21.4141 13.2891L22.7231 15.2891L26.9811 15.2891L25.3451 13.2891L21.4141 13.2891Z");
            }
        }

        /// <summary>
        /// State comes from the HLG capability only when HLG mode is on and that capability is
        /// functional; otherwise it comes from the standard capability, even in HLG mode. A value
        /// equal to the localized auto string becomes the fixed text AUTO. Any other value is cut
        /// at its first underscore, so "Name_Extra" shows as "Name", and null stays null.
        /// </summary>
        public string StateText
        {
            get
            {
                string stateText;

                if (PictureControlModeSelector?.IsHLG is true && PictureControlHLGCapability?.IsFuctional is true)
                    stateText = PictureControlHLGCapability?.CurrentState?.State;
                else
                    stateText = PictureControlCapability?.CurrentState?.State;
                
                return stateText?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_A_AUTO)) is true ? "AUTO" : stateText?.Split('_')?.FirstOrDefault();
            }
        }

        /// <summary>
        /// For the same-as-photo entry, this shows the photo picture control's name instead of the
        /// same-as-photo label. In every other case, including a DataContext that is not a
        /// VMBellerioManager, it returns StateText unchanged.
        /// </summary>
        public string DisplayState
        {
            get
            {
                if (StateText == BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_00_SAMEASPHOTO)?.Split('_')?.FirstOrDefault())
                {
                    if (Application.Current.MainWindow.DataContext is VMBellerioManager vnikonManager)
                    {
                        var photoPictureControl = vnikonManager.LvViewModel.BellerioManager.GetPhotoPictureControl();
                        // Takes the second ###-separated field and cuts it at its first
                        // underscore. A string with only one field gives null, and DisplayState
                        // then returns null.
                        var pictureControlState = photoPictureControl?.Split(new string[] { "###" }, StringSplitOptions.None)?.Skip(1)?.FirstOrDefault()?.Split('_')?.FirstOrDefault();

                        // Uses the same AUTO mapping as StateText, so both properties show the
                        // auto entry identically.
                        return pictureControlState?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_A_AUTO)) is true ? "AUTO" : pictureControlState;
                    }
                }

                return StateText;
            }
        }

        /// <summary>
        /// HLG mode returns every HLG state with no filtering. Otherwise the result holds only the
        /// valid PictureControlStates in the range of SelectedControlType. A selection that matches
        /// none of the three labels, including null, yields an empty sequence.
        /// </summary>
        public IEnumerable<ICapabilityState<string, string>> AvailableStates
        {
            get
            {
                if (PictureControlModeSelector.IsHLG)
                {
                    foreach(var item in PictureControlHLGCapability.AvailableStates)
                    {
                        yield return item;
                    }
                    yield break;
                }

                if (SelectedControlType == PictureControlLabel)
                {
                    foreach (var item in PictureControlCapability.AvailableStates)
                    {
                        if (item is PictureControlState state && state.IsValid && state.Index < LowerBound)
                            yield return item;
                    }
                }
                else if (SelectedControlType == CreativePictureControlLabel)
                {
                    foreach (var item in PictureControlCapability.AvailableStates)
                    {
                        if (item is PictureControlState state && state.IsValid && state.Index >= LowerBound && state.Index < UpperBound)
                            yield return item;
                    }
                }
                else if (SelectedControlType == CustomPictureControlLabel)
                {
                    foreach (var item in PictureControlCapability.AvailableStates)
                    {
                        if (item is PictureControlState state && state.IsValid && state.Index >= UpperBound)
                            yield return item;
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When no name is passed, CallerMemberName fills in the calling property's name, as
        /// ShowPicureControl's setter relies on.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Reacts only to IsHLG. Switching mode can make the capability now in use non-functional;
        /// in that case the panel is closed first, which itself snapshots and re-syncs. IsFuctional
        /// is then raised and the group re-synced again.
        /// </summary>
        void PictureControlMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PictureControlModeSelector.IsHLG))
            {
                if (!IsFuctional)
                    ShowPicureControl = false;

                OnPropertyChanged(nameof(IsFuctional));
                SynchronizeStateType();
            }
        }

        /// <summary>
        /// Re-derives SelectedControlType from the mode and the active state's Index; for example,
        /// an active state with Index 150 selects the creative label. Without an active
        /// PictureControlState, the previous selection is kept. The setter raises AvailableStates
        /// only on a change, so the explicit notifications at the end refresh the list, icon and
        /// text even when the group stays the same.
        /// </summary>
        public void SynchronizeStateType()
        {
            // Raised first so the type list matches the current mode and groups before a label is
            // selected from it.
            OnPropertyChanged(nameof(AvailableControlTypes));

            if (PictureControlModeSelector.IsHLG)
            {
                SelectedControlType = PictureControlHLGLabel;
            }
            else
            {
                var selectedState = PictureControlCapability.AvailableStates?.FirstOrDefault(x => x.IsActiveState);
                if (selectedState is PictureControlState pictureControlItem)
                {
                    int id = pictureControlItem.Index;
                    if (id < LowerBound)
                        SelectedControlType = PictureControlLabel;
                    else if (id >= LowerBound && id < UpperBound)
                        SelectedControlType = CreativePictureControlLabel;
                    else if (id >= UpperBound)
                        SelectedControlType = CustomPictureControlLabel;
                }
            }
            OnPropertyChanged(nameof(AvailableStates));
            OnPropertyChanged(nameof(StateIcon));
            OnPropertyChanged(nameof(StateText));
        }

        /// <summary>
        /// Handles both capabilities but acts only on an IsFuctional change, using the same close,
        /// notify and re-sync order as the mode handler. IsFuctional here reads whichever
        /// capability the mode uses, so an event from the idle capability still re-syncs without
        /// changing the result.
        /// </summary>
        void Capability_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsFuctional))
            {
                if (!IsFuctional)
                    ShowPicureControl = false;

                OnPropertyChanged(nameof(IsFuctional));
                SynchronizeStateType();
            }
        }

        /// <summary>
        /// Raises only DisplayState and StateIcon. Nothing else in this class ever raises
        /// DisplayState, so this is its only notification.
        /// </summary>
        public void RefreshState()
        {
            OnPropertyChanged(nameof(DisplayState));
            OnPropertyChanged(nameof(StateIcon));
        }
    }
}
