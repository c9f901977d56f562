/*
 * Names keyboard keys by numeric code: letters, digits, control and function keys, editing and
 * arrow keys, keypad, sound and locking keys, modifiers and regional keys, numbered as in the USB
 * HID keyboard usage table. Several names share one value, so a name always gives one code but a
 * code can map back to more than one name.
 */
namespace MileVo
{
    public enum HidScanKeys
    {
        /// <summary>
        /// Letters run consecutively, so KEY_a + n is the nth following letter: KEY_a + 2 is 0x06,
        /// KEY_c.
        /// </summary>
        KEY_a = 0x04,
        KEY_b = 0x05,
        KEY_c = 0x06,
        KEY_d = 0x07,
        KEY_e = 0x08,
        KEY_f = 0x09,
        KEY_g = 0x0a,
        KEY_h = 0x0b,
        KEY_i = 0x0c,
        KEY_j = 0x0d,
        KEY_k = 0x0e,
        KEY_l = 0x0f,
        KEY_m = 0x10,
        KEY_n = 0x11,
        KEY_o = 0x12,
        KEY_p = 0x13,
        KEY_q = 0x14,
        KEY_r = 0x15,
        KEY_s = 0x16,
        KEY_t = 0x17,
        KEY_u = 0x18,
        KEY_v = 0x19,
        KEY_w = 0x1a,
        KEY_x = 0x1b,
        KEY_y = 0x1c,
        KEY_z = 0x1d,
        /// <summary>
        /// Digits start at 1: value - KEY_1 + 1 gives the digit for KEY_1 to KEY_9, while KEY_0 at
        /// 0x27 comes after KEY_9 and would give 10.
        /// </summary>
        KEY_1 = 0x1e,
        KEY_2 = 0x1f,
        KEY_3 = 0x20,
        KEY_4 = 0x21,
        KEY_5 = 0x22,
        KEY_6 = 0x23,
        KEY_7 = 0x24,
        KEY_8 = 0x25,
        KEY_9 = 0x26,
        KEY_0 = 0x27,
        KEY_RTN = 0x28,
        KEY_ESC = 0x29,
        KEY_BSP = 0x2a,
        KEY_TAB = 0x2b,
        KEY_SPC = 0x2c,
        KEY_MIS = 0x2d,
        KEY_EQU = 0x2e,
        KEY_OQO = 0x2f,
        KEY_EQO = 0x30,
        KEY_BSL = 0x31,
        KEY_NUP = 0x32,
        KEY_COL = 0x33,
        KEY_CC = 0x34,
        KEY_TIL = 0x35,
        KEY_CMA = 0x36,
        KEY_DOT = 0x37,
        KEY_SL = 0x38,
        KEY_CAP = 0x39,
        KEY_F1 = 0x3a,
        KEY_F2 = 0x3b,
        KEY_F3 = 0x3c,
        KEY_F4 = 0x3d,
        KEY_F5 = 0x3e,
        KEY_F6 = 0x3f,
        KEY_F7 = 0x40,
        KEY_F8 = 0x41,
        KEY_F9 = 0x42,
        KEY_F10 = 0x43,
        KEY_F11 = 0x44,
        KEY_F12 = 0x45,
        /// <summary>
        /// F13 to F24 do not follow F12 (0x45) but start at 0x68, so counting up from KEY_F1 holds
        /// only through F12.
        /// </summary>
        KEY_F13 = 0x68,
        KEY_F14 = 0x69,
        KEY_F15 = 0x6a,
        KEY_F16 = 0x6b,
        KEY_F17 = 0x6c,
        KEY_F18 = 0x6d,
        KEY_F19 = 0x6e,
        KEY_F20 = 0x6f,
        KEY_F21 = 0x70,
        KEY_F22 = 0x71,
        KEY_F23 = 0x72,
        KEY_F24 = 0x73,
        KEY_PSC = 0x46,
        KEY_SLK = 0x47,
        KEY_PSE = 0x48,
        KEY_INS = 0x49,
        KEY_HOME = 0x4a,
        KEY_PUP = 0x4b,
        KEY_PDN = 0x4e,
        KEY_DEL = 0x4c,
        KEY_END = 0x4d,
        KEY_RA = 0x4f,
        KEY_LA = 0x50,
        KEY_DA = 0x51,
        KEY_UA = 0x52,
        KEY_APP = 0x65,
        /// <summary>
        /// Modifiers fill 0xE0 to 0xE7, left keys then right keys in the same order, so right =
        /// left + 4: KEY_LSHFT 0xE1 gives KEY_RSHFT 0xE5.
        /// </summary>
        KEY_LCTRL = 0xe0,
        KEY_LSHFT = 0xe1,
        KEY_LALT = 0xe2,
        /// <summary>
        /// Aliases such as KEY_LOPT share a value with another member, and ToString on that value
        /// may return either name, so compare values rather than names.
        /// </summary>
        KEY_LOPT = 0xe2,    // Mac Option
        KEY_LWIN = 0xe3,
        KEY_LCMD = 0xe3,    // Mac Command
        KEY_RCTRL = 0xe4,
        KEY_RSHFT = 0xe5,
        KEY_RALT = 0xe6,
        KEY_ROPT = 0xe6,    // Mac Option
        KEY_RWIN = 0xe7,
        KEY_RCMD = 0xe7,    // Mac Command
        KEY_SOUND_OFF = 0x7f,
        KEY_VOLUME_UP = 0x80,
        KEY_VOLUME_DOWN = 0x81,
        KEY_LOCKING_CAPS = 0x82,
        KEY_LOCKING_NUM = 0x83,
        KEY_LOCKING_SCRL = 0x84,

