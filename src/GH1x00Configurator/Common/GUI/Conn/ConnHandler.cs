using System;
using System.Windows.Forms;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.GPS;

namespace GH1x00Configurator.Common.GUI.Conn
{
    /// <summary>
    /// Connects the main window to its devices: TrackerConnHandler (here) to the tracker,
    /// ModemConnHandler (ConnHandler.Modem.cs) to the GSM modem. Their events are raised on the
    /// thread of the form given to Configure.
    /// </summary>
    public static partial class ConnHandler
    {
        private static Form form;

        /// <summary>
        /// Sets the form whose thread raises the handlers' events; call it before connecting.
        /// </summary>
        public static void Configure(Form owner)
        {
            form = owner;
        }

        private static void OnFormThread(MethodInvoker action)
        {
            Form owner = form;
            if (owner != null && owner.IsHandleCreated && owner.InvokeRequired)
                owner.BeginInvoke(action);
            else
                action();
        }

        /// <summary>
        /// The tracker connection (GpsSerialPort.Instance).
        /// </summary>
        public static class TrackerConnHandler
        {
            static TrackerConnHandler()
            {
                GpsSerialPort.Instance.Disconnected += delegate (object sender, EventArgs e)
                {
                    OnFormThread(delegate
                    {
                        EventHandler handler = Disconnected;
                        if (handler != null) handler(sender, e);
                    });
                };
            }

            /// <summary>
            /// Raised by Connect, whether or not the tracker answered.
            /// </summary>
            public static event EventHandler<ConnectionStateEventArgs> ConnectionCompleted;

            /// <summary>
            /// Raised whenever the tracker connection closes (Disconnect, or a link failure).
            /// </summary>
            public static event EventHandler Disconnected;

            /// <summary>
            /// Opens the configured port and checks that the tracker answers, then raises
            /// ConnectionCompleted. Runs on the calling (UI) thread.
            /// </summary>
            public static bool Connect(GpsSerialPortConfig config)
            {
                GpsSerialPort port = GpsSerialPort.Instance;
                port.PortName = config.PortName;
                port.BaudRate = config.BaudRate;
                port.Parity = config.Parity;
                port.DataBits = config.DataBits;
                port.StopBits = config.StopBits;
                port.Timeout = config.Timeout;
                bool connected;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    connected = port.Connect();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
                EventHandler<ConnectionStateEventArgs> handler = ConnectionCompleted;
                if (handler != null)
                    handler(port, new ConnectionStateEventArgs(connected, port.PortName));
                return connected;
            }

            public static void Disconnect()
            {
                GpsSerialPort.Instance.Disconnect();
            }
        }
    }
}
