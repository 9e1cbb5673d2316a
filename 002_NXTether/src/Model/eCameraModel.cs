namespace NXTether.Model
{
    /// <summary>
    /// Camera models told apart when naming the connected camera.
    /// </summary>
    public enum eCameraModel
    {
        kCameraModel_D1,
        kCameraModel_D100,
        kCameraModel_D1H,
        kCameraModel_D1X,
        kCameraModel_D2,
        kCameraModel_D200,
        kCameraModel_D3,
        kCameraModel_D40,
        kCameraModel_D50,
        kCameraModel_D70,
        kCameraModel_D80
    }
}
