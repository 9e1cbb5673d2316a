/*
 * Exposes the camera's image color space setting as a choice among string values. Each value is
 * wrapped in a ColorSpaceState, whose State is the raw value unchanged.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class ColorSpaceState : EnumCapabilityState<string>
    {
        public ColorSpaceState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class ColorSpaceCapability : EnumCapabilityBase<string>
    {
        public ColorSpaceCapability(BellerioManager bellerioManager)
            : base("ColorSpace", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ImageColorSpace)
        {
        }

        /// <summary>
        /// Factory override that turns each string value into a ColorSpaceState bound to this
        /// capability.
        /// </summary>
        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new ColorSpaceState(value, this);
        }
    }
}
