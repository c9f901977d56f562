using System.Runtime.InteropServices;

namespace MileVo
{
    public static class Win32
    {
        /// <summary>
        /// Bit 0 is the toggle state of the key, the high bit whether it is down.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);
    }
}
