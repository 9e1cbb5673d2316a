/*
 * Lists RAW bit depth choices, where BitMode_12bit is 0 and BitMode_14bit is 1.
 */
namespace NXTether.Model
{
    // kNkMAIDCompressRAWBitMode
    public enum CompressRAWBitMode
    {
        BitMode_12bit,
        BitMode_14bit
    }
}
