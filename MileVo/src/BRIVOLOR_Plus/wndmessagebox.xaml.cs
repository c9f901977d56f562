/*
 * Shows a notice with a title, a message, an OK button and a "no remind" checkbox. Toggling the
 * checkbox flips the bit of Global.ReminderFlag chosen by notifyType and saves the flag to the
 * ini. The static IsOpening is set in Loaded and cleared in OnClosing, so other code can tell
 * whether such a box is up.
 */
using LangLibrary;
using System;
using System.Windows;
using System.Windows.Input;
using MileVo;

namespace BRIVOLOR_Plus
{
    /// <summary>
    /// Interaction logic for WndMessageBox.xaml
    /// </summary>
    public partial class WndMessageBox : Window
    {
        /// <summary>
        /// Static, so it is shared by all instances and reflects the most recent box to load or
        /// close.
        /// </summary>
        public static bool IsOpening = false;

        private int _notifyType = 0;

        public WndMessageBox(string title, string msg, int notifyType)
        {
            InitializeComponent();
            InitWindow(title, msg, notifyType);
            this.Loaded += WndMessageBox_Loaded;
            this.Unloaded += WndMessageBox_Unloaded;
        }

        private void WndMessageBox_Loaded(object sender, RoutedEventArgs e)
        {
            IsOpening = true;
            chkbNoRemind.Checked += ChkbNoRemind_CheckedChanged;
            chkbNoRemind.Unchecked += ChkbNoRemind_CheckedChanged;

            this.MouseDown += (x, y) =>
            {
                if (y.LeftButton == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            };
        }

        private void WndMessageBox_Unloaded(object sender, RoutedEventArgs e)
        {
            chkbNoRemind.Checked -= ChkbNoRemind_CheckedChanged;
            chkbNoRemind.Unchecked -= ChkbNoRemind_CheckedChanged;
        }

        /// <summary>
        /// Checked clears bit 2^_notifyType and unchecked sets it. Example: with _notifyType 2 and
        /// flag 7, checking gives 7 &amp; ~4 = 3. The byte cast keeps only bits 0 to 7, so only
        /// types 0 to 7 have a bit that is stored.
        /// </summary>
        private void ChkbNoRemind_CheckedChanged(object sender, RoutedEventArgs e)
        {
            var control = sender as System.Windows.Controls.CheckBox;
            if (control != null)
            {
                int flag = Global.ReminderFlag;
                if (control.IsChecked == true)
                {
                    flag &= ~(int)Math.Pow(2, _notifyType);
                }
                else
                {
                    flag = (byte)(Global.ReminderFlag | (int)Math.Pow(2, _notifyType));
                }
                Global.ReminderFlag = (byte)flag;
                Global.Ini.SetValue("System", "Reminder", Global.ReminderFlag.ToString());
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            IsOpening = false;
        }

        public void InitWindow(string title, string msg, int notifyType)
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            _notifyType = notifyType;
            lbTitle.Content = title;
            tbMsg.Text = msg;
            btnOK.Content = LangLibrary.Language.GetText(LangKey.GotIt);
            chkbNoRemind.Content = LangLibrary.Language.GetText(LangKey.NoRemind);

        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
