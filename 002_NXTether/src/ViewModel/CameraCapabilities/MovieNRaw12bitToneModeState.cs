/*
 * Wraps one MovieNRaw12bitToneMode option and shows its raw value string, unchanged, as the
 * displayed State.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class MovieNRaw12bitToneModeState : EnumCapabilityState<string> {

        public MovieNRaw12bitToneModeState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability) {
        }

        public override string State => Value;
    }
}
