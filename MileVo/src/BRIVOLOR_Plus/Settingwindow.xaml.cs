/*
 * Builds the settings dialog with version, language list, autostart state and float-alarm toggle.
 * When the device check result is anything other than DeviceReady or DeviceAssigned, it also fills
 * a panel with one radio button per model sharing the connected device's VID/PID. Checking a radio
 * passes that model's name to Global.SetCurrentProduct. Initial control values are set in the
 * constructor, but the change handlers are attached only in Loaded. Each handler also filters on
 * focus or an open drop-down, so programmatic changes are not written back to the ini or the
 * system.
 */
using MileVo;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRIVOLOR_Plus
{
    /// <summary>
    /// Interaction logic for SettingWindow.xaml
    /// </summary>
    public partial class SettingWindow : Window
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used; that leaves the window without an
        /// owner and centred on the screen.
        /// </summary>
        private MainWindow _mainWindow = null;
        /// <summary>
        /// Number of product radios, used in Loaded to split the panel width; it keeps 2 when no
        /// model list matched the current device.
        /// </summary>
        private int _deviceModeCount = 2;

        public SettingWindow()
        {
            InitializeComponent();
            InitWindow(null);
            this.Loaded += SettingWindow_Loaded;
            this.Unloaded += SettingWindow_Unloaded;
            this.SourceInitialized += SettingWindow_SourceInitialized;
        }

        private void SettingWindow_SourceInitialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// checkResult decides whether the product chooser is shown; with NeedAssign the close
        /// button is also hidden, so double-clicking a checked product is the way out handled here.
        /// </summary>
        public SettingWindow(MainWindow window, CHECK_RESULT checkResult = CHECK_RESULT.DeviceReady)
        {
            InitializeComponent();
            InitWindow(window, checkResult);
            this.Loaded += SettingWindow_Loaded;
            this.Unloaded += SettingWindow_Unloaded;
        }

        private void InitWindow(MainWindow window, CHECK_RESULT checkResult = CHECK_RESULT.DeviceReady)
        {
            if (window != null)
            {
                _mainWindow = window;
                this.Owner = _mainWindow;
            }

            this.ShowInTaskbar = false;
            // When there is no owner, there is no owner window to centre on, so the screen is used.
            this.WindowStartupLocation = _mainWindow == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;

            lbVersion.Content = $"{Global.SwVersion}";

            // The close button's normal and hover images reach its template through DataContext
            // rather than being set in XAML.
            var btnImage = new SystemButtonImage();
            btnImage.ImgNormal = @"/Images/close_normal.png";
            btnImage.ImgHover = @"/Images/close_hover.png";
            btnClose.DataContext = btnImage;

            // Names are added in AllLanguages order, and the selected index is taken from LangId
            // cast to int, so LangId's numeric value must equal its position in AllLanguages.
            var languageList = new List<string>();
            foreach (var lang in LangLibrary.Language.AllLanguages)
            {
                languageList.Add(LangLibrary.Language.LanguageName(lang));
            }
            cmbbLanguage.ItemsSource = languageList;
            cmbbLanguage.SelectedIndex = (int)LangLibrary.Language.LangId;

            // The name is copied to an unmanaged UTF-16 buffer for the native call and freed right
            // after it returns.
            IntPtr appName = System.Runtime.InteropServices.Marshal.StringToHGlobalUni("BRIVOLORPlus");
            int bootMode = RawInputHook.GetAutoLanchMode(appName);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(appName);
            // Modes 1 and 2 both show as checked; any other value leaves the checkbox at its XAML
            // default.
            switch (bootMode)
            {
                case 0:
                    chkbAutoRun.IsChecked = false;
                    break;
                case 1:
                    chkbAutoRun.IsChecked = true;
                    break;
                case 2:
                    chkbAutoRun.IsChecked = true;
                    break;
            }

            chkbFloatAlarm.IsChecked = Global.IsFloatAlarmOn;

            // Ready or already assigned devices need no product choice, so the tips and the
            // product panel are hidden.
            if (checkResult == CHECK_RESULT.DeviceReady || checkResult == CHECK_RESULT.DeviceAssigned)
            {
                lbTips.Visibility = Visibility.Hidden;
                wpProducts.Visibility= Visibility.Hidden;
            }
            else
            {
                if (checkResult == CHECK_RESULT.NeedAssign)
                {
                    btnClose.Visibility= Visibility.Hidden;
                }

                // With no current product the panel keeps whatever content the XAML gives it.
                if (Global.currentProduct != null)
                {
                    // Each branch lists the models for one VID/PID pair; a pair not listed here
                    // leaves the list empty and the panel untouched.
                    List<ProductParam> productParamList = new List<ProductParam>();

                    if (Global.currentProduct.Vid == 0x1BCF && Global.currentProduct.Pid == 5)
                    {
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM185.png", @"/Images/Products/Mouse_TM185.png","GMAERG 9"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM156.png", @"/Images/Products/Mouse_TM156.png", "GMAERG 7"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM190.png", @"/Images/Products/Mouse_TM190.png", "GMAERG 16"));
                    }
                    else if (Global.currentProduct.Vid == 0x062A && Global.currentProduct.Pid == 0x4102)
                    {
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM156.png", @"/Images/Products/Mouse_TM156.png", "GMAERG 8"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM190.png", @"/Images/Products/Mouse_TM190.png", "GMAERG 17"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM210.png", @"/Images/Products/Mouse_TM210.png", "GMAWTB129BK"));
                    }
                    else if (Global.currentProduct.Vid == 0x0A5C && Global.currentProduct.Pid == 0x1)
                    {
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM156.png", @"/Images/Products/Mouse_TM156.png", "GMAERG 15"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM190.png", @"/Images/Products/Mouse_TM190.png", "GMAERG 18"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM210.png", @"/Images/Products/Mouse_TM210.png", "GMABTTB130BK"));
                    }
                    else if (Global.currentProduct.Vid == 0x25A7 && Global.currentProduct.Pid == 0xFA61)
                    {
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM253.png", @"/Images/Products/Mouse_TM253.png", "GMAWBBS522"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM215U.png", @"/Images/Products/Mouse_TM215U.png", "400-MAWBTTB190BK"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_GMAERGWBT6.png", @"/Images/Products/Mouse_GMAERGWBT6.png", "GMAERGWBT6"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_400-MAWBT215.png", @"/Images/Products/Mouse_400-MAWBT215.png", "400-MAWBT215BK"));
                    }
                    else if (Global.currentProduct.Vid == 0x25A7 && Global.currentProduct.Pid == 0xFAA0)
                    {
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM253.png", @"/Images/Products/Mouse_TM253.png", "GMAEBBS522"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_400-MAWBT215.png", @"/Images/Products/Mouse_400-MAWBT215.png", "400-MAWBT215BK"));
                    }
                    else if (Global.currentProduct.Vid == 0x0E && Global.currentProduct.Pid == 0x3412)
                    {
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM253.png", @"/Images/Products/Mouse_TM253.png", "GMAWBBS522"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM215U.png", @"/Images/Products/Mouse_TM215U.png", "400-MAWBTTB190BK"));
                    }
                    else if (Global.currentProduct.Vid == 0x1BCF && Global.currentProduct.Pid == 0x8A0)
                    {
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM190.png", @"/Images/Products/Mouse_TM190.png", "GMAERG 16 199"));
                        productParamList.Add(new ProductParam(@"/Images/Products/Mouse_TM185.png", @"/Images/Products/Mouse_TM185.png", "MA-ERG9N"));
                    }

                    if (productParamList.Count > 0)
                    {
                        // For example, the 0x25A7/0xFA61 device yields four models, so
                        // _deviceModeCount becomes 4, each radio is 185 wide, and Loaded gives
                        // each panel item a quarter of the width.
                        _deviceModeCount = productParamList.Count;

                        wpProducts.Children.Clear();

                        // Defaults to the first model's name, so with no saved choice the first
                        // radio is checked.
                        string assignProduct = Global.Ini.GetValue("System", "AssignProduct", productParamList[0].Name);

                        for (int i = 0; i < _deviceModeCount; i++)
                        {
                            var radio = new RadioButton();
                            radio.Style = (Style)this.FindResource("ProductRadioButton");
                            radio.Width = _deviceModeCount > 2 ? 185 : 220;
                            radio.Height = 285;
                            radio.DataContext = productParamList[i];
                            // Radio_Checked is attached before IsChecked is set below, so checking
                            // the saved model already calls Global.SetCurrentProduct while the
                            // window is being built.
                            radio.Checked += Radio_Checked;
                            radio.MouseDoubleClick += Radio_MouseDoubleClick;
                            // CompareTo returns 0 only for equal strings; if no model matches the
                            // saved value, no radio starts checked.
                            if (productParamList[i].Name.CompareTo(assignProduct) == 0)
                            {
                                radio.IsChecked = true;
                            }
                            wpProducts.Children.Add(radio);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first click of a double-click already checks the radio, so double-clicking a product
        /// both selects it and closes the window; other double-clicks do nothing.
        /// </summary>
        private void Radio_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            if (radio != null)
            {
                if (radio.IsChecked == true)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Only checking is handled; unchecking the previous radio needs no action, because the
        /// newly checked one sets the product.
        /// </summary>
        private void Radio_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            if (radio != null)
            {
                ProductParam param = radio.DataContext as ProductParam;
                if (param != null)
                {
                    Global.SetCurrentProduct(param.Name);
                }
            }
        }

        /// <summary>
        /// Any left-button press on the window background starts a drag of the borderless window.
        /// </summary>
        private void SettingWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseDown += (x, y) =>
            {
                if (y.LeftButton == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            };

            // ActualHeight and ActualWidth are known only after layout, which is why the item size
            // is set here rather than in the constructor. Example: a panel 740 wide with 4 models
            // gives items 185 wide.
            double h = wpProducts.ActualHeight;
            wpProducts.ItemHeight = h;

            double w = wpProducts.ActualWidth;
            wpProducts.ItemWidth = w / _deviceModeCount;

            // Attached only now, after the constructor has set the initial values, so those
            // assignments do not trigger the handlers.
            cmbbLanguage.SelectionChanged += CmmbLanguage_SelectionChanged;
            chkbAutoRun.Checked += ChkbAutoRun_CheckedChanged;
            chkbAutoRun.Unchecked += ChkbAutoRun_CheckedChanged;
            chkbFloatAlarm.Checked += ChkbFloatAlarm_CheckChanged;
            chkbFloatAlarm.Unchecked += ChkbFloatAlarm_CheckChanged;
        }
        private void SettingWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            cmbbLanguage.SelectionChanged -= CmmbLanguage_SelectionChanged;
            chkbAutoRun.Checked -= ChkbAutoRun_CheckedChanged;
            chkbAutoRun.Unchecked -= ChkbAutoRun_CheckedChanged;
        }


        /// <summary>
        /// The IsFocused test limits this to changes the user makes on the checkbox itself. Checked
        /// writes mode 1 and unchecked writes mode 0; mode 2, which InitWindow also reads as
        /// checked, is never written here.
        /// </summary>
        private void ChkbAutoRun_CheckedChanged(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                if (checkBox.IsFocused)
                {
                    IntPtr appName = System.Runtime.InteropServices.Marshal.StringToHGlobalUni("BRIVOLORPlus");
                    IntPtr appPath = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(Global.AppPath);
                    if (checkBox.IsChecked == true)
                    {
                        RawInputHook.SetAutoLanchMode(1, appName, appPath);
                    }
                    else
                    {
                        RawInputHook.SetAutoLanchMode(0, appName, appPath);
                    }
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(appName);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(appPath);
                }
            }
        }


        /// <summary>
        /// Updates the global flag, stores "1" or "0" in the ini, and shows or hides the floating
        /// alarm at once; it acts only when the checkbox has focus.
        /// </summary>
        private void ChkbFloatAlarm_CheckChanged(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                if (checkBox.IsFocused)
                {
                    Global.IsFloatAlarmOn = checkBox.IsChecked == true;
                    Global.Ini.SetValue("System", "FloatAlarm", Global.IsFloatAlarmOn ? "1" : "0");
                    Global.FloatAlarm.SetVisible(Global.IsFloatAlarmOn);
                }
            }
        }


        /// <summary>
        /// Acts only while the drop-down is open, so selection changes made without opening the
        /// list are ignored. The language's enum name is stored in the ini, applied, and then
        /// LanguageChanged is raised so open windows can refresh their texts.
        /// </summary>
        private void CmmbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            int selectedIndex = comboBox.SelectedIndex;
            if (selectedIndex >= 0 && comboBox.IsDropDownOpen)
            {
                Global.Ini.SetValue("System", "Language", LangLibrary.Language.AllLanguages[selectedIndex].ToString());
                LangLibrary.Language.SetLanguage(LangLibrary.Language.AllLanguages[selectedIndex]);   //语言设置
                if (Global.LanguageChanged != null)
                {
                    Global.LanguageChanged();
                }
            }
        }


        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
