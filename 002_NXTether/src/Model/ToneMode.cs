namespace NXTether.Model
{
    /// <summary>
    /// Tone mode of still images.
    /// </summary>
    public enum ToneMode
    {
        StandardTReproduction,
        HLG
    }
}
