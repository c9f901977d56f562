/*
 * Declares calls into the native DataSource.dll and a struct describing one raw input device.
 * Every import and the callback delegate type use the Cdecl convention, so native code must call
 * the delegate that way. The only state is the static callbackFunc field; each method is a direct
 * native call. RIDevice holds ids, status words, a fixed path buffer and per-kind data, with its
 * handle and type reached through properties.
 */
using System;
using System.Runtime.InteropServices;

namespace MileVo
{
    public unsafe class RawInputHook
    {
        // The UnmanagedFunctionPointerAttribute is required to ensure the correct calling convention
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallbackDelegate(IntPtr pParam);
        /// <summary>
        /// Native code gets only a function pointer, so the delegate behind it can be collected
        /// unless a managed reference like this static field keeps it reachable while native code
        /// may still call it.
        /// </summary>
        public static CallbackDelegate callbackFunc;
        /// <summary>
        /// SetLastError makes Marshal.GetLastWin32Error meaningful right after any of these calls.
        /// </summary>
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void RegisterRawInputHook(IntPtr hWnd);

        /// <summary>
        /// With default marshaling, a bool parameter or return value crosses as a 4-byte Win32
        /// BOOL, here and in the bool imports below.
        /// </summary>
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void SetDeviceStatus(bool IsOK);
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern bool ParseRawInputData(IntPtr lParam, int device);
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void BlockHotKeys(IntPtr hwnd, bool block);
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void SetMouseVirturalFunction(int virtualFunc, CallbackDelegate pCallback);
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void SetMouseNormalFunction(int keyId, bool isMake);
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void ExcuteMacro(int keyId, int macroId, IntPtr pMacro, int len, int times, int mode);
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void StopExcuteMacro(int keyId);
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern bool IsMacroRunning(int keyId);

        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void Test();
        /// <summary>
        /// Both arguments are passed by reference, so the native call can write a pointer and a
        /// length back into the caller's variables.
        /// </summary>
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void GetAppDirectory(ref IntPtr dst, ref int len);
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int GetAutoLanchMode(IntPtr key);
        [DllImport("DataSource.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern bool SetAutoLanchMode(int mode, IntPtr key, IntPtr path);
    }

    public unsafe struct RIDevice
    {
        IntPtr handle;
        public uint vid;
        public uint pid;
        public uint ver;
        public uint keyParam;
        public uint keyStatus;
        private RIDeviceType type;
        /// <summary>
        /// Inline buffer of 256 UTF-16 chars (512 bytes) stored inside the struct itself; fixed
        /// buffers need the struct's unsafe context.
        /// </summary>
        public fixed char DevicePath[256];
        public RIMouseData mouseData;
        public RIKeyboardData kbData;
        public RIHidData HidData;
        public IntPtr Handle
        {
            get
            {
                return handle;
            }
            set
            {
                handle = value;
            }
        }
        public RIDeviceType DeviceType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
    };
}
