/*
 * Defines one product family as a base class with three connection-specific subclasses. TM156
 * holds what every variant shares: the series name, the product image and the five button labels
 * added to buttonLabelParams. TM156Usb, TM156Wl and TM156Bt each add an interface marking the
 * connection kind, their own Vid and Pid pair and a product name. Everything else they inherit
 * unchanged.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    /// <summary>
    /// TM156 overrides no Vid, Pid or ProductName, so those come from DeviceBase unless a subclass
    /// below supplies them.
    /// </summary>
    public class TM156 : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMAERG 7-8-15";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/TM156.png";
            }
        }

        public override void InitButtonLabel()
        {
            // Only the first entry passes false for the fourth argument. Entries whose first
            // argument is 678 use Right alignment, and those with 695 use Left alignment.
            buttonLabelParams.Add(new ButtonLabelParam(678, 75, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(695, 75, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(695, 118, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(678, 118, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(678, 162, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }

    /// <summary>
    /// The Vid 0x1BCF and Pid 0x0005 pair is the same one that TM185Usb and TM190Usb return.
    /// </summary>
    public class TM156Usb : TM156, IUsb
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
                return "GMAERG 7";
            }
        }
    }

    /// <summary>
    /// Returns 0x062A/0x4102, the same pair as TM190Wl and TM210Wl.
    /// </summary>
    public class TM156Wl : TM156, IWireless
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
                return "GMAERG 8";
            }
        }
    }

    /// <summary>
    /// Returns 0x0A5C/0x0001, the same pair as TM190Bt and TM210Bt.
    /// </summary>
    public class TM156Bt : TM156, IBluetooth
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
                return "GMAERG 15";
            }
        }
    }
}
