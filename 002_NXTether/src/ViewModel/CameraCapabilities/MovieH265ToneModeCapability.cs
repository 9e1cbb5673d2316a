/*
 * Exposes the camera's MovieH265ToneMode setting as a string enumeration capability, wrapping each
 * value the base class supplies in a MovieH265ToneModeState linked back to this capability.
 */
using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {

    public class MovieH265ToneModeCapability : EnumCapabilityBase<string> {

        public MovieH265ToneModeCapability(BellerioManager bellerioManager) : base(
            "MovieH265ToneMode", bellerioManager, eNkMAIDCapability.
            kNkMAIDCapability_MovieH265ToneMode) {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value) =>
            new MovieH265ToneModeState(value, this);
    }
}
