/*
 * Lists CCDDataMode values 0 to 12 by declared position, so Format1_1 is 8 and Format24x is 12.
 */
namespace NXTether.Model
{
    // kNkMAIDCCDdataMode
    public enum CCDDataMode
    {
        Full,
        HiSpeedCrop,
        AutoDXCrop,
        FXFormat,
        DXFormat,
        Format5_4,
        Format12x,
        Format13x,
        Format1_1,
        Format16_9,
        Format14x,
        Format20x,
        Format24x
    }
}
