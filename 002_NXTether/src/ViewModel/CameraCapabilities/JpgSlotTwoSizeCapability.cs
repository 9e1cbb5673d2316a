using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// The JPEG image size of the second card slot; its values read like those of the first slot.
    /// </summary>
    public class JpgSlotTwoSizeCapability : EnumCapabilityBase<string>
    {
        public JpgSlotTwoSizeCapability(BellerioManager bellerioManager) : base("JpgImageSizeSlot2", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_Slot2JpegImageSize, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new JpgImageSizeState(value, this);
        }
    }
}
