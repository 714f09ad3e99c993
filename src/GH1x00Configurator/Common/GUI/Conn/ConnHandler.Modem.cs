using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GSM;

namespace GH1x00Configurator.Common.GUI.Conn
{
    public static partial class ConnHandler
    {
        /// <summary>
        /// Opens and closes the GSM modem (SMS.Default). Connect tries the configured port first,
        /// then the other serial ports (except the tracker's), and raises ConnectionCompleted with
        /// the port that answered.
        /// </summary>
        public static class ModemConnHandler
        {
            public static event EventHandler<ConnectionStateEventArgs> ConnectionCompleted;

            /// <returns>True when a modem answered.</returns>
            /// <exception cref="GsmException">A modem answered but could not be set up (e.g. its SIM PIN was not given).</exception>
            public static bool Connect(GsmSerialPortConfig config)
            {
                List<string> portNames = new List<string>();
                if (!string.IsNullOrEmpty(config.PortName))
                {
                    portNames.Add(config.PortName);
                }
                foreach (string name in SerialPort.GetPortNames())
                {
                    bool trackerPort = GpsSerialPort.Instance.IsConnected && name == GpsSerialPort.Instance.PortName;
                    if (!portNames.Contains(name) && !trackerPort)
                    {
                        portNames.Add(name);
                    }
                }

                string found = null;
                foreach (string name in portNames)
                {
                    SerialPort port = new SerialPort(name, config.BaudRate, config.Parity, config.DataBits, config.StopBits);
                    port.Handshake = config.Handshake;
                    try
                    {
                        if (SMS.Default.Open(port))
                        {
                            found = name;
                            break;
                        }
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException || ex is ArgumentException)
                    {
                        // no device there, or the port is busy: the next one is tried
                    }
                }

                EventHandler<ConnectionStateEventArgs> handler = ConnectionCompleted;
                if (handler != null)
                {
                    handler(null, new ConnectionStateEventArgs(found != null, found));
                }
                return found != null;
            }

            public static bool Disconnect()
            {
                SMS.Default.Close();
                return true;
            }
        }
    }
}
