/*
 * Wraps one HLG Picture Control option and shows its raw value string, unchanged, as the displayed
 * State.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class PictureControlHLGState : EnumCapabilityState<string>
{
        public PictureControlHLGState(string value, ICapabilityBase<string, string> capability) : base(value, capability) {
        }

        public override string State => Value;
    }
}
