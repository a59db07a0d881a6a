using System.Runtime.InteropServices;
using System;

namespace MVs2
{
    /// <summary>
    /// Declarations of the user32 clipboard and device-context calls; the handles are passed as
    /// pointer-sized values.
    /// </summary>
    internal static class NativeMethods
    {
        // HandleAttempts: in case the clipboard process didn't finish
        // within the number of attempts, cancel.
        public const int Const_MaxHandleAttempts = 6;
        [DllImport("user32.dll")]
        internal static extern IntPtr GetDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        internal static extern bool OpenClipboard(IntPtr hwnd);

        [DllImport("user32.dll")]
        internal static extern bool EmptyClipboard();

        [DllImport("user32.dll")]
        internal static extern IntPtr SetClipboardData(uint uFormat, IntPtr hHandle);

        [DllImport("user32.dll")]
        internal static extern bool CloseClipboard();

        /// <summary>
        /// True only below int.MaxValue, so a handle in the upper half of the 32-bit range is
        /// rejected.
        /// </summary>
        public static bool isCompatible32BitClipboardHandle(uint hwnd) { return hwnd < int.MaxValue; }
    }
}
