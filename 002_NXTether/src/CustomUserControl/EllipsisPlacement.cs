/*
 * Lists where an ellipsis may go, with None, value 0, as the default.
 */
namespace NXTether.CustomUserControl
{
    public enum EllipsisPlacement
    {
        None,
        Center,
        Left,
        Right
    }
}
