/*
 * Represents one microphone sensitivity mode as a numeric value and shows it as the localized name
 * for Auto, Off or Manual.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class MicroPhoneSensitivityState : IntegerCapabilityState<string>
    {
        public MicroPhoneSensitivityState(ICapabilityBase<string, uint> capability, uint value)
            : base(capability, value)
        { }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override string State
        {
            get
            {
               // Value is cast to MovRecMicrophone. Any value other than these three members makes
               // reading State throw an ArgumentException whose message is the text "State",
               // rather than returning a localized fallback.
               switch((MovRecMicrophone)Value)
                {
                    case MovRecMicrophone.Auto:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_MICROPHONE_SENSITIVITY_AUTO);
                    case MovRecMicrophone.Off:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_MICROPHONE_SENSITIVITY_OFF);
                    case MovRecMicrophone.Manual:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_MICROPHONE_SENSITIVITY_MANUAL);
                    default:
                        throw new ArgumentException(nameof(State));
                   
                }
            }
        }
    }
}
