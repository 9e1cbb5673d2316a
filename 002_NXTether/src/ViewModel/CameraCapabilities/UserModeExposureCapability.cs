using System;
using System.Collections.Generic;
using System.Linq;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class UserModeExposureState : IntegerCapabilityState<UserMode>
    {
        public UserModeExposureState(ICapabilityBase<UserMode, uint> capability, uint value) : base(capability, value)
        {
        }

        public override UserMode State => (UserMode)Value;
    }

    /// <summary>
    /// The exposure mode stored in one of the user settings U1 to U4, named by the capability
    /// (kNkMAIDCapability_UserMode1 to 4) under the key the camera layer gives it.
    /// </summary>
    public class UserModeExposureCapability : IntegerCapabilityBase<UserMode>
    {
        public UserModeExposureCapability(BellerioManager bellerioManager, eNkMAIDCapability capability) : base(FindCapabilityName(bellerioManager, capability), bellerioManager, capability)
        {
        }

        protected override IEnumerable<ICapabilityState<UserMode, uint>> GetAvailableStates()
        {
            foreach (var mode in Enum.GetValues(typeof(UserMode)).Cast<UserMode>())
            {
                yield return new UserModeExposureState(this, (uint)mode);
            }
        }
    }
}
