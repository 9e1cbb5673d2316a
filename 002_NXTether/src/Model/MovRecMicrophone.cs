namespace NXTether.Model
{
    /// <summary>
    /// Microphone sensitivity mode of movie recording.
    /// </summary>
    public enum MovRecMicrophone
    {
        Auto,
        Manual,
        Off
    }
}
