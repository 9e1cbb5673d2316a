using System.Runtime.InteropServices;

namespace NXTether.Model
{
    /// <summary>
    /// Information about a capability of the camera layer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NkMAIDCapInfo
    {
        /// <summary>
        /// Results of a capability call under the names the callers compare with.
        /// </summary>
        public static class eResult
        {
            public const eNkMAIDResult kOk = eNkMAIDResult.kNkMAIDResult_NoError;
        }
    }
}
