using System.Configuration;
using System.Xml;

namespace GH1x00Configurator
{
    public class AppConfig : System.Configuration.ApplicationSettingsBase
    {
        ////Singleton
        public static AppConfig Default
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Default hands out this one instance, so every part of the program reads and writes the
        /// same values, and a Save on it writes them all.
        /// </summary>
        private static AppConfig instance = new AppConfig();

        #region Constructors
        public AppConfig()
        {
        }
        #endregion Constructors

        #region Properties
        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        public string ActiveMapId
        {
            get { return ((string)(this["ActiveMapId"])); }
            set { this["ActiveMapId"] = value; }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        public string ActiveProfileName
        {
            get { return ((string)(this["ActiveProfileName"])); }
            set { this["ActiveProfileName"] = value; }
        }

        /// <summary>
        /// The default string is turned into the enum by member name, so renaming OnlyWhenNotActive
        /// breaks the default for new users.
        /// </summary>
        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("OnlyWhenNotActive")]
        public NewSmsNotificationType NewSmsNotificationType
        {
            get { return ((NewSmsNotificationType)(this["NewSmsNotificationType"])); }
            set { this["NewSmsNotificationType"] = value; }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("Ask")]
        public MoveSmsToComputerType MoveSmsToComputerType
        {
            get { return ((MoveSmsToComputerType)(this["MoveSmsToComputerType"])); }
            set { this["MoveSmsToComputerType"] = value; }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [SettingsSerializeAs(SettingsSerializeAs.Xml)]
        public ModemItemConfigList ModemItemConfigs
        {
            get
            {
                // When nothing is stored yet, an empty list is created and stored in the setting,
                // so callers never get null and items they add are kept in it.
                if (this["ModemItemConfigs"] == null)
                {
                    this["ModemItemConfigs"] = new ModemItemConfigList();
                }

                return ((ModemItemConfigList)(this["ModemItemConfigs"]));
            }
            set { this["ModemItemConfigs"] = value; }
        }

        /// <summary>
        /// SmsEventType values are tested bit by bit in SmsTypeConverter, so this setting can hold
        /// several event kinds at once.
        /// </summary>
        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("None")]
        public SmsEventType AutomaticallyPopupSmsEvents
        {
            get { return ((SmsEventType)(this["AutomaticallyPopupSmsEvents"])); }
            set { this["AutomaticallyPopupSmsEvents"] = value; }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("false")]
        public bool PlaySoundOnSmsEvent
        {
            get { return ((bool)(this["PlaySoundOnSmsEvent"])); }
            set { this["PlaySoundOnSmsEvent"] = value; }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("")]
        public string SmsEventSoundFilePath
        {
            get { return this["SmsEventSoundFilePath"].ToString(); }
            set { this["SmsEventSoundFilePath"] = value; }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("false")]
        public bool AutoConnectModem
        {
            get { return ((bool)(this["AutoConnectModem"])); }
            // The comparison means nothing is stored and no change is announced when the new value
            // equals the current one.
            set { if ((bool)this["AutoConnectModem"] != value) { this["AutoConnectModem"] = value; OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AutoConnectModem")); } }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("false")]
        public bool MinimizeToTrayAfterStart
        {
            get { return ((bool)(this["MinimizeToTrayAfterStart"])); }
            set { this["MinimizeToTrayAfterStart"] = value; }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("en")]
        public string UICulture
        {
            get { return ((string)(this["UICulture"])); }
            set { this["UICulture"] = value; }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("true")]
        public bool LogsFormPanelCollapsed
        {
            get { return ((bool)(this["LogsFormPanelCollapsed"])); }
            set { this["LogsFormPanelCollapsed"] = value; }
        }

        [UserScopedSetting()]
        [SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        [DefaultSettingValue("false")]
        public bool InitDeviceNotification
        {
            get { return ((bool)(this["InitDeviceNotification"])); }
            set { this["InitDeviceNotification"] = value; }
        }
        #endregion Properties
    }
}
