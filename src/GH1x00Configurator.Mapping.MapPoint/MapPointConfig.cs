/*
 * Holds a map view's center latitude, longitude and altitude, plus a version string, as
 * user-scoped settings reached through one shared instance. Each property casts a value from the
 * base class's string-keyed store, so every key must match its property name.
 */
using System;
using System.Configuration;

namespace GH1x00Configurator.Mapping.MapPoint
{
	public class MapPointConfig : ApplicationSettingsBase
	{
		#region Singleton variables and methods

		/// <summary>
		/// Created once, when the type is first used.
		/// </summary>
		static private MapPointConfig instance = new MapPointConfig();
		static public MapPointConfig Default
		{
			get
			{
				return instance;
			}
		}
		#endregion


		#region Are saved

		/// <summary>
		/// With no default value, this reads as null until assigned.
		/// </summary>
		[UserScopedSetting]
		public string Version
		{
			get { return (string)this["Version"]; }
			set { this["Version"] = value; }
		}


		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public double CenterLatitude
		{
			get { return (double)this["CenterLatitude"]; }
			set { this["CenterLatitude"] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public double CenterLongitude
		{
			get { return (double)this["CenterLongitude"]; }
			set { this["CenterLongitude"] = value; }
		}


		[UserScopedSetting]
		[DefaultSettingValue("33440")]
		public double CenterAltitude
		{
			get { return (double)this["CenterAltitude"]; }
			set { this["CenterAltitude"] = value; }
		}
		#endregion
	}
}
