/*
 * Holds the camera's numeric value in _currentValue and offers a list of states, built on first
 * use, for a view to bind to. Reads go through OnCapabilityStateChange and Apply. The CurrentValue
 * setter, SetState and SetIndex all go through Write, which calls Apply only after the camera
 * accepted the number. Apply moves the active flag from the old state to the new one, refreshes
 * the three bound properties and raises StateChanged with both numbers as decimal text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    /// <summary>
    /// A capability whose value is a number. The camera's value is read through
    /// BellerioManager.GetCapability under the capability's name and written through
    /// SetCapability; the states for the numbers are given by the subclass and built the first
    /// time they are asked for.
    /// </summary>
    public abstract class IntegerCapabilityBase<T> : ObjectBase, ICapabilityBase<T, uint>
    {
        #region Variable Declarations

        /// <summary>
        /// A single empty list shared by every instance of a given T, returned while the capability
        /// is unsupported, so the subclass's states are not built then.
        /// </summary>
        private static readonly ReadOnlyCollection<ICapabilityState<T, uint>> NoStates = new ReadOnlyCollection<ICapabilityState<T, uint>>(new ICapabilityState<T, uint>[0]);

        private readonly string _name;
        private uint _currentValue;
        private ReadOnlyCollection<ICapabilityState<T, uint>> _states;

        #endregion

        #region Ctor

        protected IntegerCapabilityBase(string name, BellerioManager bellerioManager, eNkMAIDCapability capability)
            : base(bellerioManager, capability)
        {
            _name = name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The states of the subclass while the camera answers for the capability, else none.
        /// </summary>
        public ReadOnlyCollection<ICapabilityState<T, uint>> AvailableStates
        {
            get
            {
                if (!CapabilityIsSupported) return NoStates;
                if (_states == null)
                {
                    _states = new ReadOnlyCollection<ICapabilityState<T, uint>>(GetAvailableStates().ToList());
                    // The state holding the current value is flagged right after the list is
                    // built, because Apply only flags states that exist at the time it runs.
                    MarkActive(_currentValue, true);
                }
                return _states;
            }
        }

        /// <summary>
        /// When no state holds the current value, CurrentState is null and SelectedStateIndex
        /// becomes -1.
        /// </summary>
        public ICapabilityState<T, uint> CurrentState => AvailableStates.FirstOrDefault(x => x.Value == _currentValue);

        public int SelectedStateIndex
        {
            get { return AvailableStates.IndexOf(CurrentState); }
            set { SetIndex(value, CapabilityChangedSource.UserInteraction); }
        }

        public uint CurrentValue
        {
            get { return _currentValue; }
            set { Write(value, CapabilityChangedSource.UserInteraction); }
        }

        #endregion

        #region Functions

        protected abstract IEnumerable<ICapabilityState<T, uint>> GetAvailableStates();

        public override void OnCapabilityStateChange()
        {
            int value;
            string[] values;
            bool wasSupported = CapabilityIsSupported;
            CapabilityIsSupported = BellerioManager.GetCapability(out value, out values, _name) == eNkMAIDResult.kNkMAIDResult_NoError;
            // AvailableStates switches between the empty list and the subclass's states as support
            // changes, so bindings are told only on that switch.
            if (wasSupported != CapabilityIsSupported)
                OnPropertyChanged(nameof(AvailableStates));
            if (CapabilityIsSupported)
                Apply((uint)value, CapabilityChangedSource.CameraOrSDK);
        }

        /// <summary>
        /// Takes the number itself, or else the displayed state of one of the states.
        /// </summary>
        public override void SetState(string state, CapabilityChangedSource source)
        {
            uint value;
            // A number is written as it stands, even if no state holds it; only non-numeric text
            // is matched against the displayed states, and text matching none only refreshes the
            // bindings.
            if (uint.TryParse(state, out value))
            {
                Write(value, source);
                return;
            }
            var match = AvailableStates.FirstOrDefault(x => x.State?.ToString() == state);
            if (match != null)
                Write(match.Value, source);
            else
                RefreshCurrentStateBindings();
        }

        public override void SetIndex(int index, CapabilityChangedSource source = CapabilityChangedSource.CameraOrSDK)
        {
            // Indexes count into AvailableStates, so an unsupported capability, whose list is
            // empty, refuses every index.
            if (index >= 0 && index < AvailableStates.Count)
                Write(AvailableStates[index].Value, source);
            else
                RefreshCurrentStateBindings();
        }

        public override void RefreshCurrentStateBindings()
        {
            OnPropertyChanged(nameof(CurrentValue));
            OnPropertyChanged(nameof(CurrentState));
            OnPropertyChanged(nameof(SelectedStateIndex));
        }

        private void Write(uint value, CapabilityChangedSource source)
        {
            if (value == _currentValue) return;
            // A refused write leaves _currentValue unchanged and re-raises the bindings, so a
            // control that moved on its own shows the camera's value again.
            if (!IsFuctional || BellerioManager.SetCapability(_name, value) != eNkMAIDResult.kNkMAIDResult_NoError)
            {
                RefreshCurrentStateBindings();
                return;
            }
            Apply(value, source);
        }

        private void Apply(uint value, CapabilityChangedSource source)
        {
            if (value == _currentValue) return;
            uint oldValue = _currentValue;
            // The flags move only on states already built; before the list exists, the getter
            // flags the current value when it builds it.
            MarkActive(oldValue, false);
            _currentValue = value;
            MarkActive(value, true);
            RefreshCurrentStateBindings();
            OnStateChanged(oldValue.ToString(), value.ToString(), source);
        }

        private void MarkActive(uint value, bool isActive)
        {
            (_states?.FirstOrDefault(x => x.Value == value) as IntegerCapabilityState<T>)?.MarkActive(isActive);
        }

        #endregion
    }
}
