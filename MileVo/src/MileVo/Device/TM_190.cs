/*
 * Defines a series base, TM190, with USB, wireless and Bluetooth subclasses. The base holds the
 * series name, the image and five button labels added in a fixed order. Each subclass contributes
 * only its connection interface, Vid and Pid pair and product name.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class TM190 : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMAERG 16-17-18";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/TM190.png";
            }
        }

        /// <summary>
        /// These are the same five entries as in TM190U, TM253 and TMDPH. Left-hand keys use 680
        /// with Right alignment, right-hand keys use 695 with Left alignment, and only TOP_LEFT
        /// passes false.
        /// </summary>
        public override void InitButtonLabel()
        {
            buttonLabelParams.Add(new ButtonLabelParam(680, 81, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(695, 81, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(695, 132, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(680, 132, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(680, 180, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }

    /// <summary>
    /// Returns 0x1BCF/0x0005, the same pair as TM156Usb and TM185Usb.
    /// </summary>
    public class TM190Usb : TM190, IUsb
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
                return "GMAERG 16";
            }
        }
    }

    /// <summary>
    /// Returns 0x062A/0x4102, the same pair as TM156Wl and TM210Wl.
    /// </summary>
    public class TM190Wl : TM190, IWireless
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
                return 0x4102;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAERG 17";
            }
        }
    }

    /// <summary>
    /// Returns 0x0A5C/0x0001, the same pair as TM156Bt and TM210Bt.
    /// </summary>
    public class TM190Bt : TM190, IBluetooth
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
                return 0x0001;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAERG 18";
            }
        }
    }
}
