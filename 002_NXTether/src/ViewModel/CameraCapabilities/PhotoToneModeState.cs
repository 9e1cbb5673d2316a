/*
 * Wraps one numeric tone mode option and displays it as the name of the matching ToneMode member,
 * or as the bare number when no member matches.
 */
using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {

    public class PhotoToneModeState : IntegerCapabilityState<string> {

        public PhotoToneModeState(ICapabilityBase<string, uint> capability, uint value)
            : base(capability, value) {
        }

        public override string State => ((ToneMode) Value).ToString();
    }
}
