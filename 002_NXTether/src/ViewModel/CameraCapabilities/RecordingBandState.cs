/*
 * Shows a recording zone number as its MovieRecordingZone member name; a number with no matching
 * member prints as digits.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class RecordingBandState : IntegerCapabilityState<string>
    {
        public RecordingBandState(ICapabilityBase<string, uint> capability, uint value) : base(capability, value)
        {
        }

        public override string State => ((MovieRecordingZone)Value).ToString();
    }
}
