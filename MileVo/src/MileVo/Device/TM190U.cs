/*
 * Defines a series base class, TM190U, that holds the series name, image and five button labels.
 * Its one USB subclass adds the IUsb marker, its Vid and Pid, and a product name equal to the
 * series name.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    /// <summary>
    /// The image path and all five label entries match TM190 exactly, so a layout change made to
    /// one class does not carry over to the other.
    /// </summary>
    public class TM190U : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMAERG 16 199";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/TM190.png";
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
    /// Vid 0x1BCF with Pid 0x08A0 is the same pair that TM185_08A0Usb returns.
    /// </summary>
    public class TM190UUsb : TM190U, IUsb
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
                return 0x08A0;
            }
        }

        public override string ProductName
        {
            get
            {
                return "GMAERG 16 199";
            }
        }
    }
}
