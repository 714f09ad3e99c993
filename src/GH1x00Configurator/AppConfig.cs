/*
 * Holds the user-scoped settings for SMS handling, modem options, UI culture, update checks and
 * the logs form. Each property reads and writes the ApplicationSettingsBase indexer under its own
 * name and names CustomAppConfigSettingsProvider as its provider. One shared instance is built
 * when the type is first used and is exposed through Default. Per-modem options are kept in
 * ModemItemConfigList, a list of ModemItemConfig entries reached by IMEI through an indexer.
 * SmsTypeConverter expands a combination of SmsEventType flags into an ordered list of
 * SmsResponseType values.
 */
using System.Windows.Forms;
using System.Resources;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using System.Configuration;
using System.Configuration.Provider;
using System.Xml;
using System.Xml.Serialization;

using Ascend.Windows.Forms;
using GH1x00Configurator.Properties;




namespace GH1x00Configurator
{
	public class AppConfig : System.Configuration.ApplicationSettingsBase
	{
		
		/// <summary>
		/// Built during type initialization, and Default returns this one object. The public
		/// constructor still allows separate instances, and each of those keeps its own loaded
		/// values.
		/// </summary>
		private static AppConfig instance = new AppConfig();
		
		#region global singleton
		public static AppConfig Default
		{
			get { return instance; }
		}
		#endregion

		#region Constructors
		public AppConfig()
		{
		}
		#endregion Constructors
		 
