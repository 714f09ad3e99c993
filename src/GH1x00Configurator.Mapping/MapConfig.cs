namespace GH1x00Configurator.Mapping
{
    using System.Configuration;
    using System.Drawing;

    /// <summary>
    /// Configuration file details
    /// </summary>
    public class MapConfig : ApplicationSettingsBase
    {
        /// <summary>
        /// Created when the type is first used; every caller shares this instance and its loaded
        /// values.
        /// </summary>
        private static MapConfig instance = new MapConfig();

        /// <summary>
        /// Default configuration file instance
        /// </summary>
        public static MapConfig Default
        {
            get { return instance; }
        }

        #region Normal

        /// <summary>
        /// Gets and Sets Map Line Width
        /// </summary>
        [UserScopedSetting(),
         DefaultSettingValue("2"),
         SettingsProvider(typeof(CustomMappingSettingsProvider))]
        public int MapLineWidth
        {
            // The cast needs a stored integer; a value in the file that fails to convert throws
            // here.
            get { return (int)this["MapLineWidth"]; }
            set { this["MapLineWidth"] = value; }
        }


        /// <summary>
        /// Gets and Sets Map Line Color
        /// </summary>
        [UserScopedSetting,
         DefaultSettingValue("SteelBlue"), SettingsProvider(typeof(CustomMappingSettingsProvider))]
        public System.Drawing.Color MapLineColor
        {
            // Colors are stored as names; the default SteelBlue is converted through the Color
            // type converter.
            get { return (System.Drawing.Color)this["MapLineColor"]; }
            set { this["MapLineColor"] = value; }
        }


        /// <summary>
        /// Gets and Sets Map Line Opacity
        /// </summary>
        [UserScopedSetting(), DefaultSettingValue("0.5"), SettingsProvider(typeof(CustomMappingSettingsProvider))]
        public float MapLineOpacity
        {
            get
            {
                if (this["MapLineOpacity"] == null)
                {
                    return 0.5f;
                }
                else
                {
                    return (float)this["MapLineOpacity"];
                }
            }
            set { this["MapLineOpacity"] = value; }
        }


        /// <summary>
        /// Gets and Sets shape line width
        /// </summary>
        [UserScopedSetting,
         DefaultSettingValue("3"), SettingsProvider(typeof(CustomMappingSettingsProvider))]
        public int SelectionShapeLineWidth
        {
            get { return (int)this["SelectionShapeLineWidth"]; }
            set { this["SelectionShapeLineWidth"] = value; }
        }

        /// <summary>
        /// Gets and Sets shape line color
        /// </summary>
        [UserScopedSetting,
         DefaultSettingValue("Green"), SettingsProvider(typeof(CustomMappingSettingsProvider))]
        public System.Drawing.Color SelectionShapeLineColor
        {
            get { return (System.Drawing.Color)this["SelectionShapeLineColor"]; }
            set { this["SelectionShapeLineColor"] = value; }
        }


        /// <summary>
        /// Gets and Sets shape line opacity
        /// </summary>
        [UserScopedSetting(), DefaultSettingValue("0.3"), SettingsProvider(typeof(CustomMappingSettingsProvider))]
        public float SelectionShapeLineOpacity
        {
            get
            {
                if (this["SelectionShapeLineOpacity"] == null)
                {
                    return 0.3f;
                }
                else
                {
                    return (float)this["SelectionShapeLineOpacity"];
                }

            }
            set { this["SelectionShapeLineOpacity"] = value; }
        }

        /// <summary>
        /// Gets and Sets whether geo fence zones should be displayed
        /// </summary>
        [UserScopedSetting,
         DefaultSettingValue("false"), SettingsProvider(typeof(CustomMappingSettingsProvider))]
        public bool ShowGeoFenceZones
        {
            get { return (bool)this["ShowGeoFenceZones"]; }
            set { this["ShowGeoFenceZones"] = value; }
        }

        /// <summary>
        /// Gets and Sets whether geo fence thickness should be displayed
        /// </summary>
        [UserScopedSetting,
         DefaultSettingValue("false"), SettingsProvider(typeof(CustomMappingSettingsProvider))]
        public bool ShowGeoFenceThickness
        {
            get { return (bool)this["ShowGeoFenceThickness"]; }
            set { this["ShowGeoFenceThickness"] = value; }
        }


        /// <summary>
        /// Gets and Sets whether or not pushpins should be connected
        /// </summary>
        [UserScopedSetting,
         DefaultSettingValue("true"), SettingsProvider(typeof(CustomMappingSettingsProvider))]
        public bool ConnectPushpins
        {
            // True by default, so pins are joined by lines unless the user turns this off.
            get { return (bool)this["ConnectPushpins"]; }
            set { this["ConnectPushpins"] = value; }
        }

        #endregion
    }
}
