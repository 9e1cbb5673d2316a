/*
 * Models the upper ISO limit for flash auto sensitivity as a slider over string values. It adds
 * localized titles for the control and for a hidden state.
 */
using System;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class FlashMaxAutoSensitivityState : EnumCapabilityState<string>
    {
        public FlashMaxAutoSensitivityState(string value, ICapabilityBase<string,string> capability)
            : base(value, capability)
        {
        }

        /// <summary>
        /// Removes every "ISO" occurrence for display, so "ISO3200" becomes "3200". Any other text,
        /// including spaces, is kept.
        /// </summary>
        public override string State => Value.Replace("ISO", string.Empty);
    }

    public class FlashMaxAutoSensitivityCapability : SliderEnumCapabilityBase<string>
    {
        public FlashMaxAutoSensitivityCapability(BellerioManager bellerioManager)
            : base("FlashMaxAutoSensitivity", bellerioManager,
                eNkMAIDCapability.kNkMAIDCapability_FlashISOAutoHighLimit)
        {
        }

        public override string SpecialValueName => "NoneFlash"; 

        /// <summary>
        /// Both titles are looked up again on each read rather than stored.
        /// </summary>
        public string HiddenStateTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_NOFLASHSETTING);
        public string FlashMaxAutoSensitivityTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_CONTROL_UPPERLIMITSENSITIVITY);

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new FlashMaxAutoSensitivityState(value, this);
        }
    }
}
