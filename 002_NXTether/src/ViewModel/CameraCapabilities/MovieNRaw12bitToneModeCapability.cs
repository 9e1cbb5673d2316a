/*
 * Exposes the camera's MovieNRaw12bitToneMode setting as a string enumeration capability, wrapping
 * each value the base class supplies in a MovieNRaw12bitToneModeState linked back to this
 * capability.
 */
using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {

    public class MovieNRaw12bitToneModeCapability : EnumCapabilityBase<string> {

        public MovieNRaw12bitToneModeCapability(BellerioManager bellerioManager) : base(
            "MovieNRaw12bitToneMode", bellerioManager, eNkMAIDCapability.
            kNkMAIDCapability_MovieNRaw12bitToneMode) {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value) =>
            new MovieNRaw12bitToneModeState(value, this);
    }
}
