/*
 * Reports whether pixel shift shooting is active as a bool capability, and names the current state
 * "ON" when it is true and "OFF" when it is false.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities {
    /// <summary>
    /// This class represents the Pixel Shift Status capability.
    /// </summary>
    public class PixelShiftStatusCapability : BoolCapabilityBase
 {

        public PixelShiftStatusCapability(BellerioManager bellerioManager) : base(
            "PixelShiftStatus", bellerioManager, eNkMAIDCapability.
            kNkMAIDCapability_PixelShiftShootingStatus)
        {
        }

        public override string CurrentStateName => CurrentState ? "ON" : "OFF";
    }

}
