/*
 * Treats the lens id as an unsigned integer capability whose candidate states are generated here.
 */
using System.Collections.Generic;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class LensIdState : IntegerCapabilityState<uint>
    {
        public LensIdState(ICapabilityBase<uint, uint> capability, uint value)
            : base(capability, value)
        {
        }

        public override uint State => Value;
    }

    public class LensIdCapability : IntegerCapabilityBase<uint>
    {
        public LensIdCapability(BellerioManager bellerioManager)
            : base("LensId", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_LensId)
        {
        }

        protected override IEnumerable<ICapabilityState<uint, uint>> GetAvailableStates()
        {
            // The iterator is lazy: states are built only as a caller enumerates, covering ids 0
            // through 999998. A consumer that stops early never creates the rest.
            for (uint i = 0; i < 999999; ++i)
                yield return new LensIdState(this, i);
        }
    }
}
