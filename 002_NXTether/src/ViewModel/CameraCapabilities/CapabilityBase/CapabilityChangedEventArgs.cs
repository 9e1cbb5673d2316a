using System;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    /// <summary>
    /// The value a capability had before a change, the value it has now (both in the form that
    /// SetState takes back), and where the change came from.
    /// </summary>
    public class CapabilityChangedEventArgs : EventArgs
    {
        public CapabilityChangedEventArgs(string oldValue, string newValue, CapabilityChangedSource source)
        {
            OldValue = oldValue;
            NewValue = newValue;
            Source = source;
        }

        public string OldValue { get; }

        public string NewValue { get; }

        public CapabilityChangedSource Source { get; }
    }
}
