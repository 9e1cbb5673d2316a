/*
 * Wraps the camera's live-view photo shooting mode as an on/off capability. All on/off handling
 * and state naming come from BoolCapabilityBase.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// Silent photography in live view.
    /// </summary>
    public class SilentModeCapability : BoolCapabilityBase
    {
        public SilentModeCapability(BellerioManager bellerioManager) : base("SlientShooting", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_LiveViewPhotoShootingMode)
        {
        }
    }
}
