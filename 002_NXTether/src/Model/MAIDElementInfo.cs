using System.Runtime.InteropServices;

namespace NXTether.Model
{
    /// <summary>
    /// Brightness and hue of one portrait impression balance mode.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MAIDElementInfo
    {
        public uint Mode;
        public int Brightness;
        public int Hue;
    }
}
