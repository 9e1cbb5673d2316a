/*
 * Represents one imaging-range choice, and State returns the stored value string directly with no
 * parsing or translation, so a null Value yields a null label.
 */
using Newtonsoft.Json;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ImagingRangeState : EnumCapabilityState<string>
    {
        public ImagingRangeState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability) { }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None, IsReference = true)]
        public override string State => Value;
    }
}
