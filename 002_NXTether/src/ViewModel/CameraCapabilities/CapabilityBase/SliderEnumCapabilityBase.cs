using System;
using System.Linq;
using System.Windows.Input;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    /// <summary>
    /// An enum capability shown as a slider over its values, beside one special value (named by
    /// SpecialValueName, for example "Auto") that is switched on and off on its own. Leaving the
    /// special value returns to the slider value chosen last.
    /// </summary>
    public abstract class SliderEnumCapabilityBase<T> : EnumCapabilityBase<T>
    {
        private int _sliderIndex = -1;

        protected SliderEnumCapabilityBase(string name, BellerioManager bellerioManager, eNkMAIDCapability capability, bool isRange = false)
            : base(name, bellerioManager, capability, isRange)
        {
            ChangeValueCommand = new StepCommand(this);
            StateChanged += (s, e) =>
            {
                if (!SpecialStateSelected && SelectedStateIndex >= 0)
                    _sliderIndex = SelectedStateIndex;
                OnPropertyChanged(nameof(SpecialStateSelected));
            };
        }

        /// <summary>
        /// The camera value that stands apart from the slider.
        /// </summary>
        public virtual string SpecialValueName => null;

        public bool SpecialStateSelected
        {
            get { return IsSpecial(CurrentState); }
            set
            {
                if (value == SpecialStateSelected) return;
                var special = AvailableStates.FirstOrDefault(IsSpecial);
                var slider = _sliderIndex >= 0 && _sliderIndex < AvailableStates.Count ? AvailableStates[_sliderIndex] : AvailableStates.FirstOrDefault(x => !IsSpecial(x));
                var target = value ? special : slider;
                SetIndex(target == null ? -1 : AvailableStates.IndexOf(target), CapabilityChangedSource.UserInteraction);
            }
        }

        /// <summary>
        /// Moves the slider by the number of values given as the command parameter.
        /// </summary>
        public ICommand ChangeValueCommand { get; }

        private bool IsSpecial(ICapabilityState<T, string> state)
        {
            return state != null && string.Equals(state.Value, SpecialValueName, StringComparison.OrdinalIgnoreCase);
        }

        private sealed class StepCommand : ICommand
        {
            private readonly SliderEnumCapabilityBase<T> _capability;

            public StepCommand(SliderEnumCapabilityBase<T> capability)
            {
                _capability = capability;
                _capability.StateChanged += (s, e) => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }

            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                int target = Target(parameter);
                return _capability.IsFuctional && target >= 0 && target < _capability.AvailableStates.Count
                    && !_capability.IsSpecial(_capability.AvailableStates[target]);
            }

            public void Execute(object parameter)
            {
                if (CanExecute(parameter))
                    _capability.SetIndex(Target(parameter), CapabilityChangedSource.UserInteraction);
            }

            private int Target(object parameter)
            {
                int step;
                return int.TryParse(Convert.ToString(parameter), out step) ? _capability.SelectedStateIndex + step : -1;
            }
        }
    }
}
