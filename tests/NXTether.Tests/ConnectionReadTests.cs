using System.Linq;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using Xunit;

namespace NXTether.Tests
{
    /// <summary>
    /// What the view model reads from the camera at connection, through the capability classes
    /// that fill its controls.
    /// </summary>
    [Collection("ControlServiceLayer")]
    public class ConnectionReadTests
    {
        [Fact]
        public void EachActiveDLightingEntryShowsItsOwnName()
        {
            var manager = new BellerioManager();
            manager.EnumDevices(out string[] names, out uint[] types);
            manager.ConnectDevice(out eNkMAIDResult result, manager.Devices[0].ItemID, names[0]);
            var adl = new ActiveDLightingCapability(manager, eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting);
            adl.CheckForCapability();
            adl.OnCapabilityStateChange();

            var shown = adl.AvailableStates.Select(s => s.State).ToList();

            Assert.NotEmpty(shown);
            Assert.Equal(shown.Count, shown.Distinct().Count());
        }
    }
}
