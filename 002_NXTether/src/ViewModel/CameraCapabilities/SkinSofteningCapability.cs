/*
 * Exposes a skin softening setting as an enum capability whose states display the camera's value
 * string unchanged. The caller passes in the camera capability, so one class can serve more than
 * one setting. RefreshDisplayState lets callers re-raise the display bindings without changing the
 * value.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class SkinSofteningState : EnumCapabilityState<string>
    {
        public SkinSofteningState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class SkinSofteningCapability : EnumCapabilityBase<string>
    {
        /// <summary>
        /// Every instance gets the name SkinSoftening, whichever camera capability it wraps.
        /// </summary>
        public SkinSofteningCapability(BellerioManager bellerioManager, eNkMAIDCapability capability) : base("SkinSoftening", bellerioManager, capability, false)
        {
        }

        /// <summary>
        /// Re-announces the displayed state, for when the photo setting that the movie setting
        /// can follow has changed.
        /// </summary>
        public void RefreshDisplayState()
        {
            RefreshCurrentStateBindings();
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new SkinSofteningState(value, this);
        }
    }
}
