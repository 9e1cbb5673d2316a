/*
 * Exposes white balance preset comments as string states under the name "PresetComment" and turns
 * each value into a WBPresetCommentsState that shows the value as its State text.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class WBPresetCommentsState : EnumCapabilityState<string>
    {
        public WBPresetCommentsState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }

        public override string State => Value;
    }

    /// <summary>
    /// The comments of the white balance presets, one state per preset in preset order.
    /// </summary>
    public class WBPresetCommentsCapability : EnumCapabilityBase<string>
    {
        /// <summary>
        /// The camera capability id comes from the caller, so one class can serve whichever preset
        /// comment capability it is given.
        /// </summary>
        public WBPresetCommentsCapability(BellerioManager bellerioManager, eNkMAIDCapability capability) : base("PresetComment", bellerioManager, capability, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new WBPresetCommentsState(value, this);
        }
    }
}
