/*
 * Exposes the movie shutter angle as an enum capability named ShutterAngle. Each value string the
 * camera reports becomes a ShutterAngleState that displays that string unchanged.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class ShutterAngleState : EnumCapabilityState<string>
    {
        public ShutterAngleState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class ShutteAngleCapability : EnumCapabilityBase<string>
    {
        public ShutteAngleCapability(BellerioManager bellerioManager) : base("ShutterAngle", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieShutterAngle, false)
        {
        }

        /// <summary>
        /// Only the value string is carried over; it is not parsed into a number of degrees.
        /// </summary>
        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new ShutterAngleState(value, this);
        }
    }
}
