/*
 * Lists count-up methods, where RecordRun is 0 and FreeRun is 1.
 */
namespace NXTether.Model
{
    // kNkMAIDCountUpMethod
    public enum CountUpMethod
    {
        RecordRun,
        FreeRun
    }
}
