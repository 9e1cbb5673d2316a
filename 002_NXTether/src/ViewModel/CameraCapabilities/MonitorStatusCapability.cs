/*
 * Wraps the ChangeMonitorOffStatus setting as a two-value choice, "1" on and "0" off, surfaced to
 * bindings as IsEnabled, with CanChange applying the same test. Both the StateChanged handler and
 * the setter can raise their notifications about 100 ms after the change. Bindings then re-read
 * CurrentState after that pause rather than at once.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class MonitorStatusState : EnumCapabilityState<string>
    {
        public MonitorStatusState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class MonitorStatusCapability : EnumCapabilityBase<string>
    {
        public MonitorStatusCapability(BellerioManager bellerioManager)
            : base("MonitorStatus", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ChangeMonitorOffStatus)
        {
            StateChanged += ((cap, e) =>
            {
                // Invoke runs the async lambda on the UI dispatcher but returns at its first
                // await. The delayed notifications then continue on the UI thread.
                Application.Current.Dispatcher.Invoke(async () =>
                {
                    await Task.Delay(100); 
                    OnPropertyChanged(nameof(CanChange));
                    OnPropertyChanged(nameof(IsEnabled));
                });
            });
        }

        public bool IsEnabled
        {
            get { return CurrentState?.Value == OnStateName; }
            set
            {
                if (value != IsEnabled)
                {
                    var val = value ? OnStateName : OffStateName;
                    var state = AvailableStates.FirstOrDefault(x => x.Value == val);
                    if(state != null)
                        state.IsActiveState = true;
                    // IsActiveState is read back after being set. Only when it is true is the
                    // notification deferred 100 ms through a local async void function. A missing
                    // state, or one that is still inactive, notifies immediately.
                    if (state != null && state.IsActiveState)
                    {
                        async void Action()
                        {
                            await Task.Delay(100);
                            OnPropertyChanged(nameof(IsEnabled));
                        }

                        Action();
                    }
                    else
                        OnPropertyChanged(nameof(IsEnabled));
                }
            }
        }

        public bool CanChange => CurrentState?.Value == OnStateName;

        public const string OnStateName = "1";
        public const string OffStateName = "0";

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new MonitorStatusState(value, this);
        }
    }
}
