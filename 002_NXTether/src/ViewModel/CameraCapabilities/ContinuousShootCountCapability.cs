/*
 * Reports how many continuous shots remain as a generic uint capability. Text from the camera is
 * parsed as an unsigned integer. Unparseable or negative input gives 0, which is also the default.
 * The value is written back as its decimal string.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class ContinuousShootCountCapability : GenericCapabilityBase<uint>
    {
        public ContinuousShootCountCapability(BellerioManager bellerioManager) : base(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_RemainContinuousShooting, eNkMAIDDataType.kNkMAIDDataType_UnsignedPtr, false)
        {
        }

        protected override uint GetDefaultValue()
        {
            return 0;
        }

        protected override uint GetStateFromString(string stateName)
        {
            return uint.TryParse(stateName, out uint res) ? res : 0;
        }

        protected override string GetStringValueFromState(uint state, CapabilityChangedSource source)
        {
            return state.ToString();
        }
    }
}
