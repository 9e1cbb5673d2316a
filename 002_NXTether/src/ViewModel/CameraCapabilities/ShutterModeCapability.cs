using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class ShutterModeState : EnumCapabilityState<bool>
    {
        public ShutterModeState(string value, ICapabilityBase<bool, string> capability) : base(value, capability)
        {
        }

        public override bool State => Value == "1";
    }

    /// <summary>
    /// The movie shutter mode: shutter speed ("1") or shutter angle ("0").
    /// </summary>
    public class ShutterModeCapability : EnumCapabilityBase<bool>
    {
        public ShutterModeCapability(BellerioManager bellerioManager) : base("ShutterMode", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieShutterMode, false)
        {
        }

        /// <summary>
        /// True while the movie exposure is set by shutter speed, which is always so on a camera
        /// without the shutter mode setting.
        /// </summary>
        public bool IsShutterModeOn => CurrentState?.State ?? true;

        protected override ICapabilityState<bool, string> GetCapabilityFromState(string value)
        {
            return new ShutterModeState(value, this);
        }
    }
}
