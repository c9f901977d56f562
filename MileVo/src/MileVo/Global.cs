/*
 * Holds the application's shared static state and the start-up, device-selection and device-change
 * logic that the windows reach through it. InitParameters reads paths, ini settings and reminder
 * texts, then uses reflection to collect every concrete type deriving from DeviceBase whose
 * GetVidPid is non-zero. CheckProduct matches a USB HID scan against those types. It and
 * SetCurrentProduct pick currentProduct and load a cloned copy of its stored profiles into
 * obscProfiles. Static properties raise StaticPropertyChanged so bindings can follow them, and a
 * BackgroundWorker polls the queue of device-change messages so DeviceChanged runs once per burst
 * on the main window's dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Windows;
using System.Diagnostics;
using System.Threading;
using System.Text.RegularExpressions;
using System.Text;
using System.ComponentModel;
using MileVo.Device;
using System.Reflection;
using LangLibrary;
using BRIVOLOR_Plus;

namespace MileVo
{
    public class Global
    {
        #region 静态成员变量

        public static string AppDirectory;
        public static string AppPath;
        public static string ConfigFilePath;
        public static string DataDirectory;
        public static string SwVersion;
        public static string CurrentProductName;
        public static string LogDirectory;
        /// <summary>
        /// Handler for Config.ini in DataDirectory. It is created only in InitParameters, so every
        /// other reader of Ini needs InitParameters to have run first.
        /// </summary>
        public static CIniFileHandler Ini;
        public static string[] CmdLine;
        /// <summary>
        /// The row is a LanguageIndex value cast to int and the column is a reminder type from 0 to
        /// 2. InitParameters fills every cell for each supported language.
        /// </summary>
        public static string[,] ReminderText = new string[3, 3];
        /// <summary>
        /// Starts at 0, which InitParameters also uses as the default when the "Reminder" setting
        /// is missing.
        /// </summary>
        public static byte ReminderFlag;
        public static uint ReminderInterVal;
        //profile

        public static ObservableCollection<ProfileParam> _obscProfiles = new ObservableCollection<ProfileParam>();

        /// <summary>
        /// A setter raising StaticPropertyChanged lets WPF bindings refresh. Assigning the public
        /// _obscProfiles field directly skips that notice, so replacements go through this
        /// property.
        /// </summary>
        public static ObservableCollection<ProfileParam> obscProfiles
        {
            get { return _obscProfiles; }
            set
            {
                _obscProfiles = value;
                StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(nameof(obscProfiles)));
            }
        }

        private static int selectedProfileId;
        /// <summary>
        /// Raises the change notice on every set, even when the value is unchanged.
        /// </summary>
        public static int SelectedProfileId
        {
            get { return selectedProfileId; }
            set
            {
                selectedProfileId = value;
                StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(nameof(SelectedProfileId)));
            }
        }
        /// <summary>
        /// Renumbers the profiles so each ID equals its list index, moving each renumbered
        /// profile's stored copy from its old ID to its new one. Example: IDs [0,2,3] after a
        /// removal; index 1 deletes stored profile 2, becomes ID 1 and is stored as 1; index 2
        /// deletes 3, becomes 2 and is stored as 2. Needs currentProduct to be set whenever any ID
        /// differs from its index.
        /// </summary>
        public static void ArrangeProfileId()
        {
            int nCount = obscProfiles.Count;

            for (int nCounter = 0; nCounter < nCount; nCounter++)
            {
                if (obscProfiles[nCounter].ID != nCounter)
                {
                    currentProduct.DeleteHarddiskProfile(obscProfiles[nCounter].ID);
                    obscProfiles[nCounter].ID = nCounter;
                    currentProduct.BackupHarddiskProfile(nCounter, obscProfiles[nCounter]);
                }
            }
        }
        public static bool IsFloatAlarmOn;
        public static WndFloatAlarm FloatAlarm;
        /// <summary>
        /// Defaults that stay in effect only when the ini file has no readable value;
        /// InitParameters passes these as the fallback.
        /// </summary>
        public static int FatigueReminderCount = 900;
        public static int TotalClickReminderCount = 2400;
        /// <summary>
        /// Stays at (0,0) unless a valid "x,y" pair was saved.
        /// </summary>
        public static Point AlarmPosition = new Point();

        /// <summary>
        /// WPF binds to static properties through an event with this exact name and signature; the
        /// sender passed is always null.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        #endregion

        #region 函数

        /// <summary>
        /// Reads at start-up what the windows read from Global: the paths, the settings that they
        /// save under "System" in the ini file, the language and the supported models. A reminder
        /// text not saved yet is the language's own default text.
        /// </summary>
        public static void InitParameters()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AppPath = assembly.Location;
            AppDirectory = Path.GetDirectoryName(AppPath);
            SwVersion = assembly.GetName().Version.ToString();
            // Per-user roaming application-data folder, named after the assembly's simple name.
            DataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), assembly.GetName().Name);
            LogDirectory = Path.Combine(DataDirectory, "Log");
            // Creating the nested Log folder also creates DataDirectory, so Config.ini's folder
            // exists before Ini is used.
            Directory.CreateDirectory(LogDirectory);
            ConfigFilePath = Path.Combine(DataDirectory, "Config.ini");
            Ini = new CIniFileHandler(ConfigFilePath);

            LanguageIndex language;
            // A saved value that doesn't parse as a LanguageIndex, or a missing one, gives EN.
            if (!Enum.TryParse(Ini.GetValue("System", "Language", LanguageIndex.EN.ToString()), out language))
            {
                language = LanguageIndex.EN;
            }
            // The cast keeps only the low byte. A saved 300 becomes 44.
            ReminderFlag = (byte)ReadSetting("Reminder", ReminderFlag);
            ReminderInterVal = (uint)ReadSetting("ReminderInterval", 60);
            FatigueReminderCount = ReadSetting("FatigueReminderCount", FatigueReminderCount);
            TotalClickReminderCount = ReadSetting("TotalClickReminderCount", TotalClickReminderCount);
            IsFloatAlarmOn = ReadSetting("FloatAlarm", 0) == 1;
            // Expects two invariant-culture numbers such as "120.5,300", which give Point(120.5,
            // 300). A missing value, a different count of parts or an unparsable part leaves
            // AlarmPosition as it was.
            string[] position = Ini.GetValue("System", "FloatAlarmPosition", "").Split(',');
            double x, y;
            if (position.Length == 2 && double.TryParse(position[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && double.TryParse(position[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                AlarmPosition = new Point(x, y);
            }

            // Language.AllLanguages must follow LanguageIndex order, which SettingWindow's list
            // relies on.
            Language.SetSupportLanguages(LanguageIndex.EN, LanguageIndex.CN, LanguageIndex.JP);
            Language.SetLanguage(language);
            foreach (LanguageIndex lang in Language.AllLanguages)
            {
                for (int type = 0; type < 3; type++)
                {
                    // Ini keys join the language name and type, e.g. "ReminderTextCN1" for CN and
                    // type 1. LangKey.ReminderText1 + type relies on the three text keys being
                    // consecutive. The null default marks a missing key so the language text is
                    // used.
                    ReminderText[(int)lang, type] = Ini.GetValue("System", $"ReminderText{lang}{type}", null) ?? Language.GetText(LangKey.ReminderText1 + type, lang);
                }
            }

            // Must come before any CheckProduct call, which hands allSupportType to the device
            // scan.
            GetAllSupportProduct();
        }

        /// <summary>
        /// A whole number saved under "System", or defaultValue when it is missing or unreadable.
        /// </summary>
        private static int ReadSetting(string key, int defaultValue)
        {
            int value;
            return int.TryParse(Ini.GetValue("System", key, ""), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Joins all values with commas after the tag and sends them to an attached debugger. For
        /// example, ("a","b") gives "[TgBrivoLor]a,b". At least one value is required, or values[0]
        /// throws. No newline is appended.
        /// </summary>
        public static void DebugString(params string[] values)
        {
            string strSrc = "[TgBrivoLor]" + values[0];
            for (int i = 1; i < values.Length; i++)
            {
                strSrc += "," + values[i];
            }
            Debugger.Log(0, null, strSrc);
        }

        /// <summary>
        /// Makes a deep copy by writing the object to memory with DataContractSerializer and
        /// reading it back. The result shares no references with RealObject, and T has to be
        /// serializable by that serializer.
        /// </summary>
        public static T Clone<T>(T RealObject)
        {
            using (Stream stream = new MemoryStream())
            {
                // Arguments: no known types, no item limit, extension data kept, object references
                // preserved so shared or cyclic references survive the copy, and no surrogate.
                DataContractSerializer serializer = new DataContractSerializer(typeof(T), null, int.MaxValue, false, true, null);
                serializer.WriteObject(stream, RealObject);
                stream.Seek(0, SeekOrigin.Begin);
                return (T)serializer.ReadObject(stream);
            }
        }

        public delegate void LanguageSelectChangedEvent();
        public static Global.LanguageSelectChangedEvent LanguageChanged;

        public delegate void ProductSelectChangedEvent();
        /// <summary>
        /// Raised at the end of SetCurrentProduct, after currentProduct, the profiles and
        /// ProductImg are updated.
        /// </summary>
        public static Global.ProductSelectChangedEvent ProductSelectChanged;

        #endregion

        #region

        /// <summary>
        /// Image shown until a product sets its own Img.
        /// </summary>
        private static string _productImg = "/Images/Products/TM185.png";

        /// <summary>
        /// Refilled by every CheckProduct scan; index 0 is the device the rest of the code works
        /// with.
        /// </summary>
        public static List<DeviceBase> allProduct = new List<DeviceBase>();
        /// <summary>
        /// Parallel to allSupportType: entry i is the VID/PID that type i reported. Several types
        /// may share one value, and CheckProduct counts those repeats.
        /// </summary>
        public static List<UInt32> allSupportVidPid = new List<UInt32>();
        private static DeviceBase _currentProduct;
        public static ObservableCollection<DeviceBase> AllDevices = new ObservableCollection<DeviceBase>();
        private static List<Type> allSupportType = new List<Type>();

        /// <summary>
        /// Scans for supported devices and decides which model the first one found is. The result
        /// is NoDevice, DeviceReady for an unambiguous match, NeedAssign when the VID/PID fits
        /// several models and no saved name settles it, or MultyDevice when the saved AssignProduct
        /// name picks one. It switches currentProduct and reloads profiles only when the early
        /// return below doesn't apply.
        /// </summary>
        public static CHECK_RESULT CheckProduct()
        {
            CHECK_RESULT ret = CHECK_RESULT.NoDevice;

            allProduct.Clear();
            List<int> arrRes = new List<int>();
            // ScanDevice fills allProduct by reference with instances of the supported types.
            UsbHidDeviceBase.ScanDevice(ref allProduct, allSupportType, ref arrRes);

            if (allProduct.Count == 0)
            {
                // currentProduct becomes null, but obscProfiles and ProductImg keep their previous
                // values.
                currentProduct = null;
            }
            else
            {
                // Counts the supported types that report the first device's VID/PID. More than one
                // means the ID alone can't tell the model apart.
                int arrVidPidCount = 0;
                foreach (uint item in allSupportVidPid)
                {
                    if (allProduct[0].GetVidPid() == item)
                    {
                        arrVidPidCount++;
                    }
                }

                DeviceBase realProduct = allProduct[0];
                if (arrVidPidCount > 1)
                {
                    string strAssignProduct = Global.Ini.GetValue("System", "AssignProduct", "");
                    // With no saved name, realProduct stays the scanned instance and the caller
                    // must get a choice, for example through SetCurrentProduct.
                    if (strAssignProduct.CompareTo("") == 0)
                    {
                        ret = CHECK_RESULT.NeedAssign;
                    }
                    else
                    {
                        bool assigned = false;
                        // Each VID/PID pair has its own set of model names. An unknown name falls
                        // back to a default class in some branches and keeps the scanned instance
                        // in the others, but the result is NeedAssign either way.
                        if ((realProduct.Vid == 0x1BCF) && (realProduct.Pid == 0x0005))
                        {
                            if (strAssignProduct.CompareTo("GMAERG 9") == 0)
                            {
                                realProduct = new TM185Usb();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("GMAERG 7") == 0)
                            {
                                realProduct = new TM156Usb();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("GMAERG 16") == 0)
                            {
                                realProduct = new TM190Usb();
                                assigned = true;
                            }
                            else
                            {
                                realProduct = new TM185Usb();
                            }
                        }
                        else if ((realProduct.Vid == 0x062A) && (realProduct.Pid == 0x4102))
                        {
                            if (strAssignProduct.CompareTo("GMAERG 8") == 0)
                            {
                                realProduct = new TM156Wl();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("GMAERG 17") == 0)
                            {
                                realProduct = new TM190Wl();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("GMAWTB129BK") == 0)
                            {
                                realProduct = new TM210Wl();
                                assigned = true;
                            }
                            else
                            {
                                realProduct = new TM156Wl();
                            }
                        }
                        else if ((realProduct.Vid == 0x0A5C) && (realProduct.Pid == 0x0001))
                        {
                            if (strAssignProduct.CompareTo("GMAERG 18") == 0)
                            {
                                realProduct = new TM190Bt();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("GMAERG 15") == 0)
                            {
                                realProduct = new TM156Bt();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("GMABTTB130BK") == 0)
                            {
                                realProduct = new TM210Bt();
                                assigned = true;
                            }
                            else
                            {
                                realProduct = new TM190Bt();
                            }
                        }
                        else if ((realProduct.Vid == 0x25A7) && (realProduct.Pid == 0xFA61))
                        {
                            if (strAssignProduct.CompareTo("GMAWBBS522") == 0)
                            {
                                realProduct = new TM253DmWl();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("400-MAWBTTB190BK") == 0)
                            {
                                realProduct = new TM215UDmWl();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("GMAERGWBT6") == 0)
                            {
                                realProduct = new GMAERGWBT6Wl();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("400-MAWBT215BK") == 0)
                            {
                                realProduct = new _400_MAWBT215mWl();
                                assigned = true;
                            }
                        }
                        else if ((realProduct.Vid == 0x25A7) && (realProduct.Pid == 0xFAA0))
                        {
                            if (strAssignProduct.CompareTo("GMAEBBS522") == 0)
                            {
                                realProduct = new TM253Bt();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("400-MAWBT215BK") == 0)
                            {
                                realProduct = new _400_MAWBT215mBt();
                                assigned = true;
                            }
                        }
                        else if ((realProduct.Vid == 0x000E) && (realProduct.Pid == 0x3412))
                        {
                            if (strAssignProduct.CompareTo("GMAWBBS522") == 0)
                            {
                                realProduct = new TM253DmBt();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("400-MAWBTTB190BK") == 0)
                            {
                                realProduct = new TM215UDmBt();
                                assigned = true;
                            }
                            else
                            {
                                realProduct = new TM253DmBt();
                            }
                        }
                        else if ((realProduct.Vid == 0x1BCF) && (realProduct.Pid == 0x08A0))
                        {
                            if (strAssignProduct.CompareTo("GMAERG 16 199") == 0)
                            {
                                realProduct = new TM190UUsb();
                                assigned = true;
                            }
                            else if (strAssignProduct.CompareTo("MA-ERG9N") == 0)
                            {
                                realProduct = new TM185_08A0Usb();
                                assigned = true;
                            }
                        }

                        // Only a saved name that one of the branches recognised counts as
                        // assigned.
                        if (assigned)
                            ret = CHECK_RESULT.MultyDevice;
                        else
                            ret = CHECK_RESULT.NeedAssign;
                        // Replaces the scanned instance so allProduct[0] is the object that may
                        // become currentProduct.
                        allProduct[0] = realProduct;
                    }
                }
                else
                {
                    // At most one supported type has this VID/PID, so the scanned instance is used
                    // as it is.
                    ret = CHECK_RESULT.DeviceReady;
                }

                // If any scanned device still has the current product's VID/PID, the method
                // returns before the switch below. currentProduct, its profiles and the selection
                // are kept, but allProduct has been refreshed.
                if (currentProduct != null)
                {
                    //检查是否为接收器
                    foreach (DeviceBase _product in allProduct)
                    {
                        if (_product.Vid == currentProduct.Vid && _product.Pid == currentProduct.Pid)
                        {
                            return ret;
                        }
                    }

                }
                if (currentProduct != realProduct)
                {
                    currentProduct = realProduct;
                    // The data directory is created before the profiles are read from it.
                    currentProduct.CreateDataDirectory(Global.DataDirectory);

                    ObservableCollection<ProfileParam> _obsc;
                    currentProduct.GetHardDiskProfile(out _obsc);
                    // A device with no stored profiles gets one default profile with ID 0, stored
                    // at once, so the list is never empty and the stored IDs stay 0 … n-1.
                    if (_obsc.Count == 0)
                    {
                        ProfileParam profile = new ProfileParam(0);
                        profile.SetDefaultParam();
                        _obsc.Add(profile);
                        currentProduct.BackupHarddiskProfile(0, profile);
                    }

                    // Clone gives the UI its own profile objects, so edits through obscProfiles
                    // don't change _obsc or anything else holding that list.
                    obscProfiles = Clone(_obsc);  // 不可直接赋值
                    SelectedProfileId = currentProduct.GetSelectedProfileId();
                    // Clamps a stale selection. A stored selection of 3 with only 2 profiles
                    // becomes 0.
                    if (SelectedProfileId >= obscProfiles.Count)
                    {
                        SelectedProfileId = 0;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Switches currentProduct to the model named by product, saves that name as AssignProduct,
        /// reloads its profiles and selection, and raises ProductSelectChanged. Nothing is reloaded
        /// when a product is already current and the saved name was already this one.
        /// </summary>
        public static void SetCurrentProduct(string product)
        {
            string strAssignProduct = Global.Ini.GetValue("System", "AssignProduct", "");
            // The name is saved before the early-return check, so it is stored even when nothing
            // else changes.
            Global.Ini.SetValue("System", "AssignProduct", product);
            if (Global.currentProduct != null && strAssignProduct.CompareTo(product) == 0)
            {
                return;
            }

            if (product.CompareTo("GMAERG 9") == 0)
            {
                Global.currentProduct = new TM185Usb();
            }
            else if (product.CompareTo("GMAERG 7") == 0)
            {
                Global.currentProduct = new TM156Usb();
            }
            else if (product.CompareTo("GMAERG 8") == 0)
            {
                Global.currentProduct = new TM156Wl();
            }
            else if (product.CompareTo("GMAERG 15") == 0)
            {
                Global.currentProduct = new TM156Bt();
            }
            else if (product.CompareTo("GMAERG 16") == 0)
            {
                Global.currentProduct = new TM190Usb();
            }
            else if (product.CompareTo("GMAERG 17") == 0)
            {
                Global.currentProduct = new TM190Wl();
            }
            else if (product.CompareTo("GMAERG 18") == 0)
            {
                Global.currentProduct = new TM190Bt();
            }
            else if (product.CompareTo("GMAWTB129BK") == 0)
            {
                Global.currentProduct = new TM210Wl();
            }
            else if (product.CompareTo("GMABTTB130BK") == 0)
            {
                Global.currentProduct = new TM210Bt();
            }
            else if (product.CompareTo("GMABTTB130BK") == 0)
            {
                Global.currentProduct = new TM210Bt();
            }
            else if (product.CompareTo("GMAERGWBT6") == 0)
            {
                Global.currentProduct = new GMAERGWBT6Wl();
            }
            else if (product.CompareTo("GMAWBBS522") == 0)
            {
                // This name exists in two variants, and the VID/PID of the product being replaced
                // picks the variant. These branches therefore need currentProduct to be set.
                if (Global.currentProduct.Vid == 0x000E && Global.currentProduct.Pid == 0x3412)
                {
                    Global.currentProduct = new TM253DmBt();
                }
                else
                {
                    Global.currentProduct = new TM253DmWl();
                }
            }
            else if (product.CompareTo("400-MAWBTTB190BK") == 0)
            {
                if (Global.currentProduct.Vid == 0x000E && Global.currentProduct.Pid == 0x3412)
                {
                    Global.currentProduct = new TM215UDmBt();
                }
                else
                {
                    Global.currentProduct = new TM215UDmWl();
                }
            }
            else if (product.CompareTo("GMAERG 16 199") == 0)
            {
                Global.currentProduct = new TM190UUsb();
            }
            else if (product.CompareTo("MA-ERG9N") == 0)
            {
                Global.currentProduct = new TM185_08A0Usb();
            }
            else if (product.CompareTo("400-MAWBT215BK") == 0)
            {
                if (Global.currentProduct.Vid == 0x25A7 && Global.currentProduct.Pid == 0xFA61)
                {
                    currentProduct = new _400_MAWBT215mWl();
                }
                else
                {
                    currentProduct = new _400_MAWBT215mBt();
                }
            }
            else if (product.CompareTo("GMAEBBS522") == 0)
            {
                Global.currentProduct = new TM253Bt();
            }

            // A name that matches no branch leaves currentProduct unchanged, and that product's
            // profiles are reloaded here.
            Global.currentProduct.CreateDataDirectory(Global.DataDirectory);

            ObservableCollection<ProfileParam> _obsc;
            Global.currentProduct.GetHardDiskProfile(out _obsc);
            if (_obsc.Count == 0)
            {
                ProfileParam profile = new ProfileParam(0);
                profile.SetDefaultParam();
                _obsc.Add(profile);
                Global.currentProduct.BackupHarddiskProfile(0, profile);
            }

            obscProfiles = Clone(_obsc);  // 不可直接赋值
            SelectedProfileId = Global.currentProduct.GetSelectedProfileId();
            if (Global.SelectedProfileId >= obscProfiles.Count)
            {
                Global.SelectedProfileId = 0;
            }
            // Set explicitly because the currentProduct setter updates the image only when the
            // object changes.
            ProductImg = Global.currentProduct.Img;

            if (Global.ProductSelectChanged != null)
                Global.ProductSelectChanged();
        }

        /// <summary>
        /// Notifies only when the path actually changes.
        /// </summary>
        public static string ProductImg
        {
            get { return _productImg; }
            set
            {
                if (_productImg != value)
                {
                    _productImg = value;
                    StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(nameof(ProductImg)));
                }
            }
        }

        /// <summary>
        /// Notifies only when a different object is assigned. Setting null keeps the last
        /// ProductImg.
        /// </summary>
        public static DeviceBase currentProduct
        {
            get { return _currentProduct; }
            set
            {
                if (_currentProduct != value)
                {
                    _currentProduct = value;
                    if (_currentProduct != null)
                    {
                        ProductImg = value.Img;
                    }
                    StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(nameof(currentProduct)));
                }
            }
        }

        /// <summary>
        /// Instantiates every non-abstract type in this assembly whose base chain reaches
        /// DeviceBase and calls its GetVidPid. A non-zero result adds the type and its value to the
        /// two parallel lists, at matching indexes. A second call would append duplicates.
        /// </summary>
        public static void GetAllSupportProduct()//all the products that the application support must derive from DeviceBase
        {
            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            foreach (var type in types)
            {
                if (!type.IsAbstract)
                {
                    Type baseType = type;
                    while (true)
                    {
                        if ((null == baseType.BaseType) || (baseType == typeof(DeviceBase)))
                            break;
                        baseType = baseType.BaseType;
                    }
                    if (baseType == typeof(DeviceBase))
                    {
                        // The true argument makes the name lookup ignore case. A type without a
                        // public parameterless constructor makes this call throw.
                        object obj = type.Assembly.CreateInstance(type.FullName, true);
                        if (obj != null)
                        {
                            MethodInfo info = type.GetMethod("GetVidPid");   //检查是否是支持的设备，如果存在此函数，并且返回值不为0，则认为是支持的设备
                            if (info != null)
                            {
                                // The cast unboxes, so GetVidPid has to return a UInt32.
                                UInt32 ret = (UInt32)info.Invoke(obj, null);
                                if (ret > 0)
                                {
                                    allSupportType.Add(type);
                                    allSupportVidPid.Add(ret);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same packing as the stored values: VID in the high 16 bits, PID in the low 16.
        /// For example, vid 0x1234 and pid 0x5678 give 0x12345678.
        /// </summary>
        public static bool IsContainVidPid(UInt16 vid, UInt16 pid)
        {
            UInt32 ret;
            ret = ((UInt32)vid << 16) | pid;
            return allSupportVidPid.Contains(ret);
        }

        public static bool IsCurrentProduct(UInt16 vid, UInt16 pid)
        {
            if (currentProduct == null)
            {
                return false;
            }

            if (currentProduct.Vid == vid && currentProduct.Pid == pid)
                return true;
            return false;
        }

        /// <summary>
        /// Waits mm milliseconds. On the thread with managed ID 1 it keeps pumping messages through
        /// DispatcherHelper.DoEvents until the time has passed; for mm &lt;= 0 it pumps just once.
        /// Any other thread sleeps, and for mm &lt;= 0 it returns at once.
        /// </summary>
        public static void Delay(int mm)
        {
            if (Thread.CurrentThread.ManagedThreadId == 1)
            {
                if (mm <= 0)
                {
                    DispatcherHelper.DoEvents();
                    return;
                }

                DateTime sTime = DateTime.Now;
                while (sTime.AddMilliseconds(mm) > DateTime.Now)
                {
                    DispatcherHelper.DoEvents();
                }
            }
            else
            {
                if (mm > 0)
                    Thread.Sleep(mm);
            }
        }


        #endregion

        #region 设备动态更收消息处理

        /// <summary>
        /// Runs no work of its own. It only reports the queue length every 100 ms so
        /// worker_ProgressChanged fires on the starting thread's context.
        /// </summary>
        private static BackgroundWorker bkgwDeviceChange = new BackgroundWorker();

        /// <summary>
        /// Keeps the window, whose dispatcher later runs DeviceChanged, and starts the polling
        /// worker.
        /// </summary>
        public static void StartMonitorDevice(MainWindow win)
        {
            mainWnd = win;
            bkgwDeviceChange.WorkerSupportsCancellation = true;
            bkgwDeviceChange.WorkerReportsProgress = true;

            bkgwDeviceChange.DoWork += new DoWorkEventHandler(worker_DoWork);
            bkgwDeviceChange.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            bkgwDeviceChange.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            bkgwDeviceChange.RunWorkerAsync();
        }

        /// <summary>
        /// Asks the worker to stop and waits for IsBusy to clear. Delay keeps pumping messages
        /// while waiting, which lets the worker's completion posted back to the thread that started
        /// it reach that thread.
        /// </summary>
        public static void StopMonitorDevice()
        {
            if (bkgwDeviceChange != null && bkgwDeviceChange.IsBusy)
            {
                if (bkgwDeviceChange.WorkerSupportsCancellation)
                    bkgwDeviceChange.CancelAsync();

                while (bkgwDeviceChange.IsBusy)
                {
                    Global.Delay(100);
                }
            }
        }

        /// <summary>
        /// Setting this to true ends the polling loop the same way a cancellation does.
        /// </summary>
        public static bool exit = false;
        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            //对于BackgroundWorker线程，通过sender参数传过来的即是其本身  
            BackgroundWorker worker = sender as BackgroundWorker;
            //检测异步操作是否被取消  
            while (!(worker.CancellationPending || exit))
            {
                // The percentage carries the current queue length. The handler only tells zero
                // apart from non-zero.
                worker.ReportProgress(Global.queueDevChangedParam.Count, 0);
                HighPrecisionTimer.Sleep(100);
            }
        }


        public static MainWindow mainWnd;
        public static Queue<DEVICE_CHANGE_PARAM> queueDevChangedParam = new Queue<DEVICE_CHANGE_PARAM>();
        public delegate void DeviceChangedEvent();
        public static DeviceChangedEvent DeviceChanged;
        /// <summary>
        /// Set while a thread merges the queued messages, until its DeviceChanged has returned, so
        /// one thread at a time handles the queue.
        /// </summary>
        private static Boolean deviceChanging = false;
        /// <summary>
        /// Guards queueDevChangedParam between the Enqueue calls and the draining thread, which
        /// replaces the queue object.
        /// </summary>
        private static readonly object queueLock = new object();
        //异步操作进度变化响应  
        private static void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0 || deviceChanging)
                return;


            // Set before the thread starts, so reports arriving during the drain return early.
            deviceChanging = true;
            //新开启线程避免更新UI线程导致卡死
            Thread thr = new Thread(new ThreadStart(() =>
            {
                // Each pass merges entries with the same change type, VID and PID (type is
                // ignored), then drops one. The loop runs until the queue is empty, so a burst of
                // messages ends in a single DeviceChanged. The lock keeps the window's Enqueue out
                // while the queue is read and replaced.
                lock (queueLock)
                while (queueDevChangedParam.Count > 0)
                {
                    // Example: [arrive A, arrive A, remove A] is merged to [arrive A, remove A]
                    // and one is dropped, leaving [remove A]; the next pass leaves it empty. The
                    // entries themselves never reach DeviceChanged.
                    List<DEVICE_CHANGE_PARAM> queueTemp = new List<DEVICE_CHANGE_PARAM>();
                    foreach (var param in queueDevChangedParam)    //删除队列中的重复消息，可能有多个消息发送，在本线程合并之
                    {
                        Boolean _bExist = false;
                        foreach (var keptParam in queueTemp)   //检查本次参数是否已经存在
                        {
                            if (param.compare(keptParam))
                            {
                                _bExist = true;
                                break;
                            }
                        }
                        if (!_bExist)   //如果不存在，则添加到队列
                        {
                            queueTemp.Add(param);
                        }
                    }

                    queueDevChangedParam = new Queue<DEVICE_CHANGE_PARAM>(queueTemp);
                    if (queueDevChangedParam.Count > 0)
                        queueDevChangedParam.Dequeue();
                }   //loop : while(queueDevChangedParam.Count>0)

                // Invoke blocks until DeviceChanged has run on the window's thread, so the flag
                // below clears only after the handlers finish.
                mainWnd.Dispatcher.Invoke(new Action(() =>
                {
                    if ( DeviceChanged != null )
                        DeviceChanged();
                }));
                deviceChanging = false;
            }));
            // The draining thread runs in a single-threaded apartment and is a background thread,
            // so it doesn't keep the process alive.
            thr.SetApartmentState(ApartmentState.STA);
            thr.IsBackground = true;
            thr.Start();
        }
        //异步结束后的处理  
        private static void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Numbers the physical buttons. The default profile uses 1 to 5, leftButton to forwardL,
        /// as KeyId values.
        /// </summary>
        public enum BUTTON_ID
        {   //deviceDetail中使用
            none = 0x00,
            leftButton = 0x01,
            rightButton = 0x02,
            middleButton = 0x03,
            backwardL = 0x04,
            forwardL = 0x05,
            backwardR = 0x06,
            forwardR = 0x07,
            dpiDown = 0x08,
            dpiUp = 0x09,
            scrollUp = 0x0A,
            scrollDown = 0x0B,
            scrollLeft = 0x0C,
            scrollRight = 0x0D,
            fnFunction = 0x0E,
            bottomButton = 0x0F,
            key16 = 0x10,
            key17 = 0x11,
        }

        /// <summary>
        /// Function codes for a button. The default profile gives every button 0x01, MouseButton.
        /// </summary>
        public enum FUNCTION_ID
        {
            Off = 0x00,
            MouseButton = 0x01,
            DoubleClick = 0x02,
            TurboButton = 0x03,
            Wheel = 0x04,
            TurboWheel = 0x05,
            CombineKey = 0x06,
            PowerKeys = 0x07,
            MediaKeys = 0x08,
            VendorKey = 0x0A,
            TurboKey = 0x0B,
            MacroType1 = 0x0C,
            MacroType2 = 0x0D,
            MacroType3 = 0x0E,
            MacroType4 = 0x0F,
            DpiStageUp = 0x10,
            DpiStageDown = 0x11,
            DpiStageN = 0x12,
            DpiStageCycleUp = 0x13,
            DpiStageCycleDown = 0x14,
            DpiOTF1 = 0x15,
            DpiOTF2 = 0x16,
            ProfileUp = 0x17,
            ProfileDown = 0x18,
            ProfileN = 0x19,
            ProfileCycleUp = 0x1A,
            ProfileCycleDown = 0x1B,
            BrightnessUp = 0x1C,
            BrightnessDown = 0x1D,
            LightingMode = 0x1E,
            Cursor = 0x1F,
            TurboCursor = 0x20,
            CursorLineMode = 0x21,
            Controller = 0x40,
            Digitizer = 0x60,
            program = 0x70,
            website = 0x71,
            text = 0x72,
        }


        /// <summary>
        /// One queued device-change message, where changeType 0 means arrival and 1 means removal.
        /// </summary>
        public struct DEVICE_CHANGE_PARAM
        {
            public int changeType;  //0x00:arrival;0x01:remove
            public uint vid;
            public uint pid;
            public int type;
            public DEVICE_CHANGE_PARAM(int _changeType, uint _vid, uint _pid, int _type)
            {
                changeType = _changeType;
                vid = _vid;
                pid = _pid;
                type = _type;
            }

            public bool compare(DEVICE_CHANGE_PARAM param)
            {
                return (changeType == param.changeType && vid == param.vid && pid == param.pid);
            }
        }

        /// <summary>
        /// Queues an arrival message under queueLock. The polling worker's next report, within
        /// about 100 ms, sees the non-zero count and starts a drain.
        /// </summary>
        public static void WaitForDeviceArrival(MainWindow win, uint vid, uint pid, int type = 0)
        {
            lock (queueLock)
                queueDevChangedParam.Enqueue(new DEVICE_CHANGE_PARAM(0, vid, pid, type));
        }

        /// <summary>
        /// Same as WaitForDeviceArrival, with changeType 1 for a removal.
        /// </summary>
        public static void WaitForDeviceRemove(MainWindow win, uint vid, uint pid, int type = 0)
        {
            lock (queueLock)
                queueDevChangedParam.Enqueue(new DEVICE_CHANGE_PARAM(1, vid, pid, type));
        }

        #endregion

        #region 日志相关

        public enum ExceptionType
        {
            DispatcherUnhandledException = 0,
            ThreadUnhandledException,
            UnobservedTaskException
        }

        /// <summary>
        /// Sends the message to an attached debugger and, if the log directory exists, writes
        /// message and stack trace, and those of the inner exception when present, to a new UTF-8
        /// text file without a byte-order mark.
        /// </summary>
        public static void SaveLogFile(System.Exception e, ExceptionType type)
        {
            Global.DebugString($"logging : ExceptionType= {type} , error={e.Message}"); //output command line for check
            if (LogDirectory == null || !Directory.Exists(LogDirectory))
                return;
            DateTime now = DateTime.Now;
            // The file is named after the current time to the second, and FileMode.Create
            // overwrites a file from the same second.
            string sPath = string.Format(@"{0}\{1}.txt", LogDirectory, now.ToString("yyyyMMdd_HHmmss"));
            using (FileStream fs = new FileStream(sPath, FileMode.Create))
            {
                UTF8Encoding utf8Enc = new UTF8Encoding();

                Action<string, bool> write = (string src, bool indent) =>
                {
                    if (indent)
                        src = Regex.Replace(src ?? "", "^", "    ");
                    byte[] bytes = utf8Enc.GetBytes(src);
                    string rn = "\r\n";
                    fs.Write(bytes, 0, bytes.Length);
                    bytes = utf8Enc.GetBytes(rn);  //回车换行符
                    fs.Write(bytes, 0, bytes.Length);
                };

                write("错误信息:", false);
                write(e.Message, true);
                write("调用堆栈:", false);
                write(e.StackTrace, true);
                if (e.InnerException != null)
                {
                    write("内部错误信息:", false);
                    write(e.InnerException.Message, true);
                    write("内部错误调用堆栈:", false);
                    write(e.InnerException.StackTrace, true);
                }
            }
        }

        #endregion

        #region 鼠标统计数据

        private static System.Data.DataTable _mouseClickData;
        /// <summary>
        /// Notifies only when a different table is assigned; changes to the rows of the same table
        /// raise nothing here.
        /// </summary>
        public static System.Data.DataTable MouseClickData      //统计数据[总点击次数，上次点击时间，最大双击时间差限值，相同位置判断误差值（此三个基本无用），左键点击，右键点击，
        {                                                                   //滚轮点击，侧键后退点击，侧键前进点击，MD滚轮上翻动，MD滚轮下翻动]
            get => _mouseClickData;
            set
            {
                if (_mouseClickData != value)
                {
                    _mouseClickData = value;
                    StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(nameof(MouseClickData)));
                }
            }
        }
        #endregion


    }
}
