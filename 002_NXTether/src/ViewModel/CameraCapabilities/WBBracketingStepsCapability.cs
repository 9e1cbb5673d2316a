/*
 * Exposes the camera's white balance bracketing step under the name "WBBracketingSteps" as a
 * string enumeration, and GetCapabilityFromState wraps each value in a WBBracketingStepsState tied
 * to this capability, which shows that value unchanged as its State text.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class WBBracketingStepsState : EnumCapabilityState<string>
    {
        public WBBracketingStepsState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class WBBracketingStepsCapability : EnumCapabilityBase<string>
    {
        public WBBracketingStepsCapability(BellerioManager bellerioManager) : base("WBBracketingSteps", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_WBBracketingStep, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            // The state keeps a reference to this capability, so it can reach its owner.
            return new WBBracketingStepsState(value, this);
        }
    }
}
