/*
 * Exposes the drop-frame timecode flag as an enum capability whose state reads the camera's raw
 * string as a boolean.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class DropFrameState : EnumCapabilityState<bool>
    {
        public DropFrameState(string value, ICapabilityBase<bool, string> capability) : base(value, capability)
        {

        }

        public override bool State
        {
            get
            {
                int valueint;
                // Only text that parses to exactly 1 is true. Null, non-numeric text and any other
                // number such as 0 or 2 give false, so no input throws.
                if (!int.TryParse(Value, out valueint)) return false;
                if (valueint == 1)
                {
                    return true;
                }
                return false;

            }
        }
    }
    public class DropFrameCapability : EnumCapabilityBase<bool>
    {
        public DropFrameCapability(BellerioManager bellerioManager) : base("DropFrameTC", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_DropFrame, false)
        {
        }

        protected override ICapabilityState<bool, string> GetCapabilityFromState(string value)
        {
            return new DropFrameState(value, this);
        }
    }
}
