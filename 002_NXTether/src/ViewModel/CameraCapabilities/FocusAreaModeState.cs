using System.Windows.Media;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// One AF-area mode (a number of FocusAreaMode, or of MovieAfAreaMode for movies). Its state is
    /// the mode's icon; the icons are missing, so each is a blank placeholder whatever the set.
    /// Mode names the mode as GetFocusAreaMode maps the number.
    /// </summary>
    public class FocusAreaModeState : EnumCapabilityState<Geometry>
    {
        public FocusAreaModeState(string value, ICapabilityBase<Geometry, string> capability, bool isMovieAfAreaMode) : base(value, capability)
        {
            int mode;
            int.TryParse(value, out mode);
            Mode = isMovieAfAreaMode ? ((MovieAfAreaMode)mode).ToString() : ((FocusAreaMode)mode).ToString();
        }

        public override Geometry State => Geometry.Empty;

        public string Mode { get; }
    }
}
