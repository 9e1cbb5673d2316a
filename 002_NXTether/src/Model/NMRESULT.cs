using NXTether.Model;

namespace Bellerio
{
    /// <summary>
    /// Results of the camera layer under the names the callers compare with.
    /// </summary>
    public static class NMRESULT
    {
        public const eNkMAIDResult NCR_OK = eNkMAIDResult.kNkMAIDResult_NoError;
    }
}
