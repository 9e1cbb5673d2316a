/*
 * Exposes the camera's extended compressed-RAW setting as an enum capability named
 * RawImageQuality. Each camera value string becomes a RawImageQualityState whose state is that
 * string unchanged.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class RawImageQualityState : EnumCapabilityState<string>
    {
        public RawImageQualityState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class RawImageQualityCapability : EnumCapabilityBase<string>
    {
        public RawImageQualityCapability(BellerioManager bellerioManager) : base("RawImageQuality", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_CompressRAWEx, false)
        {
        }

        /// <summary>
        /// Each value the camera reports is wrapped here, with this capability passed as its owner.
        /// </summary>
        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new RawImageQualityState(value, this);
        }
    }
}
