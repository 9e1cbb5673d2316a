/*
 * Wraps the camera's movie attenuator setting as an enum capability whose states report the raw
 * camera string as their State; GetCapabilityFromState builds one AttenuatorState per raw value,
 * passing this capability as its owner.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class AttenuatorState : EnumCapabilityState<string>
    {
        public AttenuatorState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {

        }

        public override string State => Value;
    }

    public class AttenuatorCapability : EnumCapabilityBase<string>
    {
        public AttenuatorCapability(BellerioManager bellerioManager) : base("Attenuator", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieAttenuator, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new AttenuatorState(value, this);
        }
    }
}
