/*
 * Lists focus modes by position, so AF_S is 0, unlike AFMode where AF_S is 1.
 */
namespace NXTether.Model
{
    // kNkMAIDFocusMode
    public enum FocusMode
    {
        AF_S,
        AF_C,
        AF_F,
        AF_M_FIX,
        AF_M_SEL,
        AF_A
    }
}
