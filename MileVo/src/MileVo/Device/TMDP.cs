/*
 * Defines a series base, TMDP, with the series name, image and five labels. Its USB and wireless
 * subclasses each add a connection interface and a Vid and Pid pair.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class TMDP : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMAERGWBT2-DP";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/DP.png";
            }
        }

        /// <summary>
        /// TOP_LEFT, TOP_RIGHT and BOTTOM_RIGHT share the first value 712 with Left alignment. LEFT
        /// and BOTTOM_LEFT use 675 with Right alignment.
        /// </summary>
        public override void InitButtonLabel()
        {
            buttonLabelParams.Add(new ButtonLabelParam(712, 21, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(712, 67, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(712, 112, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(675, 94, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(675, 137, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }

    /// <summary>
    /// Neither subclass overrides ProductName, so both inherit it from DeviceBase. They share Vid
    /// 0x248A and differ only in Pid: 0x8251 here and 0x8379 for TMDPWl.
    /// </summary>
    public class TMDPUsb : TMDP, IUsb
    {
        public override ushort Vid
        {
            get
            {
                return 0x248A;
            }
        }
        public override ushort Pid
        {
            get
            {
                return 0x8251;
            }
        }
    }

    public class TMDPWl : TMDP, IWireless
    {
        public override ushort Vid
        {
            get
            {
                return 0x248A;
            }
        }
        public override ushort Pid
        {
            get
            {
                return 0x8379;
            }
        }
    }
}
