/*
 * Exposes the bracketing vary setting as an enum capability whose states translate the English
 * option names handled here into localized labels.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class BracketingTypeState : EnumCapabilityState<string>
    {
        public BracketingTypeState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {

        }

        public override string State
        {
            get
            {
                // Matches the raw value exactly and case-sensitively against five English names;
                // each match is looked up in the localized string table at read time.
                switch (this.Value)
                {
                    case "AE & Flash":
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH);
                    case "AE Only":
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY);
                    case "Flash Only":
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY);
                    case "White Balance":
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB);
                    case "ADL bracketing":
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING);
                    // Any other value, including null, shows as an empty label rather than the raw
                    // text.
                    default:
                        return string.Empty;
                }
            }
        }
    }
    public class BracketingTypeCapability : EnumCapabilityBase<string>
    {
        public BracketingTypeCapability(BellerioManager bellerioManager) : base("SetBracketing", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_BracketingVary, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new BracketingTypeState(value, this);
        }
    }
}
