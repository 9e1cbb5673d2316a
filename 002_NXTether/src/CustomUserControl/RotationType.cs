namespace NXTether.CustomUserControl
{
    /// <summary>
    /// Matches the two types of rotation the sensors report on.
    /// </summary>
    public enum RotationType
    {
        Pitching,
        Rolling,
    }
}
