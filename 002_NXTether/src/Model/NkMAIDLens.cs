namespace NXTether.Model
{
    /// <summary>
    /// The lens attached to the camera.
    /// </summary>
    public class NkMAIDLens
    {
        /// <summary>
        /// Lens types under the names the callers compare with.
        /// </summary>
        public static class LensType
        {
            public const eNkMAIDLensType None = eNkMAIDLensType.kNkMAIDLensType_None;
        }
    }
}
