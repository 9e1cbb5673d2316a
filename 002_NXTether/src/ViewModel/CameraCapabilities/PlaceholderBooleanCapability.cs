using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// An on/off setting that the program keeps itself (such as sending movies to the PC). It has
    /// no camera counterpart, so it is always functional, and its changes take part in undo and
    /// redo like those of the camera's capabilities.
    /// </summary>
    public class PlaceholderBooleanCapability : ObjectBase, IBoolCapabilityBase
    {
        private bool _currentState;

        public PlaceholderBooleanCapability()
        {
            CameraHasCapability = true;
            CapabilityIsSupported = true;
            IsSettable = true;
        }

        public bool CurrentState
        {
            get { return _currentState; }
            set { Apply(value, CapabilityChangedSource.UserInteraction); }
        }

        public string CurrentStateName => CurrentState ? "ON" : "OFF";

        public override void CheckForCapability()
        {
        }

        public override void OnCapabilityStateChange()
        {
        }

        public override void SetState(string state, CapabilityChangedSource source)
        {
            bool value;
            if (bool.TryParse(state, out value))
                Apply(value, source);
        }

        public override void SetIndex(int index, CapabilityChangedSource source = CapabilityChangedSource.CameraOrSDK)
        {
            Apply(index != 0, source);
        }

        public override void RefreshCurrentStateBindings()
        {
            OnPropertyChanged(nameof(CurrentState));
            OnPropertyChanged(nameof(CurrentStateName));
        }

        private void Apply(bool value, CapabilityChangedSource source)
        {
            if (value == _currentState) return;
            _currentState = value;
            RefreshCurrentStateBindings();
            OnStateChanged((!value).ToString(), value.ToString(), source);
        }
    }
}
