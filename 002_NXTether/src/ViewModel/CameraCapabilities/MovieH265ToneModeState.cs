/*
 * Wraps one MovieH265ToneMode option and shows its raw value string, unchanged, as the displayed
 * State.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {

    public class MovieH265ToneModeState : EnumCapabilityState<string> {

        public MovieH265ToneModeState(string value, ICapabilityBase<string, string> capability) : base(value, capability) {
        }

        public override string State => Value;
    }
}
