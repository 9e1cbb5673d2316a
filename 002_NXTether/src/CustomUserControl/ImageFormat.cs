namespace NXTether.CustomUserControl
{
    /// <summary>
    /// Matches the camera's file format type.
    /// </summary>
    public enum ImageFormat
    {
        Jpg,
        Raw,
        Tiff,
        Heif
    }
}
