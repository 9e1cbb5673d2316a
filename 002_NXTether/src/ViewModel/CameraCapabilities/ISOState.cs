/*
 * Holds one ISO choice and shows its stored value string unchanged as State, with no parsing, so a
 * null Value gives a null label.
 */
using Newtonsoft.Json;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ISOState : EnumCapabilityState<string>
    {
        public ISOState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability)
        { }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override string State => Value;
    }
}
