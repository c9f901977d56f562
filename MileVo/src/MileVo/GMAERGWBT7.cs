/*
 * Supplies one series' name, picture and five button labels for its variants to inherit.
 * DeviceBase's constructor fills the labels, so each variant has them once created.
 */
using LangLibrary;
using System.Windows;

namespace MileVo
{
    /// <summary>
    /// Series base of GMAERGWBT7mWl and GMAERGWBT7mBt: series name, picture and labels, no IDs.
    /// </summary>
    public class GMAERGWBT7 : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "GMAERGWBT7";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/GMAERGWBT7.png";
            }
        }

        public override void InitButtonLabel()
        {
            // Five labels give butttonCount 5, and only the first starts disabled. Right-aligned
            // labels end 590 from the canvas' right side, and left-aligned ones start at x 663.
            buttonLabelParams.Add(new ButtonLabelParam(590, 40, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(663, 40, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(663, 80, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(590, 82, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(590, 119, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }
}
