/*
 * Wraps one MovieProResToneMode option and shows its raw value string, unchanged, as the displayed
 * State.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class MovieProResToneModeState : EnumCapabilityState<string> {

        public MovieProResToneModeState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability) {
        }

        public override string State => Value;
    }
}
