/*
 * Exposes the metering-mode setting with a Geometry icon per state, a localized title, a localized
 * subtitle for the current mode, and a filtered list that leaves out the AfSpot mode.
 * Property-change notifications are chained, so the derived SubTitle and ValidStates refresh when
 * CurrentState or AvailableStates change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class MeteringCapability : EnumCapabilityBase<Geometry>
    {
        public string Title => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_METERINGMODEVC_TITLE);

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public string SubTitle
        {
            get
            {
                // Matching is on the raw value string, so a null CurrentState or any unlisted
                // value, including a different casing, gives an empty string.
                if (CurrentState != null)
                {
                    switch (CurrentState.Value)
                    {
                        case "Spot": return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_METERINGMODEVC_SPOT);
                        case "Matrix": return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_METERINGMODEVC_MATRIX);
                        case "CenterWeighted": return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_METERINGMODEVC_CENTER_WEIGHTED);
                        case "HighLight": return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_METERINGMODEVC_HIGHLIGHT);
                        case "AfSpot": return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_METERINGMODEVC_AFSPOT);
                    }
                }

                return string.Empty;
            }
        }

        public MeteringCapability(BellerioManager bellerioManager, eNkMAIDCapability capability)
            : base("Metering", bellerioManager, capability, false)
        {
            // ValidStates and SubTitle are computed on every read, so without these relays a bound
            // view would keep showing stale values.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(AvailableStates))
                {
                    OnPropertyChanged(nameof(ValidStates));
                }

                if(e.PropertyName == nameof(CurrentState))
                {
                    OnPropertyChanged(nameof(SubTitle));
                }
            };
        }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public IEnumerable<ICapabilityState<Geometry, string>> ValidStates
        {
            get
            {
                // Drops AfSpot, whose state icon is null. AvailableStates must be non-null when
                // this is read, since Where is called on it directly.
                return AvailableStates.Where(x => x.Value != "AfSpot");
            }
        }
        
        protected override ICapabilityState<Geometry, string> GetCapabilityFromState(string value)
        {
            return new MeteringCapabilityState(value , this);
        }
    }
}
