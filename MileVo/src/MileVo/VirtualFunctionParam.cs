/*
 * A sequential struct whose 5-byte param and 512-byte context buffers are held inline, so the
 * whole block is passed by value.
 */
using System.Runtime.InteropServices;

namespace MileVo
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct VirtualFunctionParam
    {
        public int keyId;
        public int isMake;
        public byte functionId;
        /// <summary>
        /// With default packing, Vid is aligned to 4 bytes, so 3 padding bytes follow the one-byte
        /// functionId.
        /// </summary>
        public uint Vid;
        public uint Pid;
        public unsafe fixed byte param[5];
        public unsafe fixed byte context[512];
    }
}
