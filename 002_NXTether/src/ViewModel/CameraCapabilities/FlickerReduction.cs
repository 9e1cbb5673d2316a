/*
 * Exposes flicker reduction, for whichever capability id the caller passes, as an enum capability
 * whose state maps the raw string to on or off.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;
using System;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class FlickerReductionState : EnumCapabilityState<bool>
    {
        public FlickerReductionState(string value, ICapabilityBase<bool, string> capability) : base(value, capability)
        {
        }
        public override bool State
        {
            get
            {
                if (Value == null)
                {
                    return false;
                }
                // Null returns false above. Any nonzero integer such as 1 or 2 is true and 0 is
                // false, while non-numeric text makes Convert.ToInt32 throw FormatException.
                if (Convert.ToInt32(Value) == 0)
                {
                    return false;

                }
                return true;
            }
        }
    }
    public class FlickerReductionCapability : EnumCapabilityBase<bool>
    {
        public FlickerReductionCapability(BellerioManager bellerioManager, eNkMAIDCapability capability) : base("FlickerReduction", bellerioManager, capability, false)
        {
        }
        protected override ICapabilityState<bool, string> GetCapabilityFromState(string value)
        {

            return new FlickerReductionState(value, this);
        }
    }
}
