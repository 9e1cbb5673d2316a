/*
 * Drives the capability classes behind the main window's setting popups against a camera connected
 * through StandIn. Each test checks that what a capability shows agrees with the raw value
 * BellerioManager reads back. xUnit builds a new instance per test, so each test gets its own
 * connected manager from the constructor. The photo-settings and bit-depth tests put their old
 * selections back at the end, so later tests in the same collection find the camera as it was.
 */
using System.Linq;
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

        /// <summary>
        /// Asserts that the read succeeds and returns only the integer value; the array of value
        /// strings is discarded.
        /// </summary>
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
            // The state's value, cast to int, must equal the raw camera value, and the shown text
            // must be that value's MovieRecordingZone name.
            Assert.Equal(CameraValue("RecordingBand"), (int)band.CurrentState.Value);
            Assert.True(band.CurrentState.IsActiveState);
            Assert.Equal(((MovieRecordingZone)band.CurrentState.Value).ToString(), band.CurrentState.State);
        }

        [Fact]
        public void APhotoSettingsChoiceGivesTheFormatAndSizeThatTheMainWindowShows()
        {
            var quality = StandIn.Load(new CompressionLevelCapability(_bellerioManager));
            var size = StandIn.Load(new JpgImageSizeCapability(_bellerioManager));
            int oldQuality = quality.SelectedStateIndex, oldSize = size.SelectedStateIndex;

            // PhotoSettingsPopup's combo boxes set SelectedStateIndex; TiffInfo and its text read CurrentState.
            quality.SelectedStateIndex = quality.AvailableStates.IndexOf(quality.AvailableStates.Cast<CompressionLevelState>().First(s => s.IsTiff));
            size.SelectedStateIndex = size.AvailableStates.IndexOf(size.SmallState);
            var shown = (CompressionLevelState)quality.CurrentState;
            Assert.True(shown.IsTiff && !shown.IsJpeg && !shown.IsRaw);
            // The selected index is what reaches the camera, so the index and the camera's
            // CompressionLevel value must be equal.
            Assert.Equal(quality.SelectedStateIndex, CameraValue("CompressionLevel"));
            Assert.Equal("S , ", ((JpgImageSizeState)size.CurrentState).AltState);
            Assert.Equal(size.SelectedStateIndex, CameraValue("JpgImageSize"));

            quality.SelectedStateIndex = oldQuality;
            size.SelectedStateIndex = oldSize;
        }

        [Fact]
        public void TheQualityAndBitListClearingItsSelectionLeavesTheBitDepthAsItWas()
        {
            var raw = StandIn.Load(new RawImageQualityCapability(_bellerioManager));
            var bit = StandIn.Load(new RecordingBitCapability(_bellerioManager));
            var photoSettings = new ViewModel.PhotoSettingsViewModel(null, null, null, null, null, null, null, raw, bit, null, null);
            int oldBit = CameraValue("RecordingBitMode");
            // Activating the second bit-depth state puts RecordingBitMode at 1, which the -1 write
            // below must leave untouched.
            bit.AvailableStates[1].IsActiveState = true;
            int shown = photoSettings.SelectedImageQualityAndBitIndex;

            // PhotoSettingsPopup's combo box writes -1 while its list is refilled.
            photoSettings.SelectedImageQualityAndBitIndex = -1;

            Assert.Equal(1, CameraValue("RecordingBitMode"));
            Assert.Equal(shown, photoSettings.SelectedImageQualityAndBitIndex);
            // oldBit is a camera value used here as a list index, so this restore relies on the
            // value and the position in AvailableStates being the same.
            bit.AvailableStates[oldBit].IsActiveState = true;
        }

        [Fact]
        public void PowerZoomReadAtConnectionMovesTheLensToASavedPositionAndTheFocalLengthShownFollows()
        {
            var focalLength = StandIn.Load(new FocalLengthCapability(_bellerioManager));
            var powerZoom = StandIn.Load(new PowerZoomCapability(_bellerioManager));

            // The requests that powerZoomToggleButton builds for rows saved at the tele and wide ends.
            powerZoom.Execute("1,3,0," + focalLength.MaximumFocalLength);
            // Re-reads the focal length capability so that FocalLength and PercentageWT reflect
            // the lens after the move.
            focalLength.OnCapabilityStateChange();
            Assert.Equal(uint.Parse(focalLength.MaximumFocalLength), StandIn.Load(new PowerZoomPositionCapability(_bellerioManager)).CurrentValue);
            Assert.Equal(focalLength.MaximumFocalLength, focalLength.FocalLength);
            // PercentageWT places the focal length between wide and tele: the maximum gives 100
            // here, and the minimum below gives 0.
            Assert.Equal(100, focalLength.PercentageWT);

            powerZoom.Execute("1,3,0," + focalLength.MinimumFocalLength);
            focalLength.OnCapabilityStateChange();
            Assert.Equal(focalLength.MinimumFocalLength, focalLength.FocalLength);
            Assert.Equal(0, focalLength.PercentageWT);
        }
    }
}
