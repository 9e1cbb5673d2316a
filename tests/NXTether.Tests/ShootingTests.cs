/*
 * Exercises BellerioManager.Capture for single, bulb, pixel-shift, bracketed continuous and
 * self-timer shooting. Images are saved to the PC in a fresh temporary folder that Dispose
 * deletes. The constructor hooks ShootingCancelled to _over, and every test waits on it to learn
 * that shooting is over before it counts files. ImageSaved reports arrive separately and are
 * awaited with SpinUntil. Tests that change CompressionLevel or AutoBracketing write the old value
 * back afterwards.
 */
using System;
using System.Collections.Concurrent;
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
    /// Shooting through BellerioManager over the service-layer stand-in, as the main window's view
    /// model drives it. The layer's reports reach the handlers through the creating thread's
    /// synchronization context, later, so the tests wait for them.
    /// </summary>
    [Collection("ControlServiceLayer")]
    public class ShootingTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance, so files left by one test are never counted by
        /// another.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly BellerioManager _manager = StandIn.Connected();
        private readonly ManualResetEventSlim _over = new ManualResetEventSlim();

        public ShootingTests()
        {
            Directory.CreateDirectory(_folder);
            _manager.ShootingCancelled += (s, e) => _over.Set();
            _manager.SetImageVideoSavePath(_folder, _folder);
            // Saving to the PC puts each taken image into _folder, where the tests count them.
            _manager.SetCapability("SaveMedia", (uint)eNkMAIDSaveMediaValues.PC);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void EachImageACaptureWritesIsReportedWithItsPath()
        {
            var reported = new ConcurrentBag<string>();
            _manager.ImageSaved += (s, path) => reported.Add(path);
            _manager.GetCapability(out int quality, out string[] qualities, "CompressionLevel");
            // Chooses the first quality entry whose text begins with "2###"; with it, one single
            // shot must give exactly two files below.
            _manager.SetCapability("CompressionLevel", (uint)Array.FindIndex(qualities, q => q.StartsWith("2###")));
            var shootingType = eNkMAIDShootingType.kNkSDKShootingTypeSingle;

            Assert.True(_manager.Capture(ref shootingType, false, 0, 0, 0, false));
            Assert.True(_over.Wait(5000));
            var files = Directory.GetFiles(_folder);
            // Files are listed once shooting is over, then the test waits until as many ImageSaved
            // reports as files have arrived. SpinUntil just returns false after 5 s, leaving the
            // failure to the equality below.
            SpinWait.SpinUntil(() => reported.Count >= files.Length, 5000);
            _manager.SetCapability("CompressionLevel", (uint)quality);

            Assert.Equal(2, files.Length);
            // Both sides are sorted, so the reports may arrive in any order but must name exactly
            // the written paths.
            Assert.Equal(files.OrderBy(f => f), reported.OrderBy(f => f));
        }

        [Fact]
        public void AnAsyncCaptureReturnsBeforeTheShotEndsThenReportsItsEnd()
        {
            var shootingType = eNkMAIDShootingType.kNkSDKShootingTypeBULB;

            // With true as the last argument Capture returns while the bulb shot is still running,
            // which is why the status reads Executing and the folder is still empty.
            Assert.True(_manager.Capture(ref shootingType, false, 1, 0, 0, true));

            Assert.Equal(eNkMAIDShootingStatus.kNkSDKShootingExecuting, _manager.checkShootingStaus());
            Assert.Empty(Directory.GetFiles(_folder));
            Assert.True(_over.Wait(5000));
            Assert.NotEmpty(Directory.GetFiles(_folder));
            Assert.Equal(eNkMAIDShootingStatus.kNkSDKShootingFinishedOrNotStarted, _manager.checkShootingStaus());
        }

        [Fact]
        public void APixelShiftShootingTakesTheShotsItsSettingNames()
        {
            var shots = StandIn.Load(new PixelShiftShotsCapability(_manager));
            var shootingType = eNkMAIDShootingType.kNkSDKShootingTypePixelShift;

            Assert.True(_manager.Capture(ref shootingType, false, 0, 0, 0, true));

            Assert.True(_over.Wait(5000));
            // Requiring a positive shot count keeps an empty folder from passing the equality
            // below.
            Assert.True(shots.CurrentState.State > 0);
            Assert.Equal(shots.CurrentState.State, Directory.GetFiles(_folder).Length);
        }

        [Fact]
        public void EachImageOfABracketedBurstFindsTheBracketingCountAtItsFrame()
        {
            const int frames = 3;
            var shown = new ConcurrentDictionary<string, int>();
            _manager.ImageSaved += (s, path) =>
            {
                // Read as BracketingShootCountCapability reads it; the frame as CurrentFrame makes it.
                _manager.GetCapability(out int count, out string[] values, "BracketingCount");
                // Turns the remaining bracketing count into a 1-based frame: with 3 frames, a
                // count of 3 gives frame 1 and a count of 1 gives frame 3.
                shown[path] = frames - count + 1;
            };
            _manager.GetCapability(out int bracketing, out string[] states, "AutoBracketing");
            _manager.SetCapability("AutoBracketing", 1);
            var shootingType = eNkMAIDShootingType.kNkSDKShootingTypeContinuous;

            Assert.True(_manager.Capture(ref shootingType, false, 0, 0, frames, true));
            Assert.True(_over.Wait(5000));
            SpinWait.SpinUntil(() => shown.Count >= frames, 5000);
            _manager.SetCapability("AutoBracketing", (uint)bracketing);

            // A report handled later may find a later frame, never an earlier one.
            var inOrder = shown.OrderBy(x => x.Key).Select(x => x.Value).ToList();
            Assert.Equal(frames, inOrder.Count);
            // Sorting by path assumes file names sort in capture order; the n-th image must see a
            // frame from n up to the last.
            for (int frame = 1; frame <= frames; frame++)
                Assert.InRange(inOrder[frame - 1], frame, frames);
        }

        [Fact]
        public void StopEndsASelfTimerShotBeforeItIsTaken()
        {
            var shootingType = eNkMAIDShootingType.kNkSDKShootingTypeSelfTimer;

            Assert.True(_manager.Capture(ref shootingType, false, 2, 0, 0, true));
            // Cancels half a second in, while the timer is still running, so no image may reach
            // the folder.
            Thread.Sleep(500);

            Assert.True(_manager.CancelShooting());
            Assert.True(_over.Wait(5000));
            Assert.Empty(Directory.GetFiles(_folder));
        }
    }
}
