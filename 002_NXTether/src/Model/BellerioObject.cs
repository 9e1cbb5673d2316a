namespace NXTether.Model
{
    /// <summary>
    /// Object of the camera layer (module, source or device) on which an event occurs.
    /// </summary>
    public class BellerioObject
    {
    }
}
