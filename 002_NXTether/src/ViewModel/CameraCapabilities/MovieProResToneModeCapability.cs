/*
 * Exposes the camera's MovieProResToneMode setting as a string enumeration capability, wrapping
 * each value the base class supplies in a MovieProResToneModeState linked back to this capability.
 */
using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {

    public class MovieProResToneModeCapability : EnumCapabilityBase<string> {

        public MovieProResToneModeCapability(BellerioManager bellerioManager) : base(
            "MovieProResToneMode", bellerioManager, eNkMAIDCapability.
            kNkMAIDCapability_MovieProResToneMode) {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value) =>
            new MovieProResToneModeState(value, this);
    }
}
