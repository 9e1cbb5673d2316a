/*
 * Wraps the ExternalRecordingControl setting as a two-value choice, "1" for on and "0" for off,
 * and exposes it to bindings as the IsEnabled flag. Every StateChanged raises change notifications
 * for CanChange and IsEnabled, so both follow the current state. The setter only marks the
 * matching available state active.
 */
using System.Linq;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class ExternalHdmiState : EnumCapabilityState<string>
    {
        public ExternalHdmiState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class ExternalHdmiCapability : EnumCapabilityBase<string>
    {
        public ExternalHdmiCapability(BellerioManager bellerioManager)
            : base("ExternalHdmi", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ExternalRecordingControl)
        {
            StateChanged += ((cap, e) =>
            {
                OnPropertyChanged(nameof(CanChange));
                OnPropertyChanged("IsEnabled");
            });
        }

        public bool IsEnabled
        {
            get { return CurrentState?.Value == OnStateName; }
            set
            {
                // Assigning the value it already has does nothing. Otherwise the state whose value
                // is "1" or "0" gets IsActiveState set, and IsEnabled is notified even when no
                // such state is found, for example while AvailableStates is null.
                if (value != IsEnabled)
                {
                    var val = value ? OnStateName : OffStateName;
                    var state = AvailableStates?.FirstOrDefault(x => x.Value == val);
                    if (state != null) state.IsActiveState = true;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// Uses the same test as the IsEnabled getter, so it is true only while the current value
        /// is "1".
        /// </summary>
        public bool CanChange => CurrentState?.Value == OnStateName;

        public const string OnStateName = "1";
        public const string OffStateName = "0";

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new ExternalHdmiState(value, this);
        }
    }
}
