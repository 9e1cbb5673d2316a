/*
 * Exposes the still-photo ISO state for display, with a simpler AUTO rule than the movie view
 * model. The constructor wires three capability StateChanged events to named handlers that
 * re-raise StateText and DisplayISOValue. The max, low and flash max auto sensitivity capabilities
 * are only held as properties; nothing here reads them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System.Runtime.CompilerServices;
using NXTether.Model;
using NXTether.ViewModel.Commands;

namespace NXTether.ViewModel
{
    public class PhotoISOSettingsViewModel : INotifyPropertyChanged
    {
        public PhotoISOSettingsViewModel(ISOCapability photoISOCapability, 
                                        AutoISOCapability photoAutoISOCapability, 
                                        MaxAutoSensitivityCapability photoMaxAutoSensitivityCapability,
                                        LowAutoSensitivityCapability photoLowAutoSensitivityCapability,
                                        FlashMaxAutoSensitivityCapability photoFlashMaxAutoSensitivityCapability,
                                        AutoISOSensitivityCapability autoISOSensitivityCapability,
                                        VMBellerioManager vMBellerioManager)
        {
            PhotoISOCapability = photoISOCapability;
            PhotoAutoISOCapability = photoAutoISOCapability;
            PhotoMaxAutoSensitivityCapability = photoMaxAutoSensitivityCapability;
            PhotoLowAutoSensitivityCapability = photoLowAutoSensitivityCapability;
            PhotoFlashMaxAutoSensitivityCapability = photoFlashMaxAutoSensitivityCapability;
            AutoISOSensitivityCapability = autoISOSensitivityCapability;
            VMBellerioManager = vMBellerioManager;

            // Each named handler raises only the display properties that its capability can
            // affect.
            PhotoISOCapability.StateChanged += PhotoISOCapability_StateChanged;
            AutoISOSensitivityCapability.StateChanged += AutoISOSensitivityCapability_StateChanged;
            PhotoAutoISOCapability.StateChanged += PhotoAutoISOCapability_StateChanged;
        }

        private void PhotoAutoISOCapability_StateChanged(ICapabilityBase capability, CapabilityChangedEventArgs args)
        {
            OnPropertyChanged("StateText");
            OnPropertyChanged("DisplayISOValue");
        }

        /// <summary>
        /// The automatic sensitivity value feeds DisplayISOValue only; StateText never reads it.
        /// </summary>
        private void AutoISOSensitivityCapability_StateChanged(ICapabilityBase capability, CapabilityChangedEventArgs args)
        {
            OnPropertyChanged("DisplayISOValue");
        }

        private void PhotoISOCapability_StateChanged(ICapabilityBase capability, CapabilityChangedEventArgs args)
        {
            OnPropertyChanged("StateText");
            OnPropertyChanged("DisplayISOValue");
        }

        /// <summary>
        /// An ISO state that reads "auto" in any letter case, or an auto ISO flag set to true,
        /// shows the automatic sensitivity state. A null flag compares unequal to true, so the
        /// manual ISO text is shown.
        /// </summary>
        public string DisplayISOValue =>
            PhotoISOCapability?.CurrentState?.State?.ToLower() == "auto" || PhotoAutoISOCapability?.CurrentState == true ? AutoISOSensitivityCapability?.CurrentState?.State : PhotoISOCapability?.CurrentState?.State;

        public ISOCapability PhotoISOCapability { get; }
        public AutoISOCapability PhotoAutoISOCapability { get; }
        public MaxAutoSensitivityCapability PhotoMaxAutoSensitivityCapability { get; }
        public LowAutoSensitivityCapability PhotoLowAutoSensitivityCapability { get; }
        public FlashMaxAutoSensitivityCapability PhotoFlashMaxAutoSensitivityCapability { get; }
        public AutoISOSensitivityCapability AutoISOSensitivityCapability { get; }
        public VMBellerioManager VMBellerioManager { get; }
        public string Title => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_STILL_TITLE);
        /// <summary>
        /// Shows "AUTO" only when auto ISO is on and the camera is not in auto exposure mode. For
        /// example, auto ISO on in auto exposure mode still shows the ISO state text. File type and
        /// manual exposure play no part here.
        /// </summary>
        public string StateText => PhotoAutoISOCapability?.CurrentState == true && VMBellerioManager.IsAutoExposureMode == false ? "AUTO" : PhotoISOCapability?.CurrentState?.State;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// It is public, so outside code can raise a name too. A null name from an explicit call
        /// means all properties under INotifyPropertyChanged.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
