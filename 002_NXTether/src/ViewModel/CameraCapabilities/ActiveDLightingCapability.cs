/*
 * Models Active D-Lighting and ADL bracketing frame settings as enum capabilities.
 * ActiveDLighingState maps localized option strings to short codes such as AUTO or H1.
 * ActiveDLightingCapability builds DisplayState from that mapping, and substitutes the photo ADL
 * value when the current option is the localized same-as-photo string. Each StateChanged event
 * re-raises PropertyChanged for the derived property (DisplayState or ValidStates), so bound views
 * re-read it after the camera value changes. ADLBracketingFramesCapability leaves out the state
 * whose text is "0" when listing choices.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System;
using System.Linq;


namespace NXTether.ViewModel.CameraCapabilities
{
    public class ActiveDLighingState : EnumCapabilityState<string>
    {
        public ActiveDLighingState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {

        }

        public override string State
        {
            get { return GetState(Value); }
        }

        /// <summary>
        /// Compares against localized option strings, so a value matches only when it arrives in
        /// the same language as the UI resources; null yields null.
        /// </summary>
        public static string GetState(string value)
        {
            if (value == null) return null;

            if (value.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_A_AUTO)))
            {
                return "AUTO";
            }
            else if (value.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_OFF)))
            {
                return "OFF";
            }
            else
            if (value.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_EXTRAHIGH1)))
            {
                return "H1";
            }
            else
            if (value.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_EXTRAHIGH2)))
            {
                return "H2";
            }

            // Fallback for unmatched values: keeps the text before the first underscore, so "X_Y"
            // gives "X", and a value without underscores is returned whole.
            return value?.Split('_')?.FirstOrDefault();
        }
    }
    public class ActiveDLightingCapability : EnumCapabilityBase<string>
    {
        public string Title => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_TITLE);

        /// <summary>
        /// When the current option is same-as-photo, the photo ADL value is passed through GetState
        /// instead, so the label shows the effective setting rather than the same-as-photo text;
        /// otherwise it is the current state's code, or null when there is no state.
        /// </summary>
        public string DisplayState => (CurrentValue == BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_SPT_SAMEASPHOTO)) ? ActiveDLighingState.GetState(BellerioManager.GetPhotoADL()) : CurrentState?.State;

        public ActiveDLightingCapability(BellerioManager bellerioManager, eNkMAIDCapability capability) : base("ADL", bellerioManager, capability, false)
        {
            // DisplayState is computed, so it raises no notification itself; this handler pushes
            // one on every state change.
            this.StateChanged += (s, e) =>
            {
                RefreshDisplayState();
            };
        }

        public void RefreshDisplayState()
        {
            this.OnPropertyChanged(nameof(this.DisplayState));
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new ActiveDLighingState(value, this);
        }
    }

    public class ADLBracketingFramesState : EnumCapabilityState<string>
    {
        public ADLBracketingFramesState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {

        }
        public override string State
        {
            get { return Value; }
        }
    }

    public class ADLBracketingFramesCapability : EnumCapabilityBase<string>
    {
        public System.Collections.ObjectModel.ReadOnlyCollection<ICapabilityState<string, string>> ValidStates
        {
            get
            {
                // Builds a fresh read-only list on each read, leaving out every state whose State
                // is exactly "0"; it is recomputed whenever a binding reads it after the
                // notification below.
                return new System.Collections.ObjectModel.ReadOnlyCollection<ICapabilityState<string, string>>(this.AvailableStates?.Where(x => x.State != "0")?.ToList());
            }
        }

        public ADLBracketingFramesCapability(BellerioManager bellerioManager) : base("ADLBracketingFrames", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ADLBracketingType, false)
        {
            this.StateChanged += (s, e) =>
            {
                this.OnPropertyChanged(nameof(this.ValidStates));
            };
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new ADLBracketingFramesState(value, this);
        }
    }
}
