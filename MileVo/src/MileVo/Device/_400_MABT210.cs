/*
 * Describes a single Bluetooth product directly on DeviceBase with IBluetooth. It supplies a fixed
 * Vid and Pid pair, an image path, a product name and five localized labels, with no series base
 * class and no SeriesName override.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class _400_MABT210 : DeviceBase, IBluetooth
    {
        /// <summary>
        /// Vid 0x32C2 is shared with MA_BBS529BK, and Pid 0x0001 is what tells the two apart.
        /// </summary>
        public override ushort Vid
        {
            get
            {
                return 0x32C2;
            }
        }

        public override ushort Pid
        {
            get
            {
                return 0x0001;
            }
        }
        public override string Img
        {
            get { return "/Images/Products/400-MABT210.png"; }
        }
        public override string ProductName
        {
            get
            {
                return "400-MABT210";
            }
        }

        public override void InitButtonLabel()
        {
            // TOP_RIGHT and BOTTOM_RIGHT use 718 with Left alignment, while the three left-side
            // entries use 668 with Right alignment.
            buttonLabelParams.Add(new ButtonLabelParam(668, 79, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(718, 58, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(718, 182, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(668, 128, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(668, 215, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }
}
