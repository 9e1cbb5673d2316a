/*
 * Tracks which special shooting mode the camera is running, as an enum capability. Each camera
 * value string is parsed into a SpecialShootingMode, and IsIntervalShooting reduces the current
 * state to a yes/no answer.
 */
using System;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class SpecialShootingState : EnumCapabilityState<SpecialShootingMode>
    {
        public SpecialShootingState(string value, ICapabilityBase<SpecialShootingMode, string> capability) : base(value, capability)
        {
        }

        /// <summary>
        /// Enum.TryParse accepts a member name or a number and is case-sensitive; any other text,
        /// null included, falls back to Off.
        /// </summary>
        public override SpecialShootingMode State => Enum.TryParse(Value, out SpecialShootingMode mode) ? mode : SpecialShootingMode.Off;
    }

    /// <summary>
    /// The special shooting (interval or focus shift) that the camera itself is running.
    /// </summary>
    public class SpecialShootingCapability : EnumCapabilityBase<SpecialShootingMode>
    {
        public SpecialShootingCapability(BellerioManager bellerioManager) : base("SpecialShootingMode", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_SpecialShootingMode, false)
        {
        }

        /// <summary>
        /// Two distinct members both count as interval shooting. When there is no current state,
        /// both comparisons are false.
        /// </summary>
        public bool IsIntervalShooting => CurrentState?.State == SpecialShootingMode.Interval || CurrentState?.State == SpecialShootingMode.IntervalShooting;

        protected override ICapabilityState<SpecialShootingMode, string> GetCapabilityFromState(string value)
        {
            return new SpecialShootingState(value, this);
        }
    }
}
