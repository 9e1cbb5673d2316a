using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using Xunit;

namespace NXTether.Tests
{
    /// <summary>
    /// Capabilities behind the setting popups of the main window, over the service-layer stand-in.
    /// </summary>
    [Collection("ControlServiceLayer")]
    public class PopupCapabilityTests
    {
        private readonly BellerioManager _bellerioManager;

        public PopupCapabilityTests()
        {
            _bellerioManager = new BellerioManager();
            _bellerioManager.EnumDevices(out string[] names, out uint[] types);
            _bellerioManager.ConnectDevice(out eNkMAIDResult result, _bellerioManager.Devices[0].ItemID, names[0]);
        }

        /// <summary>
        /// Reads the capability as OnCamera_Connected does.
        /// </summary>
        private T Load<T>(T capability) where T : ICapabilityBase
        {
            capability.CheckForCapability();
            capability.OnCapabilityStateChange();
            return capability;
        }

        private int CameraValue(string name)
        {
            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, _bellerioManager.GetCapability(out int value, out string[] values, name));
            return value;
        }

        [Fact]
        public void RecordingBandOffersBandsWithTheCameraOneActive()
        {
            var band = Load(new RecordingBandCapability(_bellerioManager));

            Assert.True(band.IsFuctional);
            Assert.True(band.AvailableStates.Count > 1);
            Assert.Equal(CameraValue("RecordingBand"), (int)band.CurrentState.Value);
            Assert.True(band.CurrentState.IsActiveState);
            Assert.Equal(((MovieRecordingZone)band.CurrentState.Value).ToString(), band.CurrentState.State);
        }

        [Fact]
        public void PowerZoomReadAtConnectionMovesTheLensToASavedPosition()
        {
            var powerZoom = Load(new PowerZoomCapability(_bellerioManager));
            int target = CameraValue("PowerZoomPosition") + 24;

            // The request that powerZoomToggleButton builds for a row saved at the target.
            powerZoom.Execute("1,3,0," + target);

            Assert.Equal(target, CameraValue("PowerZoomPosition"));
            Assert.Equal((uint)target, Load(new PowerZoomPositionCapability(_bellerioManager)).CurrentValue);
        }
    }
}
