/*
 * Button changes as single-bit ushort values, so several combine with bitwise OR and are tested by
 * masking; None is 0.
 */
namespace MileVo
{
    public enum RIHidButtonFlags : ushort
    {
        None = 0,
        LeftButtonDown =  1,
        LeftButtonUp =  2,
        RightButtonDown =  4,
        RightButtonUp =  8,
        MiddleButtonDown =  16,
        MiddleButtonUp =  32,
        Button4Down =  64,
        Button4Up =  128,
        Button5Down =  256,
        Button5Up =  512,
        MouseWheel =  1024,
        MouseHorizontalWheel =  2048
    }
}
