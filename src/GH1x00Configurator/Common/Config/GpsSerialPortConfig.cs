/*
 * Holds the serial port settings for the tracker, which are loaded and saved through
 * CustomSettingsProvider; the constructor hands SerialPortConfig the Key constant and a default
 * device path.
 */
using System.Configuration;

namespace GH1x00Configurator.Common.Config
{
    /// <summary>
    /// The tracker's serial port settings.
    /// </summary>
    [SettingsProvider(typeof(GH1x00Configurator.CustomSettingsProvider))]
    public class GpsSerialPortConfig : SerialPortConfig
    {
        public const string Key = "GpsSerialPortOptions";

        public GpsSerialPortConfig()
            : base(Key, "/dev/ttyUSB7")
        {
        }
    }
}
