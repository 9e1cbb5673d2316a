/*
 * Checks that the camera's answers reach the capability classes and BellerioManager calls in forms
 * they can parse, across several capabilities, special shootings and live view. Each test gets a
 * manager connected through StandIn in its constructor and loads capabilities with StandIn.Load.
 * The shooting and live-view tests hook manager events and wait for them with five-second
 * timeouts, so a missing report fails the test instead of hanging it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using NXTether.Common;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using Xunit;

namespace NXTether.Tests
{
    /// <summary>
    /// The camera's answers read by the capability classes and the view model's calls to
    /// BellerioManager, in the forms that they parse.
    /// </summary>
    [Collection("ControlServiceLayer")]
    public class StandInFormsTests
    {
        private readonly BellerioManager _bellerioManager;

        public StandInFormsTests()
        {
            _bellerioManager = StandIn.Connected();
        }

        [Fact]
        public void EachActiveDLightingEntryShowsItsOwnName()
        {
            var adl = StandIn.Load(new ActiveDLightingCapability(_bellerioManager, eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting));

            var shown = adl.AvailableStates.Select(s => s.State).ToList();

            Assert.NotEmpty(shown);
            // Comparing the count with the distinct count fails as soon as two entries show the
            // same text.
            Assert.Equal(shown.Count, shown.Distinct().Count());
        }

        [Fact]
        public void TheRawQualityListHoldsTheNamesThatASettingsFileSelects()
        {
            var raw = StandIn.Load(new RawImageQualityCapability(_bellerioManager));
            var shown = raw.AvailableStates.Select(s => s.State).ToList();

            // The names that setCameraDataCCP compares with a settings file's RAW type.
            Assert.All(new[] { IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_LOSSLESS_COMPRESSED, IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_COMPRESSED,
                               IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_UNCOMPRESSED, IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_HIGHEFFICIENCY_1,
                               IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_HIGHEFFICIENCY },
                       id => Assert.Contains(_bellerioManager.getLocalizedString(id), shown));
        }

        [Fact]
        public void PixelShiftIsOffAfterConnectionAndOffersOnce()
        {
            var pixelShift = StandIn.Load(new PixelShiftShootingModeCapability(_bellerioManager));

            Assert.True(pixelShift.Off);
            Assert.False(pixelShift.On);
            Assert.True(pixelShift.OnceEnabled);
        }

        [Fact]
        public void ImageQualityEntriesParseIntoNamedKinds()
        {
            var quality = StandIn.Load(new CompressionLevelCapability(_bellerioManager));
            var states = quality.AvailableStates.Cast<CompressionLevelState>().ToList();

            // Compared with string.Empty, so an entry whose text parses to nothing fails here.
            Assert.All(states, s => Assert.NotEqual(string.Empty, s.State));
            var rawPlusJpeg = states.First(s => s.IsRaw && s.IsJpeg);
            // First throws if the camera offers no entry that is both RAW and JPEG; activating
            // that entry is what IsRawPlusJpg must then report.
            rawPlusJpeg.IsActiveState = true;

            Assert.True(quality.IsRawPlusJpg);
        }

        [Fact]
        public void AMovieOnlySettingIsReadInPhotoMode()
        {
            // Switching to photo mode before loading checks that the movie file type is still read
            // and gives a defined MovieFileType.
            _bellerioManager.viewMode = BellerioManager.ModeType.Photo;

            var fileType = StandIn.Load(new MovieFileTypeCapability(_bellerioManager));

            Assert.True(fileType.SelectedStateIndex >= 0);
            Assert.True(Enum.IsDefined(typeof(MovieFileType), ((MovieFileTypeState)fileType.CurrentState).MovieFileType));
        }

        [Fact]
        public void FocusShiftReportsItsShotsAndTakesThem()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var over = new ManualResetEventSlim();
                _bellerioManager.ShootingCancelled += (s, e) => over.Set();
                _bellerioManager.SetImageVideoSavePath(folder, folder);
                _bellerioManager.SetCapability("SaveMedia", (uint)eNkMAIDSaveMediaValues.PC);
                // With a JPEG-only quality active, the file count at the end is compared one to
                // one with the shot count.
                var jpeg = StandIn.Load(new CompressionLevelCapability(_bellerioManager)).AvailableStates.Cast<CompressionLevelState>().First(s => s.IsJpeg && !s.IsRaw);
                jpeg.IsActiveState = true;

                Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, _bellerioManager.GetSpecialShootingInfo(eNkMAIDShootingType.kNkSDKShootingTypeFocusShift, out uint shots, out int step));
                Assert.True(shots > 0);
                Assert.True(step >= 0);
                // Confirms that the async focus-shift capability accepts Start before Capture is
                // called for that shooting type.
                Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, _bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_CaptureFocusShiftAsync, eNkMAIDCapOperation.kNkMAIDCapOperation_Start));
                var shootingType = eNkMAIDShootingType.kNkSDKShootingTypeFocusShift;
                Assert.True(_bellerioManager.Capture(ref shootingType, false, 0, 0, 0, true));

                Assert.True(over.Wait(5000));
                // The shot count reported by GetSpecialShootingInfo before shooting must equal the
                // number of files written.
                Assert.Equal((int)shots, Directory.GetFiles(folder).Length);
            }
            finally
            {
                // Deleted in finally, so the temporary folder goes even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ASpotWhiteBalanceMeasurementIsReportedUntilSpotWhiteBalanceEnds()
        {
            var states = new System.Collections.Concurrent.BlockingCollection<int>();
            _bellerioManager.LiveViewDataReceived += (r, data) =>
            {
                // Copies the header out of the unmanaged frame, then frees the image data before
                // the frame, because that pointer is read from the frame.
                var frame = (NkMAIDLiveViewData)System.Runtime.InteropServices.Marshal.PtrToStructure(data, typeof(NkMAIDLiveViewData));
                states.Add(frame.stLiveViewHeader.m_cSpotWbState);
                _bellerioManager.MAIDDeAllocateMemory(frame.pImageData);
                _bellerioManager.MAIDDeAllocateMemory(data);
            };
            _bellerioManager.SetCapability("SpotWBMode", (uint)eNkMAIDSpotWBMode.kNkMAIDSpotWBMode_ON);
            // Mode and area are set before live view starts, so the first frame can already carry
            // the measurement.
            _bellerioManager.SetCapability("SpotWBChangeArea", 100, 100);
            _bellerioManager.StartLiveView();
            try
            {
                Assert.True(states.TryTake(out int measured, 5000));
                // The first frame must carry state 3; after EndSpotWBResult, frames are read until
                // one carries 0.
                Assert.Equal(3, measured);

                _bellerioManager.EndSpotWBResult();
                int state;
                do
                {
                    // Each wait fails after 5 s, so a state that never returns to 0 fails the test
                    // instead of looping forever.
                    Assert.True(states.TryTake(out state, 5000));
                }
                while (state != 0);
            }
            finally
            {
                // Live view is stopped even when an assertion fails, so later tests in the
                // collection do not receive its frames.
                _bellerioManager.StopLiveView();
            }
        }
    }
}
