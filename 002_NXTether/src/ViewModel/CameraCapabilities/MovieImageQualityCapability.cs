/*
 * Wraps the kNkMAIDCapability_MovieImageQuality setting, registered under the name "ImageQuality",
 * as an enumerated capability whose values become MovieImageQualityState objects that show the raw
 * value unchanged.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class MovieImageQualityCapability : EnumCapabilityBase<string>
    {
        public MovieImageQualityCapability(BellerioManager bellerioManager)
            : base("ImageQuality", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieImageQuality, false)
        { }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new MovieImageQualityState(value, this);
        }
    }
}
