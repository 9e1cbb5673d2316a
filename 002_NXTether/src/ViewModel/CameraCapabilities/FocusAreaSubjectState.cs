/*
 * Holds one focus-area subject choice, and its displayed State is the raw value string with no
 * parsing, so a null Value gives a null State.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class FocusAreaSubjectState : EnumCapabilityState<string>
    {
        public FocusAreaSubjectState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability) { }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override string State => Value;
    }
}
