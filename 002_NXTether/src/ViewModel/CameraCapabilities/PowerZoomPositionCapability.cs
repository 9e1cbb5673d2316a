using System.Collections.Generic;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// The current zoom position of a power zoom lens, in mm (CurrentValue). The positions form
    /// no list of states.
    /// </summary>
    public class PowerZoomPositionCapability : IntegerCapabilityBase<uint>
    {
        public PowerZoomPositionCapability(BellerioManager bellerioManager) : base("PowerZoomPosition", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_PowerZoomPosition)
        {
        }

        protected override IEnumerable<ICapabilityState<uint, uint>> GetAvailableStates()
        {
            yield break;
        }
    }
}
