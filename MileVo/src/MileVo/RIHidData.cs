/*
 * A 32-bit count followed by a 256-byte buffer held inline, in sequential layout.
 */
using System.Runtime.InteropServices;

namespace MileVo
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct RIHidData
    {
        public uint count;
        public fixed byte data[256];
    }
}
