namespace NXTether.Model
{
    /// <summary>
    /// Metering modes; the names match the metering capability values.
    /// </summary>
    public enum MeteringMode
    {
        Matrix = 0,
        CenterWeighted = 1,
        Spot = 2,
        HighLight = 4,
        AfSpot = 5
    }
}
