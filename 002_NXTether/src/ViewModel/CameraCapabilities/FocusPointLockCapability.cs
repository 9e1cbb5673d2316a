/*
 * Models a focus point lock setting whose camera capability id is supplied by the caller rather
 * than fixed. Each string value is exposed as an integer state.
 */
using System;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class FocusPointLockState : EnumCapabilityState<int>
    {
        public FocusPointLockState(string value, ICapabilityBase<int, string> capability)
            : base(value, capability)
        {
        }

        /// <summary>
        /// A null value reads as 0. Any other value is parsed by Convert.ToInt32, so "3" gives 3.
        /// </summary>
        public override int State => Value == null ? 0 : Convert.ToInt32(Value);
    }

    public class FocusPointLockCapability : EnumCapabilityBase<int>
    {
        public FocusPointLockCapability(BellerioManager bellerioManager, eNkMAIDCapability capability)
            : base("FocusPointLock", bellerioManager, capability)
        {
        }

        protected override ICapabilityState<int, string> GetCapabilityFromState(string value)
        {
            return new FocusPointLockState(value, this);
        }
    }
}
