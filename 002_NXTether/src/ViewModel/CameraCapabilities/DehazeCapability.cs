/*
 * Exposes the dehaze mode as an enum capability whose state converts the raw camera string to an
 * int.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class DehazeModeState : EnumCapabilityState<int>
    {
        public DehazeModeState(string value, ICapabilityBase<int, string> capability) : base(value, capability)
        {

        }

        public override int State
        {
            // Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // non-numeric text.
            get { return Convert.ToInt32(Value); }
        }
    }
    public class DehazeModeCapability : EnumCapabilityBase<int>
    {
        public DehazeModeCapability(BellerioManager bellerioManager) : base("DehazeMode", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_DehazeMode, false)
        {
        }

        protected override ICapabilityState<int, string> GetCapabilityFromState(string value)
        {
            return new DehazeModeState(value, this);
        }
    }
}
