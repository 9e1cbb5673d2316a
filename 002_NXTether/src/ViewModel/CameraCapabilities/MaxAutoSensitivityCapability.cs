/*
 * Presents a maximum auto-sensitivity setting as a slider over enumerated values, for whichever
 * capability code the caller passes. It has a localized title, and its states strip "ISO" from
 * their labels.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class MaxAutoSensitivityCapability : SliderEnumCapabilityBase<string>
    {
        public MaxAutoSensitivityCapability(BellerioManager bellerioManager, eNkMAIDCapability capability)
            : base("MaxAutoSensitivity", bellerioManager, capability , false)
        { }

        public string MaxAutoSenstivityTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_CONTROL_UPPERSENSITIVITY);

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override string SpecialValueName => "#####";

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new MaxAutoSensitivityState(value, this);
        }
    }
}
