/*
 * Models focus point lock as a switch, with Disable as 0 and Enable as 1.
 */
namespace NXTether.Model
{
    // kNkMAIDFocusPointLock
    public enum FocusPointLock
    {
        Disable,
        Enable
    }
}
