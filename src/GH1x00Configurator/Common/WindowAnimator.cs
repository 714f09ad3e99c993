using System;
using System.Runtime.InteropServices;

namespace GH1x00Configurator.Common
{
    /// <summary>
    /// Draws the user's attention to a window.
    /// </summary>
    public static class WindowAnimator
    {
        private const uint FLASHW_ALL = 3;

        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FlashWindowEx(ref FLASHWINFO info);

        /// <summary>
        /// Flashes the window's caption and task-bar button the given number of times.
        /// </summary>
        public static bool FlashWindow(IntPtr hWnd, int count)
        {
            FLASHWINFO info = new FLASHWINFO();
            info.cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO));
            info.hwnd = hWnd;
            info.dwFlags = FLASHW_ALL;
            info.uCount = (uint)count;
            return FlashWindowEx(ref info);
        }
    }
}
