/*
 * Exposes kNkMAIDCapability_MovieRecMicrophoneValue as an enumerated capability and wraps each
 * value in a ManualMicroPhoneState. Unlike the other enumerated capabilities shown, it passes true
 * as the last base argument.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ManualMicroPhoneCapability : EnumCapabilityBase<string>
    {
        public ManualMicroPhoneCapability(BellerioManager bellerioManager)
            : base("ManualMicrophone", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieRecMicrophoneValue, true)
        { }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new ManualMicroPhoneState(value, this);
        }
    }
}
