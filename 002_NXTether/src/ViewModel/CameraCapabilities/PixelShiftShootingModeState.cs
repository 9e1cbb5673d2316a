/*
 * Wraps one pixel shift shooting mode option and shows its raw value string, unchanged, as the
 * displayed State.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class PixelShiftShootingModeState : EnumCapabilityState<string> {
            public PixelShiftShootingModeState(string value, ICapabilityBase<string, string> capability) : base(value, capability) {
        }

        public override string State => Value;
    }
}
