/*
 * Lists bracketing types by declared position, so None_0 is 8 rather than 0.
 */
namespace NXTether.Model
{
    //kNkMAIDBracketingType
    public enum BracketingType
    {
        Minus_2,
        Plus_2,
        Minus_3,
        Plus_3,
        Both_3,
        Both_5,
        Both_7,
        Both_9,
        None_0
    }
}
