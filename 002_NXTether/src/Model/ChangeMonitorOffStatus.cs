/*
 * Names the two monitor-off states, where CancelForcedTurnOff is 0 and ForcedTurnOff is 1.
 */
namespace NXTether.Model
{
    // kNkMAIDChangeMonitorOffStatus
    public enum ChangeMonitorOffStatus
    {
        CancelForcedTurnOff,
        ForcedTurnOff
    }
}
