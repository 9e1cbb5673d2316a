/*
 * Wraps the imaging-range setting, selected by the capability code the caller supplies, as an
 * enumerated capability whose values become ImagingRangeState objects showing the raw value as
 * their label.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ImagingRangeCapability : EnumCapabilityBase<string>
    {
        public ImagingRangeCapability(BellerioManager bellerioManager, eNkMAIDCapability capability)
            : base("ImagingRange", bellerioManager, capability, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new ImagingRangeState(value,this);
        }
    }
}
