/*
 * Exposes vibration reduction as an enum capability whose states display the camera's value string
 * unchanged. The caller chooses the camera capability, so one class can stand for more than one
 * setting under the same name. RefreshDisplayState re-raises the current-state bindings on
 * request.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class VibrationReductionState : EnumCapabilityState<string>
    {
        public VibrationReductionState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class VibrationReductionCapability : EnumCapabilityBase<string>
    {
        /// <summary>
        /// Every instance gets the name VibrationReduction, whichever capability it wraps.
        /// </summary>
        public VibrationReductionCapability(BellerioManager bellerioManager, eNkMAIDCapability capability) : base("VibrationReduction", bellerioManager, capability, false)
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
            return new VibrationReductionState(value, this);
        }
    }
}
