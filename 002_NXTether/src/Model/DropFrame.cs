/*
 * Models the drop frame setting as a switch where Off is 0 and On is 1.
 */
namespace NXTether.Model
{
    // kNkMAIDDropFrame
    public enum DropFrame
    {
        Off,
        On
    }
}
