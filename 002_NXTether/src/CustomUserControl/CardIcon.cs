/*
 * Names card icon choices with explicit values 0 to 3, with None as the default.
 */
namespace NXTether.CustomUserControl
{
    public enum CardIcon
    {
        None = 0,
        Error = 1,
        SlotOne = 2,
        SlotTwo = 3
    }
}
