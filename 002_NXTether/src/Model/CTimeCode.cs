/*
 * Holds a time code as four bytes for hours, minutes, seconds and frame, laid out sequentially
 * with no padding.
 */
using System.Runtime.InteropServices;

namespace NXTether.Model
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CTimeCode
    {
        public byte m_cHours;
        public byte m_cMinutes;
        public byte m_cSeconds;
        public byte m_cFrame;
    }
}
