/*
 * Converts keyboard events into corrected key codes, then into usage page and usage id pairs, then
 * into display names. VirtualKeyCorrection takes a virtual-key code with its E0 bit, scan code and
 * flags, and returns a corrected Keys value. It uses the static isPauseKey flag to carry a Pause
 * sequence across calls, and the NumLock state to choose between numpad and navigation codes.
 * ASCallToUsageId maps a Keys value to a usage page constant and writes the usage id through its
 * ref parameter. GetKeyString turns a usage id into a name by searching usage_id_str_list. Generic
 * Ctrl and Alt codes have no case in ASCallToUsageId, so they must first pass through
 * VirtualKeyCorrection to be split into left and right codes.
 */
using System.Windows.Forms;

namespace MileVo
{
    /// <summary>
    /// Carries no instance state; every working member is static, and isPauseKey is the only value
    /// that lives from one call to the next.
    /// </summary>
    public class KeysOperator
    {
        /// <summary>
        /// A Ctrl event with flags 4 or 5 sets this, and a NumLock event with flags exactly 1
        /// clears it; while it is set, NumLock events return 0xFF. Being static, it is shared by
        /// every caller. If no NumLock event with flags 1 follows, it stays set, and the next
        /// NumLock event, whenever it comes, still returns 0xFF.
        /// </summary>
        static bool isPauseKey = false;

