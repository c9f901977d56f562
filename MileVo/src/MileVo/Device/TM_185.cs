/*
 * Defines a series base, TM185, with USB, wireless and Bluetooth subclasses. The base holds the
 * series name, the image and five button labels added in a fixed order. Each subclass contributes
 * only its connection interface, Vid and Pid pair and product name.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class TM185 : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMAERG 9-10-11";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/TM185.png";
            }
        }

        /// <summary>
        /// The first three entries share 703 with Left alignment, and the last two share 685 with
        /// Right alignment. Only TOP_LEFT passes false.
        /// </summary>
        public override void InitButtonLabel()
        {
            buttonLabelParams.Add(new ButtonLabelParam(703, 15, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(703, 65, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(703, 115, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(685, 115, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(685, 163, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }

    /// <summary>
    /// Returns 0x1BCF/0x0005, the same pair as TM156Usb and TM190Usb.
    /// </summary>
    public class TM185Usb : TM185, IUsb
    {
        public override ushort Vid
        {
            get
            {
                return 0x1BCF;
            }
        }

        public override ushort Pid
        {
            get
            {
                return 0x0005;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAERG 9";
            }
        }
    }

    /// <summary>
    /// Pid 0x4106 differs from the 0x4102 used by TM156Wl, TM190Wl and TM210Wl, though the Vid
    /// 0x062A is the same.
    /// </summary>
    public class TM185Wl : TM185, IWireless
    {
        public override ushort Vid
        {
            get
            {
                return 0x062A;
            }
        }

        public override ushort Pid
        {
            get
            {
                return 0x4106;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAERG 10";
            }
        }
    }

    /// <summary>
    /// Vid 0x0A5C matches the other Bluetooth variants, while Pid 0x4503 differs from their 0x0001.
    /// </summary>
    public class TM185Bt : TM185, IBluetooth
    {
        public override ushort Vid
        {
            get
            {
                return 0x0A5C;
            }
        }

        public override ushort Pid
        {
            get
            {
                return 0x4503;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAERG 11";
            }
        }
    }
}
