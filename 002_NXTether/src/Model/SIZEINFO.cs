using System.Runtime.InteropServices;

namespace NXTether.Model
{
    /// <summary>
    /// One size or position value of the live-view header, in pixels of the camera image.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SIZEINFO
    {
        public uint uiSize;
    }
}
