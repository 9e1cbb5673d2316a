/*
 * Reads the camera's live-view display mode as an enum capability whose states turn each camera
 * value string into an integer.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class ViewModeState : EnumCapabilityState<int>
    {
        public ViewModeState(string value, ICapabilityBase<int, string> capability) : base(value, capability)
        {
        }

        /// <summary>
        /// Null or non-numeric text reads as 0, the same as the plain view; for example "3" gives 3
        /// and "x" gives 0.
        /// </summary>
        public override int State => int.TryParse(Value, out var result) ? result : 0;
    }

    /// <summary>
    /// The live-view display mode of the camera; 0 is the plain view.
    /// </summary>
    public class ViewModeCapability : EnumCapabilityBase<int>
    {
        public ViewModeCapability(BellerioManager bellerioManager) : base("ViewMode", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_Viewmode, false)
        {
        }

        protected override ICapabilityState<int, string> GetCapabilityFromState(string value)
        {
            return new ViewModeState(value, this);
        }
    }
}
