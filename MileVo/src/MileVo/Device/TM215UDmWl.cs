/*
 * Defines a series base, a wireless subclass, and a Bluetooth subclass that derives from the
 * wireless one. The base holds the series name, image and labels, and the wireless class adds its
 * Vid, Pid and product name. The Bluetooth class replaces only Vid and Pid and inherits the
 * product name.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class TM215U : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "400-MAWBTTB190";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/TM215U.png";
            }
        }

        /// <summary>
        /// Unlike most layouts, TOP_LEFT uses Left alignment and shares the value 695 with the
        /// right-hand entries. BOTTOM_LEFT uses 680, 81, the same second value as TOP_RIGHT.
        /// </summary>
        public override void InitButtonLabel()
        {
            buttonLabelParams.Add(new ButtonLabelParam(695, 34, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(695, 81, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(695, 132, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(680, 132, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(680, 81, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }

    /// <summary>
    /// Vid 0x25A7 with Pid 0xFA61 is also returned by GMAERGWBT6Wl and TM253DmWl.
    /// </summary>
    public class TM215UDmWl : TM215U, IWireless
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
        public override string ProductName
        {
            get
            {
                return "400-MAWBTTB190BK";
            }
        }
    }

    /// <summary>
    /// Implements IWireless through its base as well as IBluetooth, and inherits ProductName. Its
    /// 0x000E/0x3412 pair matches TM253DmBt.
    /// </summary>
    public class TM215UDmBt : TM215UDmWl, IBluetooth
    {
        public override ushort Vid
        {
            get
            {
                return 0x000E;
            }
        }

        public override ushort Pid
        {
            get
            {
                return 0x3412;
            }
        }
    }
}
