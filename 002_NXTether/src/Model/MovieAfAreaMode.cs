namespace NXTether.Model
{
    /// <summary>
    /// AF area modes of movie recording; the names match VMBellerioManager.MovieAFAreaModeCCP2.
    /// </summary>
    public enum MovieAfAreaMode
    {
        Single,
        Auto,
        WideArea_S,
        WideArea_L,
        FaceDetection,
        WideArea,
        NormalArea,
        TargetTracking,
        WideArea_L_People,
        WideArea_L_Animals,
        Auto_People,
        Auto_Animals,
        C1,
        C2
    }
}
