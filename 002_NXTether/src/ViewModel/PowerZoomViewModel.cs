/*
 * Exposes the powered zoom lens state to a view. It holds lens, zoom-position, focal-length and
 * zoom capabilities and a manager object, all passed in at construction, plus a localized title
 * and a current-position text that outside code writes. Only that text changes after construction.
 * Its setter is the one place that raises change notification, so a view bound to it refreshes
 * when the value is set.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;

namespace NXTether.ViewModel
{
    public class PowerZoomViewModel : INotifyPropertyChanged {
        /// <summary>
        /// Backing field for CurrentPowerZoomPosition; it stays null until the first write, so a
        /// bound view shows nothing until then.
        /// </summary>
        private string _currentPowerZoomPosition;

        public PowerZoomViewModel(LensIdCapability lensIdCapability, PowerZoomPositionCapability powerZoomPositionCapability, FocalLengthCapability focalLengthCapability, PowerZoomCapability powerZoomCapability, VMBellerioManager vMBellerioManager)
        {
            LensIdCapability = lensIdCapability;
            PowerZoomPositionCapability = powerZoomPositionCapability;
            FocalLengthCapability = focalLengthCapability;
            PowerZoomCapability = powerZoomCapability;
            VMBellerioManager = vMBellerioManager;
        }
        public LensIdCapability LensIdCapability { get; }
        public PowerZoomPositionCapability PowerZoomPositionCapability { get; }
        public FocalLengthCapability FocalLengthCapability { get; }
        public PowerZoomCapability PowerZoomCapability { get; }
        public VMBellerioManager VMBellerioManager { get; }

        public string CurrentPowerZoomPositionTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_POWERZOOMVC_CURRENT_ZOOM_POSITION_TITLE);

        public string CurrentPowerZoomPosition
        {
            get { return _currentPowerZoomPosition; }
            set
            {
                // Writes of an equal value return early, using ordinal case-sensitive string
                // equality. Repeating the same text therefore raises no PropertyChanged and causes
                // no redundant view refresh.
                if (_currentPowerZoomPosition == value)
                {
                    return;
                }

                _currentPowerZoomPosition = value;
                OnPropertyChanged();
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public so that code outside the class can force a refresh of a named property. With no
        /// argument, the compiler fills in the caller's member name.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
