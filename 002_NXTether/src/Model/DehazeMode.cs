namespace NXTether.Model
{
    /// <summary>
    /// Indicates which mode Dehaze is or is attempting to be in.
    /// </summary>
    // kNkMAIDDehazeMode
    internal enum DehazeMode
    {
        kNkMAIDDehazeMode_Off,
        kNkMAIDDehazeMode_Single = 1,
        kNkMAIDDehazeMode_Continuous = 257
    }
}
