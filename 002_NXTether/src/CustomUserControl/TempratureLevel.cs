/*
 * Ranks temperature levels from None at 0 up to High at 3.
 */
namespace NXTether.CustomUserControl
{
    public enum TempratureLevel
    {
        None,
        Low,
        Medium,
        High
    }
}
