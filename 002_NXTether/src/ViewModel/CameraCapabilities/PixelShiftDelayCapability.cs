/*
 * Exposes the camera's pixel shift shooting delay as a string enumeration capability, wrapping
 * each value the base class supplies in a PixelShiftDelayState linked back to this capability.
 */
using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class PixelShiftDelayCapability : EnumCapabilityBase<string> {

        // ReSharper disable once SuggestBaseTypeForParameter
        public PixelShiftDelayCapability(BellerioManager bellerioManager) : base(
            "PixelShiftDelay", bellerioManager, eNkMAIDCapability.
            kNkMAIDCapability_PixelShiftShootingDelay) {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value) =>
            new PixelShiftDelayState(value, this);
    }
}
