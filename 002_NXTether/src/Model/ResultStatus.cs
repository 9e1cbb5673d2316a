namespace NXTether.Model
{
    /// <summary>
    /// Results of the camera layer under the names the callers compare with.
    /// </summary>
    public static class ResultStatus
    {
        public const eNkMAIDResult NkMAIDResult_NoError = eNkMAIDResult.kNkMAIDResult_NoError;
    }
}