	    /// <summary>
	    /// When nothing is stored, the default string is parsed by name into the enum. The getter's
	    /// unboxing cast needs the stored object to be exactly this enum type, or it throws
	    /// InvalidCastException.
	    /// </summary>
	    [global::System.Configuration.DefaultSettingValueAttribute("OnlyWhenNotActive")]
	    [System.Configuration.UserScopedSetting()]
	    [System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
	    public NewSmsNotificationType NewSmsNotificationType {
	        get {
	            return ((NewSmsNotificationType)(this["NewSmsNotificationType"]));
	        }
	        set {
	            this["NewSmsNotificationType"] = value;
	        }
	    }

	    /// <summary>
	    /// Default Ask is parsed by enum name, in the same way as the setting above.
	    /// </summary>
	    [global::System.Configuration.DefaultSettingValueAttribute("Ask")]
	    [System.Configuration.UserScopedSetting()]
	    [System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
	    public MoveSmsToComputerType MoveSmsToComputerType {
	        get {
	            return ((MoveSmsToComputerType)(this["MoveSmsToComputerType"]));
	        }
	        set {
	            this["MoveSmsToComputerType"] = value;
	        }
	    }
		
		#region modem settings
		
		/// <summary>
		/// Kept as XML, so the whole list is written and read back as one value, including each
		/// entry's public Imei and MoveSmsTocomputer.
		/// </summary>
		[global::System.Configuration.SettingsSerializeAs(
             global::System.Configuration.SettingsSerializeAs.Xml)]
		[global::System.Configuration.UserScopedSetting()]
		[global::System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
		public ModemItemConfigList ModemItemConfigs
		{
			get
			{
				// No default is declared, so when nothing is stored the value is null. An empty
				// list is put in its place, which lets callers add to the result directly, and
				// later reads return that same list object.
				if (this["ModemItemConfigs"] == null)
				{
					this["ModemItemConfigs"] = new ModemItemConfigList();
				}
				return ((ModemItemConfigList)(this["ModemItemConfigs"]));
			}
			set
			{
				this["ModemItemConfigs"] = value;
			}
		}
		#endregion
		
		#region Sms settings
		
	    /// <summary>
	    /// Holds a flag combination of SmsEventType, which SmsTypeConverter.GetSmsResponseTypes can
	    /// expand. The default is None.
	    /// </summary>
	    [global::System.Configuration.DefaultSettingValueAttribute("None")]
	    [System.Configuration.UserScopedSetting()]
	    [System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
	    public SmsEventType AutomaticallyPopupSmsEvents {
	        get {
	            return ((SmsEventType)(this["AutomaticallyPopupSmsEvents"]));
	        }
	        set {
	            this["AutomaticallyPopupSmsEvents"] = value;
	        }
	    }

	    [global::System.Configuration.DefaultSettingValueAttribute("false")]
	    [System.Configuration.UserScopedSetting()]
	    [System.Configuration.SettingsProvider(typeof(GH1x00Configurator.CustomAppConfigSettingsProvider))]
	    public bool PlaySoundOnSmsEvent {
	        get {
	            return ((bool)(this["PlaySoundOnSmsEvent"]));
	        }
	        set {
	            this["PlaySoundOnSmsEvent"] = value;
	        }
	    }

	    [global::System.Configuration.DefaultSettingValueAttribute("")]
	    [System.Configuration.UserScopedSetting()]
	    [System.Configuration.SettingsProvider(typeof(GH1x00Configurator.CustomAppConfigSettingsProvider))]
	    public string SmsEventSoundFilePath {
	        get {
	            // Unlike the other string getters, this one calls ToString on the stored object
	            // instead of casting it, so the empty default comes back as an empty string.
	            return this["SmsEventSoundFilePath"].ToString();
	        }
	        set {
	            this["SmsEventSoundFilePath"] = value;
	        }
	    }
		#endregion

		#region general settings
		[global::System.Configuration.DefaultSettingValueAttribute("false")]
		[global::System.Configuration.UserScopedSetting()]
		[global::System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
		public bool AutoConnectModem
		{
			get
			{
				return ((bool)(this["AutoConnectModem"]));
			}
			set
			{
				// Writes and raises PropertyChanged only when the new value differs from the
				// current one, so assigning the same value again does nothing. The other setters
				// here write unconditionally.
				if ((((bool)(this["AutoConnectModem"])) != value))
				{
					this["AutoConnectModem"] = value;
					this.OnPropertyChanged(this, new PropertyChangedEventArgs("AutoConnectModem"));
				}
			}
		}
		
        [global::System.Configuration.DefaultSettingValueAttribute("false")]
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
        public bool MinimizeToTrayAfterStart {
            get {
                return ((bool)(this["MinimizeToTrayAfterStart"]));
            }
            set {
                this["MinimizeToTrayAfterStart"] = value;
            }
        }

		/// <summary>
		/// Culture name with default en. It is stored as a plain string and is not validated here.
		/// </summary>
		[global::System.Configuration.DefaultSettingValueAttribute("en")]
		[global::System.Configuration.UserScopedSetting()]
		[global::System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
		public string UICulture
		{
			get
			{
				return ((string)(this["UICulture"]));
			}
			set
			{
				this["UICulture"] = value;
			}
		}

		/// <summary>
		/// Address of the file on the update server that holds the latest version number.
		/// </summary>
		[global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8765/latest-version.txt")]
		[global::System.Configuration.UserScopedSetting()]
		[global::System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
		public string UpdateServerUrl
		{
			get
			{
				return ((string)(this["UpdateServerUrl"]));
			}
			set
			{
				this["UpdateServerUrl"] = value;
			}
		}
		#endregion

		#region LogsForm settings
		/// <summary>
		/// Default true, so the panel starts collapsed until the user changes it and the value is
		/// saved.
		/// </summary>
		[global::System.Configuration.DefaultSettingValueAttribute("true")]
		[global::System.Configuration.UserScopedSetting()]
		[global::System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
		public bool LogsFormPanelCollapsed
		{
			get
			{
				return ((bool)(this["LogsFormPanelCollapsed"]));
			}
			set
			{
				this["LogsFormPanelCollapsed"] = value;
			}
		}
		#endregion


	    [global::System.Configuration.DefaultSettingValueAttribute("false")]
	    [global::System.Configuration.UserScopedSetting()]
	    [global::System.Configuration.SettingsProvider(typeof(GH1x00Configurator.CustomAppConfigSettingsProvider))]
	    public bool InitDeviceNotification {
	        get {
	            return ((bool)(this["InitDeviceNotification"]));
	        }
	        set {
	            this["InitDeviceNotification"] = value;
	        }
	    }

		#region ActiveProfile
		/// <summary>
		/// Has no DefaultSettingValue attribute, unlike most settings in this class. Callers
		/// therefore see whatever the provider returns before a value is first saved.
		/// </summary>
		[global::System.Configuration.UserScopedSetting()]
		[global::System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
		public string ActiveProfileName
		{
			get
			{
				return ((string)(this["ActiveProfileName"]));
			}
			set
			{
				this["ActiveProfileName"] = value;
			}
		}
		#endregion

		#region ActiveMap
		/// <summary>
		/// Like ActiveProfileName, declared without a default value.
		/// </summary>
		[global::System.Configuration.UserScopedSetting()]
		[global::System.Configuration.SettingsProvider(typeof(CustomAppConfigSettingsProvider))]
		public string ActiveMapId
		{
			get
			{
				return ((string)(this["ActiveMapId"]));
			}
			set
			{
				this["ActiveMapId"] = value;
			}
		}
		#endregion
	}

	/// <summary>
	/// Static-only helper. The private constructor prevents instances from being created.
	/// </summary>
	internal sealed class SmsTypeConverter
	{
		private SmsTypeConverter()
		{
		}

		/// <summary>
		/// converts SmsEventType to list of SmsResponseType
		/// smsEventType is combination of settings flags
		/// </summary>
		/// <param name="smsEventType"></param>
		/// <returns></returns>
		public static ICollection<SmsResponseType> GetSmsResponseTypes(SmsEventType smsEventType)
		{
			// None is always offered first, even when no event bit is set (None is 0). Each other
			// flag is tested in a fixed order; for Alarm | Geofence the result is None, Alarm, Geofence.
			List<SmsResponseType> smsResponseTypeList = new List<SmsResponseType>();
            if((smsEventType & SmsEventType.None) == SmsEventType.None)
				smsResponseTypeList.Add(SmsResponseType.None);
			if ((smsEventType & SmsEventType.Alarm) == SmsEventType.Alarm)
				smsResponseTypeList.Add(SmsResponseType.Alarm);
			if ((smsEventType & SmsEventType.Fixture) == SmsEventType.Fixture)
				smsResponseTypeList.Add(SmsResponseType.Fixture);
			if ((smsEventType & SmsEventType.Geofence) == SmsEventType.Geofence)
				smsResponseTypeList.Add(SmsResponseType.Geofence);
			if ((smsEventType & SmsEventType.Information) == SmsEventType.Information)
				smsResponseTypeList.Add(SmsResponseType.Information);

			
			// Callers see the result as an ICollection, and enumerating it follows the order in
			// which entries were added above.
			return smsResponseTypeList;
		}
	}

	///<summary>
	///List of ModemItemConfig
	///Extends standard List<T> class to behave like a List<long, bool>,
	///where key is imei and value is isSmsMoveToComputerEnabled
	///<example:
	///ModemItemConfigList ml = new ModemItemConfigList();
	///ml[11111] = new ModemItemConfig(11111, true);
	///if (ml[11111].MoveSmsTocomputer)
	///	ml[11111] = new ModemItemConfig(11111, false);
	///
	///</example>
	///</summary>
	public class ModemItemConfigList : List<ModemItemConfig>
	{
		#region constructors
		/// <summary>
		/// The constructors are internal, so lists can only be created inside this assembly. The
		/// three match List&lt;T&gt;'s empty, copy and capacity constructors.
		/// </summary>
		internal ModemItemConfigList()
		{ 
		}

		internal ModemItemConfigList(IEnumerable<ModemItemConfig> collection) : base(collection)
		{ }

		internal ModemItemConfigList(int capacity) : base(capacity)
		{ }
		#endregion

		/// <summary>
		/// Keyed by IMEI, not by position. Get returns the first entry with that IMEI, or null when
		/// there is none.
		/// </summary>
		internal ModemItemConfig this[long imei]
		{
			get
			{
				return Find(imei);
			}
			set
			{
				ModemItemConfig config = Find(imei);
				if (config == null)
				{
					Add(value);
				}
				else
				{
					// Replacing removes the old entry and appends the new one, so it moves to the
					// end. For example, with IMEIs 1, 2 and 3, setting this[1] leaves the order 2,
					// 3, 1.
					Remove(config);
					Add(value);
				}

			}
		}

		/// <summary>
		/// Linear scan comparing Imei. If two entries share an IMEI, only the first is ever
		/// returned.
		/// </summary>
		private ModemItemConfig Find(long imei)
		{
			foreach (ModemItemConfig c in this)
			{
				if (c.Imei == imei)
				{
					return c;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Stores info about modem connected to computer.
	/// </summary>
	public class ModemItemConfig
	{
		/// <summary>
		/// Only imei takes part in Equals and GetHashCode. moveSmsToComputer is carried data only.
		/// </summary>
		private long imei;
		private bool moveSmsToComputer;

        /// <summary>
        /// Leaves Imei at 0 and MoveSmsTocomputer false until the properties are set.
        /// </summary>
        public ModemItemConfig()
        {
        }

		public ModemItemConfig(long imei, bool moveSmsToComputer) : this()
		{
			this.imei = imei;
			this.moveSmsToComputer = moveSmsToComputer;
		}

		/// <summary>
		/// Gets or sets if moveSmsToComputer option is enabled
		/// </summary>
		public bool MoveSmsTocomputer
		{
			get { return moveSmsToComputer; }
			set { moveSmsToComputer = value; }
		}

		/// <summary>
		/// Gets or sets modems IMEI
		/// </summary>
		public long Imei
		{
			get { return imei; }
			set { imei = value; }
		}

		#region overriden methods
		/// <summary>
		/// Two configs are equal when their IMEIs match, whatever their MoveSmsTocomputer values.
		/// Null, or any object that is not a ModemItemConfig, is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			ModemItemConfig itemConfig = obj as ModemItemConfig;
			if (itemConfig != null)
			{
				if (this.imei == itemConfig.imei)
				{
					return true;
				}
			}
			return false;
		}

		public override int GetHashCode()
		{
			// In the default unchecked context the cast keeps the low 32 bits of the IMEI, so
			// different IMEIs can share a hash. Equal IMEIs always hash alike, which keeps this
			// consistent with Equals.
			return (int)this.imei;
		}
		#endregion
	}
}
