namespace NXTether.Model
{
    /// <summary>
    /// Data types in which a capability value is exchanged with the camera layer.
    /// </summary>
    public enum eNkMAIDDataType
    {
        kNkMAIDDataType_UnsignedPtr = 1,
        kNkMAIDDataType_GenericPtr = 2
    }
}
