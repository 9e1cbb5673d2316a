using System.ComponentModel;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    /// <summary>
    /// One of the values that the camera offers for an enum capability. Setting IsActiveState to
    /// true asks the capability to select this value; the flag follows what the camera then holds.
    /// </summary>
    public class EnumCapabilityState<T> : ICapabilityState<T, string>, INotifyPropertyChanged
    {
        private readonly ICapabilityBase<T, string> _capability;
        private bool _isActiveState;

        public EnumCapabilityState(string value, ICapabilityBase<T, string> capability)
        {
            Value = value;
            _capability = capability;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Value { get; }

        public virtual T State => Value is T state ? state : default(T);

        public bool IsActiveState
        {
            get { return _isActiveState; }
            set
            {
                if (value && !_isActiveState)
                    _capability.SetIndex(_capability.AvailableStates.IndexOf(this), CapabilityChangedSource.UserInteraction);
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
