namespace NXTether.Model
{
    /// <summary>
    /// Where the camera saves shot images.
    /// </summary>
    public enum eNkMAIDSaveMediaValues
    {
        XQD,
        PC,
        Both
    }
}
