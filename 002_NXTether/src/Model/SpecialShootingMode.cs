namespace NXTether.Model
{
    /// <summary>
    /// Special shooting mode of the camera. IntervalShooting is another name of Interval.
    /// </summary>
    public enum SpecialShootingMode
    {
        Off = 0,
        Interval = 1,
        IntervalShooting = Interval,
        FocusShift = 2
    }
}
