using System.Windows.Media;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// One AF-area mode (a number of FocusAreaMode, or of MovieAfAreaMode for movies). Its state is
    /// the mode's icon; the icons are missing, so each is a blank placeholder whatever the set.
    /// </summary>
    public class FocusAreaModeState : EnumCapabilityState<Geometry>
    {
        public FocusAreaModeState(string value, ICapabilityBase<Geometry, string> capability, bool isMovieAfAreaMode) : base(value, capability)
        {
        }

        public override Geometry State => Geometry.Empty;
    }
}
