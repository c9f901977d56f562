/*
 * Defines a series base class, TM253, with four subclasses for different connections. The base
 * holds the series name, image and five labels. TM253Wl, TM253DmWl and TM253Bt each add an
 * interface, a Vid and Pid pair and a product name. TM253DmBt derives from TM253DmWl and replaces
 * only the Vid and Pid.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class TM253 : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMA 522";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/TM253.png";
            }
        }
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
    /// TM253Wl and TM253DmWl both implement IWireless and differ only in Vid, Pid and ProductName;
    /// this class uses 0x3554/0xFC03.
    /// </summary>
    public class TM253Wl : TM253, IWireless
    {
        public override ushort Vid
        {
            get
            {
                return 0x3554;
            }
        }

        public override ushort Pid
        {
            get
            {
                return 0xFC03;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAEWBS522";
            }
        }
    }

    /// <summary>
    /// The 0x25A7/0xFA61 pair is shared with GMAERGWBT6Wl and TM215UDmWl.
    /// </summary>
    public class TM253DmWl : TM253, IWireless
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
                return "GMAWBBS522";
            }
        }
    }

    /// <summary>
    /// Inherits the product name GMAWBBS522 and IWireless from TM253DmWl, so it tests true for both
    /// IWireless and IBluetooth. Its pair matches TM215UDmBt.
    /// </summary>
    public class TM253DmBt : TM253DmWl, IBluetooth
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

    /// <summary>
    /// Derives from TM253 directly, so unlike TM253DmBt it implements only IBluetooth. It shares
    /// Vid 0x25A7 with TM253DmWl but uses Pid 0xFAA0 instead of 0xFA61.
    /// </summary>
    public class TM253Bt : TM253, IBluetooth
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
                return 0xFAA0;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAEBBS522";
            }
        }
    }
}
