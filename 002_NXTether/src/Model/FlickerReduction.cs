/*
 * Models flicker reduction as a switch where Off is 0 and On is 1.
 */
namespace NXTether.Model
{
    // kNkMAIDFlickerReduction
    public enum FlickerReduction
    {
        Off,
        On
    }
}
