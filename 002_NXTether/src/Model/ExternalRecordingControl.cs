/*
 * Models external recording control as a switch where Off is 0 and On is 1.
 */
namespace NXTether.Model
{
    // kNkMAIDExternalRecordingControl
    public enum ExternalRecordingControl
    {
        Off,
        On
    }
}
