/*
 * Defines a series base, TM251, a wireless subclass, and a Bluetooth subclass derived from the
 * wireless one. The base supplies the series name, image and labels. The wireless class adds Vid,
 * Pid and a product name equal to the series name, and the Bluetooth class swaps only Vid and Pid.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class TM251 : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMAERGWBT3";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/TM251.png";
            }
        }

        /// <summary>
        /// The three right-hand labels use 745 with Left alignment, and the two left-hand labels
        /// use 680 with Right alignment.
        /// </summary>
        public override void InitButtonLabel()
        {
            buttonLabelParams.Add(new ButtonLabelParam(745, 28, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(745, 70, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(745, 110, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(680, 130, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(680, 178, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }

    public class TM251DmWl : TM251, IWireless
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
                return 0xFA11;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAERGWBT3";
            }
        }
    }

    /// <summary>
    /// Through its base it implements IWireless as well as IBluetooth and inherits the product name
    /// GMAERGWBT3. Its Vid 0x1915 appears in no other class here.
    /// </summary>
    public class TM251DmBt : TM251DmWl, IBluetooth
    {

        public override ushort Vid
        {
            get
            {
                return 0x1915;
            }
        }
        public override ushort Pid
        {
            get
            {
                return 0x0040;
            }
        }
    }
}
