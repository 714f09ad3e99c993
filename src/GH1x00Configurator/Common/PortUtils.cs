using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using Microsoft.Win32;

namespace GH1x00Configurator.Common
{
    /// <summary>
    /// Serial ports of this computer.
    /// </summary>
    public static class PortUtils
    {
        /// <summary>
        /// The device interface class of serial (COM) ports.
        /// </summary>
        public static readonly Guid GUID_DEVINTERFACE_COMPORT = new Guid("86E0D1E0-8089-11D0-9CE4-08003E301F73");

        /// <summary>
        /// The driver behind a port.
        /// </summary>
        public class DriverProperties
        {
            public string ProviderName { get; set; }

            public string Version { get; set; }
        }

        /// <summary>
        /// The ports, sorted; Key is the port name (Value the same, for display).
        /// </summary>
        public static List<KeyValuePair<string, string>> EnumerateCOMPorts()
        {
            string[] names = SerialPort.GetPortNames();
            Array.Sort(names, StringComparer.Ordinal);
            return new List<KeyValuePair<string, string>>(
                Array.ConvertAll(names, name => new KeyValuePair<string, string>(name, name)));
        }

        /// <summary>
        /// The kernel driver of a port (from sysfs), or null when the port has none (e.g. a
        /// pseudo-terminal) or the system does not tell.
        /// </summary>
        public static DriverProperties GetDriverProperties(string portName)
        {
            if (string.IsNullOrEmpty(portName))
                return null;
            string uevent = "/sys/class/tty/" + Path.GetFileName(portName) + "/device/uevent";
            if (!File.Exists(uevent))
                return null;
            foreach (string line in File.ReadAllLines(uevent))
            {
                if (line.StartsWith("DRIVER=", StringComparison.Ordinal))
                {
                    string driver = line.Substring(7);
                    string version = "/sys/module/" + driver + "/version";
                    return new DriverProperties
                    {
                        ProviderName = driver,
                        Version = File.Exists(version) ? File.ReadAllText(version).Trim() : string.Empty
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// The port name the registry keeps for a device instance id; null when it has none.
        /// </summary>
        public static string GetPortName(string deviceId, Guid interfaceClass)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(
                @"SYSTEM\CurrentControlSet\Enum\" + deviceId + @"\Device Parameters"))
            {
                return key == null ? null : key.GetValue("PortName") as string;
            }
        }
    }
}
