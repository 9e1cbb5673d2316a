/*
 * Exposes an ISO sensitivity setting as a slider over enumerated values. It serves either the
 * still or the movie sensitivity, according to the capability code passed in.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ISOCapability : SliderEnumCapabilityBase<string>
    {
        public ISOCapability(BellerioManager bellerioManager, eNkMAIDCapability capability)
            : base("ISO", bellerioManager, capability, false)
        { }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override string SpecialValueName => "###";

        /// <summary>
        /// Only kNkMAIDCapability_Sensitivity gets the standard ISO title, and every other code
        /// gets the movie manual-mode sensitivity title.
        /// </summary>
        public string ISOTitle => _capability == eNkMAIDCapability.kNkMAIDCapability_Sensitivity ? 
            BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_TITLE) : 
            BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_VIDEO_ISOSENSITIVITY_MMODE);

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new ISOState(value, this);
        }
    }
}
