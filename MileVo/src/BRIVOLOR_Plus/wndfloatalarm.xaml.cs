/*
 * Shows left and right click counts in a small floating window whose visible part is the bdMain
 * border. The border starts hidden and is toggled through SetVisible, while the window itself
 * stays open until Release closes it. Left-dragging moves the window and saves its position to the
 * ini and Global.AlarmPosition. Right-clicking opens a context menu. Double-clicking opens the
 * main window's reminder settings after a short delay.
 */
using LangLibrary;
using MileVo;
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRIVOLOR_Plus
{
    /// <summary>
    /// Interaction logic for WndFloatAlarm.xaml
    /// </summary>
    public partial class WndFloatAlarm : Window
    {
        private MainWindow _mainWindow = null;

        /// <summary>
        /// mainWindow is kept for the double-click handler, which calls it without a null check.
        /// </summary>
        public WndFloatAlarm(MainWindow mainWindow)
        {
            InitializeComponent();
            InitWindow(mainWindow);
            this.Loaded += WndFloatAlarm_Loaded;
            this.Unloaded += WndFloatAlarm_Unloaded;
            this.MouseDoubleClick += WndFloatAlarm_MouseDoubleClick;
 
        }

        private void WndFloatAlarm_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseDown += (x, y) =>
            {
                if (y.LeftButton == MouseButtonState.Pressed)
                {
                    // DragMove returns once the button is released and takes that release, so
                    // the position is saved here.
                    DragMove();
                    SavePosition();
                }
                else if(y.RightButton == MouseButtonState.Pressed)
                {
                    // The exit item's header is reset from the current language on each
                    // right-click, so the menu follows language changes made since it was last
                    // opened.
                    var menu = this.FindResource("NotifyIconMenu") as ContextMenu;
                    foreach (var item in menu.Items)
                    {
                        if (item.GetType() == typeof(MenuItem))
                        {
                            if (((MenuItem)item).Name == "MenuExit")
                            {
                                ((MenuItem)item).Header = LangLibrary.Language.GetText(LangKey.Hidden);
                            }
                        }
                    }
                    menu.IsOpen = true;

                }
            };

            // Saves the position again when the left button is released outside a drag.
            this.MouseLeftButtonUp += (x, y) => SavePosition();
        }

        /// <summary>
        /// Saves the position to the ini, with a dot as the decimal separator whatever the
        /// locale, and to Global.AlarmPosition, so it can be restored at the next start.
        /// </summary>
        private void SavePosition()
        {
            string strPos = string.Format(CultureInfo.InvariantCulture, "{0},{1}", this.Left, this.Top);
            Global.Ini.SetValue("System", "FloatAlarmPosition", strPos);
            Global.AlarmPosition = new Point(Left, Top);
        }

        private void WndFloatAlarm_Unloaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void WndFloatAlarm_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A background thread waits 200 ms and then marshals the call onto the UI thread with
            // Dispatcher.Invoke, because ShowReminderSetting touches WPF objects.
            Thread threadShow = new Thread(() =>
            {
                Thread.Sleep(200);
                this.Dispatcher.Invoke(new Action(() =>
                {
                    _mainWindow.ShowReminderSetting(true);
                }));
            });
            threadShow.Start();
        }

        private void InitWindow(MainWindow mainWindow)
        {
            _mainWindow = mainWindow;
            bdMain.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Only moves the window; the position is not saved until the user drags it.
        /// </summary>
        public void SetPosition(Point pt)
        {
            Left = pt.X;
            Top = pt.Y;
        }

        public void SetVisible(bool isVisible)
        {
            bdMain.Visibility = isVisible ? Visibility.Visible : Visibility.Hidden;
        }  

        public void Release()
        {
            this.Close();
        }

        public void SetButtonClickCount(int leftCount, int rightCount)
        {
            labLeftCount.Content = $"{leftCount}";
            labRightCount.Content = $"{rightCount}";
        }

        /// <summary>
        /// Turns the alarm off in memory and in the ini, and hides only the border, so the window
        /// stays open and can be shown again through SetVisible.
        /// </summary>
        private void MenuExit_Click(object sender, RoutedEventArgs e)
        {
            Global.IsFloatAlarmOn = false;
            Global.Ini.SetValue("System", "FloatAlarm", "0");
            bdMain.Visibility = Visibility.Hidden;
        }
    }
}
