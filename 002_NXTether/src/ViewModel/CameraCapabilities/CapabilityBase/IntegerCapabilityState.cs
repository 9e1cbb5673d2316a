using System.ComponentModel;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    /// <summary>
    /// One value of an integer capability. Setting IsActiveState to true asks the capability to
    /// write this value; the flag follows what the camera then holds.
    /// </summary>
    public class IntegerCapabilityState<T> : ICapabilityState<T, uint>, INotifyPropertyChanged
    {
        private readonly ICapabilityBase<T, uint> _capability;
        private bool _isActiveState;

        public IntegerCapabilityState(ICapabilityBase<T, uint> capability, uint value)
        {
            _capability = capability;
            Value = value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public uint Value { get; }

        public virtual T State => Value is T state ? state : default(T);

        public bool IsActiveState
        {
            get { return _isActiveState; }
            set
            {
                if (value && !_isActiveState)
                    _capability.SetState(Value.ToString(), CapabilityChangedSource.UserInteraction);
            }
        }

        public virtual void OnActiveStateChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsActiveState)));
        }

        /// <summary>
        /// Called by the capability when this value becomes or stops being the camera's value.
        /// </summary>
        internal void MarkActive(bool isActive)
        {
            if (_isActiveState == isActive) return;
            _isActiveState = isActive;
            OnActiveStateChanged();
        }
    }
}
