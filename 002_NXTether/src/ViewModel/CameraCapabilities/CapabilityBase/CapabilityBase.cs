using System.Collections.ObjectModel;
using System.Windows.Interop;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    public enum CapabilityChangedSource
    {
        UserInteraction = 0,
        CameraOrSDK = 1,
        Undo = 2,
        Redo = 3
    }

    public delegate void StateChangedHandler(ICapabilityBase capability, CapabilityChangedEventArgs args);

    public interface ICapabilityBase
    {
        /// <summary>
        /// Flag to indicate whether the function or capability can be used by the user. Returns false if the camera doesn't
        /// support the function or the user had disabled the function.
        /// </summary>
        bool IsFuctional { get; }

        /// <summary>
        /// Returns the static capability support of this function. If the SDK supports the function, it returns 'True'
        /// </summary>
        bool CapabilityIsSupported { get; }

        /// <summary>
        /// Indicates whether the camera has the capability to do the function. For e.g. AF-DriveValue is not supported by some cameras.
        /// In such cases, this flag will return 'False'
        /// </summary>
        bool CameraHasCapability { get; }

        /// <summary>
        /// Requests the subclass to check for capabilities through the SDK. Each implementation will have to query the SDK to gather info about whether a particular
        /// capabilty is supported by the camera or not.
        /// </summary>
        void CheckForCapability();

        /// <summary>
        /// Subclasses will should call OnCapabilityStateChange if they need to notify observers that an change has happened
        /// </summary>
        void OnCapabilityStateChange();

        /// <summary>
        /// Instructs the subclass to change the state based on the name of the state. Invokes the internal sdk functions needed to
        /// change the state
        /// </summary>
        /// <param name="state"></param>
        void SetState(string state, CapabilityChangedSource source);

        /// <summary>
        /// Instructs the subcass to change the state based on the index to a state. Indexes are mapped to values through enums. 
        /// Invokes the required functions to change the state via the sdk.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="source"></param>
        void SetIndex(int index, CapabilityChangedSource source = CapabilityChangedSource.CameraOrSDK);

        event StateChangedHandler StateChanged;

        void RefreshCurrentStateBindings();
    }

    public interface IBoolCapabilityBase : ICapabilityBase
    {
        /// <summary>
        /// Returns true if the camera is has the current state as 'ON'
        /// </summary>
        bool CurrentState { get; set; }

        /// <summary>
        /// Name of the current state 'ON' or 'OFF'
        /// </summary>
        string CurrentStateName { get; }
    }

    public interface ICapabilityBase<TState, TValue> : ICapabilityBase
    {
        /// <summary>
        /// Returns the index of the current state. The indexes are mapped to ICapabilityStates of specific subclasses
        /// </summary>
        int SelectedStateIndex { get; set; }

        /// <summary>
        /// Returns a list of valid states that is returned by the SDK. Only those functions will can be selected by the user
        /// </summary>
        ReadOnlyCollection<ICapabilityState<TState, TValue>> AvailableStates { get; }

        /// <summary>
        /// Returns the current state
        /// </summary>
        ICapabilityState<TState, TValue> CurrentState { get; }

        /// <summary>
        /// Returns the current value of the underlying setting.
        /// </summary>
        TValue CurrentValue { get; set; }
    }

    public interface ICapabilityState<TState, TValue>
    {
        /// <summary>
        /// Returns the value for the underlying state variable in the ViewModel. For e.g. for the capability ShootingMode,
        /// Value would return the a byte value that represents the current shooting mode
        /// </summary>
        TValue Value { get; }

        /// <summary>
        /// Returns the user displayable string of the state. For e.g. 'M' for ManualMode in ShootingMode capability.
        /// </summary>
        TState State { get; } 

        /// <summary>
        /// Indicate whether this state is the active or not
        /// </summary>
        bool IsActiveState { get; set; }

        /// <summary>
        /// Called to inform the subclass to set any properties that marks it as the current state
        /// </summary>
        void OnActiveStateChanged();
    }
}
