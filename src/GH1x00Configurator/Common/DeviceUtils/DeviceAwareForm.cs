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
        /// Mono's own mouse-enter notification; on Windows the same number (WM_USER + 1) is only
        /// ever the activation request one copy of the program sends another.
        /// </summary>
        private const int MonoMouseEnter = 0x401;

        private static readonly bool onMono = Type.GetType("Mono.Runtime") != null;

        private bool dispatching;

        /// <summary>
        /// Queues a message sent to this form for its window procedure. It runs once the current
        /// event has been handled, so a form shown by this event is already on screen; Mono maps
        /// the window only after the Shown event.
        /// </summary>
        internal void DispatchMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            BeginInvoke(new MethodInvoker(delegate
            {
                Message message = Message.Create(Handle, msg, wParam, lParam);
                dispatching = true;
                try
                {
                    WndProc(ref message);
                }
                finally
                {
                    dispatching = false;
                }
            }));
        }

        /// <summary>
        /// Under Mono, its mouse-enter notification is handled here and then hidden from the
        /// subclass, which would take it for an activation request.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (onMono && m.Msg == MonoMouseEnter && !dispatching)
            {
                m.Msg = 0;
            }
        }
    }
}
