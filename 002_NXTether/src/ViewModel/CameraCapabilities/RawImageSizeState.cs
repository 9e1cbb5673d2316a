using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// A RAW image size; like a JPEG size, its state is the size letter (S, M or L).
    /// </summary>
    public class RawImageSizeState : JpgImageSizeState
    {
        public RawImageSizeState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }
    }
}
