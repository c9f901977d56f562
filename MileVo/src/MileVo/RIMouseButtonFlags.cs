/*
 * Button changes as single-bit ushort values that combine with OR; every member has the same value
 * as its RIHidButtonFlags namesake, so casting between them keeps each meaning.
 */
namespace MileVo
{
    public enum RIMouseButtonFlags : ushort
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
