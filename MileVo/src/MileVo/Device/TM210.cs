/*
 * Defines a series base class, TM210, with USB, wireless and Bluetooth subclasses. The base
 * supplies the series name, the image and the button labels. Each subclass adds its connection
 * interface, a Vid and Pid pair and its own product name.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class TM210 : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMAXTBXXXBK";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/TM210.png";
            }
        }

        /// <summary>
        /// Adds only three entries, TOP_LEFT, TOP_RIGHT and BOTTOM_RIGHT, where the other layouts
        /// add five. Their values match the first three entries of TM190 and TM253.
        /// </summary>
        public override void InitButtonLabel()
        {
            buttonLabelParams.Add(new ButtonLabelParam(680, 81, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(695, 81, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(695, 132, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
        }
    }

    /// <summary>
    /// Shares Vid 0x062A with TM210Wl; Pid 0x727A versus 0x4102 is the only difference in the pair.
    /// </summary>
    public class TM210Usb : TM210, IUsb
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
                return 0x727A;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAWXXXBK";
            }
        }
    }

    /// <summary>
    /// Returns 0x062A/0x4102, the same pair as TM156Wl and TM190Wl.
    /// </summary>
    public class TM210Wl : TM210, IWireless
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
                return "GMAWTB129BK";
            }
        }
    }

    /// <summary>
    /// Returns 0x0A5C/0x0001, the same pair as TM156Bt and TM190Bt.
    /// </summary>
    public class TM210Bt : TM210, IBluetooth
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
                return "GMABTTB130BK";
            }
        }
    }
}
