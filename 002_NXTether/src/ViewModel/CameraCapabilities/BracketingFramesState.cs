/*
 * Models the bracketing frame count as an enum capability whose states carry the raw camera
 * string. ValidStates offers the same choices minus the "0" frame option. StateChanged raises
 * PropertyChanged for ValidStates, so bindings rebuild the filtered list after each change.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;
using System.Linq;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class BracketingFramesState : EnumCapabilityState<string>
    {
        public BracketingFramesState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {

        }
        public override string State
        {
            get { return Value; }
        }
    }
    public class BracketingFramesCapability : EnumCapabilityBase<string>
    {
        //--> Add Frames which are not 0
        public System.Collections.ObjectModel.ReadOnlyCollection<ICapabilityState<string, string>> ValidStates
        {
            // Filtering compares State text, so only a State exactly equal to "0" is removed;
            // other spellings of zero stay in the list.
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<ICapabilityState<string, string>>(this.AvailableStates?.Where(x => x.State != "0")?.ToList()); }
        }

        public BracketingFramesCapability(BellerioManager bellerioManager) : base("BracketingFrames", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_BracketingType, false)
        {
            this.StateChanged += (s, e) =>
            {
                this.OnPropertyChanged(nameof(this.ValidStates));
            };
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new BracketingFramesState(value, this);
        }
    }
}
