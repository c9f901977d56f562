/*
 * Mouse position flags as ushort bits; None is 0 when no bit is set.
 */
namespace MileVo
{
    public enum RIMouseFlags : ushort
    {
        None = 0,
        MoveAbsolute = 1,
        VirtualDesktop =  2,
        AttributesChanged =  4
    }
}
