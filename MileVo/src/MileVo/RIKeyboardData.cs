/*
 * One keyboard event: scan code, flags, key value, message and an extra 32-bit value.
 */
namespace MileVo
{
    public struct RIKeyboardData
    {
        public int ScanCode;
        public RIKeyboardFlags Flags;
        public int VirutalKey;
        public uint WindowMessage;
        public uint ExtraInformation;
    }
}
