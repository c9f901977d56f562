/*
 * Device kinds as uint values, numbered implicitly: Mouse 0, Keyboard 1, Hid 2.
 */
namespace MileVo
{
    public enum RIDeviceType : uint
    {
        Mouse,
        Keyboard,
        Hid
    }
}
