namespace NXTether.Model
{
    /// <summary>
    /// Number of shots of pixel shift shooting; the value is the count.
    /// </summary>
    public enum PixelShiftShootingNumberOfShots
    {
        Shots_4 = 4,
        Shots_8 = 8,
        Shots_16 = 16,
        Shots_32 = 32
    }
}
