/*
 * Presents the kNkMAIDCapability_ISOAutoShutterTime setting as a slider over enumerated values. It
 * supplies localized titles for the low-speed setting and for the auto and manual choices.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class LowAutoSensitivityCapability : SliderEnumCapabilityBase<string>
    {
        public LowAutoSensitivityCapability(BellerioManager bellerioManager)
            : base("LowAutoSensitivity", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ISOAutoShutterTime, false)
        { }

        /// <summary>
        /// "Auto" is the special value name here, and LowAutoSensitivityState shows values matching
        /// it in any casing as "AUTO".
        /// </summary>
        public override string SpecialValueName => "Auto";

        public string LowAutoSensitivityTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_LOWSPEEDSETTING);

        public string AutoTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_AUTO);

        public string ManualTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_MANUAL);
        
        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new LowAutoSensitivityState(value, this);
        }
    }
}
