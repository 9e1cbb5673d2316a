/*
 * Keeps a cached on/off value in step with the camera. OnCapabilityStateChange reads the value and
 * passes it to Apply, while the CurrentState setter, SetState and SetIndex all go through Write,
 * which sends 1 or 0 and calls Apply only when the camera accepted it. Apply raises StateChanged
 * with the old and new values as "True"/"False" text, which SetState takes back.
 */
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    /// <summary>
    /// An on/off capability. The camera's value is read through BellerioManager.GetCapability
    /// under the capability's name (anything but 0 is on) and written as 1 or 0.
    /// </summary>
    public abstract class BoolCapabilityBase : ObjectBase, IBoolCapabilityBase
    {
        private readonly string _name;
        private bool _currentState;

        protected BoolCapabilityBase(string name, BellerioManager bellerioManager, eNkMAIDCapability capability)
            : base(bellerioManager, capability)
        {
            _name = name;
        }

        public bool CurrentState
        {
            get { return _currentState; }
            set { Write(value, CapabilityChangedSource.UserInteraction); }
        }

        public virtual string CurrentStateName => CurrentState ? "ON" : "OFF";

        public override void OnCapabilityStateChange()
        {
            int value;
            string[] values;
            // A failed read marks the capability unsupported and keeps the cached value, so the
            // view shows what it showed before.
            CapabilityIsSupported = BellerioManager.GetCapability(out value, out values, _name) == eNkMAIDResult.kNkMAIDResult_NoError;
            if (CapabilityIsSupported)
                Apply(value != 0, CapabilityChangedSource.CameraOrSDK);
        }

        /// <summary>
        /// Takes "True"/"False" (the form of the event values) or a number.
        /// </summary>
        public override void SetState(string state, CapabilityChangedSource source)
        {
            bool value;
            int number;
            if (bool.TryParse(state, out value))
                Write(value, source);
            else if (int.TryParse(state, out number))
                Write(number != 0, source);
        }

        public override void SetIndex(int index, CapabilityChangedSource source = CapabilityChangedSource.CameraOrSDK)
        {
            Write(index != 0, source);
        }

        public override void RefreshCurrentStateBindings()
        {
            OnPropertyChanged(nameof(CurrentState));
            OnPropertyChanged(nameof(CurrentStateName));
        }

        private void Write(bool value, CapabilityChangedSource source)
        {
            // Writing the value already held makes no camera call and raises no event.
            if (value == _currentState) return;
            if (!IsFuctional || BellerioManager.SetCapability(_name, value ? 1u : 0u) != eNkMAIDResult.kNkMAIDResult_NoError)
            {
                // A refused or impossible write only re-raises the bindings, so a control that
                // already flipped reads back the unchanged value.
                RefreshCurrentStateBindings();
                return;
            }
            Apply(value, source);
        }

        private void Apply(bool value, CapabilityChangedSource source)
        {
            if (value == _currentState) return;
            _currentState = value;
            RefreshCurrentStateBindings();
            // The old value is the negation of the new one, because Apply only gets here when the
            // value actually flips.
            OnStateChanged((!value).ToString(), value.ToString(), source);
        }
    }
}
