namespace NXTether.Model
{
    /// <summary>
    /// Commands of the camera layer whose progress is reported to the progress callback.
    /// </summary>
    public enum eNkMAIDCommand
    {
    }
}
