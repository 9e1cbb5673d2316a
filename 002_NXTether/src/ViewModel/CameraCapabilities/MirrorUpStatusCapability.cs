/*
 * Reports the mirror-up status as a boolean capability.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class MirrorUpStatusCapability : BoolCapabilityBase
    {
        public MirrorUpStatusCapability(BellerioManager bellerioManager)
            : base("MirrorUpStatus", bellerioManager,
                eNkMAIDCapability.kNkMAIDCapability_MirrorUpStatus)
        {
        }

        /// <summary>
        /// Unlike ElectronicVR's localized names, these labels are fixed "ON" and "OFF" strings.
        /// </summary>
        public override string CurrentStateName => CurrentState ? "ON" : "OFF";
    }
}
