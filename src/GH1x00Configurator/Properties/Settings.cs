/*
 * Keeps the main window's size, state and position, the popup's position, three splitter distances
 * and whether the navigation pane is hidden. These are user-scoped settings handled by
 * CustomSettingsProvider. Each property reads and writes the ApplicationSettingsBase indexer under
 * its own name and unboxes the result to its declared type. When nothing is stored, the default
 * strings are converted to the property types by the settings system. The shared instance comes
 * from Default and is marked synchronized.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;

using GH1x00Configurator.DataStorage;

namespace GH1x00Configurator.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    [System.Configuration.SettingsProviderAttribute(typeof(CustomSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized marks this instance as synchronized, so indexer access through Default is
        /// done under a lock. Objects made with the public constructor are not marked this way.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        #region Event handlers
        public Settings() {
        }
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        
        }
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        
        }
        #endregion
        
        #region global forms settings
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

		/// <summary>
		/// MainForm width
		/// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        [System.Configuration.UserScopedSetting]
		[System.Configuration.SettingsProvider(typeof(CustomSettingsProvider))]
        public int MainFormWidth {
            get {
                // The unboxing cast needs the stored value to be an int. When nothing is stored,
                // the default 800 is converted from its string.
                return ((int)(this["MainFormWidth"]));
            }
            set {
                this["MainFormWidth"] = value;
            }
        }

		/// <summary>
		/// MainForm height
		/// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        [System.Configuration.UserScopedSetting]
		[System.Configuration.SettingsProvider(typeof(CustomSettingsProvider))]
		public int MainFormHeight {
            get {
                return ((int)(this["MainFormHeight"]));
            }
            set {
                this["MainFormHeight"] = value;
            }
        }

		/// <summary>
		/// MainForm state
		/// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        [System.Configuration.UserScopedSetting]
		[System.Configuration.SettingsProvider(typeof(CustomSettingsProvider))]
		public FormWindowState MainFormWindowState {
            get {
                // Default Normal is parsed by name into FormWindowState. A stored value of any
                // other type makes the cast throw.
                return ((FormWindowState)(this["MainFormWindowState"]));
            }
            set {
                this["MainFormWindowState"] = value;
            }
        }

		/// <summary>
		/// MainForm Location
		/// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        [System.Configuration.UserScopedSetting]
		[System.Configuration.SettingsProvider(typeof(CustomSettingsProvider))]
		public Point MainFormLocation {
            get {
                // The default string 0, 0 is converted into Point(0, 0) by Point's type converter.
                return ((Point)(this["MainFormLocation"]));
            }
            set {
                this["MainFormLocation"] = value;
            }
        }

		#endregion
		
		#region popup form settings
		/// <summary>
		/// PopupForm Location
		/// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        [System.Configuration.UserScopedSetting]
		[System.Configuration.SettingsProvider(typeof(CustomSettingsProvider))]
		public Point PopupFormLocation {
			get {
				// Same conversion as MainFormLocation: with nothing stored the popup location is
				// Point(0, 0).
				return ((Point)(this["PopupFormLocation"]));
			}
			set {
				this["PopupFormLocation"] = value;
			}
		}

		/// <summary>
		/// MainSplitterDistance
		/// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        [System.Configuration.UserScopedSetting]
		[System.Configuration.SettingsProvider(typeof(CustomSettingsProvider))]
		public int MainSplitterDistance
		{
			get
			{
				// Default 300 is converted from its string. Any value the setter accepts is stored
				// unchanged, since no range check is made here.
				return ((int)(this["MainSplitterDistance"]));
			}
			set
			{
				this["MainSplitterDistance"] = value;
			}
		}

		/// <summary>
		/// NavigationSplitterDistance
		/// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("180")]
        [System.Configuration.UserScopedSetting]
		[System.Configuration.SettingsProvider(typeof(CustomSettingsProvider))]
		public int NavigationSplitterDistance
		{
			get
			{
				// Default 180. Like the other splitter settings, it is stored without validation.
				return ((int)(this["NavigationSplitterDistance"]));
			}
			set
			{
				this["NavigationSplitterDistance"] = value;
			}
		}


		#endregion

		/// <summary>
		/// MapsSplitterDistance
		/// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("75")]
        [System.Configuration.UserScopedSetting]
		[System.Configuration.SettingsProvider(typeof(CustomSettingsProvider))]
		public int MapsSplitterDistance
		{
			get
			{
				// Default 75. It sits outside the popup region but is handled exactly like the
				// splitter settings inside it.
				return ((int)(this["MapsSplitterDistance"]));
			}
			set
			{
				this["MapsSplitterDistance"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		[System.Configuration.UserScopedSetting]
		[System.Configuration.SettingsProvider(typeof(CustomSettingsProvider))]
		public bool HideNavigationPane
		{
			get
			{
				// Default False is parsed by Boolean conversion, which ignores case.
				return ((bool)(this["HideNavigationPane"]));
			}
			set
			{
				this["HideNavigationPane"] = value;
			}
		}
	}
}
