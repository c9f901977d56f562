using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MileVo
{
    /// <summary>
    /// Finds the supported mice among the HID interfaces that are present.
    /// </summary>
    public static class UsbHidDeviceBase
    {
        /// <summary>
        /// Adds one instance of a supported type for each supported VID/PID that is connected, in
        /// the order the interfaces are enumerated, and the type's index in supportTypes to results.
        /// A pair shared by several types gets the first of them (Global.CheckProduct then decides
        /// on the model). supportTypes is index-aligned with Global.allSupportVidPid.
        /// </summary>
        public static void ScanDevice(ref List<DeviceBase> products, List<Type> supportTypes, ref List<int> results)
        {
            Guid hidGuid = UsbHidCtrl.GUID_DEVINTERFACE_HID;
            IntPtr deviceInfoSet = UsbHidCtrl.SetupDiGetClassDevs(ref hidGuid, 0, IntPtr.Zero, UsbHidCtrl.DIGCF.DIGCF_PRESENT | UsbHidCtrl.DIGCF.DIGCF_DEVICEINTERFACE);
            List<UInt32> found = new List<UInt32>();
            UsbHidCtrl.SP_DEVICE_INTERFACE_DATA interfaceData = new UsbHidCtrl.SP_DEVICE_INTERFACE_DATA();
            interfaceData.cbSize = Marshal.SizeOf(interfaceData);
            try
            {
                for (uint member = 0; UsbHidCtrl.SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref hidGuid, member, ref interfaceData); member++)
                {
                    // Read the same way as in WndProc.
                    uint vid, pid;
                    UsbHidCtrl.GetVidPid(GetDevicePath(deviceInfoSet, ref interfaceData), out vid, out pid);
                    // A mouse shows several HID interfaces with one VID/PID.
                    uint vidPid = (vid << 16) | pid;
                    int index = Global.allSupportVidPid.IndexOf(vidPid);
                    if (index < 0 || found.Contains(vidPid))
                    {
                        continue;
                    }
                    found.Add(vidPid);
                    products.Add((DeviceBase)Activator.CreateInstance(supportTypes[index]));
                    results.Add(index);
                }
            }
            finally
            {
                UsbHidCtrl.SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }
        }

        private static string GetDevicePath(IntPtr deviceInfoSet, ref UsbHidCtrl.SP_DEVICE_INTERFACE_DATA interfaceData)
        {
            int requiredSize = 0;
            UsbHidCtrl.SP_DEVINFO_DATA deviceInfoData = new UsbHidCtrl.SP_DEVINFO_DATA();
            deviceInfoData.cbSize = Marshal.SizeOf(deviceInfoData);
            UsbHidCtrl.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref interfaceData, IntPtr.Zero, 0, ref requiredSize, ref deviceInfoData);
            IntPtr detail = Marshal.AllocHGlobal(requiredSize);
            try
            {
                // cbSize is the size of the fixed part of the wide-character detail structure: 6
                // in a 32-bit process and 8 in a 64-bit one.
                Marshal.WriteInt32(detail, IntPtr.Size == 8 ? 8 : 6);
                if (!UsbHidCtrl.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref interfaceData, detail, requiredSize, ref requiredSize, ref deviceInfoData))
                {
                    return null;
                }
                return Marshal.PtrToStringAuto(detail + 4);
            }
            finally
            {
                Marshal.FreeHGlobal(detail);
            }
        }
    }
}
