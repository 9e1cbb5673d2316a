/*
 * Reads the camera's self-timer shooting status as an enum capability whose states turn the
 * camera's value strings into integers.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class SelfTimerStatusState : EnumCapabilityState<int>
    {
        public SelfTimerStatusState(string value, ICapabilityBase<int, string> capability) : base(value, capability)
        {
        }

        /// <summary>
        /// A value that is null or not an integer reads as 0, so it cannot be told apart from a
        /// real 0; for example "1" gives 1 and "" gives 0.
        /// </summary>
        public override int State => int.TryParse(Value, out var result) ? result : 0;
    }

    /// <summary>
    /// The camera's self-timer status; 1 while the self-timer runs.
    /// </summary>
    public class SelfTimerStatusCapability : EnumCapabilityBase<int>
    {
        public SelfTimerStatusCapability(BellerioManager bellerioManager) : base("SelfTimerStatus", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_SelfTimerShootingStatus, false)
        {
        }

        protected override ICapabilityState<int, string> GetCapabilityFromState(string value)
        {
            return new SelfTimerStatusState(value, this);
        }
    }
}
