using System;
using System.Runtime.InteropServices;

namespace MileVo
{
    //Class USBDevice: Contains function definitions exposed by hid.dll and some kernel api functions.
    public class USBDevice
    {

        #region declare
        public const int WM_DEVICECHANGE = 0x0219;
        public const int DBT_DEVICEARRIVAL = 0x8000;                // system detected a new device        
        public const int DBT_CONFIGCHANGECANCELED = 0x0019;         // request to change current configuration (or) cancel request failed.
        public const int DBT_CONFIGCHANGED = 0x0018;                // current configuration changed
        public const int DBT_CUSTOMEVENT = 0x8006;                  // custom event occured
        public const int DBT_DEVICEQUERYREMOVE = 0x8001;            // permission to remove a device is requested
        public const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002;      // request to remove a device has been canceled
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;         // device has been removed
        public const int DBT_DEVICEREMOVEPENDING = 0x8003;          // device is about to be removed
        public const int DBT_DEVICETYPESPECIFIC = 0x8005;           // device-type specific event             
        public const int DBT_DEVNODES_CHANGED = 0x0007;             // a device has been added to or removed from the system
        public const int DBT_QUERYCHANGECONFIG = 0x0017;            // request to change current configuration        
        public const int DBT_USERDEFINED = 0xFFFF;                  //user-defined event
        /// <summary>
        /// Value for dbcc_devicetype that asks for notifications by device interface class rather
        /// than by handle.
        /// </summary>
        public const Int32 DBT_DEVTYP_DEVICEINTERFACE = 5;
        //function declares

        //hid.dll functions
        [DllImport("hid.dll", CharSet = CharSet.Auto)]
        private static extern bool HidD_GetAttributes(int HidDeviceObject, ref HIDD_ATTRIBUTES Attributes);

        //kernel32.dll functions.
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int CreateFile(String fileName, UInt32 desiredAccess, UInt32 shareMode, UInt32 securityAttributes, UInt32 creationDisposition, UInt32 flagsAndAttributes, UInt32 templateFile);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int CloseHandle(int hObject);

        //user32.dll functions
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, uint Flags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern uint UnregisterDeviceNotification(IntPtr hHandle);

        [DllImport("kernel32.dll")]
        public static extern uint GetLastError();
        //-------------------------------------------------

        //Structures
        public unsafe struct DEV_BROADCAST_DEVICEINTERFACE
        {
            /// <summary>
            /// Field order mirrors the device-interface broadcast layout that
            /// RegisterDeviceNotification reads, so it must not be reordered.
            /// </summary>
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public fixed char dbcc_name[256];
        }

        public struct DEV_BROADCAST_HDR
        {
            public int dbch_size;
            public int dbch_devicetype;
            public int dbch_reserved;
        }
        //--------------------------------------------------

        //HidD_GetAttributes result structure. contains attributes of a device such as vendorid, productid and versionnumber.
        [StructLayout(LayoutKind.Explicit)]
        public struct HIDD_ATTRIBUTES
        {
            [FieldOffset(0)]
            public UInt32 Size;

            [FieldOffset(4)]
            public ushort VendorID;

            [FieldOffset(6)]
            public ushort ProductID;

            [FieldOffset(8)]
            public ushort VersionNumber;
        }
        //device interface guids
        public static Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid(0xA5DCBF10, 0x6530, 0x11D2, 0x90, 0x1F, 0x00, 0xC0, 0x4F, 0xB9, 0x51, 0xED);
        public static Guid GUID_DEVINTERFACE_HID = new Guid(0x4D1E55B2, 0xF16F, 0x11CF, 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30);
        #endregion
        //constants

        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_READ = 0x00000001;
        private const uint FILE_SHARE_WRITE = 0x00000002;
        private const int OPEN_EXISTING = 3;

        //Functions/Subs

