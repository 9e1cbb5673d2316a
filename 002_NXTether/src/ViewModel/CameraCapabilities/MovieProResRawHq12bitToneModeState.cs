/*
 * Wraps one MovieProResRawHq12bitToneMode option and shows its raw value string, unchanged, as the
 * displayed State, with no parsing or translation.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class MovieProResRawHq12bitToneModeState : EnumCapabilityState<string> {

        public MovieProResRawHq12bitToneModeState(string value,
                                                  ICapabilityBase<string, string> capability)
            : base(value, capability) {
        }

        public override string State => Value;
    }
}
