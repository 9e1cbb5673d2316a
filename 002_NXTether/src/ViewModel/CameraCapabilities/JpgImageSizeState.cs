/*
 * Reduces an image-size value to its first character, which is used as the size label, and offers
 * that letter followed by a comma separator for joined display.
 */
using System.Linq;
using Newtonsoft.Json;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class JpgImageSizeState : EnumCapabilityState<string>
    {
        public JpgImageSizeState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability)
        { }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override string State => string.Format("{0}", Value?.FirstOrDefault());

        public string AltState
        {
            get
            {
                // The comparison is upper-cased, so "s" also maps to "S , ", and any other letter
                // gives an empty string.
                switch (State?.ToUpper())
                {
                    case "S":
                        return "S , ";
                    case "M":
                        return "M , ";
                    case "L":
                        return "L , ";
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
