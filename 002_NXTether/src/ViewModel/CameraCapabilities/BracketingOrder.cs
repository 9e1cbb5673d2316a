/*
 * Exposes the bracketing order setting as an enum capability. The factory override wraps each raw
 * camera string in a BracketingOrderState, whose State returns that string unchanged, so the UI
 * shows the camera's own text.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;
namespace NXTether.ViewModel.CameraCapabilities
{
    public class BracketingOrderCapability : EnumCapabilityBase<string>
    {
        public BracketingOrderCapability(BellerioManager bellerioManager) : base("BracketingOrder", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_BracketingOrder, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new BracketingOrderState(value, this);
        }
    }
    public class BracketingOrderState : EnumCapabilityState<string>
    {
        public BracketingOrderState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {

        }
        public override string State => Value;
    }
}
