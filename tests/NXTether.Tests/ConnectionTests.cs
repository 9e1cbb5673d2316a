using NXTether.Model;
using Xunit;

namespace NXTether.Tests
{
    /// <summary>
    /// Disconnecting and connecting again through BellerioManager, as the view model's Disconnect
    /// button and camera list do.
    /// </summary>
    [Collection("ControlServiceLayer")]
    public class ConnectionTests
    {
        [Fact]
        public void ADisconnectedCameraRefusesSettingsUntilItIsConnectedAgainFromTheList()
        {
            var manager = new BellerioManager();
            manager.EnumDevices(out _, out _);
            var device = manager.Devices[0];
            manager.ConnectDevice(out _, device.ItemID, device.Name);
            manager.GetCapability(out int iso, out string[] isoValues, "ISO");

            Assert.True(manager.DisconnectDevice(device.ItemID));
            Assert.NotEqual(eNkMAIDResult.kNkMAIDResult_NoError, manager.SetCapability("ISO", (uint)((iso + 1) % isoValues.Length)));
            Assert.NotEqual(eNkMAIDResult.kNkMAIDResult_NoError, manager.GetCapability(out _, out _, "ISO"));

            manager.EnumDevices(out string[] names, out _);
            Assert.True(manager.ConnectDevice(out _, manager.Devices[0].ItemID, names[0]));
            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, manager.GetCapability(out int isoAfter, out _, "ISO"));
            Assert.Equal(iso, isoAfter);
        }
    }
}
