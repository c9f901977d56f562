/*
 * Declares shared numeric vocabularies: HID consumer usage codes, button function identifiers,
 * Windows media virtual-key codes, extended function kinds and device check outcomes. Every member
 * has an explicit value, so reordering members leaves the numbers unchanged. Renumbering a member,
 * however, changes what any stored or compared integer means.
 */
namespace MileVo
{
    /// <summary>
    /// Values are usage IDs from the USB HID Consumer page. Several exceed 0xFF, such as
    /// WWW_FAVORITES at 0x022A, so they need at least 16 bits and would not fit in a byte.
    /// </summary>
    public enum HidConsumerKeys : int
    {
        SCREEN_BRIGHT = 0x006F,
        SCREEN_DIM = 0x0070,
        NEXT_TRACK = 0x00B5,
        PREV_TRACK = 0x00B6,
        MEDIA_STOP = 0x00B7,
        MEDIA_EJECT = 0x00B8,
        PLAY_PAUSE = 0x00CD,
        MEDIA_MUTE = 0x00E2,
        VOL_UP = 0x00E9,
        VOL_DOWN = 0x00EA,
        BASS_BOOST = 0x00E5,
        LOUDNESS = 0x00E7,
        BASS_UP = 0x0152,
        BASS_DOWN = 0x0153,
        TREBLE_UP = 0x0154,
        TREBLE_DOWN = 0x0155,
        MEDIA_SELECT = 0x0183,
        MAIL = 0x018A,
        CALCULATOR = 0x0192,
        MY_COMPUTER = 0x0194,
        WWW_SEARCH = 0x0221,
        WWW_HOME = 0x0223,
        WWW_BACK = 0x0224,
        WWW_FORWARD = 0x0225,
        WWW_STOP = 0x0226,
        WWW_REFRESH = 0x0227,
        WWW_FAVORITES = 0x022A,
    }

    /// <summary>
    /// Numbering runs from 0 to 48 with 9 unused, then jumps to 64, 96 and 112 through 115. Casting
    /// the integer 9 to this enum gives a value with no name.
    /// </summary>
    public enum FUNCTION_ID : int
    {
        Off = 0,
        MouseButton = 1,
        DoubleClick = 2,
        TurboButton = 3,
        Wheel = 4,
        TurboWheel = 5,
        CombineKey = 6,
        PowerKeys = 7,
        MediaKeys = 8,
        VendorKey = 10,
        TurboKey = 11,
        MacroType1 = 12,
        MacroType2 = 13,
        MacroType3 = 14,
        MacroType4 = 15,
        DpiStageUp = 16,
        DpiStageDown = 17,
        DpiStageN = 18,
        DpiStageCycleUp = 19,
        DpiStageCycleDown = 20,
        DpiOTF1 = 21,
        DpiOTF2 = 22,
        ProfileUp = 23,
        ProfileDown = 24,
        ProfileN = 25,
        ProfileCycleUp = 26,
        ProfileCycleDown = 27,
        BrightnessUp = 28,
        BrightnessDown = 29,
        LightingMode = 30,
        Cursor = 31,
        TurboCursor = 32,
        CursorLineMode = 33,
        HorizontalWheel = 34,
        CursorWheelMode = 35,
        CursorGestureMode = 36,
        CombineMouseKey = 37,
        TurboHorizontalWheel = 38,
        DialRotation = 39,
        DialButton = 40,
        BlueToothPair = 41,
        WirelessPair = 42,
        BrightnessCycleUp = 43,
        SettingReset = 44,
        WinMacSwitch = 45,
        ShowBatteryLevel = 46,
        LockWin = 47,
        LingtingSpeed = 48,

        Controller = 64,
        Digitizer = 96,
        /// <summary>
        /// Here program and website are 112 and 113, but EXTEND_FUNCTION gives the same names 0 and
        /// 1, so casting an integer from one enum to the other does not keep the name.
        /// </summary>
        program = 112,
        website = 113,
        text = 114,
        focus = 115,
    };

    /// <summary>
    /// Windows virtual-key codes of the media keys.
    /// </summary>
    public enum MEDIA_KEY_CODE : byte
    {
        /// <summary>
        /// The codes run contiguously from 0xAD to 0xB3, so one range test covers all seven. The
        /// same actions have different numbers in HidConsumerKeys; mute, for example, is 0xAD here
        /// and 0xE2 there.
        /// </summary>
        VK_VOLUME_MUTE = 0xAD,
        VK_VOLUME_DOWN = 0xAE,
        VK_VOLUME_UP = 0xAF,
        VK_MEDIA_NEXT_TRACK = 0xB0,
        VK_MEDIA_PREV_TRACK = 0xB1,
        VK_MEDIA_STOP = 0xB2,
        VK_MEDIA_PLAY_PAUSE = 0xB3,
    };

    public enum EXTEND_FUNCTION : int
    {
        /// <summary>
        /// program is 0, the default value of this enum, so an unassigned EXTEND_FUNCTION reads as
        /// program.
        /// </summary>
        program = 0,
        website = 1,
    };

    public enum CHECK_RESULT : int
    {
        /// <summary>
        /// NoDevice is 0, the default value of the enum, so an unassigned CHECK_RESULT field reads
        /// as NoDevice.
        /// </summary>
        NoDevice = 0,
        DeviceReady = 1,
        MultyDevice = 2,
        NeedAssign = 3,
        DeviceAssigned = 4
    };
}
