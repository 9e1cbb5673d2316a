/*
 * Exposes the movie ISO state for display: DisplayISOValue shows the automatic sensitivity value
 * whenever ISO is automatic, and StateText shows "AUTO" based on exposure mode, file type and the
 * auto ISO flag. The constructor re-raises these properties when the capabilities' StateChanged
 * events fire. Values read from the manager raise no event here, so RefreshState and
 * RefreshCheckBox raise them instead.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;

namespace NXTether.ViewModel
{
    public class MovieISOSettingsViewModel : INotifyPropertyChanged
    {
        public MovieISOSettingsViewModel(ISOCapability movieISOCapability,
                                        AutoISOCapability movieAutoISOCapability,
                                        MaxAutoSensitivityCapability movieMaxAutoSensitivityCapability,
                                        AutoISOSensitivityCapability autoISOSensitivityCapability,
                                        VMBellerioManager vMBellerioManager)
        {
            MovieISOCapability = movieISOCapability;
            MovieAutoISOCapability = movieAutoISOCapability;
            MovieMaxAutoSensitivityCapability = movieMaxAutoSensitivityCapability;
            AutoISOSensitivityCapability = autoISOSensitivityCapability;
            VMBellerioManager = vMBellerioManager;

            // A change in the automatic sensitivity value alters only DisplayISOValue, not
            // StateText, so only that property is raised.
            AutoISOSensitivityCapability.StateChanged += (s, e) => OnPropertyChanged("DisplayISOValue");

            MovieISOCapability.StateChanged += (s, e) =>
            {
                OnPropertyChanged("DisplayISOValue");
                OnPropertyChanged("StateText");
            };
            MovieAutoISOCapability.StateChanged += (s, e) => 
            {
                OnPropertyChanged("DisplayISOValue");
                OnPropertyChanged("StateText");
            };
        }

        /// <summary>
        /// Shows the automatic value when the ISO state text is "auto" in any letter case or the
        /// auto ISO flag is true. For example, an ISO state of "Auto" shows the automatic
        /// sensitivity state instead. Otherwise it shows the manual ISO text.
        /// </summary>
        public string DisplayISOValue =>
            MovieISOCapability?.CurrentState?.State?.ToLower() == "auto" || MovieAutoISOCapability?.CurrentState == true ? AutoISOSensitivityCapability?.CurrentState?.State : MovieISOCapability?.CurrentState?.State;

        public ISOCapability MovieISOCapability { get; }
        public AutoISOCapability MovieAutoISOCapability { get; }
        public MaxAutoSensitivityCapability MovieMaxAutoSensitivityCapability { get; }
        public AutoISOSensitivityCapability AutoISOSensitivityCapability { get; }
        public VMBellerioManager VMBellerioManager { get; }
        /// <summary>
        /// True only when a file type state exists and is not R3D_HE. A state that is not a
        /// MovieFileTypeState casts to null, which differs from R3D_HE and so counts as enabled.
        /// </summary>
        public bool isMovieISOAutoCheckboxEnabled => VMBellerioManager?.MovieFileTypeCapability?.CurrentState != null &&
                                                     (VMBellerioManager?.MovieFileTypeCapability?.CurrentState as MovieFileTypeState)?.MovieFileType != MovieFileType.R3D_HE;
        public string Title => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_VIDEO_TITLE);
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads as (not manual exposure and a file
        /// type other than R3D_HE) or (auto ISO on and not auto exposure). Either case gives
        /// "AUTO"; otherwise the ISO state text is shown.
        /// </summary>
        public string StateText => !VMBellerioManager.IsManualExposureMode && (VMBellerioManager?.MovieFileTypeCapability?.CurrentState != null && (VMBellerioManager.MovieFileTypeCapability.CurrentState as MovieFileTypeState)?.MovieFileType != MovieFileType.R3D_HE) ||
                                   MovieAutoISOCapability.CurrentState && !VMBellerioManager.IsAutoExposureMode
                                   ? "AUTO"
                                   : MovieISOCapability.CurrentState?.State;

        /// <summary>
        /// These properties depend on manager state that raises no event here, so they can be
        /// refreshed only by calling these methods.
        /// </summary>
        public void RefreshState() => OnPropertyChanged("StateText");
        public void RefreshCheckBox() => OnPropertyChanged("isMovieISOAutoCheckboxEnabled");
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
