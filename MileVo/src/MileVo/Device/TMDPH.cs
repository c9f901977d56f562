/*
 * Defines a series base, TMDPH, with the series name, image and five labels. Its one wireless
 * subclass adds IWireless, a Vid and Pid pair and a product name.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class TMDPH : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMAERGWBT5";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/DPH.png";
            }
        }

        /// <summary>
        /// These five entries have the same values as in TM190, TM190U and TM253, so a shared
        /// layout change must be repeated in each class.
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
    /// Vid 0x248A is shared with TMDPUsb and TMDPWl; Pid 0x8373 is what sets this device apart.
    /// </summary>
    public class TMDPHWl : TMDPH, IWireless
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
                return 0x8373;
            }
        }
        public override string ProductName
        {
            get
            {
                return "GMAERGWBT5-DPH";
            }
        }
    }
}