        public static string GetUSBVid(String path)
        {
            string vid = "";
            string tempPath = path.ToUpper();
            // Matching ignores case because the path is upper-cased first. The four characters
            // after the first "VID_" are returned, so "\\?\hid#vid_1a2b&pid_3c4d" gives "1A2B".
            // With no "VID_" the result is an empty string, and fewer than four characters after
            // it throw ArgumentOutOfRangeException.
            int vid_start = tempPath.IndexOf("VID_");
            if (vid_start != -1)
            {
                vid = tempPath.Substring(vid_start + 4, 4);
            }

            return vid;

        }
        public static string GetUSBPid(String path)
        {
            string pid = "";
            string tempPath = path.ToUpper();
            // Same rules as GetUSBVid, keyed on the first "PID_", so the same example path gives
            // "3C4D".
            int pid_start = tempPath.IndexOf("PID_");
            if (pid_start != -1)
            {
                pid = tempPath.Substring(pid_start + 4, 4);
            }

            return pid;
        }

        //wrapper function for RegisterDeviceNotification. 
        //calls user32.dll RegisterDeviceNotification.
        public static IntPtr RegisterDevNotification(IntPtr handle, Guid guid)
        {
            USBDevice.DEV_BROADCAST_DEVICEINTERFACE usbHandle = new USBDevice.DEV_BROADCAST_DEVICEINTERFACE();
            usbHandle.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            usbHandle.dbcc_classguid = guid;
            int usbHandleSize = Marshal.SizeOf(usbHandle);
            // dbcc_size has to be set before StructureToPtr, which copies the struct as it stands
            // at that moment. The size counts the whole 256-char name buffer.
            usbHandle.dbcc_size = usbHandleSize;
            IntPtr buffer = Marshal.AllocHGlobal(usbHandleSize);
            Marshal.StructureToPtr(usbHandle, buffer, true);
            // Flags 0 means handle is a window handle. That window then receives WM_DEVICECHANGE,
            // with wParam holding one of the DBT_ codes above, for interfaces of the class given
            // in guid. The filter is read during the call only; the returned handle is what
            // UnregisterDevNotification takes.
            IntPtr notification = RegisterDeviceNotification(handle, buffer, 0);
            Marshal.FreeHGlobal(buffer);
            return notification;
        }
        //wrapper function for UnregisterDeviceNotification.        
        //calls user32.dll UnregisterDeviceNotification.
        public static void UnregisterDevNotification(IntPtr handle)
        {
            UnregisterDeviceNotification(handle);

        }
        //wrapper function for calling CreateFile.
        //calls kernel32.dll's createfile.
        public static int Open(string lpFileName)
        {
            // Opens for write only first and retries with read and write if that fails. Both
            // attempts share read and write, so other openers of the device are not locked out. -1
            // is INVALID_HANDLE_VALUE and is returned when both attempts fail, so callers must
            // check it before GetAttributes or Close.
            int returnHandle = CreateFile(lpFileName, GENERIC_WRITE, FILE_SHARE_READ | FILE_SHARE_WRITE, 0, OPEN_EXISTING, 0, 0);
            if (returnHandle == -1)
            {
                returnHandle = CreateFile(lpFileName, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ | FILE_SHARE_WRITE, 0, OPEN_EXISTING, 0, 0);
                // Logged only on the retry path, and the handle shown here can still be -1.
                Global.DebugString(string.Format("*** Retry CreateFile, handle={0} ,last error={1} ,path={2}", returnHandle, Marshal.GetLastWin32Error(), lpFileName));
            }
            return returnHandle;
        }

        //wrapper for closehandle
        //calls kernel32.dll CloseHandle
        public static int Close(int hObject)
        {
            return CloseHandle(hObject);
        }

        //wrapper for HidD_GetAttributes
        //calls hid.dll HidD_GetAttributes
        public static bool GetAttributes(int HidDeviceObject, ref HIDD_ATTRIBUTES Attributes)
        {
            return HidD_GetAttributes(HidDeviceObject, ref Attributes);
        }
        //-----------------------------------------------------------------

    }
}
