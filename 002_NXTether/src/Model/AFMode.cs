/*
 * Lists AF modes starting at 1, so AF_S is 1 and AF_F is 5.
 */
namespace NXTether.Model
{
    // kNkMAIDAFModeIndex
    public enum AFMode
    {
        AF_S = 1,
        AF_C,
        AF_A,
        MF,
        AF_F
    }
}
