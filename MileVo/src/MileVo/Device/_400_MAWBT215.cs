/*
 * Describes one mouse series and two connected variants. The series class gives the name, the
 * picture and five labels. The wireless class adds USB IDs and a product name, and the Bluetooth
 * class swaps only the IDs. DeviceBase's constructor calls InitButtonLabel, so every variant has
 * its labels once created. ProductName names the profile folder, so both variants share the same
 * stored profiles.
 */
using LangLibrary;
using System.Windows;

namespace MileVo.Device
{
    /// <summary>
    /// With no Vid or Pid overrides, GetVidPid gives 0 and ProductName falls back to SeriesName.
    /// </summary>
    public class _400_MAWBT215 : DeviceBase
    {
        public override string SeriesName
        {
            get
            {
                return "400-MAWBT215";
            }
        }
        public override string Img
        {
            get
            {
                return "/Images/Products/400-MAWBT215.png";
            }
        }

        public override void InitButtonLabel()
        {
            // Five labels make butttonCount 5, the same count SetDefaultParam builds. Only the
            // first label starts disabled. Left-aligned labels sit at x 695, and right-aligned
            // ones are placed by their right edge, 680 from the canvas' right side.
            buttonLabelParams.Add(new ButtonLabelParam(695, 34, Language.GetText(LangLibrary.LangKey.TOP_LEFT), false, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(695, 81, Language.GetText(LangLibrary.LangKey.TOP_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(695, 132, Language.GetText(LangLibrary.LangKey.BOTTOM_RIGHT), true, HorizontalAlignment.Left));
            buttonLabelParams.Add(new ButtonLabelParam(680, 132, Language.GetText(LangLibrary.LangKey.LEFT), true, HorizontalAlignment.Right));
            buttonLabelParams.Add(new ButtonLabelParam(680, 81, Language.GetText(LangLibrary.LangKey.BOTTOM_LEFT), true, HorizontalAlignment.Right));
        }
    }

    /// <summary>
    /// The pair 0x25A7/0xFA61 is also returned by GMAERGWBT6Wl, TM215UDmWl and TM253DmWl.
    /// </summary>
    public class _400_MAWBT215mWl : _400_MAWBT215, IWireless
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
                return "400-MAWBT215BK";
            }
        }
    }

    /// <summary>
    /// Derives from the receiver class, so it keeps its name; only the IDs are replaced. The pair
    /// 0x25A7/0xFAA0 is also returned by TM253Bt.
    /// </summary>
    public class _400_MAWBT215mBt : _400_MAWBT215mWl, IBluetooth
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
    }
}
