/*
 * Edits one serial port configuration in a Windows Forms control with combo boxes for port, baud
 * rate, data bits, parity, stop bits and flow control, plus a timeout spinner. The constructor
 * builds the controls and binds their item lists. Assigning SettingsKey then fetches or reloads a
 * SerialPortConfig and copies its values into the controls through LoadComponentSettings.
 * SaveComponentSettings copies the controls back into that configuration, and Save, or Dispose
 * when SaveSettings is true, persists it. Enum-backed boxes hold int keys with localized text,
 * while baud rate and data bits hold plain strings that are parsed on the way back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Serial port options control.
    /// </summary>
    public class SerialPortOptionsUserControl : UserControl, System.Configuration.IPersistComponentSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialPortOptionsUserControl"/> class.
        /// </summary>
        public SerialPortOptionsUserControl()
        {
            // The designer-built controls must exist before InitializeSerialPortOptions binds data
            // to them.
            InitializeComponent();
            InitializeSerialPortOptions();
        }

        /// <summary>
        /// Appends one pair per member of the Parity, StopBits and Handshake enums, with the int
        /// value as key and a resource string as text; the resource name is the prefix plus the
        /// member name, so Parity.None looks up ParityNone.
        /// </summary>
        private void createSerialPortOptionsLists()
        {
            foreach (int val in Enum.GetValues(typeof(Parity)))
            {
                parityDictionary.Add(new KeyValuePair<int, string>(val, Resources.ResourceManager.GetString("Parity" + ((Parity)val))));
            }

            foreach (int val in Enum.GetValues(typeof(StopBits)))
            {
                stopBitsDictionary.Add(new KeyValuePair<int, string>(val, Resources.ResourceManager.GetString("StopBits" + ((StopBits)val))));
            }

            foreach (int val in Enum.GetValues(typeof(Handshake)))
            {
                flowControlDictionary.Add(new KeyValuePair<int, string>(val, Resources.ResourceManager.GetString("Handshake" + ((Handshake)val))));
            }
        }

        /// <summary>
        /// Binds each box to its list; the enum boxes show Value and store Key, so SelectedValue is
        /// the enum member as an int. handshakeEnabled is still false when the constructor runs
        /// this, so the flow control box stays empty here and is only bound by the HandshakeEnabled
        /// setter.
        /// </summary>
        private void InitializeSerialPortOptions()
        {
            createSerialPortOptionsLists();

            // Both members are Key, so each port's key is both what the list shows and what
            // SelectedValue returns, which is then compared with and stored as PortName.
            portNameComboBox.DisplayMember = portNameComboBox.ValueMember = "Key";
            portNameComboBox.DataSource = PortUtils.EnumerateCOMPorts();

            baudRateComboBox.DataSource = BaudRateArray;
            // MaxDropDownItems equals the 19 rates, so the whole list opens without scrolling.
            baudRateComboBox.MaxDropDownItems = BaudRateArray.Length;

            dataBitsComboBox.DataSource = DataBitsArray;

            parityComboBox.DataSource = parityDictionary;
            parityComboBox.DisplayMember = "Value";
            parityComboBox.ValueMember = "Key";

            stopBitsComboBox.DataSource = stopBitsDictionary;
            stopBitsComboBox.DisplayMember = "Value";
            stopBitsComboBox.ValueMember = "Key";

            if (handshakeEnabled == true)
            {
                flowControlComboBox.DataSource = flowControlDictionary;
                flowControlComboBox.DisplayMember = "Value";
                flowControlComboBox.ValueMember = "Key";
            }
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
        public SerialPortConfig Configuration
        {
            // Null until SettingsKey has been assigned a key for which GetSerialPortConfig returns
            // a configuration.
            get
            {
                return configuration;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SerialPortOptionsUserControl"/> is handshake enabled.
        /// </summary>
        /// <value><c>true</c> if handshake enabled; otherwise, <c>false</c>.</value>
        public bool HandshakeEnabled
        {
            get
            {
                return handshakeEnabled;
            }
            set
            {
                // The flow control list is bound whichever value is set, and the value only
                // enables or disables the box. The flag also decides whether SaveComponentSettings
                // writes Handshake back.
                handshakeEnabled = value;
                flowControlComboBox.Enabled = value;
                flowControlComboBox.DataSource = flowControlDictionary;
                flowControlComboBox.DisplayMember = "Value";
                flowControlComboBox.ValueMember = "Key";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [baud rate enabled].
        /// </summary>
        /// <value><c>true</c> if [baud rate enabled]; otherwise, <c>false</c>.</value>
        public bool BaudRateEnabled
        {
            get
            {
                return baudRateComboBox.Enabled;
            }
            set
            {
                baudRateComboBox.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [data bits enabled].
        /// </summary>
        /// <value><c>true</c> if [data bits enabled]; otherwise, <c>false</c>.</value>
        public bool DataBitsEnabled
        {
            get
            {
                return dataBitsComboBox.Enabled;
            }
            set
            {
                dataBitsComboBox.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [parity enabled].
        /// </summary>
        /// <value><c>true</c> if [parity enabled]; otherwise, <c>false</c>.</value>
        public bool ParityEnabled
        {
            get
            {
                return parityComboBox.Enabled;
            }
            set
            {
                parityComboBox.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [stop bits enabled].
        /// </summary>
        /// <value><c>true</c> if [stop bits enabled]; otherwise, <c>false</c>.</value>
        public bool StopBitsEnabled
        {
            get
            {
                return stopBitsComboBox.Enabled;
            }
            set
            {
                stopBitsComboBox.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [flow control enabled].
        /// </summary>
        /// <value><c>true</c> if [flow control enabled]; otherwise, <c>false</c>.</value>
        public bool FlowControlEnabled
        {
            get
            {
                return flowControlComboBox.Enabled;
            }
            set
            {
                flowControlComboBox.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [timeout enabled].
        /// </summary>
        /// <value><c>true</c> if [timeout enabled]; otherwise, <c>false</c>.</value>
        public bool TimeoutEnabled
        {
            get
            {
                return timeoutNumericUpDown.Enabled;
            }
            set
            {
                timeoutNumericUpDown.Enabled = value;
            }
        }

        /// <summary>
        /// Saves the config.
        /// </summary>
        public void Save()
        {
            // The controls are copied into the configuration first so that Save persists what is
            // on screen; in the reverse order the previous values would be written.
            SaveComponentSettings();
            Configuration.Save();
        }

        /// <summary>
        /// Loads the component settings.
        /// </summary>
        public void LoadComponentSettings()
        {
            // In the designer there is no loaded configuration, so nothing is read.
            if (DesignMode == true) return;

            // A SettingsPropertyNotFoundException from any statement stops the copy at that point
            // and is swallowed, so the controls after it keep their previous selections.
            try
            {
                // An empty Version under a non-empty key triggers Upgrade before any value is
                // read.
                if (string.IsNullOrEmpty(configuration.SettingsKey) == false
                    && string.IsNullOrEmpty(configuration.Version) == true)
                {
                    configuration.Upgrade();
                }

                // Baud rate and data bits are selected by string, formatted with the invariant
                // culture so they match the array entries; 9600 becomes "9600".
                baudRateComboBox.SelectedItem = configuration.BaudRate.ToString(CultureInfo.InvariantCulture.NumberFormat);
                dataBitsComboBox.SelectedItem = configuration.DataBits.ToString(CultureInfo.InvariantCulture.NumberFormat);
                // The enum values are cast to int because these boxes' keys are the int values
                // from createSerialPortOptionsLists.
                parityComboBox.SelectedValue = (int)configuration.Parity;
                portNameComboBox.SelectedValue = configuration.PortName;
                stopBitsComboBox.SelectedValue = (int)configuration.StopBits;
                timeoutNumericUpDown.Value = configuration.Timeout;
                flowControlComboBox.SelectedValue = (int)configuration.Handshake;
            }
            catch (System.Configuration.SettingsPropertyNotFoundException)
            { 
            }
        }

        /// <summary>
        /// Resets the component settings.
        /// </summary>
        public void ResetComponentSettings()
        {
            if (DesignMode == true) return;

            throw new NotImplementedException(Resources.NotImplementedExceptionMessage);
        }

        /// <summary>
        /// Saves the component settings.
        /// </summary>
        public void SaveComponentSettings()
        {
            // Designer instances have no configuration to write.
            if (DesignMode == true) return;

            // Parses the selected strings back with the invariant culture, the reverse of
            // LoadComponentSettings; an item must be selected in both boxes.
            configuration.BaudRate = int.Parse(baudRateComboBox.SelectedItem.ToString(),
                CultureInfo.InvariantCulture.NumberFormat);
            configuration.DataBits = int.Parse(dataBitsComboBox.SelectedItem.ToString(),
                CultureInfo.InvariantCulture.NumberFormat);
            // SelectedValue is the boxed int key, which unboxes directly to the enum.
            configuration.Parity = (Parity)parityComboBox.SelectedValue;
            // With no port selected, for example when no COM ports are listed, the stored port
            // name is kept.
            if (portNameComboBox.SelectedValue != null) configuration.PortName = portNameComboBox.SelectedValue.ToString();
            configuration.StopBits = (StopBits)stopBitsComboBox.SelectedValue;
            // The spinner's maximum of 20000 comes from InitializeComponent, and its decimal value
            // is truncated to int.
            configuration.Timeout = (int)timeoutNumericUpDown.Value;
            
            // Handshake is written only while handshaking is enabled; otherwise the stored value
            // stays as it was.
            if (handshakeEnabled == true)
            {
                configuration.Handshake = (Handshake)flowControlComboBox.SelectedValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [save settings].
        /// </summary>
        /// <value><c>true</c> if [save settings]; otherwise, <c>false</c>.</value>
		public bool SaveSettings
		{
			get
			{
				return saveSettings;
			}
			set
			{
				// Only Dispose reads this flag, saving the configuration when it is true.
				saveSettings = value;
			}
		}

		/// <summary>
		/// Gets or sets the settings key.
		/// </summary>
		/// <value>The settings key.</value>
		public string SettingsKey
		{
            get
            {
                // Returns an empty string rather than null before any configuration exists.
                if (configuration == null) return string.Empty;
                
                return configuration.SettingsKey;
            }
			set
			{
                bool reload = false;
                if (configuration == null) {
                    // On the first assignment the configuration for the key is looked up, then
                    // Reload and LoadComponentSettings fill the controls; if the lookup returns
                    // null the control stays without a configuration.
                    configuration = SerialPortConfig.GetSerialPortConfig(value);
                    if (configuration != null) {
                        configuration.Reload();
                        LoadComponentSettings();
                    }
                } else {
                    // Later assignments reload only when the key actually changes, so re-setting
                    // the same key leaves the controls as they are.
                    if (configuration.SettingsKey != value) {
                        reload = true;
                    }
                    // The key is set before Reload so that the reload reads the values stored
                    // under the new key.
                    configuration.SettingsKey = value;
                    if (reload) {
                        configuration.Reload();
                        LoadComponentSettings();
                    }
                }
			}
		}

        /// <summary>
        /// The baud rate array.
        /// </summary>
        public readonly string[] BaudRateArray = new string[] { "110", "300", "600", "1200", "2400", "4800", "9600", "14400", "19200", "28800", "38400", "56000", "57600", "115200", "128000", "230400", "256000", "460800", "921600" };

        /// <summary>
        /// The data bits array.
        /// </summary>
        public readonly string[] DataBitsArray = new string[] { "5", "6", "7", "8" };

		/// <summary>
		/// Off by default, so Dispose saves nothing unless a caller opts in.
		/// </summary>
		private bool saveSettings = false;

        /// <summary>
        /// Set by the SettingsKey setter and shared by LoadComponentSettings,
        /// SaveComponentSettings, Save and Dispose.
        /// </summary>
        private SerialPortConfig configuration;
        /// <summary>
        /// False at construction and changed only through HandshakeEnabled.
        /// </summary>
        private bool handshakeEnabled = false;
        /// <summary>
        /// Each entry has the enum value as an int Key and the localized text as Value;
        /// createSerialPortOptionsLists fills this list and the two below it.
        /// </summary>
        private List<KeyValuePair<int, string>> parityDictionary = new List<KeyValuePair<int, string>>();
        private List<KeyValuePair<int, string>> stopBitsDictionary = new List<KeyValuePair<int, string>>();
        private List<KeyValuePair<int, string>> flowControlDictionary = new List<KeyValuePair<int, string>>();

        private System.ComponentModel.IContainer components = null;

        #region Clean up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Saves the configuration as it was last loaded or written by SaveComponentSettings,
            // not the current selections, and only when SaveSettings is true.
            if (saveSettings == true)
            {
                configuration.Save();
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerialPortOptionsUserControl));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.timeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.flowControlComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dataBitsComboBox = new System.Windows.Forms.ComboBox();
            this.parityComboBox = new System.Windows.Forms.ComboBox();
            this.portNameComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.baudRateComboBox = new System.Windows.Forms.ComboBox();
            this.stopBitsComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.AccessibleDescription = null;
            this.groupBox3.AccessibleName = null;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackgroundImage = null;
            this.groupBox3.Controls.Add(this.timeoutNumericUpDown);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.flowControlComboBox);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.dataBitsComboBox);
            this.groupBox3.Controls.Add(this.parityComboBox);
            this.groupBox3.Controls.Add(this.portNameComboBox);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.baudRateComboBox);
            this.groupBox3.Controls.Add(this.stopBitsComboBox);
            this.groupBox3.Font = null;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // timeoutNumericUpDown
            // 
            this.timeoutNumericUpDown.AccessibleDescription = null;
            this.timeoutNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.timeoutNumericUpDown, "timeoutNumericUpDown");
            this.timeoutNumericUpDown.Font = null;
            this.timeoutNumericUpDown.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.timeoutNumericUpDown.Name = "timeoutNumericUpDown";
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            // 
            // flowControlComboBox
            // 
            this.flowControlComboBox.AccessibleDescription = null;
            this.flowControlComboBox.AccessibleName = null;
            resources.ApplyResources(this.flowControlComboBox, "flowControlComboBox");
            this.flowControlComboBox.BackgroundImage = null;
            this.flowControlComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flowControlComboBox.Font = null;
            this.flowControlComboBox.FormattingEnabled = true;
            this.flowControlComboBox.Name = "flowControlComboBox";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // dataBitsComboBox
            // 
            this.dataBitsComboBox.AccessibleDescription = null;
            this.dataBitsComboBox.AccessibleName = null;
            resources.ApplyResources(this.dataBitsComboBox, "dataBitsComboBox");
            this.dataBitsComboBox.BackgroundImage = null;
            this.dataBitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataBitsComboBox.Font = null;
            this.dataBitsComboBox.FormattingEnabled = true;
            this.dataBitsComboBox.Name = "dataBitsComboBox";
            // 
            // parityComboBox
            // 
            this.parityComboBox.AccessibleDescription = null;
            this.parityComboBox.AccessibleName = null;
            resources.ApplyResources(this.parityComboBox, "parityComboBox");
            this.parityComboBox.BackgroundImage = null;
            this.parityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parityComboBox.Font = null;
            this.parityComboBox.FormattingEnabled = true;
            this.parityComboBox.Name = "parityComboBox";
            // 
            // portNameComboBox
            // 
            this.portNameComboBox.AccessibleDescription = null;
            this.portNameComboBox.AccessibleName = null;
            resources.ApplyResources(this.portNameComboBox, "portNameComboBox");
            this.portNameComboBox.BackgroundImage = null;
            this.portNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.portNameComboBox.Font = null;
            this.portNameComboBox.FormattingEnabled = true;
            this.portNameComboBox.Name = "portNameComboBox";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // baudRateComboBox
            // 
            this.baudRateComboBox.AccessibleDescription = null;
            this.baudRateComboBox.AccessibleName = null;
            resources.ApplyResources(this.baudRateComboBox, "baudRateComboBox");
            this.baudRateComboBox.BackgroundImage = null;
            this.baudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudRateComboBox.Font = null;
            this.baudRateComboBox.FormattingEnabled = true;
            this.baudRateComboBox.Name = "baudRateComboBox";
            // 
            // stopBitsComboBox
            // 
            this.stopBitsComboBox.AccessibleDescription = null;
            this.stopBitsComboBox.AccessibleName = null;
            resources.ApplyResources(this.stopBitsComboBox, "stopBitsComboBox");
            this.stopBitsComboBox.BackgroundImage = null;
            this.stopBitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopBitsComboBox.Font = null;
            this.stopBitsComboBox.FormattingEnabled = true;
            this.stopBitsComboBox.Name = "stopBitsComboBox";
            // 
            // SerialPortOptionsUserControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox3);
            this.Font = null;
            this.Name = "SerialPortOptionsUserControl";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Designer variables
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox dataBitsComboBox;
        private System.Windows.Forms.ComboBox parityComboBox;
        private System.Windows.Forms.ComboBox portNameComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox baudRateComboBox;
        private System.Windows.Forms.ComboBox stopBitsComboBox;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Stays empty until HandshakeEnabled is set, because construction skips binding it.
        /// </summary>
        private System.Windows.Forms.ComboBox flowControlComboBox;
        /// <summary>
        /// Holds the timeout, limited to 20000 by InitializeComponent.
        /// </summary>
        private System.Windows.Forms.NumericUpDown timeoutNumericUpDown;
        #endregion
    }
}
