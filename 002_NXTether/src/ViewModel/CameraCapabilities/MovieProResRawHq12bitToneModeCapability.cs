/*
 * Exposes the camera's MovieProResRawHq12bitToneMode setting as a string enumeration capability,
 * wrapping each value the base class supplies in a MovieProResRawHq12bitToneModeState linked back
 * to this capability.
 */
using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {

    public class MovieProResRawHq12bitToneModeCapability : EnumCapabilityBase<string> {

        public MovieProResRawHq12bitToneModeCapability(BellerioManager bellerioManager) : base(
            "MovieProResRawHq12bitToneMode", bellerioManager,	eNkMAIDCapability.
            kNkMAIDCapability_MovieProResRawHq12bitToneMode) {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value) =>
            new MovieProResRawHq12bitToneModeState(value, this);
    }
}
