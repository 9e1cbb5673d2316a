using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using Xunit;

namespace NXTether.Tests
{
    /// <summary>
    /// The power zoom lens over the service-layer stand-in, as the power-zoom popup drives and
    /// shows it.
    /// </summary>
    [Collection("ControlServiceLayer")]
    public class StandInValueTests
    {
        private readonly BellerioManager _bellerioManager;

        public StandInValueTests()
        {
            _bellerioManager = new BellerioManager();
            _bellerioManager.EnumDevices(out string[] names, out uint[] types);
            _bellerioManager.ConnectDevice(out eNkMAIDResult result, _bellerioManager.Devices[0].ItemID, names[0]);
        }

        private T Load<T>(T capability) where T : ICapabilityBase
        {
            capability.CheckForCapability();
            capability.OnCapabilityStateChange();
            return capability;
        }

        [Fact]
        public void DrivingThePowerZoomMovesTheFocalLengthShown()
        {
            var focalLength = Load(new FocalLengthCapability(_bellerioManager));
            var powerZoom = Load(new PowerZoomCapability(_bellerioManager));

            // The requests that powerZoomToggleButton builds for rows saved at the tele and wide ends.
            powerZoom.Execute("1,3,0," + focalLength.MaximumFocalLength);
            focalLength.OnCapabilityStateChange();
            Assert.Equal(focalLength.MaximumFocalLength, focalLength.FocalLength);
            Assert.Equal(100, focalLength.PercentageWT);

            powerZoom.Execute("1,3,0," + focalLength.MinimumFocalLength);
            focalLength.OnCapabilityStateChange();
            Assert.Equal(focalLength.MinimumFocalLength, focalLength.FocalLength);
            Assert.Equal(0, focalLength.PercentageWT);
        }
    }
}
