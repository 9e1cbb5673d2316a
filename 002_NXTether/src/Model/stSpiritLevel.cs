/*
 * Pairs two SIZEINFO values, Integer then Decimal, in packed sequential layout.
 */
using System.Runtime.InteropServices;
using NXTether.Model;

namespace NXTether.Model
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct stSpiritLevel
    {
        public SIZEINFO Integer;
        public SIZEINFO Decimal;
    }
}
