/*
 * Lists Active D-Lighting settings by declared position, so High is 0 and ExtraHigh1 is 8.
 */
namespace NXTether.Model
{
    // kNkMAIDActive_D_Lighting
    public enum Active_D_Lighting
    {
        High,
        Normal,
        Low,
        Off,
        On,
        ExtraHigh,
        Auto,
        ExtraHigh2,
        ExtraHigh1
    }
}