        PAD_NUM = 0x53,
        PAD_CLR = 0x53,     // Mac
        PAD_SL = 0x54,
        PAD_MUL = 0x55,
        PAD_SUB = 0x56,
        PAD_PLUS = 0x57,
        PAD_ENT = 0x58,
        PAD_1 = 0x59,
        PAD_2 = 0x5a,
        PAD_3 = 0x5b,
        PAD_4 = 0x5c,
        PAD_5 = 0x5d,
        PAD_6 = 0x5e,
        PAD_7 = 0x5f,
        PAD_8 = 0x60,
        PAD_9 = 0x61,
        PAD_0 = 0x62,
        PAD_DEL = 0x63,
        PAD_EQU = 0x67,
        /// <summary>
        /// NOKEY is 0, which is also the default value of an unset field or array element of this
        /// type.
        /// </summary>
        NOKEY = 0x00,

        KEY_BZ1 = 0x87,         //Backslash / Backquote (Brazil)
        KEY_BZ2 = 0x85,         //Backquote (Brazil / Brazilian Portuguese)
        /// <summary>
        /// Regional members reuse codes: KEY_EU1 equals KEY_NUP, KEY_US1 equals KEY_BSL and KEY_BZ1
        /// equals KEY_JP2, so a switch cannot hold case labels for both names of a pair.
        /// </summary>
        KEY_EU1 = 0x32,         //Backslash / Backquote (Europe 1)
        KEY_EU2 = 0x64,         //Backquote (Europe 2)
        KEY_JP1 = 0x89,         //Yen (Japan)
        KEY_JP2 = 0x87,         //KatakanaHiraganaRomaji (Japan)
        KEY_JP3 = 0x8b,         //Henkan (Japan)
        KEY_JP4 = 0x8a,         //Muhenkan (Japan)
        KEY_JP5 = 0x88,         //KanaRomaji (Japan)
        KEY_P9800 = 0x8c,       //PC98 (Japan)
        KEY_KR1 = 0x90,         //Hangeul / Hanja (Korea)
        KEY_KR2 = 0x91,         //Hangeul
        KEY_KATAKANA = 0x92,    //Katakana
        KEY_HIRGANA = 0x93,     //Hiragana
        KEY_US1 = 0x31,         //US Backslash or US Backquote (US)
    }
}
