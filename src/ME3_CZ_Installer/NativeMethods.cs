using System;
using System.Runtime.InteropServices;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Windows API functions the installer calls.
    /// </summary>
    static class NativeMethods
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
