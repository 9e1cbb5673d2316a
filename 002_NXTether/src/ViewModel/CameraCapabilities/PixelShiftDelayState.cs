/*
 * Wraps one pixel shift delay option and shows its raw value string, unchanged, as the displayed
 * State.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class PixelShiftDelayState : EnumCapabilityState<string> {

        public PixelShiftDelayState(string value, ICapabilityBase<string, string> capability) :
            base(value, capability) {
        }

        public override string State => Value;
    }
}
