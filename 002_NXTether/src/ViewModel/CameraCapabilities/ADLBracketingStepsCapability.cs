/*
 * Exposes the camera's ADL bracketing step setting as an enum capability; the factory override
 * wraps each raw camera string in an ADLBracketingStepsState.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class ADLBracketingStepsState : EnumCapabilityState<string>
    {
        public ADLBracketingStepsState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {

        }
        /// <summary>
        /// State is the raw value itself, with no translation or parsing.
        /// </summary>
        public override string State
        {
            get { return Value; }
        }
    }
    public class ADLBracketingStepsCapability : EnumCapabilityBase<string>
    {
        /// <summary>
        /// Passes the display name, the manager and the ADL bracketing step capability id to the
        /// enum base.
        /// </summary>
        public ADLBracketingStepsCapability(BellerioManager bellerioManager) : base("ADLBracketingSteps", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ADLBracketingStep, false)
        {

        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new ADLBracketingStepsState(value, this);
        }
    }
}
