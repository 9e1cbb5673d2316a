/*
 * Plain state for focal length values. It adds nothing to EnumCapabilityState beyond fixing the
 * type to string.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class FocalLengthState : EnumCapabilityState<string>
    {
        public FocalLengthState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability)
        {
        }
    }
}
