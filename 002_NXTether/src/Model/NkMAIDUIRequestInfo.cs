using System.Runtime.InteropServices;

namespace NXTether.Model
{
    /// <summary>
    /// Request for a user decision that the camera layer passes to the UI request callback.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NkMAIDUIRequestInfo
    {
    }
}
