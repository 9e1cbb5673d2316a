using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    /// <summary>
    /// A capability whose value is one of a list of strings that the camera offers. The list and
    /// the current index are read through BellerioManager.GetCapability under the capability's
    /// name, and a new index is written through SetCapability. A range capability (isRange) also
    /// hands the chosen value itself to SetCapability.
    /// </summary>
    public abstract class EnumCapabilityBase<T> : ObjectBase, ICapabilityBase<T, string>
    {
        #region Variable Declarations

        private readonly string _name;
        private readonly bool _isRange;
        private int _selectedStateIndex = -1;

        #endregion

        #region Ctor

        protected EnumCapabilityBase(string name, BellerioManager bellerioManager, eNkMAIDCapability capability, bool isRange = false)
            : base(bellerioManager, capability)
        {
            _name = name;
            _isRange = isRange;
            AvailableStates = new ReadOnlyCollection<ICapabilityState<T, string>>(new ICapabilityState<T, string>[0]);
        }

        #endregion

        #region Properties

        public ReadOnlyCollection<ICapabilityState<T, string>> AvailableStates { get; private set; }

        public int SelectedStateIndex
        {
            get { return _selectedStateIndex; }
            set { SetIndex(value, CapabilityChangedSource.UserInteraction); }
        }

        public ICapabilityState<T, string> CurrentState => _selectedStateIndex < 0 ? null : AvailableStates[_selectedStateIndex];

        public string CurrentValue
        {
            get { return CurrentState?.Value; }
            set { SetState(value, CapabilityChangedSource.UserInteraction); }
        }

        #endregion

        #region Functions

        protected abstract ICapabilityState<T, string> GetCapabilityFromState(string value);

        /// <summary>
        /// Reads the camera's values and current index, rebuilds AvailableStates when the values
        /// differ and raises StateChanged when the list or the current value moved.
        /// </summary>
        public override void OnCapabilityStateChange()
        {
            int index;
            string[] values;
            CapabilityIsSupported = BellerioManager.GetCapability(out index, out values, _name) == eNkMAIDResult.kNkMAIDResult_NoError;
            if (!CapabilityIsSupported || values == null)
            {
                values = new string[0];
            }

            string oldValue = CurrentValue;
            bool listChanged = !values.SequenceEqual(AvailableStates.Select(x => x.Value));
            if (listChanged)
            {
                _selectedStateIndex = -1;
                AvailableStates = new ReadOnlyCollection<ICapabilityState<T, string>>(values.Select(GetCapabilityFromState).ToList());
                OnPropertyChanged(nameof(AvailableStates));
            }

            int oldIndex = _selectedStateIndex;
            Select(index < values.Length ? index : -1);
            if (listChanged || oldIndex != _selectedStateIndex)
            {
                if (listChanged) RefreshCurrentStateBindings();
                OnStateChanged(oldValue, CurrentValue, CapabilityChangedSource.CameraOrSDK);
            }
        }

        /// <summary>
        /// Writes the value at the index to the camera. An index outside the list, a capability
        /// that is not functional or a value the camera refuses leave the state as it was.
        /// </summary>
        public override void SetIndex(int index, CapabilityChangedSource source = CapabilityChangedSource.CameraOrSDK)
        {
            if (index == _selectedStateIndex) return;
            if (index < 0 || index >= AvailableStates.Count || !IsFuctional)
            {
                RefreshCurrentStateBindings();
                return;
            }

            var value = AvailableStates[index].Value;
            var result = _isRange
                ? BellerioManager.SetCapability(_name, (uint)index, double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : 0)
                : BellerioManager.SetCapability(_name, (uint)index);
            if (result != eNkMAIDResult.kNkMAIDResult_NoError)
            {
                RefreshCurrentStateBindings();
                return;
            }

            string oldValue = CurrentValue;
            Select(index);
            OnStateChanged(oldValue, CurrentValue, source);
        }

        /// <summary>
        /// Selects the state whose value, or else whose displayed state, equals the text.
        /// </summary>
        public override void SetState(string state, CapabilityChangedSource source)
        {
            var match = AvailableStates.FirstOrDefault(x => x.Value == state) ?? AvailableStates.FirstOrDefault(x => x.State?.ToString() == state);
            SetIndex(match == null ? -1 : AvailableStates.IndexOf(match), source);
        }

        public override void RefreshCurrentStateBindings()
        {
            OnPropertyChanged(nameof(SelectedStateIndex));
            OnPropertyChanged(nameof(CurrentState));
            OnPropertyChanged(nameof(CurrentValue));
        }

        private void Select(int index)
        {
            if (index == _selectedStateIndex) return;
            (CurrentState as EnumCapabilityState<T>)?.MarkActive(false);
            _selectedStateIndex = index;
            (CurrentState as EnumCapabilityState<T>)?.MarkActive(true);
            RefreshCurrentStateBindings();
        }

        #endregion
    }
}
