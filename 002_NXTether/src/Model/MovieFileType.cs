/*
 * Names the choices of movie container and codec. The members carry no explicit values, so they
 * are numbered 0 to 8 in order.
 */
namespace NXTether.Model
{
    /// <summary>
    /// Movie file types.
    /// </summary>
    public enum MovieFileType
    {
        H264_8bit_MP4,
        H265_10bit_MOV,
        H265_8bit_MOV,
        MOV,
        MP4,
        ProRes422HQ_10bit_MOV,
        ProRes422HQ_12bit_MOV,
        R3D_HE,
        Raw_12bit_NEV
    }
}
