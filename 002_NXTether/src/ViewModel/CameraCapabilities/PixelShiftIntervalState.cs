/*
 * Parses the option's value string into an integer State, falling back to 0 when the text is not a
 * number, so "abc" gives 0.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class PixelShiftIntervalState : EnumCapabilityState<int> {

        public PixelShiftIntervalState(string value, ICapabilityBase<int, string> capability) :
            base(value, capability) {
        }

        public override int State =>
            int.TryParse(Value, out var result) == false ? 0 : result;
    }
}