        /// <summary>
        /// Returns the corrected virtual-key code and reports through isHotKey whether the key
        /// counts as a hot key. Only the Ctrl, Alt, Shift, 0xF1 and Win cases set isHotKey to true;
        /// the NumLock, numpad, OemQuestion, Multiply and unlisted cases leave it false. Codes that
        /// no case changes come back as passed in. Example: End (35) with E0 clear and a NumLock
        /// state of 1 returns NumPad1 (97); the same key with E0 set returns 35.
        /// </summary>
        public static int VirtualKeyCorrection(int vkCode, bool isE0BitSet, int makeCode, ref bool isHotKey, ushort flags)
        {
            // Starting from the input lets cases that change ret only under a condition, such as
            // the numpad block with E0 set, fall back to the original code.
            int ret = vkCode;
            // Cleared first so the ref value never keeps the caller's earlier result; from here
            // on, only the cases that set it true change it.
            isHotKey = false;
            // Below, only the exact value 1 counts as NumLock on. Any other value, including one
            // with further bits set, gives the navigation code.
            short numLockStatus = Win32.GetKeyState((int)Keys.NumLock);

            // Generic and left codes share case labels (ControlKey 17 with LControlKey 162, Menu
            // 18 with LMenu 164), so the result is rebuilt from the E0 bit rather than taken from
            // the input.
            switch ((Keys)vkCode)
            {
                case Keys.ControlKey: //17
                case Keys.LControlKey: //162
                    // Flags 4 and 5 differ only in bit 0, so either value starts the Pause
                    // handling; any other value, including 6 or 7, takes the sided Ctrl branch.
                    if (flags == 4 || flags == 5)
                    {
                        // Keys.Pause is 19, so a Ctrl event with flags 4 returns 19 rather than 17
                        // or 162, and ASCallToUsageId then maps it to usage 0x48, named "Pause
                        // Break".
                        ret = (int)Keys.Pause;
                        // Arms the NumLock case below for the calls that follow.
                        isPauseKey = true;
                        isHotKey = true;
                    }
                    else
                    {
                        // E0 set gives RControlKey (163) and E0 clear gives LControlKey (162),
                        // whether the input was 17 or 162.
                        ret = isE0BitSet ? (int)Keys.RControlKey : (int)Keys.LControlKey;
                        isHotKey = true;
                    }
                    break;
                // With no Pause sequence armed, NumLock falls through unchanged as 144, and
                // isHotKey stays false.
                case Keys.NumLock:
                    if (isPauseKey)
                    {
                        // 0xFF matches no case in ASCallToUsageId, so these events come out there
                        // as USAGE_PAGE_NA. Trace: Ctrl with flags 4 arms the flag; NumLock with
                        // flags 0 returns 0xFF and leaves it armed; NumLock with flags 1 returns
                        // 0xFF and disarms it; the next NumLock returns 144.
                        ret = 0xFF;
                        // Only flags exactly 1 ends the sequence, and the event that ends it still
                        // returns 0xFF.
                        if (flags == 1)
                        {
                            isPauseKey = false;
                        }
                    }
                    break;
                // Generic Menu (18) and LMenu (164) both get a sided result here; an RMenu (165)
                // input has no case, so it passes through the default with isHotKey false.
                case Keys.Menu:
                case Keys.LMenu:
                    // RMenu or LMenu, chosen by the E0 bit.
                    ret = isE0BitSet ? (int)Keys.RMenu : (int)Keys.LMenu;
                    isHotKey = true;
                    break;
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                    // E0 together with Shift returns 255, which matches no case in
                    // ASCallToUsageId, yet isHotKey is still set below.
                    if (isE0BitSet)
                    {
                        ret = 255;
                    }
                    else
                    {

                        // Scan code 0x36 gives RShiftKey; any other scan code gives LShiftKey.
                        ret = makeCode == 0x36 ? (int)Keys.RShiftKey : (int)Keys.LShiftKey;
                    }
                    // Set on both branches, including the 255 result.
                    isHotKey = true;
                    break;
                // 0xF1 (241) names no key. It returns RWin when E0 is clear and LWin when it is
                // set.
                case (Keys)0xF1:
                    ret = isE0BitSet ? (int)Keys.LWin : (int)Keys.RWin;
                    isHotKey = true;
                    break;
                // LWin and RWin keep their code but are marked as hot keys, which the default case
                // would not do.
                case Keys.LWin:
                    ret = vkCode;
                    isHotKey = true;
                    break;
                case Keys.RWin:
                    ret = vkCode;
                    isHotKey = true;
                    break;

                // With E0 set this key returns Keys.Divide. Without E0 the code passes through
                // unchanged.
                case Keys.OemQuestion:
                    if(isE0BitSet)
                    {
                        // Divide maps to usage 0x54 ("Num /") in the later lookups, while the
                        // plain key maps to 0x38 ("/").
                        ret = (int)Keys.Divide;
                    }
                    else
                    {
                        ret = vkCode;
                    }
                    break;

                // In this run of keys, E0 set means the dedicated navigation key, and the code is
                // kept as is. E0 clear means the numpad key. When NumLock == 1 it becomes the
                // numpad code: Delete gives Decimal, Insert gives NumPad0, End gives NumPad1, and
                // so on up to Prior, which gives NumPad9. Otherwise the navigation code is
                // returned.
                case Keys.Delete:
                    // Trace: with NumLock state 1 this gives Decimal, then usage 0x63 and "Num .";
                    // with any other state it gives Delete, then 0x4C and "Delete".
                    if (!isE0BitSet)
                    {
                        ret = numLockStatus == 1 ? (int)Keys.Decimal : (int)Keys.Delete;
                    }
                    break;
                case Keys.Insert:
                    if (!isE0BitSet)
                    {
                        // Insert with NumLock state 1 becomes NumPad0 (96), which ASCallToUsageId
                        // maps to 0x62, named "Num 0".
                        ret = numLockStatus == 1 ? (int)Keys.NumPad0 : (int)Keys.Insert;
                    }
                    break;
                case Keys.End:
                    if (!isE0BitSet)
                    {
                        ret = numLockStatus == 1 ? (int)Keys.NumPad1 : (int)Keys.End;
                    }
                    break;
                case Keys.Down:
                    if (!isE0BitSet)
                    {
                        ret = numLockStatus == 1 ? (int)Keys.NumPad2 : (int)Keys.Down;
                    }
                    break;
                // Keys.Next has the same value as Keys.PageDown, so the non-numpad result reaches
                // the PageDown case in ASCallToUsageId and gets usage 0x4E.
                case Keys.Next:
                    if (!isE0BitSet)
                    {
                        ret = numLockStatus == 1 ? (int)Keys.NumPad3 : (int)Keys.Next;
                    }
                    break;
                case Keys.Left:
                    if (!isE0BitSet)
                    {
                        ret = numLockStatus == 1 ? (int)Keys.NumPad4 : (int)Keys.Left;
                    }
                    break;
                case Keys.Clear:
                    // Keys.None is 0. ASCallToUsageId maps it to page 7 with usage 0x00, which
                    // GetKeyString names "No key".
                    if (!isE0BitSet)
                    {
                        // When NumLock is not 1, this returns Keys.None rather than Clear.
                        ret = numLockStatus == 1 ? (int)Keys.NumPad5 : (int)Keys.None;
                    }
                    break;
                case Keys.Right:
                    if (!isE0BitSet)
                    {
                        ret = numLockStatus == 1 ? (int)Keys.NumPad6 : (int)Keys.Right;
                    }
                    break;
                case Keys.Home:
                    if (!isE0BitSet)
                    {
                        ret = numLockStatus == 1 ? (int)Keys.NumPad7 : (int)Keys.Home;
                    }
                    break;
                case Keys.Up:
                    if (!isE0BitSet)
                    {
                        ret = numLockStatus == 1 ? (int)Keys.NumPad8 : (int)Keys.Up;
                    }
                    break;
                // Keys.Prior has the same value as Keys.PageUp, so the non-numpad result maps to
                // usage 0x4B, named "Page Up".
                case Keys.Prior:
                    if (!isE0BitSet)
                    {
                        ret = numLockStatus == 1 ? (int)Keys.NumPad9 : (int)Keys.Prior;
                    }
                    break;

                // With E0 set this returns Keys.PrintScreen; without it, Keys.Multiply.
                case Keys.Multiply:
                    // Keys.PrintScreen shares its value with Keys.Snapshot, so the E0 result maps
                    // to usage 0x46 ("PrintScreen"), and the plain result maps to 0x55 ("Num *").
                    ret = isE0BitSet ? (int)Keys.PrintScreen : (int)Keys.Multiply;
                    break;

                // Every unlisted code, including RControlKey, RShiftKey and RMenu inputs, comes
                // back unchanged and not marked as a hot key; the assignment repeats the reset
                // made at the top.
                default:
                    ret = vkCode;
                    isHotKey = false;
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Return values of ASCallToUsageId. -1 marks a key with no case; the others name the page
        /// the usage id belongs to: keyboard keys, consumer controls such as media and browser
        /// keys, mouse buttons, and the system-control page used for Sleep.
        /// </summary>
        public  const int USAGE_PAGE_NA = -1;
        public const int USAGE_PAGE_KEY = 0x7;
        public const int USAGE_PAGE_CONSUMER = 0xC;
        public const int USAGE_PAGE_BTN = 0x9;
        public const int USAGE_PAGE_SYS_CTRL = 0x1;

        /// <summary>
        /// Returns a usage page and writes a usage id to usageId, but only when a case matches. On
        /// no match it returns USAGE_PAGE_NA and leaves usageId as the caller passed it, so callers
        /// must check the return before reading usageId. isE0BitSet matters only for Enter.
        /// Examples: Keys.A gives page 7 with usage 0x04; Keys.VolumeUp gives page 0xC with 0xE9;
        /// Keys.LButton gives page 9 with 0x01.
        /// </summary>
        public static int ASCallToUsageId(Keys vkCode, ref int usageId, bool isE0BitSet = false)
        {
            // Stays -1 for codes with no case, such as generic ControlKey (17), Menu (18), and the
            // 0xFF and 255 results from VirtualKeyCorrection.
            int ret = USAGE_PAGE_NA;
            switch (vkCode)
            {
                // Letters map upward in alphabet order from 0x04, A at 0x04 through Z at 0x1D.
                case Keys.A:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x04;//'a'
                    break;
                case Keys.B:
                    ret =USAGE_PAGE_KEY;
                    usageId = 0x05;
                    break;
                case Keys.Back:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x2A;
                    break;
                // The keypad operators take a run of four ids: Divide 0x54, Multiply 0x55,
                // Subtract 0x56 and Add 0x57, named "Num /" through "Num +".
                case Keys.Add:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x57;
                    break;
                case Keys.Apps:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x65;
                    break;
                // Browser keys use the consumer page, where ids such as 0x224 exceed one byte, so
                // they do not fit the byte parameter of GetKeyString.
                case Keys.BrowserBack:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0x224;
                    break;
                case Keys.BrowserFavorites:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0x22A;
                    break;
                case Keys.BrowserForward:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0x225;
                    break;
                case Keys.BrowserHome:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0x223;
                    break;
                case Keys.BrowserRefresh:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0x227;
                    break;
                case Keys.BrowserSearch:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0x221;
                    break;
                case Keys.BrowserStop:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0x226;
                    break;
                case Keys.C:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x06;
                    break;
                case Keys.Capital:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x39;
                    break;
                case Keys.Clear:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x53;//NumLock
                    break;
                case Keys.D:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x07;
                    break;
                // The digit row runs 1 to 9 as 0x1E to 0x26, and 0 comes last at 0x27, so D0 does
                // not start the run.
                case Keys.D0:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x27;
                    break;
                case Keys.D1:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x1E;
                    break;
                case Keys.D2:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x1F;
                    break;
                case Keys.D3:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x20;
                    break;
                case Keys.D4:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x21;
                    break;
                case Keys.D5:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x22;
                    break;
                case Keys.D6:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x23;
                    break;
                case Keys.D7:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x24;
                    break;
                case Keys.D8:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x25;
                    break;
                case Keys.D9:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x26;
                    break;
                case Keys.Decimal:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x63;
                    break;
                case Keys.Delete:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x4C;
                    break;
                case Keys.Divide:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x54;
                    break;
                case Keys.Down:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x51;
                    break;
                case Keys.E:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x08;
                    break;
                case Keys.End:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x4D;
                    break;
                // With E0 set this gives 0x58, which the table names "Num Enter"; without E0 it
                // gives 0x28, "Enter".
                case Keys.Enter:
                    ret = USAGE_PAGE_KEY;
                    usageId = isE0BitSet ? 0x58 : 0x28;
                    break;
                case Keys.Escape:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x29;
                    break;
                case Keys.F:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x9;
                    break;
                // F1 to F12 take the consecutive ids 0x3A to 0x45, while F13 to F24 continue at
                // 0x68 to 0x73, so the two runs are not contiguous.
                case Keys.F1:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x3A;
                    break;
                case Keys.F10:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x43;
                    break;
                case Keys.F11:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x44;
                    break;
                case Keys.F12:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x45;
                    break;
                case Keys.F13:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x68;
                    break;
                case Keys.F14:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x69;
                    break;
                case Keys.F15:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x6A;
                    break;
                case Keys.F16:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x6B;
                    break;
                case Keys.F17:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x6C;
                    break;
                case Keys.F18:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x6D;
                    break;
                case Keys.F19:
                    ret =USAGE_PAGE_KEY;
                    usageId =0x6E;
                    break;
                case Keys.F2:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x3B;
                    break;
                case Keys.F20:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x6F;
                    break;
                case Keys.F21:
                    ret =USAGE_PAGE_KEY;
                    usageId =0x70;
                    break;
                case Keys.F22:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x71;
                    break;
                case Keys.F23:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x72;
                    break;
                case Keys.F24:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x73;
                    break;
                case Keys.F3:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x3C;
                    break;
                case Keys.F4:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x3D;
                    break;
                case Keys.F5:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x3E;
                    break;
                case Keys.F6:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x3F;
                    break;
                case Keys.F7:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x40;
                    break;
                case Keys.F8:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x41;
                    break;
                case Keys.F9:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x42;
                    break;
                case Keys.G:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x0A;
                    break;
                case Keys.H:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x0b;
                    break;
                case Keys.Home:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x4A;
                    break;
                // The constant here is used only for its value 0x0C, which is I's place in the
                // letter run, not as a page; changing that constant would change the id for I.
                case Keys.I:
                    ret = USAGE_PAGE_KEY;
                    usageId = USAGE_PAGE_CONSUMER;
                    break;
                case Keys.Insert:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x49;
                    break;
                case Keys.J:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x0D;
                    break;
                case Keys.K:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x0E;
                    break;
                case Keys.L:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x0F;
                    break;
                case Keys.LaunchMail:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0x18A;
                    break;
                // Mouse buttons use the button page: left 1, right 2, middle 3, XButton1 4 and
                // XButton2 5.
                case Keys.LButton:
                    ret = USAGE_PAGE_BTN;
                    usageId = 0x01;
                    break;
                // The sided modifiers take 0xE0 to 0xE7 in this order: left Ctrl, Shift, Alt and
                // Win, then right Ctrl, Shift, Alt and Win.
                case Keys.LControlKey:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0xE0;
                    break;
                case Keys.Left:
                    ret =USAGE_PAGE_KEY;
                    usageId =0x50;
                    break;
                case Keys.LMenu:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0xE2;
                    break;
                case Keys.LShiftKey:
                    ret = USAGE_PAGE_KEY;
                    usageId =0xE1;
                    break;
                case Keys.LWin:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0xE3;
                    break;
                case Keys.M:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x10;
                    break;
                case Keys.MButton:
                    ret = USAGE_PAGE_BTN;
                    usageId = 0x03;
                    break;
                // Media keys use consumer ids such as 0xB5 and 0xCD; none of these ids has an
                // entry in usage_id_str_list, so GetKeyString returns an empty string for them.
                case Keys.MediaNextTrack:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0xB5;
                    break;
                case Keys.MediaPlayPause:
                    ret =USAGE_PAGE_CONSUMER;
                    usageId =0xCD;
                    break;
                case Keys.MediaPreviousTrack:
                    ret =USAGE_PAGE_CONSUMER;
                    usageId =0xB6;
                    break;
                case Keys.MediaStop:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0xB7;
                    break;
                case Keys.Multiply:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x55;
                    break;
                case Keys.N:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x11;
                    break;
                // Keys.None is a real case here: it returns page 7 with usage 0, not
                // USAGE_PAGE_NA.
                case Keys.None:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x00;
                    break;
                // Clear and NumLock both give 0x53, and GetKeyString names that id "Num Lock"
                // because that entry comes before "Clear".
                case Keys.NumLock:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x53;
                    break;
                // NumPad1 to NumPad9 take 0x59 to 0x61, with NumPad0 following at 0x62, the same
                // order as the digit row.
                case Keys.NumPad0:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x62;
                    break;
                case Keys.NumPad1:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x59;
                    break;
                case Keys.NumPad2:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x5A;
                    break;
                case Keys.NumPad3:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x5B;
                    break;
                case Keys.NumPad4:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x5C;
                    break;
                case Keys.NumPad5:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x5D;
                    break;
                case Keys.NumPad6:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x5E;
                    break;
                case Keys.NumPad7:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x5F;
                    break;
                case Keys.NumPad8:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x60;
                    break;
                case Keys.NumPad9:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x61;
                    break;
                case Keys.O:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x12;
                    break;
                case Keys.OemSemicolon:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x33;
                    break;
                case Keys.OemQuestion:
                    ret =USAGE_PAGE_KEY;
                    usageId = 0x38;
                    break;
                case Keys.Oemtilde:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x35;
                    break;
                case Keys.OemCloseBrackets:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x30;
                    break;
                case Keys.OemPipe:
                    ret =USAGE_PAGE_KEY;
                    usageId =0x31;
                    break;
                case Keys.OemQuotes:
                    ret =USAGE_PAGE_KEY;
                    usageId =0x34;
                    break;
                case Keys.OemOpenBrackets:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x2F;
                    break;
                // These two cases also catch Keys.Next and Keys.Prior, which share their values
                // with PageDown and PageUp.
                case Keys.PageDown:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x4E;
                    break;
                case Keys.PageUp:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x4B;
                    break;
                // Keys.Pause, which VirtualKeyCorrection produces for a Ctrl event with flags 4 or
                // 5, lands here.
                case Keys.Pause:
                    ret =USAGE_PAGE_KEY;
                    usageId = 0x48;
                    break;
                case Keys.P:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x13;
                    break;


                case Keys.Q:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x14;
                    break;
                case Keys.R:
                    ret=USAGE_PAGE_KEY;
                    usageId = 0x15;
                    break;
                case Keys.RButton:
                    ret = USAGE_PAGE_BTN;
                    usageId = 0x02;
                    break;
                case Keys.RControlKey:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0xE4;
                    break;
                case Keys.Right:
                    ret= USAGE_PAGE_KEY;
                    usageId = 0x4F;
                    break;


                case Keys.RMenu:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0xE6;
                    break;
                case Keys.RShiftKey:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0xE5;
                    break;
                case Keys.RWin:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0xE7;
                    break;
                case Keys.S:
                    ret =USAGE_PAGE_KEY;
                    usageId =0x16;
                    break;
                case Keys.Scroll:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x47;
                    break;
                case Keys.Select:
                    ret =USAGE_PAGE_KEY;
                    usageId = 0x49;
                    break;
                // Generic ShiftKey gets the left Shift id 0xE1 here, while generic Ctrl and Alt
                // have no case at all.
                case Keys.ShiftKey:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0xE1;
                    break;
                // Sleep is the only key mapped to the system-control page.
                case Keys.Sleep:
                    ret = USAGE_PAGE_SYS_CTRL;
                    usageId = 0x82;
                    break;
                // Snapshot shares its value with Keys.PrintScreen, so the E0 Multiply result from
                // VirtualKeyCorrection lands here.
                case Keys.Snapshot:
                    ret =USAGE_PAGE_KEY;
                    usageId =0x46;
                    break;
                case Keys.Space:
                    ret = USAGE_PAGE_KEY;
                    usageId =0x2C;
                    break;
                case Keys.Subtract:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x56;
                    break;
                case Keys.T:
                    ret=USAGE_PAGE_KEY;
                    usageId = 0x17;
                    break;
                case Keys.Tab:
                    ret =USAGE_PAGE_KEY;
                    usageId = 0x2B;
                    break;
                case Keys.U:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x18;
                    break;
                case Keys.Up:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x52;
                    break;
                case Keys.V:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x19;
                    break;
                case Keys.VolumeDown:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0xEA;
                    break;
                // Consumer ids can equal keyboard ids: VolumeMute's 0xE2 is also the Left Alt id,
                // so a usageId means something only together with the returned page.
                case Keys.VolumeMute:
                    ret =USAGE_PAGE_CONSUMER;
                    usageId = 0xE2;
                    break;
                case Keys.VolumeUp:
                    ret = USAGE_PAGE_CONSUMER;
                    usageId = 0xE9;
                    break;
                case Keys.W:
                    ret =USAGE_PAGE_KEY;
                    usageId = 0x1A;
                    break;
                case Keys.X:
                    ret =USAGE_PAGE_KEY;
                    usageId =0x1B;
                    break;
                case Keys.XButton1:
                    ret = USAGE_PAGE_BTN;
                    usageId = 0x04;
                    break;
                case Keys.XButton2:
                    ret = USAGE_PAGE_BTN;
                    usageId = 0x05;
                    break;
                case Keys.Y:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x1C;
                    break;
                case Keys.Z:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x1D;
                    break;
                case Keys.Oemcomma:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x36;
                    break;
                case Keys.OemMinus:
                    ret= USAGE_PAGE_KEY;
                    usageId = 0x2D;
                    break;
                case Keys.OemPeriod:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x37;
                    break;
                case Keys.Oemplus:
                    ret = USAGE_PAGE_KEY;
                    usageId = 0x2E;
                    break;
                // Unlisted keys leave ret at -1 and usageId untouched.
                default:
                    break;

            }

            return ret;
        }

        /// <summary>
        /// Finds a display name for a usage id by a linear scan of usage_id_str_list, returning the
        /// text of the first matching entry, or an empty string when none matches. The page is not
        /// an input, so the caller must make sure the id comes from the keyboard page. For example,
        /// 0x04 gives "A" whatever page it came from.
        /// </summary>
        public static string GetKeyString(byte usageId)
        {
            int index = 0;
            // The table is not sorted by id (F13 to F24 sit before 0x46), so the scan goes until
            // the first match or the end; a binary search would first need the array sorted.
            for (;index < usage_id_str_list.Length;index++)
            {
                if (usage_id_str_list[index].usageId == usageId)
                {
                    // Stopping at the first hit makes array order settle duplicate ids: 0xE2
                    // returns "Left Alt", 0x53 "Num Lock", 0x32 "#", 0x31 "\\" and 0x87
                    // "Braziliankey1".
                    break;
                }
            }
            // index equals Length only when the loop ran to the end without a match.
            if (index < usage_id_str_list.Length)
            {
                return usage_id_str_list[index].str;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Pairs one byte usage id with its display text; usage_id_str_list is made of these
        /// entries.
        /// </summary>
        struct LIST_KEY_STRING_PARAM
        {
            public byte usageId;
            public string str;

            /// <summary>
            /// The first argument is stored as usageId and the second as the display text.
            /// </summary>
            public LIST_KEY_STRING_PARAM(byte value, string str)
            {
                this.usageId = value;
                this.str = str;
            }
        }
        /// <summary>
        /// Static table read only by GetKeyString. Several ids appear more than once with different
        /// names, and entries are neither sorted nor grouped by id, so inserting an entry ahead of
        /// an existing one with the same id changes what GetKeyString returns for that id.
        /// </summary>
        static LIST_KEY_STRING_PARAM[] usage_id_str_list =
            {
                new LIST_KEY_STRING_PARAM(0x04, "A"),
                new LIST_KEY_STRING_PARAM(0x05, "B"),
                new LIST_KEY_STRING_PARAM(0x06, "C"),
                new LIST_KEY_STRING_PARAM(0x07, "D"),
                new LIST_KEY_STRING_PARAM(0x08, "E"),
                new LIST_KEY_STRING_PARAM(0x09, "F"),
                new LIST_KEY_STRING_PARAM(0x0A, "G"),
                new LIST_KEY_STRING_PARAM(0x0B, "H"),
                new LIST_KEY_STRING_PARAM(0x0C, "I"),
                new LIST_KEY_STRING_PARAM(0x0D, "J"),
                new LIST_KEY_STRING_PARAM(0x0E, "K"),
                new LIST_KEY_STRING_PARAM(0x0F, "L"),
                new LIST_KEY_STRING_PARAM(0x10, "M"),
                new LIST_KEY_STRING_PARAM(0x11, "N"),
                new LIST_KEY_STRING_PARAM(0x12, "O"),
                new LIST_KEY_STRING_PARAM(0x13, "P"),
                new LIST_KEY_STRING_PARAM(0x14, "Q"),
                new LIST_KEY_STRING_PARAM(0x15, "R"),
                new LIST_KEY_STRING_PARAM(0x16, "S"),
                new LIST_KEY_STRING_PARAM(0x17, "T"),
                new LIST_KEY_STRING_PARAM(0x18, "U"),
                new LIST_KEY_STRING_PARAM(0x19, "V"),
                new LIST_KEY_STRING_PARAM(0x1A, "W"),
                new LIST_KEY_STRING_PARAM(0x1B, "X"),
                new LIST_KEY_STRING_PARAM(0x1C, "Y"),
                new LIST_KEY_STRING_PARAM(0x1D, "Z"),
                new LIST_KEY_STRING_PARAM(0x1E, "1"),
                new LIST_KEY_STRING_PARAM(0x1F, "2"),
                new LIST_KEY_STRING_PARAM(0x20, "3"),
                new LIST_KEY_STRING_PARAM(0x21, "4"),
                new LIST_KEY_STRING_PARAM(0x22, "5"),
                new LIST_KEY_STRING_PARAM(0x23, "6"),
                new LIST_KEY_STRING_PARAM(0x24, "7"),
                new LIST_KEY_STRING_PARAM(0x25, "8"),
                new LIST_KEY_STRING_PARAM(0x26, "9"),
                new LIST_KEY_STRING_PARAM(0x27, "0"),
                new LIST_KEY_STRING_PARAM(0x28, "Enter"),//40
                new LIST_KEY_STRING_PARAM(0x29, "Esc"),
                new LIST_KEY_STRING_PARAM(0x2A, "Backspace"),
                new LIST_KEY_STRING_PARAM(0x2B, "Tab"),
                new LIST_KEY_STRING_PARAM(0x2C, "Space"),
                new LIST_KEY_STRING_PARAM(0x2D, "-"),
                new LIST_KEY_STRING_PARAM(0x2E, "="),
                new LIST_KEY_STRING_PARAM(0x2F, "["),
                new LIST_KEY_STRING_PARAM(0x30, "]"),
                new LIST_KEY_STRING_PARAM(0x31, "\\"),
                new LIST_KEY_STRING_PARAM(0x32, "#"),
                new LIST_KEY_STRING_PARAM(0x33, ";"),
                new LIST_KEY_STRING_PARAM(0x34, "'"),
                new LIST_KEY_STRING_PARAM(0x35, "`"),
                new LIST_KEY_STRING_PARAM(0x36, ","),
                new LIST_KEY_STRING_PARAM(0x37, "."),
                new LIST_KEY_STRING_PARAM(0x38, "/"),
                new LIST_KEY_STRING_PARAM(0x39, "Caps lock"),
                new LIST_KEY_STRING_PARAM(0x3A, "F1"),
                new LIST_KEY_STRING_PARAM(0x3B, "F2"),
                new LIST_KEY_STRING_PARAM(0x3C, "F3"),
                new LIST_KEY_STRING_PARAM(0x3D, "F4"),
                new LIST_KEY_STRING_PARAM(0x3E, "F5"),
                new LIST_KEY_STRING_PARAM(0x3F, "F6"),
                new LIST_KEY_STRING_PARAM(0x40, "F7"),
                new LIST_KEY_STRING_PARAM(0x41, "F8"),
                new LIST_KEY_STRING_PARAM(0x42, "F9"),
                new LIST_KEY_STRING_PARAM(0x43, "F10"),
                new LIST_KEY_STRING_PARAM(0x44, "F11"),
                new LIST_KEY_STRING_PARAM(0x45, "F12"),
                new LIST_KEY_STRING_PARAM(0x68, "F13"),
                new LIST_KEY_STRING_PARAM(0x69, "F14"),
                new LIST_KEY_STRING_PARAM(0x6A, "F15"),
                new LIST_KEY_STRING_PARAM(0x6B, "F16"),
                new LIST_KEY_STRING_PARAM(0x6C, "F17"),
                new LIST_KEY_STRING_PARAM(0x6D, "F18"),
                new LIST_KEY_STRING_PARAM(0x6E, "F19"),
                new LIST_KEY_STRING_PARAM(0x6F, "F20"),
                new LIST_KEY_STRING_PARAM(0x70, "F21"),
                new LIST_KEY_STRING_PARAM(0x71, "F22"),
                new LIST_KEY_STRING_PARAM(0x72, "F23"),
                new LIST_KEY_STRING_PARAM(0x73, "F24"),
                new LIST_KEY_STRING_PARAM(0x46, "PrintScreen"),
                new LIST_KEY_STRING_PARAM(0x47, "Scroll Lock"),
                new LIST_KEY_STRING_PARAM(0x48, "Pause Break"),
                new LIST_KEY_STRING_PARAM(0x49, "Insert"),
                new LIST_KEY_STRING_PARAM(0x4a, "Home"),
                new LIST_KEY_STRING_PARAM(0x4b, "Page Up"),
                new LIST_KEY_STRING_PARAM(0x4e, "Page Down"),
                new LIST_KEY_STRING_PARAM(0x4c, "Delete"),
                new LIST_KEY_STRING_PARAM(0x4d, "End"),
                new LIST_KEY_STRING_PARAM(0x4f, "Right"),
                new LIST_KEY_STRING_PARAM(0x50, "Left"),
                new LIST_KEY_STRING_PARAM(0x51, "Down"),
                new LIST_KEY_STRING_PARAM(0x52, "Up"),
                new LIST_KEY_STRING_PARAM(0x65, "Menu"), //101
                new LIST_KEY_STRING_PARAM(0xE0, "Left Ctrl"),//224
                new LIST_KEY_STRING_PARAM(0xE1, "Left Shift"),
                new LIST_KEY_STRING_PARAM(0xE2, "Left Alt"),
                new LIST_KEY_STRING_PARAM(0xE2, "LOption"),
                new LIST_KEY_STRING_PARAM(0xE3, "Left Win"),
                new LIST_KEY_STRING_PARAM(0xE3, "LCommand"),
                new LIST_KEY_STRING_PARAM(0xE4, "Right Ctrl"),
                new LIST_KEY_STRING_PARAM(0xE5, "Right Shift"),
                new LIST_KEY_STRING_PARAM(0xE6, "Right Alt"),
                new LIST_KEY_STRING_PARAM(0xE6, "ROption"),
                new LIST_KEY_STRING_PARAM(0xE7, "Right Win"),
                new LIST_KEY_STRING_PARAM(0xE7, "RCommand"),
                new LIST_KEY_STRING_PARAM(0x7F, "KBMute"),
                new LIST_KEY_STRING_PARAM(0x80, "KBVolume up"),
                new LIST_KEY_STRING_PARAM(0x81, "KBVolume down"),
                new LIST_KEY_STRING_PARAM(0x82, "LockCapslock"),
                new LIST_KEY_STRING_PARAM(0x83, "LockNumlock"),
                new LIST_KEY_STRING_PARAM(0x84, "LockScrolllock"),
                new LIST_KEY_STRING_PARAM(0x53, "Num Lock"),
                new LIST_KEY_STRING_PARAM(0x53, "Clear"),
                new LIST_KEY_STRING_PARAM(0x54, "Num /"),
                new LIST_KEY_STRING_PARAM(0x55, "Num *"),
                new LIST_KEY_STRING_PARAM(0x56, "Num -"),
                new LIST_KEY_STRING_PARAM(0x57, "Num +"),
                new LIST_KEY_STRING_PARAM(0x58, "Num Enter"),
                new LIST_KEY_STRING_PARAM(0x59, "Num 1"),
                new LIST_KEY_STRING_PARAM(0x5A, "Num 2"),
                new LIST_KEY_STRING_PARAM(0x5B, "Num 3"),
                new LIST_KEY_STRING_PARAM(0x5C, "Num 4"),
                new LIST_KEY_STRING_PARAM(0x5D, "Num 5"),
                new LIST_KEY_STRING_PARAM(0x5E, "Num 6"),
                new LIST_KEY_STRING_PARAM(0x5F, "Num 7"),
                new LIST_KEY_STRING_PARAM(0x60, "Num 8"),
                new LIST_KEY_STRING_PARAM(0x61, "Num 9 "),
                new LIST_KEY_STRING_PARAM(0x62, "Num 0"),
                new LIST_KEY_STRING_PARAM(0x63, "Num ."),
                new LIST_KEY_STRING_PARAM(0x67, "Num ="),
                new LIST_KEY_STRING_PARAM(0x0, "No key"),
                new LIST_KEY_STRING_PARAM(0x87, "Braziliankey1"),
                new LIST_KEY_STRING_PARAM(0x85, "Braziliankey2"),
                new LIST_KEY_STRING_PARAM(0x32, "Europeankey1"),
                new LIST_KEY_STRING_PARAM(0x64, "Europeankey2"),
                new LIST_KEY_STRING_PARAM(0x89, "Japanesekey1"),
                new LIST_KEY_STRING_PARAM(0x87, "Japanesekey2"),
                new LIST_KEY_STRING_PARAM(0x8B, "Japanesekey3"),
                new LIST_KEY_STRING_PARAM(0x8A, "Japanesekey4"),
                new LIST_KEY_STRING_PARAM(0x88, "Japanesekey5"),
                new LIST_KEY_STRING_PARAM(0x8C, "PC9800keypad,"),
                new LIST_KEY_STRING_PARAM(0x90, "Koreankey1"),
                new LIST_KEY_STRING_PARAM(0x91, "Koreankey2"),
                new LIST_KEY_STRING_PARAM(0x92, "Katakana"),
                new LIST_KEY_STRING_PARAM(0x93, "Hiagana"),
                new LIST_KEY_STRING_PARAM(0x31, "U.S.key1"),
                
        };

        /// <summary>
        /// Builds an instance that holds nothing, since every other member of the class is static.
        /// </summary>
        public KeysOperator()
        {
        }
    }
}
