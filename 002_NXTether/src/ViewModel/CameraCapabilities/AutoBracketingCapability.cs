/*
 * Exposes enabling and disabling of bracketing as a boolean capability; CurrentStateName turns the
 * current true or false into the localized on or off label for display.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class AutoBracketingCapability : BoolCapabilityBase
    {
        public AutoBracketingCapability(BellerioManager bellerioManager) : base("AutoBracketing", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_EnableBracketing)
        {

        }

        public override string CurrentStateName => BellerioManager.GetLocalizedString(this.CurrentState ? IDS_ENUM.IDS_AUTOBRACKETINGVC_ON : IDS_ENUM.IDS_AUTOBRACKETINGVC_OFF);
    }
}
