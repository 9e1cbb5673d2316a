namespace NXTether.Model
{
    /// <summary>
    /// Operations that can be asked of a capability.
    /// </summary>
    public enum eNkMAIDCapOperation
    {
        kNkMAIDCapOperation_Set = 1,
        kNkMAIDCapOperation_Start = 2
    }
}
