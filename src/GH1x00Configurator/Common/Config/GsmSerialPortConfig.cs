/*
 * Holds the serial port settings for the GSM modem, which are loaded and saved through
 * CustomSettingsProvider; the constructor hands SerialPortConfig the Key constant and a default
 * device path.
 */
using System.Configuration;

namespace GH1x00Configurator.Common.Config
{
    /// <summary>
    /// The GSM modem's serial port settings.
    /// </summary>
    [SettingsProvider(typeof(GH1x00Configurator.CustomSettingsProvider))]
    public class GsmSerialPortConfig : SerialPortConfig
    {
        public const string Key = "GsmModemSerialPortOptions";

        public GsmSerialPortConfig()
            : base(Key, "/dev/ttyUSB8")
        {
        }
    }
}
