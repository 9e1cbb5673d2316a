/*
 * Describes a callback that returns an int and can write the remaining shoot count through its ref
 * uint argument.
 */
namespace NXTether.Model
{
    internal delegate int GetRemainingShootCountProcDelegate(ref uint remCount);
}
