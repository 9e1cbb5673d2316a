/*
 * Shows a compressed RAW bit mode number as its CompressRAWBitMode member name; a number with no
 * matching member prints as digits.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class RecordingBitState : IntegerCapabilityState<string>
    {
        public RecordingBitState(ICapabilityBase<string, uint> capability, uint value) : base(capability, value)
        {
        }

        public override string State => ((CompressRAWBitMode)Value).ToString();
    }
}
