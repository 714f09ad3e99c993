using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GH1x00Configurator.Common.DeviceUtils;

namespace GH1x00Configurator.Common
{
    /// <summary>
    /// The user32 window functions the program calls. On Linux, Mono loads the stand-in library
    /// built from stubs/user32 in place of user32.dll; it hands SendMessage and ShowWindow back
    /// to the handlers registered here, which act on the program's own windows.
    /// </summary>
    public static class User32Imports
    {
        private delegate IntPtr SendMessageHandler(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        private delegate bool ShowWindowHandler(IntPtr hWnd, int nCmdShow);

        // Kept in fields so the collector never frees the callbacks the native library holds.
        private static readonly SendMessageHandler sendMessageHandler = DispatchMessage;
        private static readonly ShowWindowHandler showWindowHandler = ShowOwnWindow;

        static User32Imports()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                try
                {
                    User32StubSetHandlers(sendMessageHandler, showWindowHandler);
                }
                catch (DllNotFoundException)
                {
                }
                catch (EntryPointNotFoundException)
                {
                }
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindWindowW")]
        public static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Exists only in the stand-in library.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern void User32StubSetHandlers(SendMessageHandler sendMessage, ShowWindowHandler showWindow);

        /// <summary>
        /// Delivers a message to one of the program's forms, whose window procedure handles it.
        /// </summary>
        private static IntPtr DispatchMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            DeviceAwareForm form = Control.FromHandle(hWnd) as DeviceAwareForm;
            if (form != null)
                form.DispatchMessage(msg, wParam, lParam);
            return IntPtr.Zero;
        }

        /// <summary>
        /// Shows, hides, maximises, minimises or restores one of the program's forms.
        /// </summary>
        private static bool ShowOwnWindow(IntPtr hWnd, int nCmdShow)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form == null)
                return false;
            bool wasVisible = form.Visible;
            switch (nCmdShow)
            {
                case 0: // SW_HIDE
                    form.Hide();
                    break;
                case 2: // SW_SHOWMINIMIZED
                case 6: // SW_MINIMIZE
                case 7: // SW_SHOWMINNOACTIVE
                    form.WindowState = FormWindowState.Minimized;
                    break;
                case 3: // SW_SHOWMAXIMIZED
                    form.Show();
                    form.WindowState = FormWindowState.Maximized;
                    break;
                case 9: // SW_RESTORE
                    form.Show();
                    if (form.WindowState == FormWindowState.Minimized)
                        form.WindowState = FormWindowState.Normal;
                    break;
                default:
                    form.Show();
                    break;
            }
            return wasVisible;
        }
    }
}
