/*
 * Exposes the pixel shift number of shots as an integer-valued enumeration capability, wrapping
 * each value string in a PixelShiftShotsState linked back to this capability.
 */
using NXTether.Model; 
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class PixelShiftShotsCapability : EnumCapabilityBase<int> {

        public PixelShiftShotsCapability(BellerioManager bellerioManager) : base(
            "PixelShiftShots", bellerioManager, eNkMAIDCapability.
            kNkMAIDCapability_PixelShiftShootingNumberOfShots) {
        }

        protected override ICapabilityState<int, string> GetCapabilityFromState(string value) =>
            new PixelShiftShotsState(value, this);
    }
}
