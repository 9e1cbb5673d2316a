/*
 * Each test takes the manager through one path of the camera API and checks eNkMAIDResult codes
 * and read-backs: enumeration and connection, disconnection and reconnection, get and set by
 * capability name, the movie-mode fallback, and capture to a folder. GetCapability gives a value
 * as an index into the list of value strings it returns, and SetCapability takes such an index.
 * The simulated camera keeps its state between tests, so the tests read the current index first
 * and pick another by wrapping rather than assuming fixed values.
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
    /// BellerioManager over the service-layer stand-in, as the main window's view model drives it.
    /// The layer is one per process, so every test that loads it runs in this collection. Its
    /// events reach the handlers through the creating thread's synchronization context, later.
    /// </summary>
    [Collection("ControlServiceLayer")]
    public class BellerioManagerTests
    {
        [Fact]
        public void EnumDevicesListsTheCamerasAndConnectDeviceConnectsOnlyAListedOne()
        {
            // The manager is built directly here, because this test does the enumeration and
            // connection itself.
            var manager = new BellerioManager();

            manager.EnumDevices(out string[] names, out uint[] types);

            Assert.NotEmpty(names);
            // Names and P_id types line up with Devices by position.
            Assert.Equal(names, manager.Devices.Select(d => d.Name));
            Assert.Equal(types, manager.Devices.Select(d => d.P_id));
            var device = manager.Devices[0];
            // An ItemID one past the largest listed one belongs to no listed device, so this
            // connect must be refused with an error result.
            Assert.False(manager.ConnectDevice(out eNkMAIDResult refused, manager.Devices.Max(d => d.ItemID) + 1, "none"));
            Assert.NotEqual(eNkMAIDResult.kNkMAIDResult_NoError, refused);
            Assert.True(manager.ConnectDevice(out eNkMAIDResult result, device.ItemID, device.Name));
            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, result);
        }

        [Fact]
        public void ADisconnectedCameraRefusesSettingsUntilItIsConnectedAgainFromTheList()
        {
            var manager = StandIn.Connected();
            var device = manager.Devices[0];
            // The ISO index and a loaded focus capability are taken while connected, for
            // comparison after reconnecting.
            manager.GetCapability(out int iso, out string[] isoValues, "ISO");
            var focusMode = StandIn.Load(new FocusModeCapability(manager, eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView));
            Assert.True(focusMode.IsFuctional);

            Assert.True(manager.DisconnectDevice(device.ItemID));
            // (iso + 1) % count is always a valid different index; for example, index 4 of 5
            // values gives 0. The refusal therefore comes from the disconnect and not from range.
            Assert.NotEqual(eNkMAIDResult.kNkMAIDResult_NoError, manager.SetCapability("ISO", (uint)((iso + 1) % isoValues.Length)));
            Assert.NotEqual(eNkMAIDResult.kNkMAIDResult_NoError, manager.GetCapability(out _, out _, "ISO"));
            // Read again as OnCamera_Disconnected has it read: not functional and without values,
            // as at a start without a camera.
            StandIn.Load(focusMode);
            Assert.False(focusMode.IsFuctional);
            Assert.Empty(focusMode.AvailableStates);
            Assert.Null(focusMode.CurrentState);

            // Devices are listed again before connecting, as a user reconnects from the list.
            manager.EnumDevices(out string[] names, out _);
            Assert.True(manager.ConnectDevice(out _, manager.Devices[0].ItemID, names[0]));
            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, manager.GetCapability(out int isoAfter, out _, "ISO"));
            // The refused set left ISO unchanged, so it reads as it did before the disconnect.
            Assert.Equal(iso, isoAfter);
            Assert.True(StandIn.Load(focusMode).IsFuctional);
        }

        [Fact]
        public void ACapabilityIsReadChangedAndReadBack()
        {
            var manager = StandIn.Connected();

            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, manager.GetCapability(out int index, out string[] values, "ISO"));
            // The index wraps to the start: with 3 values and index 2, next is 0.
            uint next = (uint)((index + 1) % values.Length);
            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, manager.SetCapability("ISO", next));
            manager.GetCapability(out int readBack, out string[] valuesAfter, "ISO");

            Assert.Equal((int)next, readBack);
            // The list of value strings does not change with the choice.
            Assert.Equal(values, valuesAfter);
        }

        [Fact]
        public void InMovieModeANameReadsTheMovieCapabilityAndFallsBackToThePhotoOne()
        {
            var manager = StandIn.Connected();
            manager.GetCapability(out int photoIso, out string[] isoValues, "ISO");
            // AELock is set in photo mode so that it can be read back in movie mode.
            manager.SetCapability("AELock", 1);
            int movieChoice = (photoIso + 1) % isoValues.Length;

            // In movie mode the name ISO addresses the movie setting. The test expects AELock
            // still to read the value set in photo mode.
            manager.viewMode = eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie;
            manager.SetCapability("ISO", (uint)movieChoice);
            manager.GetCapability(out int movieIso, out _, "ISO");
            manager.GetCapability(out int aeLock, out _, "AELock");
            manager.viewMode = BellerioManager.ModeType.Photo;
            manager.GetCapability(out int photoIsoAfter, out _, "ISO");

            Assert.Equal(movieChoice, movieIso);
            // Setting ISO in movie mode left the photo ISO unchanged.
            Assert.Equal(photoIso, photoIsoAfter);
            Assert.Equal(1, aeLock);
        }

        [Fact]
        public void AnUnknownNameOrAnIndexOutOfRangeIsRefused()
        {
            var manager = StandIn.Connected();
            manager.GetCapability(out int before, out string[] values, "WhiteBalance");

            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NotSupported, manager.GetCapability(out _, out _, "NoSuchCapability"));
            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NotSupported, manager.SetCapability("NoSuchCapability", 0));
            // values.Length is one past the last index (0 to 4 for 5 values), so it is out of
            // bounds and the stored value must stay.
            Assert.Equal(eNkMAIDResult.kNkMAIDResult_ValueOutOfBounds, manager.SetCapability("WhiteBalance", (uint)values.Length));
            manager.GetCapability(out int after, out _, "WhiteBalance");
            Assert.Equal(before, after);
        }

        [Fact]
        public void ACaptureWritesItsImageIntoTheFolderSetBySetImageVideoSavePath()
        {
            // A unique folder keeps captures from different runs apart, and the finally block
            // removes it even when an assert fails.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var manager = StandIn.Connected();
                var started = new ManualResetEventSlim();
                var over = new ManualResetEventSlim();
                manager.ShootingStarted += (s, e) => started.Set();
                manager.ShootingCancelled += (s, e) => over.Set();
                manager.SetImageVideoSavePath(folder, folder);
                // SaveMedia is set to PC so that the capture is saved to the folder given above.
                manager.SetCapability("SaveMedia", (uint)eNkMAIDSaveMediaValues.PC);
                var shootingType = eNkMAIDShootingType.kNkSDKShootingTypeSingle;

                Assert.True(manager.Capture(ref shootingType, false, 0, 0, 0, false));

                // The files are checked as soon as Capture returns, so they must already be
                // written then, and none may be empty.
                var files = Directory.GetFiles(folder);
                Assert.NotEmpty(files);
                Assert.All(files, f => Assert.NotEqual(0, new FileInfo(f).Length));
                // The events come after Capture returns, so each is waited for, up to five
                // seconds.
                Assert.True(started.Wait(5000));
                Assert.True(over.Wait(5000));
                // Once the ShootingCancelled handler has run, the status must read finished or not
                // started.
                Assert.Equal(eNkMAIDShootingStatus.kNkSDKShootingFinishedOrNotStarted, manager.checkShootingStaus());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
