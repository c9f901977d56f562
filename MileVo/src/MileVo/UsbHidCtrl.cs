/*
 * Wraps Windows device APIs for USB and Bluetooth HID devices: it registers a window for
 * device-change notifications, reads device paths, parses vendor and product IDs from those paths,
 * and opens and closes device handles. A window handle and an interface GUID go to
 * RegisterDevNotification, and the handle it returns is later given to UnregisterDevNotification.
 * When a device-change message arrives, its DEV_BROADCAST_DEVICEINTERFACE yields a path through
 * GetDevPath, and GetVidPid turns that path into numbers. Open, GetAttributes and Close all work
 * on the same int handle, where -1 means the open failed. Every member is static, and no state is
 * shared beyond the two GUID fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace MileVo
{
    /// <summary>
    /// USB HIDコントロールクラス(USB-HID ALL IN通信(手動),USB-HID AUTO通信(自動))
    /// </summary>
    public class UsbHidCtrl
    {
        // Windowsメッセージ取得用の定数(Windowsのシステムイベントの情報を表す定数)
        public const int WM_DEVICECHANGE = 0x0219;              // デバイスの変更を通知する
        /// <summary>
        /// These DBT_ values are the Windows event codes that arrive in the wParam of a
        /// WM_DEVICECHANGE message; the arrival and remove-complete codes are the pair a registered
        /// window sees when a device is plugged in or pulled out.
        /// </summary>
        public const int DBT_DEVICEARRIVAL = 0x8000;            // デバイスが装着された。
        public const int DBT_CONFIGCHANGECANCELED = 0x0019;     // ハードウェアプロファイルを変更する要求が拒否された。
        public const int DBT_CONFIGCHANGED = 0x0018;            // 現在のハードウェアプロファイルは変更された。現在のプロファイルが、リクエストに従って、更新または、変更された。
        public const int DBT_CUSTOMEVENT = 0x8006;              // カスタムイベントが発生した。イベント データがカスタム イベントの一部として渡される
        public const int DBT_DEVICEQUERYREMOVE = 0x8001;        // デバイスの取り外しを許可したい。
        public const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002;  // デバイスの取り外しの要求が拒否された。
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;     // デバイスは取り外された。
        public const int DBT_DEVICEREMOVEPENDING = 0x8003;      // デバイスは取り外されている。この時点での取り外しは不可能。
        public const int DBT_DEVICETYPESPECIFIC = 0x8005;       // 装置雑多システム依存。
        public const int DBT_DEVNODES_CHANGED = 0x0007;         // デバイスの設定が変更された。
        public const int DBT_QUERYCHANGECONFIG = 0x0017;        // ハードウェアプロファイルを変更する要求は。
        public const int DBT_USERDEFINED = 0xFFFF;              // ユーザの定義。識別子を確認するメッセージをチェック
        /// <summary>
        /// This is the device type RegisterDevNotification writes into its filter, so that
        /// notifications are limited to device interfaces of the requested class.
        /// </summary>
        public const int DBT_DEVTYP_DEVICEINTERFACE = 0x0005;   // デバイスインターフェースクラス。

        // CreateFile系の各種パラメータの定数
        public const uint GENERIC_READ = 0x80000000;            // 読み込みアクセス許可
        /// <summary>
        /// Access masks for CreateFile. Open asks for GENERIC_WRITE first and adds GENERIC_READ on
        /// its retry.
        /// </summary>
        public const uint GENERIC_WRITE = 0x40000000;           // 書き込みアクセス許可
        /// <summary>
        /// Open shares both read and write, so this handle can coexist with other handles already
        /// open on the same HID device.
        /// </summary>
        public const uint FILE_SHARE_READ = 0x00000001;         // 読み込み共有モード
        public const uint FILE_SHARE_WRITE = 0x00000002;        // 書き込み共有モード
        /// <summary>
        /// OPEN_EXISTING opens only a device that is already present and never creates anything; a
        /// missing path makes CreateFile return -1.
        /// </summary>
        public const int OPEN_EXISTING = 3;                     // ファイルまたはデバイスを開く

        // DllImportで始まるメソッドは、unmanagedコードに転送されるプリフィックス
        #region "unmanaged関数"
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "CreateFile")]
        // ファイルデバイスの作成
        public static extern int CreateFile(
            string fileName,            // ファイル名
            uint desiredAccess,         // アクセスフラグ
            uint shareMode,             // 共有フラグ
            uint securityAttributes,    // セキュリティ属性構造体のポインタ
            uint creationDisposition,   // 作成方法フラグ
            uint flagsAndAttributes,    // ファイル属性およびフラグ
            uint templateFile           // アトリビュートテンプレートファイルのハンドル
        );

        /// <summary>
        /// This overload takes pointers for the security attributes and template handle. Open
        /// passes the literal 0, which converts implicitly to uint but not to IntPtr, so Open binds
        /// to the uint overload above.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "CreateFile")]
        // ファイルデバイスの作成
        public static extern int CreateFile(
            string lpFileName,            // ファイル名
            uint dwDesiredAccess,         // アクセスフラグ
            uint dwShareMode,             // 共有フラグ
            IntPtr lpSecurityAttributes,  // セキュリティ属性構造体のポインタ
            uint dwCreationDisposition,   // 作成方法フラグ
            uint dwFlagsAndAttributes,   // ファイル属性およびフラグ
            IntPtr hTemplateFile   // アトリビュートテンプレートファイルのハンドル
        );

        /// <summary>
        /// With lpOverlapped set to IntPtr.Zero on a handle opened without overlapped flags (Open
        /// passes 0), the call blocks until the requested bytes arrive or an error occurs.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "ReadFile")]
        // データの読み込みを行う
        public static extern bool ReadFile(
            IntPtr hFile,                         // ファイルハンドル
            Byte[] lpBuffer,                     // データバッファ
            uint nNumberOfBytesToRead,          // 読み込みをするバイト数
            ref uint lpNumberOfBytesRead,        // 実際に読み込んだバイト数buffer
            IntPtr lpOverlapped                 // オーバーラップ構造体
        );

        /// <summary>
        /// Takes an int so that it accepts the int handles returned by Open; a nonzero result means
        /// success.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "CloseHandle")]
        // Closeする
        public static extern int CloseHandle(
            int hObject   // デバイスオブジェクトか、オープンしたファイルハンドル
            );

        [DllImport("kernel32.dll", EntryPoint = "GetLastError")]
        // 最後にスレッドに発生したエラー番号を取得
        public static extern System.UInt32 GetLastError();

        // *****************************************************************************************
        // ****** デバイス接続監視用関数
        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "RegisterDeviceNotification")]
        // デバイスの登録
        public static extern IntPtr RegisterDeviceNotification(
            IntPtr hRecipient,
            IntPtr NotificationFilter,
            UInt32 Flags
        );
        /// <summary>
        /// Takes the handle returned by RegisterDeviceNotification; a nonzero result means success.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "UnregisterDeviceNotification")]
        // デバイスの登録解除
        public static extern UInt32 UnregisterDeviceNotification(
            IntPtr hHandle
        );

        // *****************************************************************************************
        // ****** HIDデバイス情報取得用関数
        // デバイスドライバ情報を取得するクラスの生成
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "SetupDiGetClassDevs")]
        public static extern IntPtr SetupDiGetClassDevs(
            ref Guid ClassGuid,
            UInt32 Enumerator,
            IntPtr HwndParent,
            DIGCF Flags
        );

        /// <summary>
        /// Callers enumerate by raising memberIndex from 0 until this returns false. The cbSize
        /// field of deviceInterfaceData must be set before each call.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "SetupDiEnumDeviceInterfaces")]
        // デバイスドライバ情報を取得する(SP_DEVICE_INTERFACE_DATAで返す)
        public static extern bool SetupDiEnumDeviceInterfaces(
            IntPtr deviceInfoSet,
            IntPtr deviceInfoData,
            ref Guid interfaceClassGuid,
            UInt32 memberIndex,
            ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData
        );

        /// <summary>
        /// Used in two calls: a first call with a null buffer and size 0 fails but fills
        /// requiredSize, and a second call with a buffer of that size receives the path.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "SetupDiGetDeviceInterfaceDetail")]
        // SP_DEVICE_INTERFACE_DETAIL_DATAインスタンス内にデバイス パスと devnodeを取得する
        public static extern bool SetupDiGetDeviceInterfaceDetail(
            IntPtr deviceInfoSet,
            ref SP_DEVICE_INTERFACE_DATA deviceInterfaceData,
            IntPtr deviceInterfaceDetailData,
            Int32 deviceInterfaceDetailDataSize,
            ref Int32 requiredSize,
            ref SP_DEVINFO_DATA deviceInfoData
        );

        /// <summary>
        /// Follows the same two-call size pattern; PropertyBufferSize is in bytes.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "SetupDiGetDeviceRegistryProperty")]
        // デバイスの指定したプロパティ情報を取得する(Registry)
        public static extern bool SetupDiGetDeviceRegistryProperty(
            IntPtr DeviceInfoSet,
            ref SP_DEVINFO_DATA DeviceInfoData,
            int Property,
            ref int PropertyRegDataType,
            IntPtr PropertyBuffer,
            int PropertyBufferSize,
            ref int RequiredSize
        );

        /// <summary>
        /// PropertyKey points to a native property key; Flags must be 0 for this API.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "SetupDiGetDeviceProperty")]
        // デバイスの指定したプロパティ情報を取得する
        public static extern bool SetupDiGetDeviceProperty(
            IntPtr DeviceInfoSet,
            ref SP_DEVINFO_DATA DeviceInfoData,
            IntPtr PropertyKey,
            ref int PropertyRegDataType,
            IntPtr PropertyBuffer,
            int PropertyBufferSize,
            ref int RequiredSize,
            UInt32 Flags
        );

        /// <summary>
        /// Every set returned by SetupDiGetClassDevs needs this call, or the list stays allocated.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "SetupDiDestroyDeviceInfoList")]
        // リストを破棄しその使用済みリソースを解放する
        public static extern bool SetupDiDestroyDeviceInfoList(
            IntPtr deviceInfoSet
        );

        // *****************************************************************************************
        // ****** デバイスJパス関連
        // DeviceInfoContextからデバイスインスタンスハンドルの取得
        [DllImport("CfgMgr32.dll", SetLastError = true)]
        public static extern Int32 CM_Get_Parent(ref int pdnDevInst, int dnDevInst, UInt32 ulFlags);

        /// <summary>
        /// These configuration manager calls return 0 (CR_SUCCESS) on success, not a bool. devInst
        /// values come from SP_DEVINFO_DATA.devInst.
        /// </summary>
        [DllImport("CfgMgr32.dll", SetLastError = true)]
        public static extern Int32 CM_Get_Device_ID(int dnDevInst, IntPtr Buffer, UInt32 BufferLen, UInt32 ulFlags);

        [DllImport("CfgMgr32.dll", SetLastError = true)]
        public static extern Int32 CM_Get_DevNode_Registry_Property(int dnDevInst, UInt32 ulProperty, ref UInt32 dataType, IntPtr Buffer, ref UInt32 BufferLen, UInt32 ulFlags);

        [DllImport("cfgmgr32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 CM_Get_Device_Interface_List(ref Guid InterfaceClassGuid, ref UInt32 pDeviceID, ref UInt32 Buffer, UInt32 BufferLen, UInt32 ulFlags);

        /// <summary>
        /// Gives the buffer length, in characters, that CM_Get_Device_Interface_List needs for the
        /// same GUID and flags.
        /// </summary>
        [DllImport("cfgmgr32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 CM_Get_Device_Interface_List_Size(ref UInt32 pulLen, ref Guid InterfaceClassGuid, ref UInt16 pDeviceID, UInt32 ulFlags);

        // *****************************************************************************************

        // *****************************************************************************************
        // 取得したデバイスからVid、Pid取得
        [StructLayout(LayoutKind.Explicit)]
        public struct HIDD_ATTRIBUTES
        {
            /// <summary>
            /// The explicit offsets reproduce the native layout field by field. Size must hold the
            /// structure size before HidD_GetAttributes is called.
            /// </summary>
            [FieldOffset(0)]
            public UInt32 Size;
            [FieldOffset(4)]
            public UInt16 VendorID;
            [FieldOffset(6)]
            public UInt16 ProductID;
            [FieldOffset(8)]
            public UInt16 VersionNumber;
        }
        /// <summary>
        /// The handle is the int returned by Open; on success the structure receives the VID and
        /// PID that the device itself reports.
        /// </summary>
        [DllImport("hid.dll", CharSet = CharSet.Auto)]
        // 属性を取得
        public static extern bool HidD_GetAttributes(int HidDeviceObject, ref HIDD_ATTRIBUTES Attributes);
        [DllImport("hid.dll", CharSet = CharSet.Auto)]
        // HIDのGUIDを取得
        public static extern void HidD_GetHidGuid(ref Guid HidGuid);

        // 接続デバイスの情報をHIDP_CAPSで取得する
        public struct HIDP_CAPS
        {
            /// <summary>
            /// The field order and widths must match the native HIDP_CAPS exactly, because
            /// HidP_GetCaps writes into it by position.
            /// </summary>
            public UInt16 Usage;
            public UInt16 UsagePage;
            /// <summary>
            /// Report byte lengths include the leading report ID byte, so a report with 8 data
            /// bytes shows a length of 9.
            /// </summary>
            public UInt16 InputReportByteLength;
            public UInt16 OutputReportByteLength;
            public UInt16 FeatureReportByteLength;
            /// <summary>
            /// The 17 reserved values keep the later count fields at their native offsets.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            public UInt16[] Reserved;
            public UInt16 NumberLinkCollectionNodes;
            public UInt16 NumberInputButtonCaps;
            public UInt16 NumberInputValueCaps;
            public UInt16 NumberInputDataIndices;
            public UInt16 NumberOutputButtonCaps;
            public UInt16 NumberOutputValueCaps;
            public UInt16 NumberOutputDataIndices;
            public UInt16 NumberFeatureButtonCaps;
            public UInt16 NumberFeatureValueCaps;
            public UInt16 NumberFeatureDataIndices;
        }
        /// <summary>
        /// Returns an NTSTATUS-style code rather than a bool. The preparsed data must come from
        /// HidD_GetPreparsedData on the same device.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern Int32 HidP_GetCaps(UInt32 pPHIDP_PREPARSED_DATA, ref HIDP_CAPS myPHIDP_CAPS);
        /// <summary>
        /// Data obtained here is released with HidD_FreePreparsedData once the capabilities have
        /// been read.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetPreparsedData(int hObject, ref UInt32 pPHIDP_PREPARSED_DATA);
        [DllImport("hid.dll", CharSet = CharSet.Auto)]
        public static extern bool HidD_FreePreparsedData(UInt32 PreparsedData);
        /// <summary>
        /// The buffer is passed as a ref to its first byte. Callers therefore pass ref buf[0]
        /// together with the whole array length, and buf[0] holds the report ID.
        /// </summary>
        [DllImport("hid.dll", CharSet = CharSet.Auto)]
        public static extern bool HidD_GetFeature(int HidDeviceObject, ref Byte ReportBuffer, UInt32 ReportBufferLength);
        [DllImport("hid.dll", CharSet = CharSet.Auto)]
        public static extern bool HidD_SetFeature(int HidDeviceObject, ref Byte ReportBuffer, UInt32 ReportBufferLength);

        // シリアル番号, USB-HID/USB-COM判定
        [DllImport("hid.dll", CharSet = CharSet.Auto)]
        public static extern bool HidD_GetManufacturerString(int HidDeviceObject, IntPtr Buffer, UInt32 BufferLength);
        /// <summary>
        /// The buffer receives a wide-character string, and BufferLength is in bytes, so 126
        /// characters need at least 252 bytes plus the terminator.
        /// </summary>
        [DllImport("hid.dll", CharSet = CharSet.Auto)]
        public static extern bool HidD_GetSerialNumberString(int HidDeviceObject, IntPtr Buffer, UInt32 BufferLength);
        [DllImport("hid.dll", CharSet = CharSet.Auto)]
        public static extern bool HidD_GetProductString(int HidDeviceObject, IntPtr Buffer, UInt32 BufferLength);

        #endregion unmanaged関数

        // CreateFile時GUID_DEVINTERFACE_USB_DEVICE or GUID_DEVINTERFACE_HIDのデバイスは除外(USB-HID ALLIN Rに設定), GUID_DEVINTERFACE_USB_DEVICEのデバイスは除外(USB-HID AUTO RまでWinusbドライバーのままのため)
        public static Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("{A5DCBF10-6530-11D2-901F-00C04FB951ED}");
        public static Guid GUID_DEVINTERFACE_HID = new Guid("{4D1E55B2-F16F-11CF-88CB-001111000030}");

        /// <summary>
        /// This attribute applies to DEV_BROADCAST_DEVICEINTERFACE below. Sequential layout keeps
        /// the GUID and the inline name buffer at their native positions, and the fixed buffer is
        /// what makes the struct unsafe.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]

        /// <summary>
        /// デバイスに関する情報
        /// </summary> 
        public unsafe struct DEV_BROADCAST_DEVICEINTERFACE
        {
            /// <summary>
            /// 構造体のサイズ
            /// </summary>
            public int dbcc_size;
            /// <summary>
            /// デバイスの種類(HID or WinUSB or DIノード固有の構造)
            /// </summary>
            public int dbcc_devicetype;
            /// <summary>
            /// 予約
            /// </summary>
            public int dbcc_reserved;
            /// <summary>
            /// デバイスインターフェースクラスを識別するGUID
            /// </summary>
            public Guid dbcc_classguid;
            /// <summary>
            /// デバイス名文字列
            /// </summary>
            public fixed char dbcc_name[ 256 ] ;
        }

        /// <summary>
        /// Every device broadcast starts with these three fields, so reading dbch_devicetype first
        /// tells whether a message pointer can be treated as DEV_BROADCAST_DEVICEINTERFACE.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        /// <summary>
        /// デバイスの通知ヘッダ
        /// </summary>
        public struct DEV_BROADCAST_HDR
        {
            /// <summary>
            /// デバイスの通知サイズ
            /// </summary>
            public int dbch_size;
            /// <summary>
            /// デバイスの種類
            /// </summary>
            public int dbch_devicetype;
            /// <summary>
            /// チュア属性
            /// </summary>
            public int dbch_reserved;
        }

        // SetupDiGetClassDevsで使うフラグの定数
        public enum DIGCF : int
        {
            /// <summary>
            /// The flags combine bitwise; for example, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE is
            /// 0x12 and lists only attached devices that expose the given interface class.
            /// </summary>
            DIGCF_DEFAULT = 0x00000001,
            DIGCF_PRESENT = 0x00000002,
            DIGCF_ALLCLASSES = 0x00000004,
            DIGCF_PROFILE = 0x00000008,
            DIGCF_DEVICEINTERFACE = 0x00000010
        }


        /// <summary>
        /// cbSize must be set to Marshal.SizeOf of this struct before SetupDiEnumDeviceInterfaces,
        /// which rejects any other value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        /// <summary>
        /// CreateHIDinfoで返却される構造体
        /// </summary>
        public struct SP_DEVICE_INTERFACE_DATA
        {
            /// <summary>
            /// 構造体のサイズ
            /// </summary>
            public int cbSize;
            /// <summary>
            /// デバイスインターフェースクラスを識別するGUID
            /// </summary>
            public Guid interfaceClassGuid;
            /// <summary>
            /// デバイスインターフェースに関するフラグ
            /// </summary>
            public int flags;
            /// <summary>
            /// 予約
            /// </summary>
            public IntPtr reserved;
        }

        /// <summary>
        /// devicePath is a single short holding the first UTF-16 unit of a path that continues past
        /// the end of this struct in a larger native buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        /// <summary>
        /// SP_DEVICE_INTERFACE_DATAのDetailデータメンバ(内部使用のみ)
        /// </summary>
        internal struct SP_DEVICE_INTERFACE_DETAIL_DATA
        {
            /// <summary>
            /// 構造体のサイズ
            /// </summary>
            internal int cbSize;
            /// <summary>	
            /// デバイスのパス (Unicodeである事に注意)
            /// </summary>
            internal short devicePath;
        }

        /// <summary>
        /// devInst is the device instance handle that the CM_Get_Parent and CM_Get_Device_ID
        /// functions take.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        /// <summary>
        /// SP_DEVICE_INTERFACE_DATAのDevInfoデータメンバ
        /// </summary>
        public struct SP_DEVINFO_DATA
        {
            /// <summary>
            /// 構造体のサイズ
            /// </summary>
            public int cbSize;
            /// <summary>
            /// デバイスインスタンスのGUID
            /// </summary>
            public Guid classGuid;
            /// <summary>
            /// デバイスインスタンスのハンドル
            /// </summary>
            public int devInst;
            /// <summary>
            /// 予約
            /// </summary>
            public IntPtr reserved;
        }

        /// <summary>
        /// デバイスの登録を行う(ここに来るのはHIDの型が特出
        /// </summary>
        /// <param name="handle">ウィンドウハンドル</param>
        /// <param name="guid">GUID</param>
        public static IntPtr RegisterDevNotification(IntPtr handle, Guid guid)
        {
            // The filter is built on the stack with every other field zero, and only the type,
            // class GUID and size are filled in.
            DEV_BROADCAST_DEVICEINTERFACE data = new DEV_BROADCAST_DEVICEINTERFACE();
            data.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;    // DBT_DEVTYP_DEVICEINTERFACE
            data.dbcc_classguid = guid;
            // The size comes from the marshaled layout, including the inline name buffer, and is
            // both written into dbcc_size and used for the allocation.
            int size = Marshal.SizeOf(data);
            data.dbcc_size = size;

            // handle,NotifyFilter
            // IntPtr の配列を、アンマネージ メモリ内に割り当てます。
            IntPtr devicePointer = Marshal.AllocHGlobal(size);
            // The managed struct is copied into unmanaged memory, because
            // RegisterDeviceNotification takes a raw pointer.
            Marshal.StructureToPtr(data, devicePointer, true);
            // Flag 0 means handle is a window. Events then arrive as WM_DEVICECHANGE messages,
            // such as DBT_DEVICEARRIVAL and DBT_DEVICEREMOVECOMPLETE.
            // The filter is read during the call only. The returned handle is what
            // UnregisterDevNotification takes.
            IntPtr notification = RegisterDeviceNotification(handle, devicePointer, 0);
            // The buffer is freed whether or not registration succeeded. A zero return means
            // registration failed, and it reaches the caller unchanged.
            Marshal.FreeHGlobal(devicePointer);
            return notification;
        }

        /// <summary>
        /// The device path that a WM_DEVICECHANGE message carries.
        /// </summary>
        public static unsafe string GetDevPath(DEV_BROADCAST_DEVICEINTERFACE* pdev)
        {
            // The pointer normally comes from a WM_DEVICECHANGE lParam; the string stops at the
            // first null character inside dbcc_name.
            return new string(pdev->dbcc_name);
        }

        /// <summary>
        /// VID and PID from a device path: the USB form first, the Bluetooth form where that gives
        /// 0, separately for each.
        /// </summary>
        public static void GetVidPid(string path, out uint vid, out uint pid)
        {
            // VID and PID fall back independently. For a path containing "VID_1234&PID_ABCD", both
            // USB parsers succeed, giving 0x1234 (4660) and 0xABCD (43981). A path with only
            // "1234_PID&ABCD" makes both USB parsers return 0, and the Bluetooth parsers supply
            // the same two values.
            vid = GetUSBVid(path);
            if (vid == 0)
            {
                vid = GetBTVid(path);
            }
            pid = GetUSBPid(path);
            if (pid == 0)
            {
                pid = GetBTPid(path);
            }
        }

        /// <summary>
        /// デバイスの登録を解除する
        /// </summary>
        /// <param name="handle">登録しているデバイスのハンドル</param>
        public static void UnregisterDevNotification(IntPtr handle)
        {
            // The handle must be the one returned by RegisterDevNotification; the result of the
            // unregister call is discarded.
            UnregisterDeviceNotification(handle);
        }

        /// <summary>
        /// デバイスのOpen処理
        /// </summary>
        /// <param name="lpFileName">デバイスのパス</param>
        /// <returns>Open時のデバイスハンドル、失敗時は-1</returns>
        public static int Open(string lpFileName)
        {
            // The first attempt asks for write access only; this is enough for feature reports and
            // can succeed where read access is refused.
            int handle = UsbHidCtrl.CreateFile(
                lpFileName,              // ファイル名。この名前のデバイスをオープンする
                UsbHidCtrl.GENERIC_WRITE,   // アクセスモード:書き込みのみ
                UsbHidCtrl.FILE_SHARE_READ | UsbHidCtrl.FILE_SHARE_WRITE, // 共有モード
                0,                      // セキュリティ記述子(OPEN_EXISTINGの場合は０にセットする)
                UsbHidCtrl.OPEN_EXISTING,// 作成方法
                0,                      // ファイル属性
                0                       // テンプレートファイルのハンドル
                );
            // -1 is the int form of INVALID_HANDLE_VALUE; only then is a second open tried with
            // read and write together.
            if (handle == -1)
            {
                // GENERIC_WRITEでOpenエラーの場合は読み書きでOPEN
                handle = UsbHidCtrl.CreateFile(
                lpFileName,              // ファイル名。この名前のデバイスをオープンする
                UsbHidCtrl.GENERIC_READ | UsbHidCtrl.GENERIC_WRITE,   // アクセスモードHID用
                UsbHidCtrl.FILE_SHARE_READ | UsbHidCtrl.FILE_SHARE_WRITE, // 共有モード
                0,                      // セキュリティ記述子(OPEN_EXISTINGの場合は０にセットする)
                UsbHidCtrl.OPEN_EXISTING,// 作成方法
                0,                      // ファイル属性
                0                       // テンプレートファイルのハンドル
                );
            }
            // Returns -1 when both attempts fail; the caller must then skip GetAttributes and
            // Close.
            return handle;
        }

        /// <summary>
        /// デバイスのClose処理
        /// </summary>
        /// <param name="hObject">ハンドル</param>
        /// <returns>Close結果</returns>
        public static int Close(int hObject)
        {
            // Passes through CloseHandle's result, which is nonzero on success; each handle from
            // Open should be closed exactly once.
            return CloseHandle(hObject);
        }

        /// <summary>
        /// デバイスのアトリビュート取得処理
        /// </summary>
        /// <param name="HidDeviceObject">ハンドル</param>
        /// <param name="Attributes">アトリビュート</param>
        /// <returns>HD_GetAttributes戻値</returns>
        public static bool GetAttributes(int HidDeviceObject, ref HIDD_ATTRIBUTES Attributes)
        {
            // Attributes.Size must already be set by the caller, since the structure passes
            // straight through.
            return HidD_GetAttributes(HidDeviceObject, ref Attributes);
        }
        /// <summary>
        /// USBのパスから VIDを算出
        /// *USBのパス構造上VIDは受信データに含まれないので、別で算出
        /// </summary>
        /// <param name="path">Usbデバイス接続時のパス(USBPathも含む)</param>
        /// <returns></returns>
        public static UInt32 GetUSBVid(string path)
        {
            // Both null input and a path without "VID_" yield 0, which GetVidPid treats as "not
            // found".
            UInt32 vid = 0x0000;
            if (path == null)
            {
                return vid;
            }
            string vids = "";

            // "VID_" の後を4文字指定して取得
            string temp = path.ToUpper();
            int id = temp.IndexOf("VID_");
            if (id != -1)
            {
                // The search runs on an upper-cased copy, so "vid_" also matches. Substring throws
                // if fewer than four characters follow the marker, as in a path ending with
                // "VID_12".
                vids = temp.Substring(id + 4, 4);
            }
            else
            {
                return vid;
            }
            // 16進数からUInt32に変換
            if (Regex.IsMatch(vids, "^[A-Fa-f0-9]{4}$"))
            {
                // Reached only when all four characters are hex digits. Four digits reach at most
                // 0xFFFF (65535), so the signed conversion never goes negative before the cast.
                // Any other text, such as "12&P" from "VID_12&PID", leaves 0 and is passed to
                // Global.DebugString.
                vid = (UInt32)Convert.ToInt32(vids, 16);
            }
            else if (vids.Length > 0)
            { Global.DebugString(String.Format("VID = {0}", vids)); }
            return vid;

        }
        /// <summary>
        /// USBのパスから PIDを算出
        /// *USBのパス構造上PIDは受信データに含まれないので、別で算出
        /// </summary>
        /// <param name="path">USBデバイス接続時のパス(USBのパスも含む)</param>
        /// <returns></returns>
        public static UInt32 GetUSBPid(string path)
        {
            // Same rules as GetUSBVid, but keyed on "PID_". A Bluetooth-style "_PID&" does not
            // contain "PID_", so such paths return 0 here.
            UInt32 pid = 0x0000;
            if (path == null)
            {
                return pid;
            }
            string pids = "";

            // "PID_" の後を4文字指定して取得
            string temp = path.ToUpper();
            int id = temp.IndexOf("PID_");
            if (id != -1)
            {
                // Takes the four characters after "PID_"; like the VID case, this throws when
                // fewer than four remain.
                pids = temp.Substring(id + 4, 4);
            }
            else
            {
                return pid;
            }

            // 16進数からUInt32に変換
            if (Regex.IsMatch(pids, "^[A-Fa-f0-9]{4}$"))
            {
                // For "PID_ABCD" the result is 0xABCD, which is 43981.
                pid = (UInt32)Convert.ToInt32(pids, 16);
            }
            else if (pids.Length > 0)
            { Global.DebugString(String.Format("PID = {0}", pids)); }
            return pid;

        }
        /// <summary>
        /// BluetoothのパスからVIDを算出
        /// *パス構造上VIDは受信データに含まれないので、別で算出
        /// </summary>
        /// <param name="path">Bluetoothデバイス接続時のパス(HCIのアドレスを含む)</param>
        /// <returns></returns>
        public static UInt32 GetBTVid(string path)
        {
            // The Bluetooth form places the VID in the four characters just before "_PID&", not
            // after a "VID_" marker.
            UInt32 vid = 0x0000;
            if (path == null)
            {
                return vid;
            }
            string vids = "";

            // "_PID&" の前の4文字を取得
            string temp = path.ToUpper();
            int id = temp.IndexOf("_PID&");
            // The check requires more than four characters before the marker. A marker at index 4
            // or earlier, or a missing one (-1), returns 0.
            if (id > 4)
            {
                // For "...&1234_PID&ABCD" this takes "1234", the characters directly before the
                // underscore.
                vids = temp.Substring(id - 4, 4);
            }
            else
            {
                return vid;
            }
            // 16進数からUInt32に変換
            if (Regex.IsMatch(vids, "^[A-Fa-f0-9]{4}$"))
            {
                // 0x1234 becomes 4660; characters that are not hex are passed to
                // Global.DebugString and leave 0.
                vid = (UInt32)Convert.ToInt32(vids, 16);
            }
            else if (vids.Length > 0)
            { Global.DebugString(String.Format("VID = {0}", vids)); }
            return vid;

        }
        /// <summary>
        /// BluetoothのパスからPIDを算出
        /// *パス構造上PIDは受信データに含まれないので、別で算出
        /// </summary>
        /// <param name="path">Bluetoothデバイス接続時のパス(HCIのアドレスを含む)</param>
        /// <returns></returns>
        public static UInt32 GetBTPid(string path)
        {
            UInt32 pid = 0x0000;
            if (path == null)
            {
                return pid;
            }
            string pids = "";

            // "_PID&" の後を4文字指定して取得
            string temp = path.ToUpper();
            int id = temp.IndexOf("_PID&");
            if (id != -1)
            {
                // Adding 5 skips the whole "_PID&" marker, so "_PID&ABCD" yields "ABCD". Substring
                // throws when fewer than four characters follow.
                pids = temp.Substring(id + 5, 4);
            }
            else
            {
                return pid;
            }

            // 16進数からUInt32に変換
            if (Regex.IsMatch(pids, "^[A-Fa-f0-9]{4}$"))
            {
                // Same conversion as the other parsers: "ABCD" gives 43981, and anything other
                // than four hex digits leaves 0.
                pid = (UInt32)Convert.ToInt32(pids, 16);
            }
            else if (pids.Length > 0)
            { Global.DebugString(String.Format("PID = {0}", pids)); }
            return pid;

        }
    }
}
