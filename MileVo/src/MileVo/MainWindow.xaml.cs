/*
 * Drives the main window of a mouse configuration tool: it remaps each button of the detected
 * mouse in the selected profile, counts left and right clicks per hour, and raises timed, fatigue
 * and total-click reminders. WndProc receives raw input and passes each mouse button change
 * through the selected profile's button entry to RawInputHook. It adds click counts to
 * MouseClickCount and to the Global.MouseClickData table behind the chart, and forwards other
 * records to ParseKeyboardData. Device plug and unplug messages and Global's DeviceChanged event
 * re-check the product and rebuild the button canvas. Editing runs from a button checkbox on the
 * canvas to a function chosen in lvMenu and then to btnApply, which writes the profile entry and
 * saves it through the current product.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.Win32;
using BRIVOLOR_Plus;
using System.Windows.Forms.DataVisualization.Charting;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using Keys = System.Windows.Forms.Keys;
using LangLibrary;

namespace MileVo
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Signature of the handlers chained on rawInputKbdMessage; WndProc invokes it with each
        /// raw input record that carries no mouse-button change.
        /// </summary>
        public delegate IntPtr RawInputKbdMessageEvent(RIDevice device);

        /// <summary>
        /// Standard Windows message ids compared in WndProc, which reacts to WM_INPUT,
        /// WM_DEVICECHANGE and WM_HOTKEY.
        /// </summary>
        public const int WM_INPUT = 0x00FF;
        /// <summary>
        /// Ids from 0x8000 upward lie in the range Windows leaves for application-defined messages
        /// (WM_APP and above).
        /// </summary>
        public const int WM_HOOK_KB = 0x8001;
        public const int WM_HOOK_MOUSE_BUTTON = 0x8002;
        public const int WM_HOOK_MOUSE_WHEEL = 0x8003;
        public const int WM_HOOK_MOUSE_TRACE = 0x8004;
        public const int WM_QUERYENDSESSION = 0x0011;
        public const int WM_DEVICECHANGE = 0x0219;
        public const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// Window handle captured in MainWindow_SourceInitialized; static so device notification,
        /// hot-key blocking and OnClosing all use the same handle. It is zero until the source is
        /// initialized.
        /// </summary>
        public static IntPtr hwnd;
        /// <summary>
        /// State carried between VirtualKeyCorrection calls: set when an E1-prefixed Ctrl starts a
        /// Pause sequence so the NumLock code that follows is dropped, and cleared by that
        /// NumLock's key-up.
        /// </summary>
        private static bool isPauseKey = false;

        /// <summary>
        /// High-precision start mark of the current timed-reminder interval; TimerUp measures
        /// elapsed milliseconds from it and resets it whenever the reminder is inactive or has just
        /// been shown.
        /// </summary>
        private long _reminderTimeStart;

        /// <summary>
        /// One-second timer created in MainWindow_Loaded; holding it in a property keeps the
        /// System.Threading.Timer referenced, so it is not collected while the window lives.
        /// </summary>
        private Timer _reminderTimer
        {
            get;
            set;
        }

        /// <summary>
        /// Set by an Alt key-down in OnKeyDownHandler and cleared by any other key-down, so F4 is
        /// treated as Alt+F4 only when the last key-down seen was Alt.
        /// </summary>
        private bool AltKeyDown;
        /// <summary>
        /// Tray icon created lazily by InitialTray and reused afterwards; it is shown while the
        /// window is hidden and hidden again by every restore path.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon = null;
        /// <summary>
        /// Multicast hook for non-mouse raw input; RawInputProc is added on Loaded and removed on
        /// Unloaded, and WndProc checks it for null before invoking.
        /// </summary>
        public static RawInputKbdMessageEvent rawInputKbdMessage = null;
        /// <summary>
        /// Backing object of the program and web-page radio buttons; its Mode decides which input
        /// btnApply reads for the StartProgram function.
        /// </summary>
        private ExtendFunction extend = new ExtendFunction();
        // 必须运行在DeviceExist中，否则若开始运行时无设备，则_currentProduct仍旧为null，高级功能不可用
        private CHECK_RESULT CheckResult;
        /// <summary>
        /// Index of the button checkbox selected on the canvas, or -1 when none is; btnApply uses
        /// it to pick the profile entry to edit.
        /// </summary>
        private int currentButtonId = -1;
        /// <summary>
        /// Counters are static and survive language changes: LanguageChanged copies them into a
        /// freshly built table, and WndProc increments slots 0 and 1 for the current hour.
        /// </summary>
        public static int[,] MouseClickCount = new int[24, 5];//第一个表示小时，第二个表示按键（0左键点击，1右键点击）

        /// <summary>
        /// Reminder controls filled in InitWindow and indexed by the sender's Tag, the same 0–2
        /// slot used for ReminderFlag bits and ReminderText columns.
        /// </summary>
        private TextBox[] _reminderTextBox = new TextBox[3];
        private Button[] _reminderOKButton = new Button[3];
        private Button[] _reminderCancelButton = new Button[3];
        /// <summary>
        /// Previous reminder text per language row and reminder slot; btnReminderOK stores the
        /// replaced text here and btnReminderCancel restores it, so one step can be undone.
        /// </summary>
        private static string[,] _reminderTextBackup = new string[3, 3];

        /// <summary>
        /// Guard for TimerUp: it holds one entry while the timed-reminder dialog is open, so timer
        /// ticks that overlap on other pool threads do not open a second dialog.
        /// </summary>
        private Queue<bool> _queueReminder = new Queue<bool>();

        /// <summary>
        /// A device counts as ready whenever Global.currentProduct is set; this gates the close
        /// confirmation, the raw-input hook status and the editing controls.
        /// </summary>
        private bool IsDeviceOk
        {
            get
            {
                return Global.currentProduct != null;
            }
        }

        /// <summary>
        /// Usage ids of the keys currently held while a shortcut is recorded in tbKbdKey, in press
        /// order; ParseKeyboardData caps it at four entries.
        /// </summary>
        private ObservableCollection<int> recordKeys = new ObservableCollection<int>();

        /// <summary>
        /// Order of the lvMenu entries: each value equals the list index read by btnApply and
        /// SetFunctionController. TimedReminderSetting has no entry in the list LanguageChanged
        /// builds.
        /// </summary>
        private enum FUNCTION_MENU
        {
            Default = 0,
            Disable,
            KeyboardFunction,
            MouseFunction,
            StartProgram,
            MultiMediaPlayer,
            WinSystemFunction,
            TextInput,
            UserConfiguration,
            TimedReminderSetting,
        }

        /// <summary>
        /// Localized texts shown in lvMenu; rebuilt by LanguageChanged and bound to lvMenu only
        /// while a mouse button is selected on the canvas.
        /// </summary>
        List<string> listMenu = new List<string>();

        /// <summary>
        /// InitWindow needs the named controls created by InitializeComponent and runs before
        /// Loaded; the HWND exists only later, so native registration waits for SourceInitialized.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            InitWindow();
            SourceInitialized += MainWindow_SourceInitialized;
            this.Loaded += MainWindow_Loaded;
            this.Unloaded += MainWindow_Unloaded;
        }

        /// <summary>
        /// Finishes setup once the visual tree exists: optional start in the tray, drag-to-move,
        /// event wiring undone in MainWindow_Unloaded, the floating alarm window, an assignment
        /// dialog if the device needs one, and finally the reminder timer.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Starting with -min on the command line sends the window to the tray right away.
            if (Global.CmdLine.Contains("-min"))
            {
                InitialTray();
            }

            // Pressing the left button anywhere on the window drags it.
            this.MouseDown += (x, y) =>
            {
                if (y.LeftButton == MouseButtonState.Pressed) { DragMove(); }
            };
            // Sets the function panel for the current lvMenu selection, then builds every
            // localized list, the click table and the button labels.
            SetFunctionController();
            LanguageChanged();
            chkbReminder1.Checked += ChkbReminder_CheckChanged;
            chkbReminder1.Unchecked += ChkbReminder_CheckChanged;
            chkbReminder2.Checked += ChkbReminder_CheckChanged;
            chkbReminder2.Unchecked += ChkbReminder_CheckChanged;
            chkbReminder3.Checked += ChkbReminder_CheckChanged;
            chkbReminder3.Unchecked += ChkbReminder_CheckChanged;
            tbHours.PreviewTextInput += TbHours_PreviewTextInput;
            tbHours.LostFocus += TbInterval_LostFocus;
            tbMinutes.PreviewTextInput += TbMinutes_PreviewTextInput;
            tbMinutes.LostFocus += TbInterval_LostFocus;
            tbFatigueReminder.PreviewTextInput += TbFatigueReminder_PreviewTextInput;
            tbFatigueReminder.LostFocus += TbFatigueReminder_LostFocus;
            tbTotalClicksReminder.PreviewTextInput += TbTotalClicksReminder_PreviewTextInput;
            tbTotalClicksReminder.LostFocus += TbTotalClicksReminder_LostFocus;
            this.StateChanged += MainWindow_StateChanged;
            this.PreviewKeyDown += OnKeyDownHandler;
            Global.LanguageChanged += LanguageChanged;
            Global.ProductSelectChanged += ProductSelectChanged;
            Global.DeviceChanged += DeviceChanged;
            cmbbProfile.SelectionChanged += cmbbProfile_SelectionChanged;
            // Keyboard records from WndProc reach ParseKeyboardData through this chain.
            rawInputKbdMessage += RawInputProc;

            // The floating alarm window is shown first, then placed and made visible or hidden
            // from the saved settings.
            Global.FloatAlarm = new WndFloatAlarm(this);
            Global.FloatAlarm.Show();
            Global.FloatAlarm.SetPosition(Global.AlarmPosition);
            Global.FloatAlarm.SetVisible(Global.IsFloatAlarmOn);

            // If the device must be assigned, the main window stays hidden while the modal
            // SettingWindow is open; afterwards CheckResult becomes MultyDevice, one of the two
            // results TimerUp accepts.
            if (CheckResult == CHECK_RESULT.NeedAssign)
            {
                Visibility = Visibility.Hidden;
                SettingWindow s = new SettingWindow(this, CheckResult);
                s.ShowDialog();
                CheckResult = CHECK_RESULT.MultyDevice;
                Visibility = Visibility.Visible;
            }
            // The timer starts only after any assignment dialog has closed; first tick after one
            // second, then every second, each on a thread-pool thread.
            _reminderTimer = new Timer(TimerUp, null, 1000, 1000); // Timer开启
            // The first timed-reminder interval counts from load time.
            HighPrecisionTimer.GetCurrentTime(ref _reminderTimeStart);
        }

        /// <summary>
        /// Mirrors the subscriptions made in MainWindow_Loaded so the static Global events and
        /// rawInputKbdMessage stop calling into this window.
        /// </summary>
        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            chkbReminder1.Checked -= ChkbReminder_CheckChanged;
            chkbReminder1.Unchecked -= ChkbReminder_CheckChanged;
            chkbReminder2.Checked -= ChkbReminder_CheckChanged;
            chkbReminder2.Unchecked -= ChkbReminder_CheckChanged;
            chkbReminder3.Checked -= ChkbReminder_CheckChanged;
            chkbReminder3.Unchecked -= ChkbReminder_CheckChanged;
            tbHours.PreviewTextInput -= TbHours_PreviewTextInput;
            tbHours.LostFocus -= TbInterval_LostFocus;
            tbMinutes.PreviewTextInput -= TbMinutes_PreviewTextInput;
            tbMinutes.LostFocus -= TbInterval_LostFocus;
            tbFatigueReminder.PreviewTextInput -= TbFatigueReminder_PreviewTextInput;
            tbFatigueReminder.LostFocus -= TbFatigueReminder_LostFocus;
            tbTotalClicksReminder.PreviewTextInput -= TbTotalClicksReminder_PreviewTextInput;
            tbTotalClicksReminder.LostFocus -= TbTotalClicksReminder_LostFocus;
            this.StateChanged -= MainWindow_StateChanged;
            this.PreviewKeyDown -= OnKeyDownHandler;
            Global.LanguageChanged -= LanguageChanged;
            Global.ProductSelectChanged -= ProductSelectChanged;
            Global.DeviceChanged -= DeviceChanged;
            cmbbProfile.SelectionChanged -= cmbbProfile_SelectionChanged;
            rawInputKbdMessage -= RawInputProc;
        }

        /// <summary>
        /// Minimizing sends the window to the tray instead of the taskbar. Focus moves to lvMenu
        /// first, so an input box being edited loses focus and runs its LostFocus handler before
        /// the window is hidden.
        /// </summary>
        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized)
            {
                lvMenu.Focus();
                InitialTray();
            }
        }

        /// <summary>
        /// Runs once the Win32 window exists. The handle must be captured before HID device
        /// notification, the message hook and raw input are registered, since each of them targets
        /// hwnd.
        /// </summary>
        private void MainWindow_SourceInitialized(object sender, EventArgs e)
        {
            InitChart();
            // RawInputHook calls this back after a mapped button function runs; RawInputCallback
            // handles profile switching.
            RawInputHook.callbackFunc += RawInputCallback;
            WindowInteropHelper h = new WindowInteropHelper(this);
            hwnd = h.Handle;
            // Asks Windows to send WM_DEVICECHANGE for HID interface arrivals and removals to this
            // window.
            UsbHidCtrl.RegisterDevNotification(hwnd, UsbHidCtrl.GUID_DEVINTERFACE_HID);

            // Adds a message hook
            HwndSource hSource = HwndSource.FromHwnd(hwnd);
            // From here on WndProc sees every message of this window, including WM_INPUT and
            // WM_DEVICECHANGE.
            hSource.AddHook(new HwndSourceHook(WndProc));
            RawInputHook.RegisterRawInputHook(hwnd);  // 沒能找到更合宜的地方，因為main = App，main裡面的KeyDown和Closing也都造成很多問題，先這樣吧
            // Reports device presence to the hook right after registration.
            SetRawInputHookStatus();
        }

        /// <summary>
        /// Runs on a thread-pool thread once a second. The timed reminder counts only while a
        /// device is ready or a model sharing its USB identity is assigned, bit 0 of ReminderFlag
        /// is set and the interval is above zero. In every other case the start time is reset, so
        /// turning the reminder on starts a full interval from that moment.
        /// </summary>
        private void TimerUp(Object state)
        {
            if (CheckResult == CHECK_RESULT.DeviceReady || CheckResult == CHECK_RESULT.MultyDevice)
            {
                if ((Global.ReminderFlag & 0x01) == 0x01 && Global.ReminderInterVal > 0)
                {
                    // While any WndMessageBox is open the tick is skipped without touching the
                    // start mark, so the interval keeps running.
                    if (WndMessageBox.IsOpening) { return; }

                    int t = 0; // 单位：毫秒
                    // GetTimeCost stores the elapsed milliseconds since _reminderTimeStart in t.
                    HighPrecisionTimer.GetTimeCost(_reminderTimeStart, ref t, false);
                    // Integer division yields whole minutes: with an interval of 30 the dialog
                    // opens on the first tick at or after 1,800,000 ms.
                    if (t / 1000 / 60 >= Global.ReminderInterVal && _queueReminder.Count == 0)
                    {
                        // The entry is added before the blocking Invoke and removed after it, so a
                        // tick arriving on another pool thread while the dialog is open sees Count
                        // 1 and skips.
                        _queueReminder.Enqueue(true);
                        // Invoke blocks this pool thread until the modal dialog on the UI thread
                        // has closed.
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            new WndMessageBox(LangLibrary.Language.GetText(LangKey.TimedReminder), Global.ReminderText[(int)LangLibrary.Language.LangId, 0], 0) { Owner = this, ShowInTaskbar = false }.ShowDialog();
                            // Brings the timed-reminder checkbox and its inputs back in line with
                            // ReminderFlag after the dialog.
                            CheckNotify(0);
                        }));
                        _queueReminder.Dequeue();
                        // The next interval counts from when the dialog closed, not from when it
                        // opened.
                        HighPrecisionTimer.GetCurrentTime(ref _reminderTimeStart);
                    }
                }
                else
                {
                    HighPrecisionTimer.GetCurrentTime(ref _reminderTimeStart);
                }
            }
            else
            {
                HighPrecisionTimer.GetCurrentTime(ref _reminderTimeStart);
            }
        }

        /// <summary>
        /// Passes current device presence to RawInputHook; called after raw input registration and
        /// whenever DeviceChanged sees a different product object.
        /// </summary>
        public void SetRawInputHookStatus()
        {
            RawInputHook.SetDeviceStatus(IsDeviceOk);
        }

        /// <summary>
        /// Releases native and global resources: device notifications, device monitoring, then the
        /// floating alarm window. Close confirmation happens earlier, in btnClose_Click,
        /// MenuExit_OnClick and the Alt+F4 handler.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            UsbHidCtrl.UnregisterDevNotification(hwnd);
            Global.StopMonitorDevice();
            Global.FloatAlarm.Release();
        }

        /// <summary>
        /// Fatigue reminder和Total clicks reminder事件
        /// </summary>
        private void ChkbReminder_CheckChanged(object sender, RoutedEventArgs e)
        {
            // A box without focus is ignored, which skips IsChecked changes made from code, such
            // as those in InitWindow and CheckNotify.
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null || !checkBox.IsFocused) { return; }
            // Tag is the reminder slot, 0 timed, 1 fatigue, 2 total clicks, and also the bit
            // number in ReminderFlag.
            int type = Convert.ToInt32(checkBox.Tag);
            int reminderFlag = Global.ReminderFlag;
            if (checkBox.IsChecked.GetValueOrDefault())
            {
                // Sets bit 2^type; for type 2 this ORs in 4, so a flag of 1 becomes 5.
                reminderFlag = (byte)(Global.ReminderFlag | (int)Math.Pow(2, type));
            }
            else
            {
                // Clears the same bit; the result is narrowed back to a byte when stored below.
                reminderFlag &= ~(int)Math.Pow(2, type);
            }
            // Each slot enables or disables only its own input boxes.
            if (type == 0)
            {
                tbHours.IsEnabled = checkBox.IsChecked.GetValueOrDefault();
                tbMinutes.IsEnabled = checkBox.IsChecked.GetValueOrDefault();
                tbReminder1.IsEnabled = checkBox.IsChecked.GetValueOrDefault();
            }
            else if (type == 1)
            {
                tbFatigueReminder.IsEnabled = checkBox.IsChecked.GetValueOrDefault();
                tbReminder2.IsEnabled = checkBox.IsChecked.GetValueOrDefault();
            }
            else if (type == 2)
            {
                tbTotalClicksReminder.IsEnabled = checkBox.IsChecked.GetValueOrDefault();
                tbReminder3.IsEnabled = checkBox.IsChecked.GetValueOrDefault();
            }
            Global.ReminderFlag = (byte)reminderFlag;
            // Persisted at once as the numeric flag under System/Reminder.
            Global.Ini.SetValue("System", "Reminder", Global.ReminderFlag.ToString());
            // The label switches to the localized On or Off resource and follows later language
            // changes through the resource reference.
            checkBox.SetResourceReference(ContentProperty, checkBox.IsChecked.GetValueOrDefault() ? LangLibrary.Language.GetKeyString(LangKey.On) : LangLibrary.Language.GetKeyString(LangKey.Off));
        }

        /// <summary>
        /// Reamdin事件
        /// </summary>
        private void btnReminderOK_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null) { return; }
            // Tag gives the reminder slot, used as column of Global.ReminderText and as index into
            // the control arrays.
            int type = Convert.ToInt32(button.Tag);
            string input = _reminderTextBox[type].Text;
            // Empty text is not saved; the OK button is disabled either way.
            if (input != null && input.Length > 0)
            {
                // The replaced text is kept for the current language and slot so Cancel can put it
                // back.
                _reminderTextBackup[(int)LangLibrary.Language.LangId, type] = Global.ReminderText[(int)LangLibrary.Language.LangId, type];
                Global.ReminderText[(int)LangLibrary.Language.LangId, type] = input;
                // The ini key combines the current language id and the slot, giving one key per
                // language and reminder.
                string iniStr = string.Format("ReminderText{0}{1}", LangLibrary.Language.LangId, type);
                Global.Ini.SetValue("System", iniStr, input);
                // Cancel becomes available only after a save.
                _reminderCancelButton[type].IsEnabled = true;
            }
            button.IsEnabled = false;
        }

        /// <summary>
        /// Reamdin事件
        /// </summary>
        private void btnReminderCancel_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null) { return; }
            int type = Convert.ToInt32(button.Tag);
            string iniStr = string.Format("ReminderText{0}{1}", LangLibrary.Language.LangId, type);
            // Restores the text kept by the last OK for this language and slot to the ini file,
            // Global and the box.
            string input = _reminderTextBackup[(int)LangLibrary.Language.LangId, type];
            Global.Ini.SetValue("System", iniStr, input);
            Global.ReminderText[(int)LangLibrary.Language.LangId, type] = input;
            _reminderTextBox[type].Text = input;
            // Setting the box text fires tbReminder_TextChanged, which disables OK because the
            // text now equals the stored one; the next line enables it again.
            button.IsEnabled = false;
            _reminderOKButton[type].IsEnabled = true;
        }

        /// <summary>
        /// Reamdin事件
        /// </summary>
        private void tbReminder_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null) { return; }
            int type = Convert.ToInt32(textBox.Tag);
            // The button arrays are filled in InitWindow after the reminder boxes get their first
            // text, so TextChanged can run before this slot is set; the null check skips those
            // early calls.
            if (_reminderOKButton[type] != null)
            {
                bool isEnable = false;
                // OK is enabled only for non-empty text that differs from the stored reminder text
                // under a culture-sensitive comparison.
                if (textBox.Text != null && textBox.Text.Length > 0 && textBox.Text.CompareTo(Global.ReminderText[(int)LangLibrary.Language.LangId, type]) != 0)
                {
                    isEnable = true;
                }
                _reminderOKButton[type].IsEnabled = isEnable;
            }
        }

        /// <summary>
        /// 时间设定的TextBox的按键事件
        /// </summary>
        private void TbHours_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string str = e.Text;
            // PreviewTextInput delivers Enter as a carriage return; any other input is filtered to
            // single digits below.
            if (str == "\r")  // Enter事件
            {
                // Enter with one to three digits moves focus to the minutes box, which makes this
                // box lose focus and commit through TbInterval_LostFocus.
                if (Regex.IsMatch((sender as TextBox).Text, @"^[0-9]{1,3}$"))
                {
                    tbMinutes.Focus();
                }
                else
                {
                    // Otherwise the box shows the saved hours again; an interval of 150 gives 02.
                    tbHours.Text = string.Format("{0:D2}",Global.ReminderInterVal/60);
                }
            }
            else
            {
                // Marking the input handled drops any keystroke other than a single digit before
                // it reaches the box.
                e.Handled = !Regex.IsMatch(str, @"^[0-9]$");
            }
        }

        /// <summary>
        /// 时间设定的TextBox的按键事件
        /// </summary>
        private void TbMinutes_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string str = e.Text;
            if (str == "\r")  // Enter事件
            {
                // Accepts 0–9 or a two-digit 00–59; valid Enter moves focus to the next control in
                // tab order, committing through TbInterval_LostFocus.
                if (Regex.IsMatch((sender as TextBox).Text, @"^[0-9]$|^[0-5][0-9]$"))
                {
                    tbMinutes.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
                else
                {
                    // Invalid text shows the saved minutes again; an interval of 150 gives 30.
                    tbMinutes.Text = string.Format("{0:D2}", (Global.ReminderInterVal%60));
                }
            }
            else
            {
                e.Handled = !Regex.IsMatch(str, @"^[0-9]$");
            }
        }

        /// <summary>
        /// Shared by the hours and minutes boxes. Parsing as uint rejects empty, negative or
        /// oversized text, and the catch then shows 00 while the saved interval stays as it was.
        /// </summary>
        private void TbInterval_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null) { return; }
            try
            {
                uint value = UInt32.Parse(textBox.Text);
                // Zero-pads the box that lost focus, so 5 becomes 05; the other box keeps its
                // text.
                textBox.Text = string.Format("{0:D2}", value);
                // Both boxes are read again, so hours 01 and minutes 05 give 65 minutes.
                Global.ReminderInterVal = GetReminderTime();
                // An interval of zero disables the timed-reminder checkbox.
                chkbReminder1.IsEnabled = Global.ReminderInterVal != 0;
                Global.Ini.SetValue("System", "ReminderInterval", Global.ReminderInterVal.ToString());
            }
            catch
            {
                textBox.Text = string.Format("{0:D2}", 0);
            }
        }

        /// <summary>
        /// Total clicks Reminder事件
        /// </summary>
        private void TbTotalClicksReminder_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string str = e.Text;
            if (str == "\r")  // Enter事件
            {
                TextBox textBox = sender as TextBox;
                // Enter with one to five digits moves focus on and commits through
                // TbTotalClicksReminder_LostFocus; other text shows the saved count again.
                if (Regex.IsMatch(textBox.Text, @"^[0-9]{1,5}$"))
                {
                    textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
                else
                {
                    textBox.Text = string.Format("{0:D}", Global.TotalClickReminderCount);
                }
            }
            else
            {
                e.Handled = !Regex.IsMatch(str, @"^[0-9]$");
            }
        }

        /// <summary>
        /// Total clicks Reminder事件
        /// </summary>
        private void TbTotalClicksReminder_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null) { return; }
            try
            {
                // Zero or negative counts are refused and the saved count is shown again, so a
                // count of zero is never stored from this box.
                int value = int.Parse(textBox.Text);
                if (value <= 0)
                {
                    value = Global.TotalClickReminderCount;
                    textBox.Text = Global.TotalClickReminderCount.ToString();
                }
                else
                {
                    Global.TotalClickReminderCount = value;
                }
                // Written to the ini file in both branches, even when the value did not change.
                Global.Ini.SetValue("System", "TotalClickReminderCount", Global.TotalClickReminderCount.ToString());
            }
            catch
            {
                // Unparseable text shows 0 while Global.TotalClickReminderCount keeps its previous
                // value.
                textBox.Text = string.Format("{0:D}", 0);
            }
        }

        /// <summary>
        /// Fatigue Reminder的TextBox的按键事件
        /// </summary>
        private void TbFatigueReminder_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string str = e.Text;
            if (str == "\r")  // Enter事件
            {
                TextBox textBox = sender as TextBox;
                // Same rule as the total-clicks box: Enter with one to five digits moves on,
                // otherwise the saved fatigue count is shown again.
                if (Regex.IsMatch(textBox.Text, @"^[0-9]{1,5}$"))
                {
                    textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
                else
                {
                    textBox.Text = string.Format("{0:D}", Global.FatigueReminderCount);
                }
            }
            else
            {
                e.Handled = !Regex.IsMatch(str, @"^[0-9]$");
            }
        }

        /// <summary>
        /// Fatigue Reminder事件
        /// </summary>
        private void TbFatigueReminder_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null) { return; }
            try
            {
                // Zero or negative counts fall back to the saved count; only positive values
                // replace Global.FatigueReminderCount, and the value is written to the ini file
                // either way.
                int value = int.Parse(textBox.Text);
                if (value <= 0)
                {
                    value = Global.FatigueReminderCount;
                    textBox.Text = Global.FatigueReminderCount.ToString();
                }
                else
                {
                    Global.FatigueReminderCount = value;
                }
                Global.Ini.SetValue("System", "FatigueReminderCount", Global.FatigueReminderCount.ToString());
            }
            catch
            {
                // Unparseable text shows 0 while the saved fatigue count stays unchanged.
                textBox.Text = string.Format("{0:D}", 0);
            }
        }

        /// <summary>
        /// 设置动作的时间设定TextBox
        /// </summary>
        private void SetTimerControl(uint time)
        {
            // Splits a total in minutes into two zero-padded boxes; 125 shows 02 and 05, and hours
            // above 99 show all their digits.
            uint hour = time / 60;
            uint minutes = time % 60;
            tbHours.Text = string.Format("{0:D2}", hour);
            tbMinutes.Text = string.Format("{0:D2}", minutes);
        }

        /// <summary>
        /// 获取动作的时间
        /// </summary>
        private uint GetReminderTime()
        {
            // Throws on empty or non-numeric text; TbInterval_LostFocus calls it inside its try
            // block. Hours 01 and minutes 30 give 90.
            int hour = Int32.Parse(tbHours.Text);
            uint minutes = (uint)Int32.Parse(tbMinutes.Text);

            return ((uint)hour * 60) + minutes;
        }

        /// <summary>
        /// Window-level preview handler. It guards Alt+F4 and swallows key presses while tbKbdKey
        /// has focus, because that box is filled from raw input by ParseKeyboardData, not by
        /// typing.
        /// </summary>
        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            // With Alt held WPF reports Key.System and puts the real key in SystemKey.
            Key key = (e.Key == Key.System ? e.SystemKey : e.Key);
            // Alt+F4弹窗
            if (key == Key.LeftAlt || key == Key.RightAlt)
            {
                AltKeyDown = true;
            }
            if (key == Key.F4 && AltKeyDown)
            {
                // Alt+F4 pressed while recording a shortcut does not close the window.
                if (tbKbdKey.IsFocused)
                {
                    e.Handled = true;
                }
                else if ((IsDeviceOk) && (MessageBox.Show(LangLibrary.Language.GetText(LangKey.Toast_MessageCloseMouse), LangLibrary.Language.GetText(LangKey.Toast_MessageProductName), MessageBoxButton.YesNo) != MessageBoxResult.Yes))
                {
                    // The user answered anything but Yes, so the close is cancelled; with no
                    // device Alt+F4 closes without asking.
                    e.Handled = true;
                }
            }
            else if (tbKbdKey.IsFocused)
            {
                e.Handled = true;
            }
            // Any non-Alt key ends the Alt state.
            if (key != Key.LeftAlt && key != Key.RightAlt)
            {
                AltKeyDown = false;
            }
        }

        /// <summary>
        /// Builds the chart area and the top-docked legend for the click history chart. It runs
        /// from SourceInitialized, before LanguageChanged binds data on Loaded, and both axes share
        /// the same light grid and dark label colors.
        /// </summary>
        private void InitChart()
        {
            ChartArea chartArea1 = new ChartArea("ChartArea1");
            chartArea1.BackColor = System.Drawing.Color.White;
            chartArea1.BackSecondaryColor = System.Drawing.Color.White;
            chartArea1.BackGradientStyle = GradientStyle.TopBottom;
            chartArea1.BackHatchStyle = ChartHatchStyle.None;

            chartArea1.BorderDashStyle = ChartDashStyle.Solid;
            chartArea1.BorderWidth = 0;
            // X轴
            chartArea1.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            chartArea1.AxisX.MajorGrid.LineColor = chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(221, 221, 221);
            chartArea1.AxisX.TitleForeColor = chartArea1.AxisX.InterlacedColor = chartArea1.AxisX.LabelStyle.ForeColor = System.Drawing.Color.FromArgb(0x40, 0x40, 0x40);
            chartArea1.AxisX.MajorGrid.IntervalOffset = 0;
            // Y轴
            chartArea1.AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            chartArea1.AxisY.MajorGrid.LineColor = chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(221, 221, 221);
            chartArea1.AxisY.TitleForeColor = chartArea1.AxisY.InterlacedColor = chartArea1.AxisY.LabelStyle.ForeColor = System.Drawing.Color.FromArgb(0x40, 0x40, 0x40);
            this.ChartHistoryFlow.ChartAreas.Add(chartArea1);
            this.ChartHistoryFlow.ForeColor = System.Drawing.Color.FromArgb(0x40, 0x40, 0x40);

            Legend legend = new Legend("Legend1");
            legend.IsTextAutoFit = false;
            legend.ForeColor = System.Drawing.Color.FromArgb(0x40, 0x40, 0x40);
            legend.Alignment = System.Drawing.StringAlignment.Near;
            legend.Docking = Docking.Top;
            legend.BackColor = System.Drawing.Color.Transparent;
            this.ChartHistoryFlow.Legends.Add(legend);
        }

        /// <summary>
        /// 将查询到的数据导出到报表上
        /// </summary>
        /// <param name="dataTable">DataSet 索引从0开始</param>
        /// <param name="chart"></param>
        /// <param name="title"></param>
        public void DataTableToChart(DataTable dataTable, Chart chart, string title, string series1, string series2)
        {
            // Series and titles are cleared on every call, so repeated calls do not stack series.
            chart.Series.Clear();
            chart.Titles.Clear();

            // Points come from the bound table: each series reads Y from the column whose name
            // equals the series name and X from the localized Hour column, so series names and
            // column names must be the same localized texts.
            chart.DataSource = dataTable;
            Series series = chart.Series.Add(series1);
            series.ChartType = SeriesChartType.Line;
            series.Color = System.Drawing.Color.FromArgb(253, 86, 0);
            series.YValueMembers = series1;
            series.XValueMember = LangLibrary.Language.GetText(LangKey.Hour);
            series.MarkerStyle = MarkerStyle.Circle;
            series.MarkerSize = 8;
            series.LabelForeColor = System.Drawing.Color.FromArgb(251, 201, 49);

            Series secondSeries = chart.Series.Add(series2);
            secondSeries.ChartType = SeriesChartType.Line;
            secondSeries.Color = System.Drawing.Color.FromArgb(64, 140, 255);
            secondSeries.YValueMembers = series2;
            secondSeries.XValueMember = LangLibrary.Language.GetText(LangKey.Hour);
            secondSeries.MarkerStyle = MarkerStyle.Circle;
            secondSeries.MarkerSize = 8;
            secondSeries.LabelForeColor = System.Drawing.Color.FromArgb(64, 140, 255);
        }

        /// <summary>
        /// Shows details for the hovered point in the WPF popup pop rather than a chart tooltip.
        /// </summary>
        private void ChartHistoryFlow_GetToolTipText(object sender, System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs e)
        {
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                // The point index equals the row index in Global.MouseClickData, whose rows are
                // hours 0 to 23 in order.
                int index = e.HitTestResult.PointIndex;
                string hour = Global.MouseClickData.Rows[index][LangLibrary.Language.GetText(LangKey.Hour)].ToString();
                string left = Global.MouseClickData.Rows[index][LangLibrary.Language.GetText(LangKey.LeftClickCount)].ToString();
                string right = Global.MouseClickData.Rows[index][LangLibrary.Language.GetText(LangKey.RightClickCount)].ToString();
                // Hour is shown as hh:00, so row 9 gives 09:00, followed by the left and right
                // counts on their own lines.
                string toolTip = string.Format("{0}：{1:D2}:00\r\n{2}：{3}\r\n{4}：{5}", 
                                                    LangLibrary.Language.GetText(LangKey.Hour), int.Parse(hour), 
                                                    LangLibrary.Language.GetText(LangKey.LeftClickCount), left,
                                                    LangLibrary.Language.GetText(LangKey.RightClickCount), right);
                popTxt.Text = toolTip;
                pop.IsOpen = true;
            }
            else
            {
                // Hovering anything other than a data point closes the popup.
                pop.IsOpen = false;
            }
        }

        /// <summary>
        /// Rebinds the chart after a click count changes, with series names equal to the table's
        /// column names.
        /// </summary>
        private void MouseClickCallbackFunc(DataTable dataTable)
        {
            DataTableToChart(dataTable, ChartHistoryFlow, "", LangLibrary.Language.GetText(LangKey.LeftClickCount), LangLibrary.Language.GetText(LangKey.RightClickCount));
        }

        /// <summary>
        /// 初始化窗体
        /// </summary>
        public void InitWindow()
        {
            // Called from the constructor, so it sets initial state from Global before Loaded:
            // system button images, reminder texts, flags and counts, and last the device check
            // and device monitoring.
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            SystemButtonImage setting = new SystemButtonImage { ImgNormal = "/Images/setting_normal.png", ImgHover = "/Images/setting_hover.png" };
            btnSetting.DataContext = setting;

            SystemButtonImage min = new SystemButtonImage { ImgNormal = "/Images/min_normal.png", ImgHover = "/Images/min_hover.png" };
            btnMin.DataContext = min;

            SystemButtonImage close = new SystemButtonImage { ImgNormal = "/Images/close_normal.png", ImgHover = "/Images/close_hover.png" };
            btnClose.DataContext = close;
            btnApply.Visibility = Visibility.Hidden;

            tbReminder1.Text = Global.ReminderText[(int)LangLibrary.Language.LangId, 0];
            tbReminder2.Text = Global.ReminderText[(int)LangLibrary.Language.LangId, 1];
            tbReminder3.Text = Global.ReminderText[(int)LangLibrary.Language.LangId, 2];
            // Bits 1, 2 and 4 of ReminderFlag drive the timed, fatigue and total-click checkbox
            // and each one's input boxes.
            chkbReminder1.IsChecked = (Global.ReminderFlag & 1) == 1;
            tbHours.IsEnabled = (Global.ReminderFlag & 1) == 1;
            tbMinutes.IsEnabled = (Global.ReminderFlag & 1) == 1;
            tbReminder1.IsEnabled = (Global.ReminderFlag & 1) == 1;
            chkbReminder2.IsChecked = (Global.ReminderFlag & 2) == 2;
            tbFatigueReminder.IsEnabled = (Global.ReminderFlag & 2) == 2;
            tbReminder2.IsEnabled = (Global.ReminderFlag & 2) == 2;
            chkbReminder3.IsChecked = (Global.ReminderFlag & 4) == 4;
            tbTotalClicksReminder.IsEnabled = (Global.ReminderFlag & 4) == 4;
            tbReminder3.IsEnabled = (Global.ReminderFlag & 4) == 4;
            chkbReminder1.SetResourceReference(ContentProperty, (bool)chkbReminder1.IsChecked ? LangLibrary.Language.GetKeyString(LangKey.On) : LangLibrary.Language.GetKeyString(LangKey.Off));
            chkbReminder2.SetResourceReference(ContentProperty, (bool)chkbReminder2.IsChecked ? LangLibrary.Language.GetKeyString(LangKey.On) : LangLibrary.Language.GetKeyString(LangKey.Off));
            chkbReminder3.SetResourceReference(ContentProperty, (bool)chkbReminder3.IsChecked ? LangLibrary.Language.GetKeyString(LangKey.On) : LangLibrary.Language.GetKeyString(LangKey.Off));

            // The arrays let the reminder handlers pick controls by the sender's Tag.
            _reminderTextBox[0] = tbReminder1;
            _reminderTextBox[1] = tbReminder2;
            _reminderTextBox[2] = tbReminder3;

            _reminderOKButton[0] = btnOK1;
            _reminderOKButton[1] = btnOK2;
            _reminderOKButton[2] = btnOK3;

            _reminderCancelButton[0] = btnCancel1;
            _reminderCancelButton[1] = btnCancel2;
            _reminderCancelButton[2] = btnCancel3;

            // OK and Cancel start disabled; TextChanged enables OK and a save enables Cancel.
            btnOK1.IsEnabled = false;
            btnOK2.IsEnabled = false;
            btnOK3.IsEnabled = false;
            btnCancel1.IsEnabled = false;
            btnCancel2.IsEnabled = false;
            btnCancel3.IsEnabled = false;
            tbFatigueReminder.Text = Global.FatigueReminderCount.ToString();
            tbTotalClicksReminder.Text = Global.TotalClickReminderCount.ToString();
            SetTimerControl(Global.ReminderInterVal);
            // Backs up all three reminder texts for language rows 0, 1 and 2, so Cancel before any
            // OK restores the text loaded at start.
            for (int i = 0; i < 3; i++)
            {
                _reminderTextBackup[0, i] = Global.ReminderText[0, i];
                _reminderTextBackup[1, i] = Global.ReminderText[1, i];
                _reminderTextBackup[2, i] = Global.ReminderText[2, i];
            }

            // Both radio buttons bind to extend; ExtendMode_Changed enables the matching input.
            radioProgram.DataContext = extend;
            radioWebPage.DataContext = extend;
            radioProgram.Checked += ExtendMode_Changed;
            radioWebPage.Checked += ExtendMode_Changed;
            // CheckProduct sets CheckResult before monitoring starts, so MainWindow_Loaded can act
            // on NeedAssign.
            CheckResult = Global.CheckProduct();

            Global.StartMonitorDevice(this);
        }

        /// <summary>
        /// 找到产品后，允许编辑页面
        /// </summary>
        public void SetControlVisable(bool isVisable)
        {
            // One assignment shows or hides the product image, profile bar, button canvas,
            // function list and panels together; the reminder panel and Apply button are only
            // forced hidden here, and the no-device label takes the opposite state.
            imgProduct.Visibility = gdProfile.Visibility = cvMouseButton.Visibility = lvMenu.Visibility = gdFunction.Visibility = gdReset.Visibility = isVisable ? Visibility.Visible : Visibility.Hidden;
            if (!isVisable)
            {
                gdReminderSetting.Visibility = Visibility.Hidden;
            }
            if (!isVisable)
            {
                btnApply.Visibility = Visibility.Hidden;
            }
            lbNoDevice.Visibility = isVisable ? Visibility.Hidden : Visibility.Visible;
        }

        private void InitialTray()
        {
            try
            {
                Visibility = Visibility.Hidden; // 之前沒有這個，會覺得視窗沒關到
                // The window is set back to Normal so it is not left minimized when shown again.
                WindowState = WindowState.Normal;
                // The icon is created once and reused; its image comes from icon.ico in the
                // application directory.
                if (notifyIcon == null)
                {
                    notifyIcon = new System.Windows.Forms.NotifyIcon();
                    notifyIcon.Icon = new System.Drawing.Icon($@"{Global.AppDirectory}\icon.ico");
                    notifyIcon.MouseClick += notifyIcon_MouseClick;
                }
                notifyIcon.Visible = true;
            }
            catch (Exception e)
            {
                // Any failure shows its message, hides the icon, closes the window and rethrows.
                MessageBox.Show(e.Message);
                notifyIcon.Visible = false;
                Close();
                throw e;
            }
        }

        private void notifyIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Left click restores the window and hides the tray icon.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Visibility = Visibility.Visible;
                WindowState = WindowState.Normal;
                if (notifyIcon != null)
                {
                    notifyIcon.Visible = false;
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Right click opens the NotifyIconMenu resource after relabeling its Open and Exit
                // items, found by item name, in the current language.
                ContextMenu notifyIconMenu = (ContextMenu)this.FindResource("NotifyIconMenu");

                foreach (var menu in notifyIconMenu.Items)
                {
                    if (menu.GetType() == typeof(MenuItem))
                    {
                        if (((MenuItem)menu).Name == "MenuOpen")
                        {
                            ((MenuItem)menu).Header = LangLibrary.Language.GetText(LangKey.Open);
                        }
                        else if (((MenuItem)menu).Name == "MenuExit")
                        {
                            ((MenuItem)menu).Header = LangLibrary.Language.GetText(LangKey.Exit);
                        }
                    }
                }

                notifyIconMenu.IsOpen = true;
                // The main window is activated as the menu opens.
                Application.Current.MainWindow.Activate();
            }
        }

        public void RawInputCallback(IntPtr pParam)
        {
            // The native VirtualFunctionParam is copied out of the pointer before switching
            // threads.
            VirtualFunctionParam vfp = (VirtualFunctionParam)(Marshal.PtrToStructure(pParam, typeof(VirtualFunctionParam)));
            // Invoke runs the switch on the UI thread and blocks the caller until the profile
            // index is updated.
            this.Dispatcher.Invoke(new ThreadStart(() =>
            {
                // Cycle up steps to the previous index and wraps: with three profiles, 0 becomes
                // 2.
                if (vfp.functionId == (int)FUNCTION_ID.ProfileCycleUp)//profile shift up
                {
                    if (Global.SelectedProfileId > 0)
                        Global.SelectedProfileId--;
                    else
                        Global.SelectedProfileId = Global.obscProfiles.Count - 1;
                }
                else if (vfp.functionId == (int)FUNCTION_ID.ProfileCycleDown)//profile shift down
                {
                    // Cycle down steps forward and wraps: with three profiles, 2 becomes 0.
                    var listCount = Global.obscProfiles.Count;
                    if (Global.SelectedProfileId < listCount - 1)
                        Global.SelectedProfileId++;
                    else
                        Global.SelectedProfileId = 0;
                }
                // A second if chain applies the same wrap rules to ProfileUp and ProfileDown.
                if (vfp.functionId == (int)FUNCTION_ID.ProfileUp)//profile up
                {
                    if (Global.SelectedProfileId > 0)
                    {
                        Global.SelectedProfileId--;
                    }
                    else
                    {
                        Global.SelectedProfileId = Global.obscProfiles.Count - 1;
                    }
                }
                else if (vfp.functionId == (int)FUNCTION_ID.ProfileDown)//profile down
                {
                    var listCount = Global.obscProfiles.Count;
                    if (Global.SelectedProfileId < listCount - 1)
                    {
                        Global.SelectedProfileId++;
                    }
                    else
                    {
                        Global.SelectedProfileId = 0;
                    }
                }
            }));
        }

        /// <summary>
        /// Returns { all clicks, left clicks, right clicks } over all 24 hours: element 0 sums
        /// every button column, elements 1 and 2 sum columns 0 and 1.
        /// </summary>
        private int[] GetTotalClick()
        {
            int[] totalClick = new int[3];
            int n = MouseClickCount.GetLength(0);
            int m = MouseClickCount.GetLength(1);
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < m; j++)
                {
                    totalClick[0] += MouseClickCount[i, j];
                    if (j == 0)
                    {
                        totalClick[1] += MouseClickCount[i, j];
                    }
                    else if (j == 1)
                    {
                        totalClick[2] += MouseClickCount[i, j];
                    }
                }
            }
            return totalClick;
        }

        #region 实现鼠标键盘消息的监听事件
        /// <summary>
        /// Message hook added in SourceInitialized. It always returns zero and never sets handled,
        /// so every message still reaches the window's normal processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
        {
            //解析鼠标消息
            if (msg == WM_INPUT)
            {
                unsafe
                {
                    // RawInputHook fills this stack struct through its address.
                    RIDevice device = new RIDevice();
                    // Records the parser cannot decode are ignored.
                    if (RawInputHook.ParseRawInputData(lparam, (int)(&device)))
                    {
                        //鼠标动作
                        if (device.keyParam != 0)
                        {
                            // Decides by VID and PID whether the record comes from the selected
                            // product; buttons of other mice keep their normal behavior.
                            bool isCurrent = Global.IsCurrentProduct((UInt16)device.vid, (UInt16)device.pid);
                            // keyParam is a mask of the buttons that changed; bit i set means
                            // button i changed, and the same bit of keyStatus tells press (1) from
                            // release (0). keyParam 0b00100 with keyStatus 0b00100 is a press of
                            // button 2.
                            for (int i = 0; i < 5; i++)
                            {
                                if (((device.keyParam >> i) & 1) == 1)
                                {
                                    bool isMake = ((device.keyStatus >> i) & 1) == 1;
                                    if (isCurrent)
                                    {
                                        // The selected profile's entry for button i decides what
                                        // this press does.
                                        ProfileButtonParam param = Global.obscProfiles[Global.SelectedProfileId].buttonsParam[i];
                                        VirtualFunctionParam vfp = GetVirtualFunctionParam(param, device, isMake);
                                        // Runs the mapped function through the hook, which calls
                                        // RawInputCallback back.
                                        RawInputHook.SetMouseVirturalFunction((int)(&vfp), RawInputHook.callbackFunc);

                                        // Only presses mapped to a plain mouse button are counted;
                                        // param[0] 1 is left and 2 is right, as btnApply stores
                                        // them.
                                        if (vfp.functionId == (int)FUNCTION_ID.MouseButton && vfp.isMake == 1)
                                        {
                                            bool isMouseButtonClick = false;
                                            if (vfp.param[0] == 1) // 左键
                                            {
                                                // Counter and table row for the current hour are
                                                // updated together, then the chart is rebound.
                                                MouseClickCount[DateTime.Now.Hour, 0] += 1;
                                                Global.MouseClickData.Rows[DateTime.Now.Hour][LangLibrary.Language.GetText(LangKey.LeftClickCount)] = MouseClickCount[DateTime.Now.Hour, 0];
                                                MouseClickCallbackFunc(Global.MouseClickData);
                                                isMouseButtonClick = true;
                                            }
                                            else if (vfp.param[0] == 2) // 右键
                                            {
                                                MouseClickCount[DateTime.Now.Hour, 1] += 1;
                                                Global.MouseClickData.Rows[DateTime.Now.Hour][LangLibrary.Language.GetText(LangKey.RightClickCount)] = MouseClickCount[DateTime.Now.Hour, 1];
                                                MouseClickCallbackFunc(Global.MouseClickData);
                                                isMouseButtonClick = true;
                                            }
                                            if (isMouseButtonClick)
                                            {
                                                // Reminders use the total across all buttons and all
                                                // hours.
                                                int[] totalClick = GetTotalClick();
                                                int clickNum = totalClick[0];
                                                Global.FloatAlarm.SetButtonClickCount(totalClick[1], totalClick[2]);
                                                // No new reminder while a reminder dialog is already
                                                // open.
                                                if (!WndMessageBox.IsOpening)
                                                {
                                                    // Fatigue fires each time the total is a multiple of
                                                    // FatigueReminderCount, so a count of 500 fires at
                                                    // 500, 1000, 1500. If one click hits both multiples,
                                                    // only the fatigue dialog is shown.
                                                    if ((Global.ReminderFlag & 0x02) == 0x02 && clickNum % Global.FatigueReminderCount == 0)
                                                    {
                                                        // ShowDialog blocks inside the message hook until
                                                        // the dialog is closed.
                                                        new WndMessageBox(LangLibrary.Language.GetText(LangKey.FatigueReminder), Global.ReminderText[(int)LangLibrary.Language.LangId, 1], 1) { Owner = this, ShowInTaskbar = false }.ShowDialog();
                                                        CheckNotify(1);
                                                    }
                                                    else if ((Global.ReminderFlag & 0x04) == 0x04 && clickNum % Global.TotalClickReminderCount == 0)
                                                    {
                                                        new WndMessageBox(LangLibrary.Language.GetText(LangKey.TotalClicksReminder), Global.ReminderText[(int)LangLibrary.Language.LangId, 2], 2) { Owner = this, ShowInTaskbar = false }.ShowDialog();
                                                        CheckNotify(2);
                                                    }
                                                }
                                            }
                                        }
                                        HighPrecisionTimer.Sleep(1); // 为了让虚拟键获得按键，需要sleep，否则很多快速的情况都失效
                                    }
                                    else
                                    {
                                        // Buttons of other devices are passed on as an ordinary
                                        // press or release.
                                        RawInputHook.SetMouseNormalFunction(i, isMake);
                                    }
                                }
                            }
                        }
                        else if (rawInputKbdMessage != null)
                        {
                            // Records with no button change, such as keyboard input, go to the
                            // keyboard handlers.
                            rawInputKbdMessage(device);
                        }
                    }
                }
            }
            //解析设备拔插消息
            else if (msg == WM_DEVICECHANGE)
            {
                // Only arrival and removal-complete events are handled, and only for these is
                // lparam read as a broadcast header.
                if ((int)wparam == UsbHidCtrl.DBT_DEVICEARRIVAL || (int)wparam == UsbHidCtrl.DBT_DEVICEREMOVECOMPLETE)
                {
                    unsafe
                    {
                        UsbHidCtrl.DEV_BROADCAST_HDR* phdr;
                        phdr = (UsbHidCtrl.DEV_BROADCAST_HDR*)lparam.ToPointer();
                        UsbHidCtrl.DEV_BROADCAST_DEVICEINTERFACE* pdev = (UsbHidCtrl.DEV_BROADCAST_DEVICEINTERFACE*)phdr;
                        // Only device-interface broadcasts carry a device path from which VID and
                        // PID can be read.
                        if ((pdev != null) && (phdr->dbch_devicetype == UsbHidCtrl.DBT_DEVTYP_DEVICEINTERFACE))
                        {
                            uint vid, pid;
                            UsbHidCtrl.GetVidPid(UsbHidCtrl.GetDevPath(pdev), out vid, out pid);
                            // Packs VID into the high 16 bits and PID into the low 16 bits: VID
                            // 0x1234 with PID 0x5678 gives 0x12345678, the form looked up in
                            // allSupportVidPid.
                            uint vidPid = (vid << 16) | pid;
                            if (Global.allSupportVidPid.Contains(vidPid)) //若是支援的裝置判斷是設備釋放
                            {
                                if ((int)wparam == UsbHidCtrl.DBT_DEVICEREMOVECOMPLETE) //Device release
                                {
                                    Global.WaitForDeviceRemove(this, vid, pid);
                                }
                                else if ((int)wparam == UsbHidCtrl.DBT_DEVICEARRIVAL) //Device arraival
                                {
                                    Global.WaitForDeviceArrival(this, vid, pid);
                                }
                            }
                        }
                    }
                }
            }
            else if (msg == WM_HOTKEY)
            {
                // Hot-key messages are only logged.
                Global.DebugString($"---------------------------------");
            }
            return IntPtr.Zero;
        }

        #endregion

        /// <summary>
        /// Handler on rawInputKbdMessage; records other than keyboard ones are ignored, and it
        /// returns zero.
        /// </summary>
        public IntPtr RawInputProc(RIDevice device)
        {
            if (device.DeviceType == RIDeviceType.Keyboard)
            {
                ParseKeyboardData(device.kbData);
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// 键盘功能：记录输入框中按下的组合键
        /// </summary>
        private void ParseKeyboardData(RIKeyboardData data)
        {
            // Recording happens only while the keyboard function is selected in lvMenu and
            // tbKbdKey has focus.
            if (lvMenu.SelectedIndex != (int)FUNCTION_MENU.KeyboardFunction || !tbKbdKey.IsFocused)
            {
                return;
            }
            // E0 marks extended keys and feeds both the key correction and the usage-id lookup.
            bool isE0 = (data.Flags & RIKeyboardFlags.KeyE0) != 0;
            bool isHotKey = false;
            int vkCode = VirtualKeyCorrection(data.VirutalKey, isE0, data.ScanCode, ref isHotKey, (ushort)data.Flags);
            // 0xFF and 0 are the values VirtualKeyCorrection uses for keys to skip.
            if (vkCode == 0xFF || vkCode == 0)
            {
                return;
            }

            int usageId = 0;
            // A key-down adds the key here; a key-up removes it in the else branch.
            if ((data.Flags & RIKeyboardFlags.Up) != RIKeyboardFlags.Up)
            {
                // At most four keys are held at once; a fifth is ignored, which also keeps a
                // combination within the four key slots btnApply writes.
                if (recordKeys.Count >= 4)
                {
                    return;
                }
                KeysOperator.ASCallToUsageId((Keys)vkCode, ref usageId, isE0);
                // Repeated key-downs of a key already held are dropped.
                if (recordKeys.Contains(usageId))
                {
                    return;
                }
                recordKeys.Add(usageId);

                // 修饰键排在最前：Ctrl、Shift、Alt、Win
                ObservableCollection<int> sortedKeys = new ObservableCollection<int>(recordKeys);
                // Each group holds the two usage ids of one modifier. Every match is moved to
                // index 0, so the group handled last ends up first. Example: [K, M2, M4], with M2
                // in the second group and M4 in the fourth, becomes [M2, K, M4], then [M4, M2, K].
                int[][] modifierGroups = { new[] { 227, 231 }, new[] { 226, 230 }, new[] { 225, 229 }, new[] { 224, 228 } };
                foreach (int[] modifiers in modifierGroups)
                {
                    for (int i = 0; i < sortedKeys.Count; i++)
                    {
                        if (modifiers.Contains(sortedKeys[i]))
                        {
                            // Moving element i to index 0 shifts the earlier elements right by
                            // one, so no unchecked element is skipped.
                            sortedKeys.Move(i, 0);
                        }
                    }
                }

                // Display text joins key names with ' + ', and Tag keeps the matching usage ids in
                // the same order for btnApply.
                string combindText = "";
                List<int> keys = new List<int>();
                foreach (int key in sortedKeys)
                {
                    string keyText = string.Format("{0}", KeysOperator.GetKeyString((Byte)key));
                    if (combindText.Length == 0)
                    {
                        combindText += keyText;
                    }
                    else
                    {
                        combindText = combindText + " + " + keyText;
                    }
                    keys.Add(key);
                }
                tbKbdKey.Text = combindText;
                tbKbdKey.Tag = keys;
            }
            else
            {
                // A key-up only removes the key from the held set; the text and Tag keep the last
                // combination so it stays ready to apply.
                KeysOperator.ASCallToUsageId((Keys)vkCode, ref usageId, isE0);
                recordKeys.Remove(usageId);
            }
        }

        /// <summary>
        /// 根据E0标志、扫描码和NumLock状态修正虚拟键码，0xFF表示忽略该按键
        /// </summary>
        public static int VirtualKeyCorrection(int vkCode, bool isE0BitSet, int makeCode, ref bool isHotKey, ushort flags)
        {
            int correctedKey = vkCode;
            isHotKey = false;
            // NumLock is treated as on only when the returned key state equals exactly 1.
            bool isNumLockOn = Win32.GetKeyState((int)Keys.NumLock) == 1;
            switch ((Keys)vkCode)
            {
                case Keys.ControlKey:
                case Keys.LControlKey:
                    // In the raw keyboard flags, 4 is the E1 prefix and 5 is E1 with the key-up
                    // bit.
                    if (flags == 4 || flags == 5)
                    {
                        // Pause键以E1前缀的Ctrl开始
                        correctedKey = (int)Keys.Pause;
                        isPauseKey = true;
                    }
                    else
                    {
                        // Plain Ctrl is split by E0 into right Ctrl (set) and left Ctrl.
                        correctedKey = isE0BitSet ? (int)Keys.RControlKey : (int)Keys.LControlKey;
                    }
                    isHotKey = true;
                    break;
                case Keys.NumLock:
                    // During a Pause sequence the NumLock code is dropped; its key-up, flags 1,
                    // ends the sequence.
                    if (isPauseKey)
                    {
                        correctedKey = 0xFF;
                        if (flags == 1)
                        {
                            isPauseKey = false;
                        }
                    }
                    break;
                case Keys.Menu:
                case Keys.LMenu:
                    // Alt is split the same way by E0.
                    correctedKey = isE0BitSet ? (int)Keys.RMenu : (int)Keys.LMenu;
                    isHotKey = true;
                    break;
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                    // Shift with E0 is ignored; otherwise scan code 0x36 gives right Shift and any
                    // other gives left Shift.
                    if (isE0BitSet)
                    {
                        correctedKey = 0xFF;
                    }
                    else
                    {
                        correctedKey = makeCode == 0x36 ? (int)Keys.RShiftKey : (int)Keys.LShiftKey;
                    }
                    isHotKey = true;
                    break;
                // Code 0xF1 becomes left Win with E0 and right Win without it.
                case (Keys)0xF1:
                    correctedKey = isE0BitSet ? (int)Keys.LWin : (int)Keys.RWin;
                    isHotKey = true;
                    break;
                // Win keys pass through unchanged but are flagged as modifiers.
                case Keys.LWin:
                case Keys.RWin:
                    isHotKey = true;
                    break;
                // With E0 this key is the keypad slash and becomes Divide.
                case Keys.OemQuestion:
                    if (isE0BitSet)
                    {
                        correctedKey = (int)Keys.Divide;
                    }
                    break;
                // Navigation keys without E0 come from the numeric keypad; with NumLock on they
                // become Decimal or a NumPad digit, otherwise they stay navigation keys. The same
                // rule follows for Insert through Prior.
                case Keys.Delete:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.Decimal : (int)Keys.Delete;
                    }
                    break;
                case Keys.Insert:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad0 : (int)Keys.Insert;
                    }
                    break;
                case Keys.End:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad1 : (int)Keys.End;
                    }
                    break;
                case Keys.Down:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad2 : (int)Keys.Down;
                    }
                    break;
                case Keys.Next:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad3 : (int)Keys.Next;
                    }
                    break;
                case Keys.Left:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad4 : (int)Keys.Left;
                    }
                    break;
                // The keypad center key with NumLock off maps to 0, which ParseKeyboardData
                // ignores.
                case Keys.Clear:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad5 : 0;
                    }
                    break;
                case Keys.Right:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad6 : (int)Keys.Right;
                    }
                    break;
                case Keys.Home:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad7 : (int)Keys.Home;
                    }
                    break;
                case Keys.Up:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad8 : (int)Keys.Up;
                    }
                    break;
                case Keys.Prior:
                    if (!isE0BitSet)
                    {
                        correctedKey = isNumLockOn ? (int)Keys.NumPad9 : (int)Keys.Prior;
                    }
                    break;
                // With E0 this code becomes PrintScreen.
                case Keys.Multiply:
                    correctedKey = isE0BitSet ? (int)Keys.PrintScreen : (int)Keys.Multiply;
                    break;
                // Every other key passes through and is not flagged as a modifier.
                default:
                    correctedKey = vkCode;
                    isHotKey = false;
                    break;
            }
            return correctedKey;
        }

        /// <summary>
        /// Builds the native structure for RawInputHook from a profile button entry and the raw
        /// device record. btnParam.param must hold at least five bytes, which Marshal.Copy reads
        /// into the fixed param buffer.
        /// </summary>
        private unsafe VirtualFunctionParam GetVirtualFunctionParam(ProfileButtonParam btnParam, RIDevice device, bool isMake)
        {
            VirtualFunctionParam vfp = new VirtualFunctionParam();
            vfp.keyId = btnParam.KeyId;
            vfp.isMake = isMake ? 1 : 0;
            vfp.Vid = device.vid;
            vfp.Pid = device.pid;
            vfp.functionId = btnParam.FunctionId;
            Marshal.Copy(btnParam.param, 0, (IntPtr)vfp.param, 5);
            // Context text, a program path, web address or typed text, is copied as UTF-16
            // characters cut to 256; a null or empty context leaves the buffer as initialized.
            if (btnParam.Context != null)
            {
                char[] chars = btnParam.Context.ToCharArray();
                int length = chars.Length > 256 ? 256 : chars.Length;
                if (chars.Length != 0)
                {
                    Marshal.Copy(chars, 0, (IntPtr)vfp.context, length);
                }
            }
            return vfp;
        }

        /// <summary>
        /// Tray menu Open shows the window and hides the tray icon; unlike the left-click path it
        /// does not reset WindowState.
        /// </summary>
        private void MenuOpen_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Visible;
            if (notifyIcon != null)
            {
                notifyIcon.Visible = false;
            }
        }

        private void MenuExit_OnClick(object sender, EventArgs e)
        {
            // With a device present the user must confirm before closing; without one the app
            // closes at once. The icon is hidden first so it leaves the tray before the window
            // closes.
            if (IsDeviceOk)
            {
                if (MessageBox.Show(LangLibrary.Language.GetText(LangKey.Toast_MessageCloseMouse), LangLibrary.Language.GetText(LangKey.Toast_MessageProductName), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    notifyIcon.Visible = false;
                    Close();
                }
            }
            else
            {
                notifyIcon.Visible = false;
                Close();
            }
        }

        /// <summary>
        /// 检查阈值是否达到，并设置checkbox和textbox的关系
        /// </summary>
        /// <param name="notifyType"></param>
        private void CheckNotify(int notifyType)
        {
            // After a reminder dialog, mirrors bit notifyType of ReminderFlag into the matching
            // checkbox, its input boxes and its On/Off label; any type other than 0 or 1 picks the
            // third checkbox.
            CheckBox chkb;

            if (notifyType == 0)
            {
                chkb = chkbReminder1;
            }
            else if (notifyType == 1)
            {
                chkb = chkbReminder2;
            }
            else
            {
                chkb = chkbReminder3;
            }

            // notifyType 0, 1 and 2 give bits 1, 2 and 4.
            int bit = (int)Math.Pow(2, notifyType);
            bool enable = ((Global.ReminderFlag & bit) == bit);
            // Setting IsChecked from code fires ChkbReminder_CheckChanged, which returns early
            // unless that box has focus.
            chkb.IsChecked = enable;
            if(notifyType == 0)
            {
                tbHours.IsEnabled = enable;
                tbMinutes.IsEnabled = enable;
                tbReminder1.IsEnabled = enable;
            }
            else if (notifyType == 1)
            {
                tbFatigueReminder.IsEnabled = enable;
                tbReminder2.IsEnabled = enable;
            }
            else if (notifyType == 2)
            {
                tbTotalClicksReminder.IsEnabled = enable;
                tbReminder3.IsEnabled = enable;
            }
            chkb.SetResourceReference(ContentProperty, (bool)chkb.IsChecked ? LangLibrary.Language.GetKeyString(LangKey.On) : LangLibrary.Language.GetKeyString(LangKey.Off));
        }

        #region 系統設置
        /// <summary>
        /// 系统设置
        /// </summary>
        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            RawInputHook.Test();
            // Focus moves to lvMenu so a focused input box commits through its LostFocus handler
            // before the modal dialog opens.
            lvMenu.Focus();
            SettingWindow s = new SettingWindow(this, CheckResult);
            s.ShowDialog();
            // After the dialog a pending assignment is treated as done.
            if (CheckResult == CHECK_RESULT.NeedAssign)
            {
                CheckResult = CHECK_RESULT.MultyDevice;
            }
        }

        /// <summary>
        /// 最小化到系统托盘
        /// </summary>
        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            // Same path as minimizing: commit pending input by moving focus, then hide to the
            // tray.
            lvMenu.Focus();
            InitialTray();
        }

        /// <summary>
        /// 关闭程序
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes after Yes when a device is present, or at once when none is; any other answer
            // leaves the window open.
            if ((IsDeviceOk) && (MessageBox.Show(LangLibrary.Language.GetText(LangKey.Toast_MessageCloseMouse), LangLibrary.Language.GetText(LangKey.Toast_MessageProductName), MessageBoxButton.YesNo) == MessageBoxResult.Yes))
            {
                Close();
            }
            else if (!IsDeviceOk)
            {
                Close();
            }
        }
        #endregion

        #region 语言切换
        /// <summary>
        /// 当语言改变的时候刷新所有内容
        /// </summary>
        private void LanguageChanged()
        {
            // Called on Loaded and on Global.LanguageChanged. Every localized list and the click
            // table are rebuilt because ItemsSource lists and DataTable column names hold texts of
            // the current language.
            bool isNoItems = (lvMenu.ItemsSource == null);
            // Detaching first makes the ListView take up the rebuilt list.
            lvMenu.ItemsSource = null;
            listMenu.Clear();
            // Entries follow FUNCTION_MENU order, indices 0 to 8.
            listMenu.Add(LangLibrary.Language.GetText(LangKey.Default));
            listMenu.Add(LangLibrary.Language.GetText(LangKey.Disable));
            listMenu.Add(LangLibrary.Language.GetText(LangKey.UserDefinedKeys));
            listMenu.Add(LangLibrary.Language.GetText(LangKey.MouseFunction));
            listMenu.Add(LangLibrary.Language.GetText(LangKey.StartProgram));
            listMenu.Add(LangLibrary.Language.GetText(LangKey.MultiMediaPlayer));
            listMenu.Add(LangLibrary.Language.GetText(LangKey.WinSystemFunction));
            listMenu.Add(LangLibrary.Language.GetText(LangKey.TextInput));
            listMenu.Add(LangLibrary.Language.GetText(LangKey.UserConfiguration));
            // The list is bound again only if it was bound before, that is while a mouse button is
            // selected.
            if (!isNoItems)
            {
                lvMenu.ItemsSource = listMenu;
            }
            // Any rename in progress is cancelled.
            cmbbProfile.Visibility = Visibility.Visible;
            tbPrfile.Visibility = Visibility.Hidden;
            List<string> mouseButtonNames = new List<string>();
            // Index 3 is double-click; btnApply turns indices 0–2 into button ids 1–3 and keeps 4
            // and 5 as 4 and 5.
            mouseButtonNames.Add(LangLibrary.Language.GetText(LangKey.MouseLeft));
            mouseButtonNames.Add(LangLibrary.Language.GetText(LangKey.MouseRight));
            mouseButtonNames.Add(LangLibrary.Language.GetText(LangKey.MouseMiddle));
            mouseButtonNames.Add(LangLibrary.Language.GetText(LangKey.DoubleClick));
            mouseButtonNames.Add(LangLibrary.Language.GetText(LangKey.Backward));
            mouseButtonNames.Add(LangLibrary.Language.GetText(LangKey.Forward));
            cmbbMouseBtn.ItemsSource = mouseButtonNames;
            cmbbMouseBtn.SelectedIndex = 0;

            List<string> mediaNames = new List<string>();
            // Order must match the mediaIdx branches in btnApply.
            mediaNames.Add(LangLibrary.Language.GetText(LangKey.Next));
            mediaNames.Add(LangLibrary.Language.GetText(LangKey.Previous));
            mediaNames.Add(LangLibrary.Language.GetText(LangKey.PlayPause));
            mediaNames.Add(LangLibrary.Language.GetText(LangKey.Stop));
            mediaNames.Add(LangLibrary.Language.GetText(LangKey.VolumeDown));
            mediaNames.Add(LangLibrary.Language.GetText(LangKey.VolumeUp));
            mediaNames.Add(LangLibrary.Language.GetText(LangKey.Mute));
            cmbbMultyMedia.ItemsSource = mediaNames;
            cmbbMultyMedia.SelectedIndex = 0;

            // Item order must match the winSystemIdx branches in btnApply.
            List<string> winSystemNames = new List<string>();
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.Copy));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.Cut));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.Paste));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.New));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.WindowClose));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.WindowMaximize));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.WindowMinimize));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.SelectAll));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.Recover));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.Unmake));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.Refresh));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.SwitchToRightPage));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.SwitchToLeftPage));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.CloseCurrentPage));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.WindowsNotificationCentre));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.OpenTaskView));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.ShowDesktop));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.ResourceManager));
            winSystemNames.Add(LangLibrary.Language.GetText(LangKey.LockWindows));
            cmbbWinSystem.ItemsSource = winSystemNames;
            cmbbWinSystem.SelectedIndex = 0;

            List<string> profileConfigNames = new List<string>();
            // Two entries, indices 0 and 1, matching the cycle branches in btnApply.
            profileConfigNames.Add(LangLibrary.Language.GetText(LangKey.ProfileCycleUp));
            profileConfigNames.Add(LangLibrary.Language.GetText(LangKey.ProfileCycleDown));
            cmbbProfileConfig.ItemsSource = profileConfigNames;
            cmbbProfileConfig.SelectedIndex = 0;

            tbReminder1.Text = Global.ReminderText[(int)LangLibrary.Language.LangId, 0];
            tbReminder2.Text = Global.ReminderText[(int)LangLibrary.Language.LangId, 1];
            tbReminder3.Text = Global.ReminderText[(int)LangLibrary.Language.LangId, 2];
            // The table is recreated with columns named in the current language and filled from
            // MouseClickCount, one row per hour 0–23, so counts survive the switch.
            Global.MouseClickData = new DataTable();
            Global.MouseClickData.Columns.Add(new DataColumn(LangLibrary.Language.GetText(LangKey.Hour), typeof(string)));
            Global.MouseClickData.Columns.Add(new DataColumn(LangLibrary.Language.GetText(LangKey.LeftClickCount), typeof(string)));
            Global.MouseClickData.Columns.Add(new DataColumn(LangLibrary.Language.GetText(LangKey.RightClickCount), typeof(string)));
            for (int i = 0; i < 24; ++i)
            {
                DataRow dr = Global.MouseClickData.NewRow();
                dr[LangLibrary.Language.GetText(LangKey.Hour)] = i;
                dr[LangLibrary.Language.GetText(LangKey.LeftClickCount)] = MouseClickCount[i, 0];
                dr[LangLibrary.Language.GetText(LangKey.RightClickCount)] = MouseClickCount[i, 1];
                Global.MouseClickData.Rows.Add(dr);
            }
            // Rebinds the chart with series names equal to the new column names.
            DataTableToChart(Global.MouseClickData, ChartHistoryFlow, "", LangLibrary.Language.GetText(LangKey.LeftClickCount), LangLibrary.Language.GetText(LangKey.RightClickCount));
            // Shows or hides the editing controls and, with a device, rebuilds the button labels
            // in the new language.
            if (IsDeviceOk)
            {
                SetControlVisable(true);
                InitMouseButton(Global.currentProduct);
            }
            else
            {
                SetControlVisable(false);
            }
        }
        #endregion

        #region 菜单操作选择
        /// <summary>
        /// 菜单操作弹出
        /// </summary>
        private void btnProfile_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null) { return; }

            // Focus moves to lvMenu so pending input commits before the menu opens.
            lvMenu.Focus();
            int selectedIndex = cmbbProfile.SelectedIndex;
            List<ContextMenuParam> contextMenuParams = new List<ContextMenuParam>();
            // Delete is offered only while more than one profile exists; every entry carries the
            // selected profile index as context.
            contextMenuParams.Add(new ContextMenuParam((int)ProfileOperation.Add, LangLibrary.Language.GetText(LangKey.ProfileNew), selectedIndex, true));
            contextMenuParams.Add(new ContextMenuParam((int)ProfileOperation.Delete, LangLibrary.Language.GetText(LangKey.Delete), selectedIndex, Global.obscProfiles.Count > 1));
            contextMenuParams.Add(new ContextMenuParam((int)ProfileOperation.Rename, LangLibrary.Language.GetText(LangKey.Rename), selectedIndex, true));
            contextMenuParams.Add(new ContextMenuParam((int)ProfileOperation.Copy, LangLibrary.Language.GetText(LangKey.Copy), selectedIndex, true));
            contextMenuParams.Add(new ContextMenuParam((int)ProfileOperation.Import, LangLibrary.Language.GetText(LangKey.Import), selectedIndex, true));
            contextMenuParams.Add(new ContextMenuParam((int)ProfileOperation.Export, LangLibrary.Language.GetText(LangKey.Export), selectedIndex, true));
            // The menu opens 32 units below the button's top edge.
            int menuOffsetY = 32;
            int contextMenuWidth = 160;
            Point popPoint = new Point(0, menuOffsetY);
            // PointToScreen returns device pixels; dividing by DPI/96 gives device-independent
            // units, so at 144 DPI a point at (300, 450) becomes (200, 300). The horizontal DPI is
            // used for both axes.
            popPoint = button.PointToScreen(popPoint);
            float dpiX;
            using (var screen = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = screen.DpiX; // default = 96
            }
            popPoint.X = popPoint.X * 96 / dpiX;
            popPoint.Y = popPoint.Y * 96 / dpiX;
            ContextMenuDlg contextMenu = new ContextMenuDlg(popPoint, contextMenuParams, button, contextMenuWidth) { ShowInTaskbar = false, Owner = this, contextParam = button };
            // Choosing an entry calls btnCustom_Click.
            contextMenu.ContextMenuClosed += ContextMenu_Closed;
            contextMenu.buttonClick += btnCustom_Click;
            contextMenu.Show();
        }

        private void ContextMenu_Closed(object sender)
        {
        }

        /// <summary>
        /// profile菜单按钮
        /// </summary>
        public void btnCustom_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null) { return; }
            // The entry's Tag is a MutiParam holding the operation id and the profile index.
            MutiParam item = button.Tag as MutiParam;
            // The click handler returns at once; a worker thread waits 20 ms and then hands the
            // operation to Task_OperateProfile.
            Thread t = new Thread(new ThreadStart(() =>
            {
                Thread.Sleep(20);
                Task_OperateProfile(item);
            }));
            t.Start();
        }

        private void Task_OperateProfile(object obj)
        {
            // The work is posted to the UI thread with BeginInvoke because the caller is a worker
            // thread and every branch touches UI or Global collections.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                MutiParam mutiParam = obj as MutiParam;
                if (mutiParam != null)
                {
                    ProfileOperation task = (ProfileOperation)mutiParam.ID;
                    int index = mutiParam.Context;
                    switch (task)
                    {
                        //添加profile
                        case ProfileOperation.Add:
                            {
                                // Add: ids are renumbered first so the new id equals the current
                                // count, the next index in the list.
                                Global.ArrangeProfileId();
                                var id = Global.obscProfiles.Count;
                                ProfileParam newProfile = new ProfileParam(id);
                                newProfile.SetDefaultParam();

                                // Counts every name that contains the default name and appends
                                // that count only when an exact match exists. With N and N (1)
                                // present the count is 2, so the new profile is named N (2).
                                int sameCount = 0;
                                bool hasSameName = false;
                                var newName = newProfile.Name;
                                foreach (var profile in Global.obscProfiles)
                                {
                                    if (profile.Name.Contains(newName))
                                    {
                                        sameCount++;
                                    }
                                    if (profile.Name.CompareTo(newName) == 0)
                                    {
                                        hasSameName = true;
                                    }
                                }
                                if (hasSameName)
                                {
                                    newProfile.Name = string.Format("{0} ({1})", newName, sameCount);
                                }
                                // Saved through the product before it joins the list, then
                                // selected as the last entry.
                                Global.currentProduct.BackupHarddiskProfile(id, newProfile);
                                Global.obscProfiles.Add(newProfile);
                                Global.SelectedProfileId = Global.obscProfiles.Count - 1;
                            }
                            break;
                        // 删除profile
                        case ProfileOperation.Delete:
                            {
                                // Delete never removes the last profile. Selection moves to the
                                // previous profile or stays at 0: deleting index 3 selects 2,
                                // deleting index 0 selects 0.
                                if (Global.obscProfiles.Count > 1)
                                {
                                    Global.obscProfiles.Remove(Global.obscProfiles[index]);
                                    Global.currentProduct.DeleteHarddiskProfile(index);
                                    Global.ArrangeProfileId();
                                    int selectIndex = index - 1;
                                    if (selectIndex < 0)
                                    {
                                        selectIndex = 0;
                                    }
                                    Global.SelectedProfileId = selectIndex;
                                }
                            }
                            break;
                        // 重命名profile
                        case ProfileOperation.Rename:
                            {
                                // Rename swaps the combo box for tbPrfile; Enter in
                                // tbPrfile_PreviewTextInput commits the name, and losing focus
                                // abandons it.
                                cmbbProfile.Visibility = Visibility.Hidden;
                                tbPrfile.Visibility = Visibility.Visible;
                                tbPrfile.Text = Global.obscProfiles[index].Name;
                                tbPrfile.Focus();
                                tbPrfile.SelectAll();
                            }
                            break;
                        // 复制profile
                        case ProfileOperation.Copy:
                            {
                                // Copy: the source's button settings go onto a fresh default
                                // profile named after the source with the localized Copy suffix,
                                // which is saved, appended and selected.
                                Global.ArrangeProfileId();
                                var id = Global.obscProfiles.Count;
                                ProfileParam newProfile = new ProfileParam(id);
                                newProfile.SetDefaultParam();
                                newProfile.CopyBtnsParam(Global.obscProfiles[index]);
                                newProfile.Name = string.Format("{0} - {1}", Global.obscProfiles[index].Name, LangLibrary.Language.GetText(LangKey.Copy));
                                newProfile.ID = id;
                                Global.currentProduct.BackupHarddiskProfile(id, newProfile);
                                Global.obscProfiles.Add(newProfile);
                                Global.SelectedProfileId = id;
                            }
                            break;
                        // 从文件中加载profile
                        case ProfileOperation.Import:
                            {
                                // Import: a profile file picked from the application directory is
                                // decoded from XML, given the Import suffix and the next id,
                                // saved, appended and selected.
                                OpenFileDialog fileOpen = new OpenFileDialog();
                                fileOpen.RestoreDirectory = true;
                                fileOpen.InitialDirectory = $@"{Global.AppDirectory}";
                                fileOpen.DefaultExt = $".{ProfileParam.FILE_EXT}";
                                fileOpen.Filter = $"Profile File|*.{ProfileParam.FILE_EXT}";
                                if (fileOpen.ShowDialog().GetValueOrDefault())
                                {
                                    Global.ArrangeProfileId();
                                    var newProfile = XMLHelper.DecodeXML<ProfileParam>(fileOpen.FileName);
                                    newProfile.Name = string.Format("{0} - {1}", newProfile.Name, LangLibrary.Language.GetText(LangKey.Import));
                                    var id = Global.obscProfiles.Count;
                                    newProfile.ID = id;
                                    Global.currentProduct.BackupHarddiskProfile(id, newProfile);
                                    Global.obscProfiles.Add(newProfile);
                                    Global.SelectedProfileId = id;
                                }
                            }
                            break;
                        // 保存为文件
                        case ProfileOperation.Export:
                            {
                                // Export writes the profile at the chosen index to XML; the list
                                // is not changed.
                                SaveFileDialog saveProfileFile = new SaveFileDialog();
                                saveProfileFile.Title = "";
                                ProfileParam profileParam = Global.obscProfiles[index];
                                saveProfileFile.FileName = profileParam.Name;
                                saveProfileFile.DefaultExt = $".{ProfileParam.FILE_EXT}";
                                saveProfileFile.Filter = $"Profile File|*.{ProfileParam.FILE_EXT}";
                                saveProfileFile.InitialDirectory = $@"{Global.AppDirectory}";
                                if (saveProfileFile.ShowDialog().GetValueOrDefault())
                                {
                                    XMLHelper.SaveObjAsXml(profileParam, saveProfileFile.FileName);
                                }
                            }
                            break;
                    }
                }
            }), null).Completed += Task_OperateProfile_Completed;
        }

        public void Task_OperateProfile_Completed(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 恢復按鍵切換出廠設定
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Resets the selected profile to defaults, saves it and redraws the button labels.
            lvMenu.Focus();
            Global.obscProfiles[Global.SelectedProfileId].SetDefaultParam();
            Global.currentProduct.BackupHarddiskProfile(Global.SelectedProfileId, Global.obscProfiles[Global.SelectedProfileId]);
            InitMouseButton(Global.currentProduct);
        }

        /// <summary>
        /// 应用功能设置
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // Taking focus commits pending input and, when leaving tbKbdKey, turns hot-key
            // blocking off through its LostFocus handler.
            lvMenu.Focus();
            int functionIndex = lvMenu.SelectedIndex;
            // A function chosen in lvMenu and a button selected on the canvas are both required.
            if (functionIndex < 0 || currentButtonId < 0)
            {
                return;
            }

            ProfileButtonParam oldParam = Global.obscProfiles[Global.SelectedProfileId].buttonsParam[currentButtonId];
            // Changes go into a clone, so an early return leaves the stored entry untouched.
            ProfileButtonParam newParam = Global.Clone(oldParam);
            FUNCTION_MENU selectedIdx = (FUNCTION_MENU)functionIndex;
            switch (selectedIdx)
            {
                //预设值
                case FUNCTION_MENU.Default:
                    newParam.SetDefault(currentButtonId);
                    break;
                //停用
                case FUNCTION_MENU.Disable:
                    // Disable clears all five parameter bytes.
                    newParam.param = new byte[5];
                    newParam.FunctionId = (int)FUNCTION_ID.Off;
                    break;
                //键盘功能
                case FUNCTION_MENU.KeyboardFunction:
                    // Nothing is applied until a shortcut has been recorded.
                    if (tbKbdKey.Tag == null)
                        return;
                    List<int> keys = tbKbdKey.Tag as List<int>;
                    newParam.param = new byte[5];
                    // A recorded shortcut stores usage ids in param[0] to param[3] in display
                    // order and the key count in param[4]; three keys k1, k2, k3 give {k1, k2, k3,
                    // 0, 3}.
                    newParam.param[4] = (byte)keys.Count;
                    newParam.FunctionId = (int)FUNCTION_ID.CombineKey;
                    for (int i = 0; i < keys.Count; ++i)
                        newParam.param[i] = (byte)keys[i];
                    Global.DebugString($"temp={newParam.param[0]}");
                    break;
                //鼠标功能
                case FUNCTION_MENU.MouseFunction:
                    newParam.param = new byte[5];
                    int mouseBtnIdx = cmbbMouseBtn.SelectedIndex;
                    // Double-click stores this button's own id, currentButtonId + 1, in param[0].
                    if (mouseBtnIdx == 3)
                    {
                        newParam.FunctionId = (int)FUNCTION_ID.DoubleClick;
                        newParam.param[0] = (byte)(currentButtonId + 1);
                    }
                    else
                    {
                        newParam.FunctionId = (int)FUNCTION_ID.MouseButton;
                        // param[0] is written after SetDefault, so the chosen id is what remains:
                        // list indices 0, 1, 2 give 1, 2, 3 and indices 4, 5 keep their value,
                        // matching the labels in SetButtonLabelName.
                        newParam.SetDefault(currentButtonId);
                        if (mouseBtnIdx < 3)
                            newParam.param[0] = (byte)(mouseBtnIdx + 1);
                        else
                            newParam.param[0] = (byte)mouseBtnIdx;
                    }
                    break;
                //启动程序
                case FUNCTION_MENU.StartProgram:
                    newParam.param = new byte[5];
                    // Program mode needs a file chosen with btnProgram, whose Tag holds the full
                    // path; web mode needs a non-empty address. If the input is missing, focus
                    // moves to it and nothing is applied.
                    if (extend.Mode == EXTEND_FUNCTION.program)
                    {
                        string path = btnProgram.Tag as string;
                        if (path == null || path.CompareTo("") == 0)
                        {
                            btnProgram.Focus();
                            return;
                        }
                        newParam.FunctionId = (int)FUNCTION_ID.program;
                        newParam.Context = path;
                    }
                    else if (extend.Mode == EXTEND_FUNCTION.website)
                    {
                        if (tbWebPage.Text.CompareTo("") == 0)
                        {
                            tbWebPage.Focus();
                            return;
                        }
                        newParam.FunctionId = (int)FUNCTION_ID.website;
                        newParam.Context = tbWebPage.Text;
                    }
                    break;
                //多媒体播放器
                case FUNCTION_MENU.MultiMediaPlayer:
                    //多媒体控制功能：
                    //參數:param[0]為什麼都沒有
                    //param[1]為上一個、下一個、播放/暫停、停止、音量增、音量減、靜音的ID
                    //param[2]~param[4]為空
                    newParam.param = new byte[5];
                    newParam.FunctionId = (int)FUNCTION_ID.MediaKeys;
                    // Each list index maps to one media key code in param[1]; any other index
                    // cancels the apply.
                    int mediaIdx = cmbbMultyMedia.SelectedIndex;
                    if (mediaIdx == 0)
                    {
                        newParam.param[1] = (byte)MEDIA_KEY_CODE.VK_MEDIA_NEXT_TRACK;
                    }
                    else if (1 == mediaIdx)
                    {
                        newParam.param[1] = (byte)MEDIA_KEY_CODE.VK_MEDIA_PREV_TRACK;
                    }
                    else if (2 == mediaIdx)
                    {
                        newParam.param[1] = (byte)MEDIA_KEY_CODE.VK_MEDIA_PLAY_PAUSE;
                    }
                    else if (3 == mediaIdx)
                    {
                        newParam.param[1] = (byte)MEDIA_KEY_CODE.VK_MEDIA_STOP;
                    }
                    else if (4 == mediaIdx)
                    {
                        newParam.param[1] = (byte)MEDIA_KEY_CODE.VK_VOLUME_DOWN;
                    }
                    else if (5 == mediaIdx)
                    {
                        newParam.param[1] = (byte)MEDIA_KEY_CODE.VK_VOLUME_UP;
                    }
                    else if (6 == mediaIdx)
                    {
                        newParam.param[1] = (byte)MEDIA_KEY_CODE.VK_VOLUME_MUTE;
                    }
                    else
                    {
                        return;
                    }
                    break;
                //Windows系统功能
                case FUNCTION_MENU.WinSystemFunction:
                    /*第0個部分放第幾個修飾鍵:b'1 = Ctrl，2 = Shift，3 = Ctrl + Shift，4 = Alt，5 = Ctrl + Alt，6 = Ctrl + Alt + Shift，7 = Alt + Shift，8 = Win
                    第1個部分放功能鍵的HID鍵碼（HidScanKeys，與KeysOperator.GetKeyString相同）*/
                    newParam.param = new byte[5];
                    newParam.FunctionId = (int)FUNCTION_ID.CombineKey;
                    var winSystemIdx = cmbbWinSystem.SelectedIndex;
                    //复制：Ctrl+C
                    if (winSystemIdx == 0)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_c;
                    }
                    //剪切：Ctrl+X
                    else if (1 == winSystemIdx)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_x;
                    }
                    //粘贴：Ctrl+V
                    else if (2 == winSystemIdx)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_v;
                    }
                    //新建：Ctrl+N
                    else if (3 == winSystemIdx)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_n;
                    }
                    //关闭窗口：Alt+F4
                    else if (4 == winSystemIdx)
                    {
                        newParam.param[0] = 4;
                        newParam.param[1] = (byte)HidScanKeys.KEY_F4;
                    }
                    //最大化窗口：Win+↑
                    else if (5 == winSystemIdx)
                    {
                        newParam.param[0] = 8;
                        newParam.param[1] = (byte)HidScanKeys.KEY_UA;
                    }
                    //最小化窗口：Win+M
                    else if (6 == winSystemIdx)
                    {
                        newParam.param[0] = 8;
                        newParam.param[1] = (byte)HidScanKeys.KEY_m;
                    }
                    //全选：Ctrl+A
                    else if (7 == winSystemIdx)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_a;
                    }
                    //恢复：Ctrl+Y
                    else if (8 == winSystemIdx)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_y;
                    }
                    //撤销：Ctrl+Z
                    else if (9 == winSystemIdx)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_z;
                    }
                    //刷新：Ctrl+F5
                    else if (10 == winSystemIdx)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_F5;
                    }
                    //切换到右侧页面：Ctrl+Tab
                    else if (11 == winSystemIdx)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_TAB;
                    }
                    //切换到左侧页面：Ctrl+Shift+Tab
                    else if (12 == winSystemIdx)
                    {
                        newParam.param[0] = 3;
                        newParam.param[1] = (byte)HidScanKeys.KEY_TAB;
                    }
                    //关闭当前页面：Ctrl+W
                    else if (13 == winSystemIdx)
                    {
                        newParam.param[0] = 1;
                        newParam.param[1] = (byte)HidScanKeys.KEY_w;
                    }
                    //Windows通知中心：Win+A
                    else if (14 == winSystemIdx)
                    {
                        newParam.param[0] = 8;
                        newParam.param[1] = (byte)HidScanKeys.KEY_a;
                    }
                    //任务视图：Alt+Tab
                    else if (15 == winSystemIdx)
                    {
                        newParam.param[0] = 4;
                        newParam.param[1] = (byte)HidScanKeys.KEY_TAB;
                    }
                    //显示桌面：Win+D
                    else if (16 == winSystemIdx)
                    {
                        newParam.param[0] = 8;
                        newParam.param[1] = (byte)HidScanKeys.KEY_d;
                    }
                    //资源管理器：Win+E
                    else if (17 == winSystemIdx)
                    {
                        newParam.param[0] = 8;
                        newParam.param[1] = (byte)HidScanKeys.KEY_e;
                    }
                    //锁定计算机：Win+L
                    else if (18 == winSystemIdx)
                    {
                        newParam.param[0] = 8;
                        newParam.param[1] = (byte)HidScanKeys.KEY_l;
                    }
                    else
                    {
                        // An index outside 0–18 applies nothing.
                        return;
                    }
                    break;
                //文字输入功能
                case FUNCTION_MENU.TextInput:
                    newParam.param = new byte[5];
                    if (tbTextInput.Text.CompareTo("") == 0)
                    {
                        tbTextInput.Focus();
                        return;
                    }
                    newParam.FunctionId = (int)FUNCTION_ID.text;
                    string inputText = tbTextInput.Text;
                    // Text longer than 256 characters is cut in the box itself, matching the
                    // 256-character limit in GetVirtualFunctionParam.
                    if (inputText.Length > 256)
                    {
                        tbTextInput.Text = inputText.Substring(0, 256);
                    }
                    newParam.Context = tbTextInput.Text;
                    break;
                //个性化设置
                case FUNCTION_MENU.UserConfiguration:
                    //參數:param[0]為上一個、下一個；而param[1]為fprofile功能鍵ID
                    newParam.param = new byte[5];
                    // Indices 0 and 1 are the cycle functions listed in LanguageChanged; 2 and 3
                    // select ProfileUp and ProfileDown.
                    var profileConfigIdx = cmbbProfileConfig.SelectedIndex;
                    if (profileConfigIdx == 0)
                    {
                        newParam.FunctionId = (int)FUNCTION_ID.ProfileCycleUp; //profile shift up
                    }
                    else if (profileConfigIdx == 1)
                    {
                        newParam.FunctionId = (int)FUNCTION_ID.ProfileCycleDown; //profile shift down
                    }
                    else if (profileConfigIdx == 2)
                    {
                        newParam.FunctionId = (int)FUNCTION_ID.ProfileUp; //profile up
                    }
                    else if (profileConfigIdx == 3)
                    {
                        newParam.FunctionId = (int)FUNCTION_ID.ProfileDown; //profile down
                    }
                    else
                    {
                        return;
                    }
                    break;
            }
            // Stored only when function, parameters or context differ. The stored entry is updated
            // in place, this button's label is redrawn with the new left-click count, every
            // label's enable state is recomputed, and the profile is saved through the product.
            if (!newParam.Compare(oldParam) || !newParam.CompareContex(oldParam.Context))
            {
                oldParam.Copy(newParam);
                int btnCount = GetLeftButton();
                SetButtonLabelName(newParam, Global.currentProduct.buttonLabelParams[currentButtonId], btnCount);
                SetLeftButtton(btnCount);
                Global.currentProduct.BackupHarddiskProfile(Global.SelectedProfileId, Global.obscProfiles[Global.SelectedProfileId]);
            }
        }

        /// <summary>
        /// Disable，Left，Right，Middle，DoubleClick，Forward，Back，Fire，TurboButton，Profile，Wheel，TurboWheel，KEY_PERF_Down，KEY_PERF_Up 文字函数
        /// </summary>
        public void SetButtonLabelName(ProfileButtonParam btnParam, ButtonLabelParam labelParam, int leftBtnCount)
        {
            // Writes the localized label for one button entry into labelParam. A left-click
            // entry's label is disabled when it is the only left-click button in the profile.
            switch ((FUNCTION_ID)btnParam.FunctionId)
            {
                case FUNCTION_ID.Off:
                    labelParam.Content = LangLibrary.Language.GetText(LangKey.Disable);
                    break;
                case FUNCTION_ID.MouseButton:
                    if (btnParam.param[0] == 1)
                    {
                        labelParam.Content = LangLibrary.Language.GetText(LangKey.LeftClick);
                        labelParam.IsEnabled = leftBtnCount > 1;
                    }
                    else
                    {
                        labelParam.IsEnabled = true;
                        if (btnParam.param[0] == 2)
                        {
                            labelParam.Content = LangLibrary.Language.GetText(LangKey.RightClick);
                        }
                        else if (btnParam.param[0] == 3)
                        {
                            labelParam.Content = LangLibrary.Language.GetText(LangKey.MiddleClick);
                        }
                        else if (btnParam.param[0] == 4)
                        {
                            labelParam.Content = LangLibrary.Language.GetText(LangKey.Backward);
                        }
                        else if (btnParam.param[0] == 5)
                        {
                            labelParam.Content = LangLibrary.Language.GetText(LangKey.Forward);
                        }
                        else
                        {
                            labelParam.Content = LangLibrary.Language.GetText(LangKey.Disable);
                        } 
                    }
                    break;
                case FUNCTION_ID.DoubleClick:
                    labelParam.Content = LangLibrary.Language.GetText(LangKey.DoubleClick);
                    break;
                case FUNCTION_ID.CombineKey:
                    // param[4] of 0 means a Windows-function preset: param[0] holds the modifier
                    // code from btnApply (1, 3, 4 or 8) and param[1] the key. A pair that matches
                    // no preset leaves the label unchanged.
                    if (btnParam.param[4] == 0) // 沒有wall
                    {
                        if (btnParam.param[0] == 1)
                        {
                            if (btnParam.param[1] == (byte)HidScanKeys.KEY_c)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.Copy);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_x)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.Cut);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_v)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.Paste);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_n)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.New);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_a)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.SelectAll);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_y)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.Recover);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_z)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.Unmake);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_F5)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.Refresh);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_TAB)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.SwitchToRightPage);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_w)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.CloseCurrentPage);
                            }
                        }
                        else if (btnParam.param[0] == 3)
                        {
                            if (btnParam.param[1] == (byte)HidScanKeys.KEY_TAB)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.SwitchToLeftPage);
                            }
                        }
                        else if (btnParam.param[0] == 4)
                        {
                            if (btnParam.param[1] == (byte)HidScanKeys.KEY_F4)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.WindowClose);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_TAB)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.OpenTaskView);
                            }
                        }
                        else if (btnParam.param[0] == 8)
                        {
                            if (btnParam.param[1] == (byte)HidScanKeys.KEY_a)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.WindowsNotificationCentre);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_d)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.ShowDesktop);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_e)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.ResourceManager);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_l)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.LockWindows);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_UA)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.WindowMaximize);
                            }
                            else if (btnParam.param[1] == (byte)HidScanKeys.KEY_m)
                            {
                                labelParam.Content = LangLibrary.Language.GetText(LangKey.WindowMinimize);
                            }
                        }
                        else if (btnParam.param[0] == 0)
                        {
                            // Modifier code 0 shows just the name of the single key.
                            var key = btnParam.param[1];
                            labelParam.Content = string.Format("{0}", KeysOperator.GetKeyString(key));
                        }
                    }
                    else
                    {
                        // A recorded shortcut shows its param[4] key names joined with ' + '; a
                        // count of 2 gives name0 + name1 with the separator between.
                        string combindText = "";
                        for (int i = 0; i < btnParam.param[4]; i++)
                        {
                            string keyText = string.Format("{0}", KeysOperator.GetKeyString(btnParam.param[i]));
                            if (combindText.Length == 0)
                            {
                                combindText += keyText;
                            }
                            else
                            {
                                combindText = combindText + " + " + keyText;
                            }
                        }
                        labelParam.Content = combindText;
                    }
                    break;
                case FUNCTION_ID.MediaKeys:
                    if (btnParam.param[1] == (byte)MEDIA_KEY_CODE.VK_MEDIA_NEXT_TRACK)
                    {
                        labelParam.Content = LangLibrary.Language.GetText(LangKey.Next);
                    }
                    else if (btnParam.param[1] == (byte)MEDIA_KEY_CODE.VK_MEDIA_PREV_TRACK)
                    {
                        labelParam.Content = LangLibrary.Language.GetText(LangKey.Previous);
                    }
                    else if (btnParam.param[1] == (byte)MEDIA_KEY_CODE.VK_MEDIA_PLAY_PAUSE)
                    {
                        labelParam.Content = LangLibrary.Language.GetText(LangKey.PlayPause);
                    }
                    else if (btnParam.param[1] == (byte)MEDIA_KEY_CODE.VK_MEDIA_STOP)
                    {
                        labelParam.Content = LangLibrary.Language.GetText(LangKey.Stop);
                    }
                    else if (btnParam.param[1] == (byte)MEDIA_KEY_CODE.VK_VOLUME_DOWN)
                    {
                        labelParam.Content = LangLibrary.Language.GetText(LangKey.VolumeDown);
                    }
                    else if (btnParam.param[1] == (byte)MEDIA_KEY_CODE.VK_VOLUME_UP)
                    {
                        labelParam.Content = LangLibrary.Language.GetText(LangKey.VolumeUp);
                    }
                    else if (btnParam.param[1] == (byte)MEDIA_KEY_CODE.VK_VOLUME_MUTE)
                    {
                        labelParam.Content = LangLibrary.Language.GetText(LangKey.Mute);
                    }
                    break;
                case FUNCTION_ID.program:
                    // Programs show only the file name of the stored path.
                    labelParam.Content = System.IO.Path.GetFileName(btnParam.Context);
                    break;
                case FUNCTION_ID.website:
                case FUNCTION_ID.text:
                    labelParam.Content = btnParam.Context;
                    break;
                case FUNCTION_ID.ProfileCycleUp:
                    labelParam.Content = LangLibrary.Language.GetText(LangKey.NextConfiguration);
                    break;
                case FUNCTION_ID.ProfileCycleDown:
                    labelParam.Content = LangLibrary.Language.GetText(LangKey.PreviousConfiguration);
                    break;
                // ProfileUp and ProfileDown use the ProfileCycleUp and ProfileCycleDown texts,
                // while the cycle functions show Next and Previous configuration.
                case FUNCTION_ID.ProfileUp:
                    labelParam.Content = LangLibrary.Language.GetText(LangKey.ProfileCycleUp);
                    break;
                case FUNCTION_ID.ProfileDown:
                    labelParam.Content = LangLibrary.Language.GetText(LangKey.ProfileCycleDown);
                    break;
                // Unknown function ids keep the current label.
                default:
                    break;
            }
        }

        public int GetLeftButton()
        {
            // Counts entries of the selected profile mapped to plain left click; callers pass the
            // count to the label methods.
            int leftButton = 0;
            foreach (var btnParam in Global.obscProfiles[Global.SelectedProfileId].buttonsParam)
            {
                if (btnParam.FunctionId == (int)FUNCTION_ID.MouseButton && btnParam.param[0] == 1)
                {
                    leftButton++;
                }
            }
            return leftButton;
        }

        public void SetLeftButtton(int leftBtnCount)
        {
            // Recomputes every label's enable state by the rule in SetButtonLabelName: a
            // left-click entry is enabled only if more than one exists, every other entry is
            // enabled. Stops once the profile has more entries than the product has labels.
            List<ProfileButtonParam> paramList = Global.obscProfiles[Global.SelectedProfileId].buttonsParam;
            int i = 0;
            foreach (var btnParam in paramList)
            {
                if (i >= Global.currentProduct.buttonLabelParams.Count)
                {
                    return;
                }
                if (btnParam.FunctionId == (int)FUNCTION_ID.MouseButton && btnParam.param[0] == 1)
                {
                    if (leftBtnCount > 1)
                    {
                        Global.currentProduct.buttonLabelParams[i].IsEnabled = true;
                    }
                    else
                    {
                        Global.currentProduct.buttonLabelParams[i].IsEnabled = false;
                    }
                }
                else
                {
                    Global.currentProduct.buttonLabelParams[i].IsEnabled = true;
                }
                i++;
            }
        }

        #region product或设备状态改变事件
        public void DeviceChanged()
        {
            // Raised through Global.DeviceChanged. The product before the check is kept to decide
            // whether RawInputHook needs a new device status.
            DeviceBase oldDevice = Global.currentProduct;
            this.CheckResult = Global.CheckProduct();
            if (oldDevice != Global.currentProduct)
            {
                SetRawInputHookStatus();
            }
            if (IsDeviceOk)
            {
                // A device that needs assignment opens the modal SettingWindow first and is
                // treated as MultyDevice afterwards.
                if (CheckResult == CHECK_RESULT.NeedAssign)
                {
                    SettingWindow s = new SettingWindow(this, CheckResult);
                    s.ShowDialog();
                    CheckResult = CHECK_RESULT.MultyDevice;
                }
                SetControlVisable(true);
                InitMouseButton(Global.currentProduct);
            }
            else
            {
                SetControlVisable(false);
            }
        }

        public void ProductSelectChanged()
        {
            // Another product was chosen, so its button canvas is rebuilt.
            InitMouseButton(Global.currentProduct);
        }
        #endregion

        public void InitMouseButton(DeviceBase device)
        {
            // Detaching lvMenu clears the function list until a button is picked again.
            lvMenu.ItemsSource = null;
            if (device != null)
            {
                cvMouseButton.Children.Clear();
                List<ProfileButtonParam> paramList = Global.obscProfiles[Global.SelectedProfileId].buttonsParam;
                // One checkbox per device button, tagged with its index; the profile must hold an
                // entry for every index below butttonCount.
                int btnCount = device.butttonCount;
                int leftBtnCount = GetLeftButton();
                for (int i = 0; i < btnCount; i++)
                {
                    CheckBox cb = new CheckBox();
                    cb.Tag = i;
                    cb.Style = (Style)FindResource("KeyButtonStyle");
                    cb.Checked += Chkb_Checked;
                    cb.Unchecked += Chkb_Checked;
                    // Labels are written into the product's label objects, which then serve as
                    // each checkbox's DataContext.
                    SetButtonLabelName(paramList[i], device.buttonLabelParams[i], leftBtnCount);
                    cb.DataContext = device.buttonLabelParams[i];
                    // Right-aligned labels are placed from the canvas's right edge and others from
                    // its left, both using the Left value.
                    if (device.buttonLabelParams[i].TextAlign == HorizontalAlignment.Right)
                    {
                        Canvas.SetRight(cb, device.buttonLabelParams[i].Left);
                    }
                    else
                    {
                        Canvas.SetLeft(cb, device.buttonLabelParams[i].Left);
                    }
                    Canvas.SetTop(cb, device.buttonLabelParams[i].Top);
                    cvMouseButton.Children.Add(cb);
                }
            }
        }

        //同一时间只能选择一个按键
        private void Chkb_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chkbCurrent = sender as CheckBox;
            if (chkbCurrent == null) { return; }
            bool? isCheck = chkbCurrent.IsChecked;
            // Checking one box unchecks the others; each of those runs the unchecked branch here,
            // finds this box checked and clears lvMenu's selection. The list is then bound and the
            // button id stored, so switching buttons always starts with no function selected.
            if (isCheck == true)
            {
                foreach (var childControl in cvMouseButton.Children)
                {
                    if (childControl.GetType() == typeof(CheckBox) && childControl != chkbCurrent)
                    {
                        ((CheckBox)childControl).IsChecked = false;
                    }
                }
                lvMenu.ItemsSource = listMenu;
                currentButtonId = Convert.ToInt32(chkbCurrent.Tag);
            }
            else
            {
                bool isAnyChecked = false;
                foreach (var childControl in cvMouseButton.Children)
                {
                    if (childControl.GetType() == typeof(CheckBox) && childControl != chkbCurrent)
                    {
                        isCheck = ((CheckBox)childControl).IsChecked;
                        if (isCheck == true)
                        {
                            isAnyChecked = true;
                            break;
                        }
                    }
                }
                // Unchecking the only checked box hides the function list and clears the selected
                // button.
                if (!isAnyChecked)
                {
                    lvMenu.ItemsSource = null;
                    currentButtonId = -1;
                }
                else
                {
                    lvMenu.SelectedIndex = -1;
                }
            }
        }

        private void lvMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListView lv = sender as ListView;
            if (lv != null)
            {
                var selectedIndex = lv.SelectedIndex;
                // Apply is shown only while a function is selected, and the options panel follows
                // the selection.
                btnApply.Visibility = selectedIndex != -1 ? Visibility.Visible : Visibility.Hidden;
                SetFunctionController();
            }
        }

        private void tbPrfile_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }
            string str = e.Text;
            string profileName = textBox.Text;
            // Enter with a non-empty name commits the rename; an empty name keeps the box open.
            if (str == "\r" && profileName.CompareTo("") != 0)  // Enter事件
            {
                int index = Global.SelectedProfileId;
                // Renames inside a cloned list, assigns the clone back as Global.obscProfiles,
                // re-selects the same index and saves the renamed profile; an unchanged name saves
                // nothing.
                var profileList = Global.Clone(Global.obscProfiles);
                if (profileList[index].Name.CompareTo(profileName) != 0)
                {
                    profileList[index].Name = profileName;
                    Global.obscProfiles = Global.Clone(profileList);
                    Global.SelectedProfileId = index;
                    Global.currentProduct.BackupHarddiskProfile(index, Global.obscProfiles[index]);
                }
                // In both cases the combo box comes back.
                cmbbProfile.Visibility = Visibility.Visible;
                textBox.Visibility = Visibility.Hidden;
            }
        }

        private void tbPrfile_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }
            // Leaving the box without Enter abandons the rename.
            cmbbProfile.Visibility = Visibility.Visible;
            textBox.Visibility = Visibility.Hidden;
        }

        private void cmbbProfile_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Hides the function list, then switches the product to the chosen profile and redraws
            // its buttons; with SelectedIndex -1 or no product only the list is hidden.
            lvMenu.ItemsSource = null;
            ComboBox cmbox = sender as ComboBox;
            if (cmbox != null && cmbox.SelectedIndex >= 0 && Global.currentProduct != null)
            {
                Global.currentProduct.ProfileSelectedChanged(cmbox.SelectedIndex);
                InitMouseButton(Global.currentProduct);
            }
        }

        private void SetFunctionController()
        {
            int functionIdx = lvMenu.SelectedIndex;

            // Index below 2 means no selection, Default or Disable, which take no options, so
            // every option column collapses.
            if (functionIdx < 2)
            {
                gdMouseSetting.Visibility = Visibility.Visible;
                gdReminderSetting.Visibility =  Visibility.Hidden;
                chkbReminderSetting.IsChecked = false;
                foreach (ColumnDefinition column in gdFunction.ColumnDefinitions)
                {
                    column.Width = new GridLength(0);
                }
            }
            else
            {
                gdMouseSetting.Visibility = Visibility.Visible;
                gdReminderSetting.Visibility =  Visibility.Hidden;
                chkbReminderSetting.IsChecked = false;
                int functionColumnIdx = 0;
                // Otherwise only column functionIdx - 2 is sized to its content: Keyboard (2)
                // shows column 0, up to UserConfiguration (8) showing column 6.
                foreach (ColumnDefinition column in gdFunction.ColumnDefinitions)
                {
                    if (functionColumnIdx == (functionIdx - 2))
                    {
                        column.Width = GridLength.Auto;
                    }
                    else
                    {
                        column.Width = new GridLength(0);
                    }
                    functionColumnIdx++;
                }
                //2的时候focus到文本框
                if (functionIdx == 2)
                {
                    // The keyboard function focuses tbKbdKey, which turns hot-key blocking on, and
                    // starts a new recording with no held keys and empty text.
                    Keyboard.Focus(tbKbdKey);
                    tbKbdKey.Focus();
                    recordKeys.Clear();
                    tbKbdKey.Text = "";
                }
            }
        }

        /// <summary>
        /// 启动程序和网址之间的交互
        /// </summary>
        private void ExtendMode_Changed(object sender, RoutedEventArgs e)
        {
            // The radio buttons set extend.Mode through binding; only the input for the chosen
            // mode is enabled, and web mode focuses the address box.
            if (extend.Mode == EXTEND_FUNCTION.program)
            {
                btnProgram.IsEnabled = true;
                tbWebPage.IsEnabled = false;
            }
            else
            {
                btnProgram.IsEnabled = false;
                tbWebPage.IsEnabled = true;
                tbWebPage.Focus();
            }
        }

        private void btnProgram_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();
            op.RestoreDirectory = true;
            op.InitialDirectory = $@"{Global.AppDirectory}";
            op.DefaultExt = ".*";
            op.Filter = "File|*.*";
            if (op.ShowDialog().GetValueOrDefault())
            {
                //获取程序文件名
                string fileName = op.FileName;
                // The button shows the file name while Tag keeps the full path that btnApply
                // stores.
                string path = System.IO.Path.GetFileName(fileName);
                btnProgram.Content = path;
                btnProgram.Tag = fileName;
            }
        }

        private void lvMenu_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys are marked handled in the preview phase, so keyboard input never reaches the
            // list and never moves the function selection.
            e.Handled = true;
        }

        private void lvMenu_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void tbKbdKey_GotFocus(object sender, RoutedEventArgs e)
        {
            // Hot-key blocking is on exactly while the shortcut box has focus; LostFocus below
            // turns it off.
            RawInputHook.BlockHotKeys(hwnd, true);
        }

        private void tbKbdKey_LostFocus(object sender, RoutedEventArgs e)
        {
            RawInputHook.BlockHotKeys(hwnd, false);
        }

        private void tbTextInput_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null) { return; }
            string tempText = textBox.Text;
            string str = e.Text;
            // Builds the text that would result from replacing the selection with the typed text
            // and refuses it above 256 characters; 255 characters with 2 selected and abc typed
            // gives 256, which is accepted.
            if (tempText.Remove(textBox.SelectionStart, textBox.SelectionLength)
                                            .Insert(textBox.SelectionStart, str).Length > 256)
            {
                e.Handled = true;
            }
        }

        #region 提醒功能设置
        /// <summary>
        /// 提醒功能设置
        /// </summary>
        public void ShowReminderSetting(bool isVisible)
        {
            // Swaps the mouse settings panel for the reminder panel. Showing it also restores the
            // window from the tray and checks chkbReminderSetting, a change from code that
            // chkbReminderSetting_CheckedChanged ignores unless the box has focus.
            gdMouseSetting.Visibility = isVisible ? Visibility.Hidden : Visibility.Visible;
            gdReminderSetting.Visibility = isVisible ? Visibility.Visible : Visibility.Hidden;
            if (isVisible)
            {
                Visibility = Visibility.Visible;
                WindowState = WindowState.Normal;
                if (notifyIcon != null)
                {
                    notifyIcon.Visible = false;
                }
                if (!chkbReminderSetting.IsChecked.GetValueOrDefault())
                {
                    chkbReminderSetting.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// 提醒菜单设置
        /// </summary>
        private void chkbReminderSetting_CheckedChanged(object sender, RoutedEventArgs e)
        {
            CheckBox chkb = sender as CheckBox;
            // Only a change made while the box has focus toggles the panel; SetFunctionController
            // unchecks it from code without effect.
            if (chkb != null && chkb.IsFocused)
            {
                bool isChecked = chkb.IsChecked.GetValueOrDefault();
                ShowReminderSetting(isChecked);
            }
        }
        #endregion
    }
}
