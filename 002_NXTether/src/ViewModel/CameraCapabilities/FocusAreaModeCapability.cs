/*
 * Exposes an autofocus-area-mode capability with Geometry-valued states, shared by the still and
 * movie settings through the capability code passed in. Each state it creates is told whether it
 * belongs to the movie variant by comparing that code with kNkMAIDCapability_MovieAfAreaMode.
 */
using System.Windows.Media;
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class FocusAreaModeCapability : EnumCapabilityBase<Geometry>
    {
        public FocusAreaModeCapability(BellerioManager bellerioManager,  eNkMAIDCapability capability)
            : base("FocusAreaMode", bellerioManager, capability, false)
        {
        }

        protected override ICapabilityState<Geometry, string> GetCapabilityFromState(string value)
        {
            return new FocusAreaModeState(value, this, _capability == eNkMAIDCapability.kNkMAIDCapability_MovieAfAreaMode);
        }
    }
}
