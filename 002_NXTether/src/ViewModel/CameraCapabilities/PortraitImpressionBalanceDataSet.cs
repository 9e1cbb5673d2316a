using System.Linq;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// The portrait impression balance data set: the live-view mode (0 photo, 1 movie), the
    /// portrait impression mode, its brightness and hue, and the camera's element info per mode.
    /// </summary>
    public struct PortraitImpressionBalanceDataSet
    {
        public PortraitImpressionBalanceDataSet(uint liveViewMode, uint mode)
            : this(default(PortraitImpressionBalanceDataSet), liveViewMode, mode, 0, 0)
        {
        }

        /// <summary>
        /// A data set with new values: the element info of the given one, in which the mode's
        /// entry takes the new brightness and hue.
        /// </summary>
        public PortraitImpressionBalanceDataSet(PortraitImpressionBalanceDataSet current, uint liveViewMode, uint mode, int brightness, int hue)
        {
            stElementInfo = (current.stElementInfo ?? new MAIDElementInfo[0]).Where(x => x.Mode != mode)
                .Concat(new[] { new MAIDElementInfo { Mode = mode, Brightness = brightness, Hue = hue } }).ToArray();
            LiveViewMode = liveViewMode;
            Mode = mode;
            Brightness = brightness;
            Hue = hue;
        }

        public uint LiveViewMode { get; }

        public uint Mode { get; }

        public int Brightness { get; }

        public int Hue { get; }

        public MAIDElementInfo[] stElementInfo { get; }
    }
}
