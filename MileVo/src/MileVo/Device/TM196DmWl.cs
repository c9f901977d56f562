/*
 * Defines a wireless device class that also serves as the series base, and a Bluetooth class
 * derived from it. The wireless class carries the series name, image, five button labels and its
 * Vid and Pid pair. The Bluetooth class changes only the Pid and inherits everything else.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    /// <summary>
    /// ProductName is inherited from DeviceBase. The Vid 0x25A7 and Pid 0xFA61 pair is also
    /// returned by TM215UDmWl and TM253DmWl.
    /// </summary>
    public class GMAERGWBT6Wl : DeviceBase, IWireless
    {
        public override ushort Vid
        {
            get
            {
                return 0x25A7;
            }
        }

        public override ushort Pid
        {
            get
            {
                return 0xFA61;
            }
        }

        public override string SeriesName
        {
            get
            {
                return "GMAERGWBT6";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/GMAERGWBT6.png";
            }
        }

        public override void InitButtonLabel()
        {
            buttonLabelParams.Add(new ButtonLabelParam(590, 40, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(663, 40, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(663, 80, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(590, 82, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(590, 119, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }

    /// <summary>
    /// Because it derives from GMAERGWBT6Wl, it implements IWireless as well as IBluetooth, so a
    /// type test for either interface succeeds.
    /// </summary>
    public class GMAERGWBT6mBt : GMAERGWBT6Wl, IBluetooth
    {
        /// <summary>
        /// Returns the same Vid, 0x25A7, as the base class; only the Pid differs (0xFAA2 versus
        /// 0xFA61).
        /// </summary>
        public override ushort Vid
        {
            get
            {
                return 0x25A7;
            }
        }
        public override ushort Pid
        {
            get
            {
                return 0xFAA2;
            }
        }
    }
}
