/*
 * Keyboard flags as ushort bits; Up, KeyE0 and KeyE1 can combine, and None is 0.
 */
namespace MileVo
{
    public enum RIKeyboardFlags : ushort
    {
        None  =  0,
        Up =  1,
        KeyE0 =  2,
        KeyE1 =  4
    }
}
