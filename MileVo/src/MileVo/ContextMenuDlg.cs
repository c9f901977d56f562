using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace MileVo
{
    /// <summary>
    /// One entry of a ContextMenuDlg: Context travels with the click in the button's MutiParam.
    /// </summary>
    public class ContextMenuParam
    {
        public ContextMenuParam(int id, string text, int context, bool isEnabled)
        {
            ID = id;
            Text = text;
            Context = context;
            IsEnabled = isEnabled;
        }

        public int ID { get; }
        public string Text { get; }
        public int Context { get; }
        public bool IsEnabled { get; }
    }

    /// <summary>
    /// The Tag of a ContextMenuDlg button: the entry's ID and context.
    /// </summary>
    public class MutiParam
    {
        public MutiParam(int id, int context)
        {
            ID = id;
            Context = context;
        }

        public int ID { get; }
        public int Context { get; }
    }

    /// <summary>
    /// A small borderless window at a screen point with one button per entry. A click raises
    /// buttonClick with the button as sender and closes the window, and so does a click elsewhere.
    /// Closing raises ContextMenuClosed with contextParam.
    /// </summary>
    public class ContextMenuDlg : Window
    {
        public delegate void ContextMenuClosedEvent(object contextParam);

        public event ContextMenuClosedEvent ContextMenuClosed;
        public event RoutedEventHandler buttonClick;

        public object contextParam;

        private bool isClosing = false;

        public ContextMenuDlg(Point point, List<ContextMenuParam> menuParams, Button target, int width)
        {
            contextParam = target;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = point.X;
            Top = point.Y;
            Width = width;

            StackPanel panel = new StackPanel();
            foreach (ContextMenuParam param in menuParams)
            {
                Button button = new Button { Content = param.Text, IsEnabled = param.IsEnabled, Tag = new MutiParam(param.ID, param.Context) };
                button.Click += Button_Click;
                panel.Children.Add(button);
            }
            Content = panel;
            Deactivated += (sender, e) =>
            {
                if (!isClosing)
                {
                    Close();
                }
            };
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            buttonClick?.Invoke(sender, e);
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            isClosing = true;
            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            ContextMenuClosed?.Invoke(contextParam);
        }
    }
}
