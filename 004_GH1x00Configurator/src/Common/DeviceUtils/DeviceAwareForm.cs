using System;
using System.Windows.Forms;

namespace GH1x00Configurator.Common.DeviceUtils
{
    /// <summary>
    /// The base of forms that receive window messages sent to them through
    /// <see cref="User32Imports.SendMessage"/>, such as device-change and activation requests.
    /// Subclasses handle them in <see cref="Control.WndProc"/>.
    /// </summary>
    public class DeviceAwareForm : Form
    {
        /// <summary>
        /// Runs the window procedure for a message sent to this form and returns its result.
        /// </summary>
        internal IntPtr DispatchMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            Message message = Message.Create(Handle, msg, wParam, lParam);
            WndProc(ref message);
            return message.Result;
        }
    }
}
