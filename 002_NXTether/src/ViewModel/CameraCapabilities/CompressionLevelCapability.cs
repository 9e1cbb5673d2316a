/*
 * Exposes the camera's compression-level setting as an enumerated capability whose states are
 * built as CompressionLevelState objects. It adds a derived flag telling whether the current
 * choice records both raw and JPEG output.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class CompressionLevelCapability : EnumCapabilityBase<string>
    {
        public CompressionLevelCapability(BellerioManager bellerioManager)
            : base("CompressionLevel", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_CompressionLevel, false)
        {
            // IsRawPlusJpg is computed from CurrentState, so bindings have to be told it changed
            // each time the state changes.
            StateChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(IsRawPlusJpg));
            };
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new CompressionLevelState(value, this);
        }

        public bool IsRawPlusJpg => CurrentState is CompressionLevelState state && state.IsJpeg && state.IsRaw;

    }
}
