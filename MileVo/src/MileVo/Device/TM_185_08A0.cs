/*
 * Defines a series base, TM185_08A0, and one USB subclass. The subclass adds IUsb, a Vid and Pid
 * pair and a product name equal to the series name.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    /// <summary>
    /// The image path and the five label entries are identical to TM185's, so layout edits must be
    /// made in both classes to keep them matching.
    /// </summary>
    public class TM185_08A0 : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "MA-ERG9N";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/TM185.png";
            }
        }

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
    /// Vid 0x1BCF with Pid 0x08A0 is the same pair TM190UUsb returns; TM185Usb has the same Vid
    /// with Pid 0x0005.
    /// </summary>
    public class TM185_08A0Usb : TM185_08A0, IUsb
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
                return "MA-ERG9N";
            }
        }
    }
}
