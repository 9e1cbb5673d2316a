namespace NXTether.Model
{
    /// <summary>
    /// Result codes of the camera layer. NoError and Succeeded are the same success code.
    /// </summary>
    public enum eNkMAIDResult
    {
        kNkMAIDResult_NoError = 0,
        NoError = kNkMAIDResult_NoError,
        kNkMAIDResult_Succeeded = kNkMAIDResult_NoError,
        kNkMAIDResult_NotSupported = 1,
        kNkMAIDResult_DeviceVersionNotSupported = 2,
        kNkMAIDResult_ValueOutOfBounds = 3,
        kNkMAIDResult_DeviceBusy = 4,
        kNkMAIDResult_UnexpectedError = 5
    }
}
