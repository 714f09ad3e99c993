using System.Configuration;

namespace GH1x00Configurator.Common.Config
{
    /// <summary>
    /// Settings shared by several windows: the advanced-configuration warning, the time zone the
    /// track times are shown in, and the folder of track-log files. Stored through
    /// <see cref="CustomSettingsProvider"/>.
    /// </summary>
    public class CommonConfig : ApplicationSettingsBase
    {
        private static readonly CommonConfig instance = new CommonConfig();

        public static CommonConfig Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Whether the warning is shown before the configuration page opens.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        [SettingsProvider(typeof(CustomSettingsProvider))]
        public bool ShowAdvancedConfigurationWarning
        {
            get { return (bool)this["ShowAdvancedConfigurationWarning"]; }
            set { this["ShowAdvancedConfigurationWarning"] = value; }
        }

        /// <summary>
        /// The offset from UTC, in hours, of the time zone the user chose for showing times.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        [SettingsProvider(typeof(CustomSettingsProvider))]
        public double TimeOffset
        {
            get { return (double)this["TimeOffset"]; }
            set { this["TimeOffset"] = value; }
        }

        /// <summary>
        /// The folder track-log files were last opened from or saved to.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        [SettingsProvider(typeof(CustomSettingsProvider))]
        public string TrackLogsDirectory
        {
            get { return (string)this["TrackLogsDirectory"]; }
            set { this["TrackLogsDirectory"] = value; }
        }
    }
}
