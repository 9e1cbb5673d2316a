namespace NXTether.Model
{
    /// <summary>
    /// Recording bands of the movie microphone.
    /// </summary>
    public enum MovieRecordingZone
    {
        WideRange,
        VocalRange
    }
}
