using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.Tests
{
    /// <summary>
    /// The camera of the service-layer stand-in, connected and read as the view model does.
    /// </summary>
    internal static class StandIn
    {
        /// <summary>
        /// A BellerioManager connected to the first camera it lists.
        /// </summary>
        internal static BellerioManager Connected()
        {
            var manager = new BellerioManager();
            manager.EnumDevices(out _, out _);
            manager.ConnectDevice(out _, manager.Devices[0].ItemID, manager.Devices[0].Name);
            return manager;
        }

        /// <summary>
        /// Reads the capability as OnCamera_Connected does.
        /// </summary>
        internal static T Load<T>(T capability) where T : ICapabilityBase
        {
            capability.CheckForCapability();
            capability.OnCapabilityStateChange();
            return capability;
        }
    }
}
