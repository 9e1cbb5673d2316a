namespace NXTether.Model
{
    /// <summary>
    /// Result of a camera call seen as success or failure.
    /// </summary>
    public enum nxError
    {
        Success = 0
    }
}
