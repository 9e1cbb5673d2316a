/*
 * Exposes the focus-mode setting for either stills or movies, as picked by the capability code
 * passed in.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class FocusModeCapability : EnumCapabilityBase<string>
    {
        /// <summary>
        /// The localized title switches to the movie wording only when the capability is
        /// kNkMAIDCapability_MovieFocusMode, and any other code uses the still title.
        /// </summary>
        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public string Title => BellerioManager.GetLocalizedString(_capability == eNkMAIDCapability.kNkMAIDCapability_MovieFocusMode ? IDS_ENUM.IDS_FOCUSMODEVC_TITLE_MOVIE : IDS_ENUM.IDS_FOCUSMODEVC_TITLE);

        public FocusModeCapability(BellerioManager bellerioManager,eNkMAIDCapability capability)
            : base("FocusMode", bellerioManager, capability, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            // Passes the same movie check on to each state it creates.
            return new FocusModeState(value, this,_capability == eNkMAIDCapability.kNkMAIDCapability_MovieFocusMode);
        }
    }
}
