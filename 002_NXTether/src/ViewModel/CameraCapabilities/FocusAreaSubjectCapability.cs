/*
 * Wraps a focus-area subject setting, chosen by the capability code the caller passes, as an
 * enumerated capability whose values are turned into FocusAreaSubjectState objects that display
 * the raw value unchanged.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class FocusAreaSubjectCapability : EnumCapabilityBase<string>
    {
        public FocusAreaSubjectCapability(BellerioManager bellerioManager, eNkMAIDCapability capability)
            : base("FocusAreaSubject", bellerioManager, capability, false) { }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new FocusAreaSubjectState(value, this);
        }
    }
}
