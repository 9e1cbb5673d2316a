using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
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
            _bellerioManager = StandIn.Connected();
        }

        private int CameraValue(string name)
        {
            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, _bellerioManager.GetCapability(out int value, out string[] values, name));
            return value;
        }

        [Fact]
        public void RecordingBandOffersBandsWithTheCameraOneActive()
        {
            var band = StandIn.Load(new RecordingBandCapability(_bellerioManager));

            Assert.True(band.IsFuctional);
            Assert.True(band.AvailableStates.Count > 1);
            Assert.Equal(CameraValue("RecordingBand"), (int)band.CurrentState.Value);
            Assert.True(band.CurrentState.IsActiveState);
            Assert.Equal(((MovieRecordingZone)band.CurrentState.Value).ToString(), band.CurrentState.State);
        }

        [Fact]
        public void PowerZoomReadAtConnectionMovesTheLensToASavedPositionAndTheFocalLengthShownFollows()
        {
            var focalLength = StandIn.Load(new FocalLengthCapability(_bellerioManager));
            var powerZoom = StandIn.Load(new PowerZoomCapability(_bellerioManager));

            // The requests that powerZoomToggleButton builds for rows saved at the tele and wide ends.
            powerZoom.Execute("1,3,0," + focalLength.MaximumFocalLength);
            focalLength.OnCapabilityStateChange();
            Assert.Equal(uint.Parse(focalLength.MaximumFocalLength), StandIn.Load(new PowerZoomPositionCapability(_bellerioManager)).CurrentValue);
            Assert.Equal(focalLength.MaximumFocalLength, focalLength.FocalLength);
            Assert.Equal(100, focalLength.PercentageWT);

            powerZoom.Execute("1,3,0," + focalLength.MinimumFocalLength);
            focalLength.OnCapabilityStateChange();
            Assert.Equal(focalLength.MinimumFocalLength, focalLength.FocalLength);
            Assert.Equal(0, focalLength.PercentageWT);
        }
    }
}
