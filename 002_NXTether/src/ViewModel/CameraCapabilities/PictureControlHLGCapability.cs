/*
 * Exposes the HLG Picture Control setting as a string enumeration capability. The base class
 * supplies each value, and GetCapabilityFromState wraps it in a PictureControlHLGState linked back
 * to this capability.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    /// <summary>
    /// This class represents the HLG Picture Control capability.
    /// </summary>
    public class PictureControlHLGCapability : EnumCapabilityBase<string>
{

        public PictureControlHLGCapability(BellerioManager bellerioManager) : base(
            "PictureControlHLG", bellerioManager, eNkMAIDCapability.
            kNkMAIDCapability_PictureControlHlg) {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value) =>
            new PictureControlHLGState(value, this);
    }
}
