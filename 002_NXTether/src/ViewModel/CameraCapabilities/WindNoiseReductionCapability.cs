using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// Wind noise reduction of the movie sound.
    /// </summary>
    public class WindNoiseReductionCapability : BoolCapabilityBase
    {
        public WindNoiseReductionCapability(BellerioManager bellerioManager) : base("NoiseReduction", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieWindNoiseReduction)
        {
        }
    }
}
