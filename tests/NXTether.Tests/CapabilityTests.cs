/*
 * Each test builds one capability class on a connected manager and changes it as the view does: by
 * setting IsActiveState on a state, or by setting CurrentState or CurrentValue. It then checks the
 * camera value through GetCapability and the StateChanged events the capability raised. The events
 * collect in _changes, which is fresh for every test because xUnit makes a new instance per test.
 * Values are chosen relative to what the camera holds, by wrapping an index or by picking any
 * differing state, because the simulated camera keeps settings between tests.
 */
using System.Collections.Generic;
using System.Linq;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using Xunit;

namespace NXTether.Tests
{
    /// <summary>
    /// The capability classes on BellerioManager over the service-layer stand-in, which holds the
    /// state of one simulated camera for the whole process.
    /// </summary>
    [Collection("ControlServiceLayer")]
    public class CapabilityTests
    {
        private readonly BellerioManager _bellerioManager;
        private readonly List<CapabilityChangedEventArgs> _changes = new List<CapabilityChangedEventArgs>();

        public CapabilityTests()
        {
            _bellerioManager = StandIn.Connected();
        }

        private T Load<T>(T capability) where T : ICapabilityBase
        {
            // Subscribing only after loading keeps any load-time events out of _changes, so the
            // tests can demand exactly one change.
            StandIn.Load(capability);
            capability.StateChanged += (s, e) => _changes.Add(e);
            return capability;
        }

        private int CameraValue(string name)
        {
            // Asserting NoError makes a failed read fail the test instead of returning whatever
            // was left in the out argument.
            Assert.Equal(eNkMAIDResult.kNkMAIDResult_NoError, _bellerioManager.GetCapability(out int value, out string[] values, name));
            return value;
        }

        [Fact]
        public void EnumCapabilityListsTheCameraValuesAndSelectsOne()
        {
            _bellerioManager.GetCapability(out int index, out string[] values, "ColorSpace");
            var colorSpace = Load(new ColorSpaceCapability(_bellerioManager));

            Assert.True(colorSpace.IsFuctional);
            Assert.Equal(values, colorSpace.AvailableStates.Select(x => x.Value));
            Assert.Equal(values[index], colorSpace.CurrentValue);
            Assert.True(colorSpace.CurrentState.IsActiveState);

            int other = (index + 1) % values.Length;
            var chosen = colorSpace.AvailableStates[other];
            // Setting IsActiveState on a state is how a choice is made, and the capability then
            // writes that index to the camera.
            chosen.IsActiveState = true;

            Assert.Equal(other, CameraValue("ColorSpace"));
            Assert.Same(chosen, colorSpace.CurrentState);
            // Only one state is active at a time, so the former one is cleared.
            Assert.False(colorSpace.AvailableStates[index].IsActiveState);
            var change = Assert.Single(_changes);
            Assert.Equal(values[index], change.OldValue);
            Assert.Equal(chosen.Value, change.NewValue);
            Assert.Equal(CapabilityChangedSource.UserInteraction, change.Source);
            // A freshly loaded capability reads the new choice back from the camera.
            Assert.Equal(chosen.Value, Load(new ColorSpaceCapability(_bellerioManager)).CurrentValue);
        }

        [Fact]
        public void BoolCapabilityChangesState()
        {
            var autoBracketing = Load(new AutoBracketingCapability(_bellerioManager));
            bool before = autoBracketing.CurrentState;

            autoBracketing.CurrentState = !before;

            Assert.Equal(!before, autoBracketing.CurrentState);
            // The camera holds the bool as 1 for true and 0 for false.
            Assert.Equal(before ? 0 : 1, CameraValue("AutoBracketing"));
            Assert.Equal((!before).ToString(), Assert.Single(_changes).NewValue);
        }

        [Fact]
        public void IntegerCapabilityChangesState()
        {
            var microphone = Load(new MicroPhoneSensitivityCapability(_bellerioManager));
            // First throws if no state differs, so this needs at least two values.
            var other = microphone.AvailableStates.First(x => x.Value != microphone.CurrentValue);

            other.IsActiveState = true;

            Assert.Equal(other.Value, microphone.CurrentValue);
            Assert.Same(other, microphone.CurrentState);
            // On the camera the capability's name is Microphone, and its value is the state's
            // Value.
            Assert.Equal((int)other.Value, CameraValue("Microphone"));
            Assert.Equal(other.Value.ToString(), Assert.Single(_changes).NewValue);
        }

        [Fact]
        public void CapabilityTheCameraLacksIsUnsupportedAndRefusesToChange()
        {
            // No capability of the camera layer has this number.
            var unknown = Load(new UserModeExposureCapability(_bellerioManager, (eNkMAIDCapability)int.MaxValue));

            // The camera lacks the capability, so it is neither supported nor functional.
            Assert.False(unknown.CameraHasCapability);
            Assert.False(unknown.CapabilityIsSupported);
            Assert.False(unknown.IsFuctional);

            // A set on an unsupported capability is ignored: the value stays 0 and no event is
            // raised.
            unknown.CurrentValue = 1;

            Assert.Equal(0u, unknown.CurrentValue);
            Assert.Empty(_changes);
        }
    }
}
