using System;
using System.Runtime.InteropServices;

namespace NXTether.Model
{
    /// <summary>
    /// One live-view frame as the camera layer hands it to the live-view callback: the header
    /// and the JPEG image in memory the receiver frees with MAIDDeAllocateMemory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NkMAIDLiveViewData
    {
        public NKMAIDLiveViewHeader stLiveViewHeader;
        public IntPtr pImageData;
        public uint ulLvImageSize;
    }
}
