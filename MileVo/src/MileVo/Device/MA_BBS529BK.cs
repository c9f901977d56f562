/*
 * Describes one Bluetooth product to the device framework. It derives from DeviceBase, is marked
 * with IBluetooth, and returns a fixed vendor and product ID pair, an image path and a display
 * name. When InitButtonLabel runs, it fills the inherited buttonLabelParams list with five
 * localized button labels.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    public class MA_BBS529BK : DeviceBase, IBluetooth
    {
        /// <summary>
        /// Vid 0x32C2 is also returned by _400_MABT210, and only the Pid, 0x0012 here, differs
        /// between the two.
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
                return 0x0012;
            }
        }

        public override string Img
        {
            get { return "/Images/Products/MA-BBS529BK.png"; }
        }
        public override string ProductName
        {
            get
            {
                return "MA-BBS529BK";
            }
        }

        public override void InitButtonLabel()
        {
            // Entries are added in a fixed order starting with TOP_LEFT, and only this first entry
            // passes false as its fourth argument. The other four pass true.
            buttonLabelParams.Add(new ButtonLabelParam(634, 54, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(674, 55, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(674, 132, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(634, 134, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(634, 184, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }
}
