/*
 * Defines the two enums that the language helper keys on. LanguageIndex picks which per-language
 * theme dictionary is loaded, and LangKey names each translatable string. Language uses both
 * through their member names rather than their numbers: it builds the dictionary path from a
 * LanguageIndex name and the lookup key from a LangKey name.
 */
namespace LangLibrary
{

    /// <summary>
    /// The names EN, CN and JP become the dictionary file name, so JP loads Themes/JP.xaml and
    /// renaming a member changes which file is loaded. NONE sits at 255, the top of the byte range,
    /// and has no display name in Language, so asking for its name fails.
    /// </summary>
    public enum LanguageIndex : byte
    {
        EN = 0,
        CN = 1,
        JP = 2,
        NONE = byte.MaxValue
    }

    /// <summary>
    /// LangKey Resource Key
    /// </summary>
    public enum LangKey
    {
        /// <summary>
        /// Null is -1, so OK gets 0 and each later member counts up by one. The lookup key is
        /// "LangKey." plus the member name, for example "LangKey.OK", so renaming a member needs
        /// the same rename in every language dictionary.
        /// </summary>
        Null = -1,
        OK,
        Cancel,
        Open,
        Help,
        Minimize,
        Maximize,
        Close,
        Exit,
        //Mouse Function
        LeftClick,
        RightClick,
        MiddleClick,
        DoubleClick,
        Forward,
        Backward,
        ScrollUp,
        ScrollDown,
        Default,
        Disable,
        UserDefinedKeys,
        MouseFunction,
        StartProgram,
        MultiMediaPlayer,
        WinSystemFunction,
        TextInput,

        // HomePage
        UserConfiguration,
        Apply,
        ResetToFactoryDefault,
        Save,
        // AboutPage
        OpenWebpage,
        WinShortcutKey,

        SelectUserConfiguration,
        //Common
        MouseLeft,
        MouseRight,
        MouseMiddle,
        ScrollLeft,
        ScrollRight,
        Previous,
        Next,
        PlayPause,
        Stop,
        Mute,
        VolumeUp,
        VolumeDown,
        Calculator,
        OpenCalculator,
        MyComputer,
        PreviousConfiguration,
        NextConfiguration,
        ProfileCycleUp,
        ProfileCycleDown,


        ProfileSetting,
        ProfileNew,
        Delete,
        Rename,
        Copy,

        Import,
        Export,
        Language,
        ModeSelection,
        ModelSelection,
        Cut,
        Paste,
        New,
        SelectAll,
        WindowClose,
        WindowMaximize,
        WindowMinimize,
        Recover,
        Unmake,
        Refresh,
        SwitchToRightPage,
        SwitchToLeftPage,
        CloseCurrentPage,
        WindowsNotificationCentre,
        OpenTaskView,
        ShowDesktop,

        ResourceManager,
        LockWindows,

        Version, 

        CloseTips,
        NoDevice,

        ClickCount, 

        TimedReminder, 
        FatigueReminder,
        TotalClicksReminder, 
        On, 
        Off, 
        Time, 

        LeftClickCount,
        RightClickCount,
        GotIt,
        DefaultTimedReminder,
        TimedReminderSetting,
        ReminderText1,
        ReminderText2,
        ReminderText3,
        NoRemind,
        StartupAuto,
        Hour,

        Minute,
        Times,
        FloatAlarm,
        FloatAlarmOn,
        LeftButton,
        RightButton,
        Hidden,

        // Button positions of the mouse models
        TOP_LEFT,
        TOP_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_RIGHT,
        LEFT,
        Toast_MessageCloseMouse,
        Toast_MessageProductName
    }
}
