/*
 * Defines the focal length state, which returns the raw camera string untouched, so the displayed
 * focal length matches what the camera reports.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class FocalLengthState : EnumCapabilityState<string>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FocalLengthState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {

        }

        public override string State
        {
            get 
            { 
                return Value;
            }
        }
    }
}
