/*
 * Presents the multi-shot sensor-shift settings to a bound view. It holds five capability objects
 * handed in at construction and exposes two localized heading strings. The capabilities are stored
 * once and never replaced, so the view binds to their own members for the actual values. The
 * titles are looked up again on every read, so they follow the current language whenever a binding
 * re-reads them.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;

namespace NXTether.ViewModel
{
    public class PixelShootingViewModel : INotifyPropertyChanged {

        /// <summary>
        /// Only stores the references it is given, with no null checks, so whatever the caller
        /// passes is exposed unchanged.
        /// </summary>
        public PixelShootingViewModel(PixelShiftShootingModeCapability pixelShiftShootingModeCapability, PixelShiftStatusCapability pixelShiftStatusCapability,
            PixelShiftIntervalCapability pixelShiftIntervalCapability, PixelShiftDelayCapability pixelShiftDelayCapability, PixelShiftShotsCapability pixelShiftShotsCapability)
        {
            PixelShiftShootingModeCapability = pixelShiftShootingModeCapability;
            PixelShiftStatusCapability = pixelShiftStatusCapability;
            PixelShiftIntervalCapability = pixelShiftIntervalCapability;
            PixelShiftDelayCapability = pixelShiftDelayCapability;
            PixelShiftShotsCapability = pixelShiftShotsCapability;
        }

        public string Title => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PIXELSHFITSHOOTINGVC_TITLE);
        public string WaitingTimeTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PIXELSHFITSHOOTINGVC_WAITINGTIME_TITLE);
        public PixelShiftShootingModeCapability PixelShiftShootingModeCapability { get; }
        public PixelShiftStatusCapability PixelShiftStatusCapability { get; }
        public PixelShiftIntervalCapability PixelShiftIntervalCapability { get; }
        public PixelShiftDelayCapability PixelShiftDelayCapability { get; }
        public PixelShiftShotsCapability PixelShiftShotsCapability { get; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no argument, the compiler fills in the calling member's name. Nothing in this class
        /// calls it, since every property here is fixed after construction or computed on read.
        /// </summary>
        public void OnPropertyChange([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
