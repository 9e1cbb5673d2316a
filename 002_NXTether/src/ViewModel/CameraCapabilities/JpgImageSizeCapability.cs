/*
 * Exposes the JPEG image-size setting and picks out the small, medium and large entries from the
 * available states by their one-letter label, so a view can bind to each size directly.
 */
using System.Linq;
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class JpgImageSizeCapability : EnumCapabilityBase<string>
    {
        public JpgImageSizeCapability(BellerioManager bellerioManager)
            : base("JpgImageSize", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ImageSize, false)
        {
            // The three size properties are computed from AvailableStates, so each change to that
            // list has to be announced again for all three of them.
            PropertyChanged += (s, e) =>
           {
               if (e.PropertyName == nameof(AvailableStates))
               {
                   OnPropertyChanged(nameof(SmallState));
                   OnPropertyChanged(nameof(MediumState));
                   OnPropertyChanged(nameof(LargeState));
               }
           };
        }


        [JsonProperty(TypeNameHandling = TypeNameHandling.None, IsReference = true)]
        public JpgImageSizeState SmallState => AvailableStates?.FirstOrDefault(x => x.State == "S") as JpgImageSizeState;

        [JsonProperty(TypeNameHandling = TypeNameHandling.None, IsReference = true)]
        public JpgImageSizeState MediumState => AvailableStates?.FirstOrDefault(x => x.State == "M") as JpgImageSizeState;

        [JsonProperty(TypeNameHandling = TypeNameHandling.None, IsReference = true)]
        public JpgImageSizeState LargeState => AvailableStates?.FirstOrDefault(x => x.State == "L") as JpgImageSizeState;
        
        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new JpgImageSizeState(value, this);
        }
    }
}
