using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GH1x00Configurator.GPS;
using GH1x00Configurator.Tests.Gsm;

namespace GH1x00Configurator.Tests.Gps
{
    /// <summary>
    /// Starts the tracker stand-in (stubs/tracker/tracker.py; its arguments, e.g. "--locked --sim pin")
    /// behind socat on a pseudo-terminal of its own, and stops it on Dispose (disconnecting
    /// GpsSerialPort.Instance first).
    /// </summary>
    public sealed class TrackerStandIn : IDisposable
    {
        private readonly Process socat;

        public TrackerStandIn(string arguments = "")
        {
            Port = Path.Combine(Path.GetTempPath(), "gh-" + Guid.NewGuid().ToString("N"));
            ProcessStartInfo start = new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0 EXEC:\"python3 "
                + Path.Combine(ModemStandIn.RepositoryRoot, "stubs", "tracker", "tracker.py") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            // tracker.py reads its arguments from here when it gets none (socat's EXEC cannot carry commas).
            start.EnvironmentVariables["TRACKER_ARGS"] = arguments;
            socat = Process.Start(start);
            for (int i = 0; i < 100 && !File.Exists(Port); i++)
            {
                Thread.Sleep(50);
            }
        }

        public string Port { get; private set; }

        /// <summary>
        /// Connects GpsSerialPort.Instance to this stand-in.
        /// </summary>
        public bool Connect(int timeout = 2000)
        {
            GpsSerialPort.Instance.PortName = Port;
            GpsSerialPort.Instance.Timeout = timeout;
            return GpsSerialPort.Instance.Connect();
        }

        public void Dispose()
        {
            GpsSerialPort.Instance.Disconnect();
            if (!socat.HasExited)
            {
                socat.Kill();
                socat.WaitForExit(5000);
            }
            socat.Dispose();
        }
    }
}
