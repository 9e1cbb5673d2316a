/*
 * Ranks battery levels from Full at value 0 down to Empty at 5.
 */
namespace NXTether.CustomUserControl
{
    public enum BatteryLevel
    {
        Full,
        High,
        Medium,
        Low,
        Critical,
        Empty
    }
}
