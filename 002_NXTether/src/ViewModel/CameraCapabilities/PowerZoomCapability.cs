using System;
using System.Linq;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// Drives a power zoom lens to a position. Execute takes the drive request as a comma list
    /// whose last field is the target position in mm (for example "1,3,0,50").
    /// </summary>
    public class PowerZoomCapability : GenericCapabilityBase<uint>
    {
        public PowerZoomCapability(BellerioManager bellerioManager) : base(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_PowerZoomPosition, eNkMAIDDataType.kNkMAIDDataType_UnsignedPtr, false)
        {
        }

        public void Execute(object parameter)
        {
            SetState(Convert.ToString(parameter), CapabilityChangedSource.UserInteraction);
        }

        protected override uint GetDefaultValue()
        {
            return 0;
        }

        protected override uint GetStateFromString(string stateName)
        {
            return uint.Parse(stateName.Split(',').Last().Trim());
        }

        protected override string GetStringValueFromState(uint state, CapabilityChangedSource source)
        {
            return state.ToString();
        }
    }
}
