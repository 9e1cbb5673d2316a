/*
 * Exposes the auto ISO sensitivity setting as an enum capability whose states strip the ISO prefix
 * for display.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class AutoISOSensitivityState : EnumCapabilityState<string>
    {
        public AutoISOSensitivityState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }
        /// <summary>
        /// Removes every "ISO" substring from the raw value, so "ISO 800" becomes " 800" with its
        /// leading space kept; a null value stays null.
        /// </summary>
        public override string State => Value?.Replace("ISO", string.Empty);
    }

    public class AutoISOSensitivityCapability : EnumCapabilityBase<string>
    {
        public AutoISOSensitivityCapability(BellerioManager bellerioManager) : base("AutoISOSensitivity", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ISOControlSensitivity, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new AutoISOSensitivityState(value, this);
        }
    }
}
