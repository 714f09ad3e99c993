using System.Configuration;
using System.IO.Ports;

namespace GH1x00Configurator.Common.Config
{
    /// <summary>
    /// Settings of one serial port, kept with the program's other settings. Each subclass keeps
    /// its own values: the settings provider, named on each subclass (Mono does not take it from
    /// a base class), files them under the class.
    /// </summary>
    public class SerialPortConfig : ApplicationSettingsBase
    {
        protected SerialPortConfig(string settingsKey, string defaultPortName)
            : base(settingsKey)
        {
            Properties["PortName"].DefaultValue = defaultPortName;
        }

        /// <summary>
        /// The settings stored under key ("GpsSerialPortOptions" or "GsmModemSerialPortOptions",
        /// the same values as a new GpsSerialPortConfig or GsmSerialPortConfig); null for another key.
        /// </summary>
        public static SerialPortConfig GetSerialPortConfig(string key)
        {
            if (key == GpsSerialPortConfig.Key)
                return new GpsSerialPortConfig();
            if (key == GsmSerialPortConfig.Key)
                return new GsmSerialPortConfig();
            return null;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PortName
        {
            get { return (string)this["PortName"]; }
            set { this["PortName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("115200")]
        public int BaudRate
        {
            get { return (int)this["BaudRate"]; }
            set { this["BaudRate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("8")]
        public int DataBits
        {
            get { return (int)this["DataBits"]; }
            set { this["DataBits"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("None")]
        public Parity Parity
        {
            get { return (Parity)this["Parity"]; }
            set { this["Parity"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("One")]
        public StopBits StopBits
        {
            get { return (StopBits)this["StopBits"]; }
            set { this["StopBits"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("None")]
        public Handshake Handshake
        {
            get { return (Handshake)this["Handshake"]; }
            set { this["Handshake"] = value; }
        }

        /// <summary>
        /// Milliseconds to wait for each answer (0-20000).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("2000")]
        public int Timeout
        {
            get { return (int)this["Timeout"]; }
            set { this["Timeout"] = value; }
        }

        /// <summary>
        /// The program version that last stored these settings; empty before the first store.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Version
        {
            get { return (string)this["Version"]; }
            set { this["Version"] = value; }
        }
    }
}
