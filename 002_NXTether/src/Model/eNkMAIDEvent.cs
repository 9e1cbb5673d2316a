namespace NXTether.Model
{
    /// <summary>
    /// Events that the camera layer reports to BellerioBase.HandleEvent.
    /// </summary>
    public enum eNkMAIDEvent
    {
    }
}
