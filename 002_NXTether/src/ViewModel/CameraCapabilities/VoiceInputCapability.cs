/*
 * Exposes the camera's audio input selection under the name "VoiceInput" as a string enumeration,
 * and GetCapabilityFromState wraps each value in a VoiceInputState tied to this capability, whose
 * State text is the value unchanged.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class VoiceInputState : EnumCapabilityState<string>
    {
        public VoiceInputState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class VoiceInputCapability : EnumCapabilityBase<string>
    {
        public VoiceInputCapability(BellerioManager bellerioManager) : base("VoiceInput", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_AudioInputSelection, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            // Each call makes a new state object, so two states built from the same value are
            // distinct instances.
            return new VoiceInputState(value, this);
        }
    }
}
