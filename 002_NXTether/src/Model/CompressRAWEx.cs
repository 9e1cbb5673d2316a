/*
 * Lists RAW compression options by declared position 0 to 4, with Uncompressed first.
 */
namespace NXTether.Model
{
    // kNkMAIDCompressRAWEx
    public enum CompressRAWEx
    {
        Uncompressed,
        Compressed,
        LosslessCompressed,
        Highefficiency_1,
        Highefficiency
    }
}
