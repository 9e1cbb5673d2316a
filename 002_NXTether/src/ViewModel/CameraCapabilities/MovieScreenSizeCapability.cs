/*
 * Exposes the camera's movie frame size setting as an enum capability. The capability wraps each
 * value string the camera reports in a MovieScreenSizeState, whose displayed state is that same
 * string unchanged.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class MovieScreenSizeState : EnumCapabilityState<string>
    {
        public MovieScreenSizeState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }

        /// <summary>
        /// The raw camera value is shown as it is, with no lookup or parsing.
        /// </summary>
        public override string State => Value;
    }

    public class MovieScreenSizeCapability : EnumCapabilityBase<string>
    {
        public MovieScreenSizeCapability(BellerioManager bellerioManager) : base("MovieScreenSize", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieScreenSize, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new MovieScreenSizeState(value, this);
        }
    }
}
