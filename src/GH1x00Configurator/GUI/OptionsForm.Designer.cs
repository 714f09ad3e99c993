using GH1x00Configurator.Common.GUI;

namespace GH1x00Configurator.GUI
{
    partial class OptionsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.trackOptionsTabPage = new System.Windows.Forms.TabPage();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.trackLineOpacityTrackBar = new System.Windows.Forms.TrackBar();
            this.label12 = new System.Windows.Forms.Label();
            this.trackLineColorPicker = new Com.Windows.Forms.ColorPicker();
            this.connectPushpinsCheckBox = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.trackLineWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.geoFenceOptionsTabPage = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.geoFenceLineOpacityTrackBar = new System.Windows.Forms.TrackBar();
            this.showGeoFenceThicknessCheckBox = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.geofencingZoneLineWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.geofencingZoneLineColorPicker = new Com.Windows.Forms.ColorPicker();
            this.gpsSerialPortOptionsTabPage = new System.Windows.Forms.TabPage();
            this.gpsSerialPortOptionsUserControl = new SerialPortOptionsUserControl();
            this.gsmModemOptionsTabPage = new System.Windows.Forms.TabPage();
            this.gsmModemSerialPortOptionsUserControl = new SerialPortOptionsUserControl();
            this.smsTabPage = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.smsNotificationCheckBox = new System.Windows.Forms.CheckBox();
            this.smsNotificationNotActiveRadioButton = new System.Windows.Forms.RadioButton();
            this.smsNotificationAllwaysRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.playSmsAlarmSoundFile = new System.Windows.Forms.Button();
            this.browseSmsAlarmSoundFileButton = new System.Windows.Forms.Button();
            this.smsAlarmSoundFileTextBox = new System.Windows.Forms.TextBox();
            this.smsPopupOnAlarmCheckbox = new System.Windows.Forms.CheckBox();
            this.smsPlaySoundCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.moveSmsAllRadioButton = new System.Windows.Forms.RadioButton();
            this.moveSmsAskRadioButton = new System.Windows.Forms.RadioButton();
            this.label18 = new System.Windows.Forms.Label();
            this.moveSmsToComputerCheckBox = new System.Windows.Forms.CheckBox();
            this.miscOptionsTabPage = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.minimizeToTrayCheckBox = new System.Windows.Forms.CheckBox();
            this.autoConnectModemCheckBox = new System.Windows.Forms.CheckBox();
            this.advancedCFGGroupBox = new System.Windows.Forms.GroupBox();
            this.warnOnCFGChoiseCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.timeZoneComboBox = new GH1x00Configurator.Common.GUI.TimeZones.TimeZoneComboBox();
            this.timeOffsetDescLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.timeOffsetLabel = new System.Windows.Forms.Label();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.toolTipTZ = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.trackOptionsTabPage.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackLineOpacityTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackLineWidthNumericUpDown)).BeginInit();
            this.geoFenceOptionsTabPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.geoFenceLineOpacityTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.geofencingZoneLineWidthNumericUpDown)).BeginInit();
            this.gpsSerialPortOptionsTabPage.SuspendLayout();
            this.gsmModemOptionsTabPage.SuspendLayout();
            this.smsTabPage.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.miscOptionsTabPage.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.advancedCFGGroupBox.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = null;
            this.okButton.AccessibleName = null;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackgroundImage = null;
            this.okButton.Font = null;
            this.okButton.Name = "okButton";
            this.toolTipTZ.SetToolTip(this.okButton, resources.GetString("okButton.ToolTip"));
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackgroundImage = null;
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Font = null;
            this.cancelButton.Name = "cancelButton";
            this.toolTipTZ.SetToolTip(this.cancelButton, resources.GetString("cancelButton.ToolTip"));
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.AccessibleDescription = null;
            this.tabControl.AccessibleName = null;
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.BackgroundImage = null;
            this.tabControl.Controls.Add(this.trackOptionsTabPage);
            this.tabControl.Controls.Add(this.geoFenceOptionsTabPage);
            this.tabControl.Controls.Add(this.gpsSerialPortOptionsTabPage);
            this.tabControl.Controls.Add(this.gsmModemOptionsTabPage);
            this.tabControl.Controls.Add(this.smsTabPage);
            this.tabControl.Controls.Add(this.miscOptionsTabPage);
            this.tabControl.Font = null;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.toolTipTZ.SetToolTip(this.tabControl, resources.GetString("tabControl.ToolTip"));
            // 
            // trackOptionsTabPage
            // 
            this.trackOptionsTabPage.AccessibleDescription = null;
            this.trackOptionsTabPage.AccessibleName = null;
            resources.ApplyResources(this.trackOptionsTabPage, "trackOptionsTabPage");
            this.trackOptionsTabPage.BackgroundImage = null;
            this.trackOptionsTabPage.Controls.Add(this.label20);
            this.trackOptionsTabPage.Controls.Add(this.groupBox2);
            this.trackOptionsTabPage.Font = null;
            this.trackOptionsTabPage.Name = "trackOptionsTabPage";
            this.toolTipTZ.SetToolTip(this.trackOptionsTabPage, resources.GetString("trackOptionsTabPage.ToolTip"));
            this.trackOptionsTabPage.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AccessibleDescription = null;
            this.label20.AccessibleName = null;
            resources.ApplyResources(this.label20, "label20");
            this.label20.Font = null;
            this.label20.Name = "label20";
            this.toolTipTZ.SetToolTip(this.label20, resources.GetString("label20.ToolTip"));
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.trackLineOpacityTrackBar);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.trackLineColorPicker);
            this.groupBox2.Controls.Add(this.connectPushpinsCheckBox);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.trackLineWidthNumericUpDown);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.toolTipTZ.SetToolTip(this.groupBox2, resources.GetString("groupBox2.ToolTip"));
            // 
            // label16
            // 
            this.label16.AccessibleDescription = null;
            this.label16.AccessibleName = null;
            resources.ApplyResources(this.label16, "label16");
            this.label16.Font = null;
            this.label16.Name = "label16";
            this.toolTipTZ.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
            // 
            // label17
            // 
            this.label17.AccessibleDescription = null;
            this.label17.AccessibleName = null;
            resources.ApplyResources(this.label17, "label17");
            this.label17.Font = null;
            this.label17.Name = "label17";
            this.toolTipTZ.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // trackLineOpacityTrackBar
            // 
            this.trackLineOpacityTrackBar.AccessibleDescription = null;
            this.trackLineOpacityTrackBar.AccessibleName = null;
            resources.ApplyResources(this.trackLineOpacityTrackBar, "trackLineOpacityTrackBar");
            this.trackLineOpacityTrackBar.BackgroundImage = null;
            this.trackLineOpacityTrackBar.Font = null;
            this.trackLineOpacityTrackBar.Name = "trackLineOpacityTrackBar";
            this.toolTipTZ.SetToolTip(this.trackLineOpacityTrackBar, resources.GetString("trackLineOpacityTrackBar.ToolTip"));
            this.trackLineOpacityTrackBar.Value = 5;
            // 
            // label12
            // 
            this.label12.AccessibleDescription = null;
            this.label12.AccessibleName = null;
            resources.ApplyResources(this.label12, "label12");
            this.label12.Font = null;
            this.label12.Name = "label12";
            this.toolTipTZ.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // trackLineColorPicker
            // 
            this.trackLineColorPicker.AccessibleDescription = null;
            this.trackLineColorPicker.AccessibleName = null;
            resources.ApplyResources(this.trackLineColorPicker, "trackLineColorPicker");
            this.trackLineColorPicker.BackColor = System.Drawing.SystemColors.Window;
            this.trackLineColorPicker.BackgroundImage = null;
            this.trackLineColorPicker.Context = null;
            this.trackLineColorPicker.Font = null;
            this.trackLineColorPicker.ForeColor = System.Drawing.SystemColors.WindowText;
            this.trackLineColorPicker.Name = "trackLineColorPicker";
            this.trackLineColorPicker.ReadOnly = false;
            this.toolTipTZ.SetToolTip(this.trackLineColorPicker, resources.GetString("trackLineColorPicker.ToolTip"));
            this.trackLineColorPicker.Value = System.Drawing.Color.White;
            // 
            // connectPushpinsCheckBox
            // 
            this.connectPushpinsCheckBox.AccessibleDescription = null;
            this.connectPushpinsCheckBox.AccessibleName = null;
            resources.ApplyResources(this.connectPushpinsCheckBox, "connectPushpinsCheckBox");
            this.connectPushpinsCheckBox.BackgroundImage = null;
            this.connectPushpinsCheckBox.Font = null;
            this.connectPushpinsCheckBox.Name = "connectPushpinsCheckBox";
            this.toolTipTZ.SetToolTip(this.connectPushpinsCheckBox, resources.GetString("connectPushpinsCheckBox.ToolTip"));
            this.connectPushpinsCheckBox.UseVisualStyleBackColor = true;
            this.connectPushpinsCheckBox.CheckedChanged += new System.EventHandler(this.connectPushpinsCheckBox_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            this.toolTipTZ.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // trackLineWidthNumericUpDown
            // 
            this.trackLineWidthNumericUpDown.AccessibleDescription = null;
            this.trackLineWidthNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.trackLineWidthNumericUpDown, "trackLineWidthNumericUpDown");
            this.trackLineWidthNumericUpDown.Font = null;
            this.trackLineWidthNumericUpDown.Name = "trackLineWidthNumericUpDown";
            this.toolTipTZ.SetToolTip(this.trackLineWidthNumericUpDown, resources.GetString("trackLineWidthNumericUpDown.ToolTip"));
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.label9.Name = "label9";
            this.toolTipTZ.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // geoFenceOptionsTabPage
            // 
            this.geoFenceOptionsTabPage.AccessibleDescription = null;
            this.geoFenceOptionsTabPage.AccessibleName = null;
            resources.ApplyResources(this.geoFenceOptionsTabPage, "geoFenceOptionsTabPage");
            this.geoFenceOptionsTabPage.BackgroundImage = null;
            this.geoFenceOptionsTabPage.Controls.Add(this.label3);
            this.geoFenceOptionsTabPage.Controls.Add(this.groupBox1);
            this.geoFenceOptionsTabPage.Font = null;
            this.geoFenceOptionsTabPage.Name = "geoFenceOptionsTabPage";
            this.toolTipTZ.SetToolTip(this.geoFenceOptionsTabPage, resources.GetString("geoFenceOptionsTabPage.ToolTip"));
            this.geoFenceOptionsTabPage.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            this.toolTipTZ.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.geoFenceLineOpacityTrackBar);
            this.groupBox1.Controls.Add(this.showGeoFenceThicknessCheckBox);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.geofencingZoneLineWidthNumericUpDown);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.geofencingZoneLineColorPicker);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.toolTipTZ.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            this.toolTipTZ.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // label15
            // 
            this.label15.AccessibleDescription = null;
            this.label15.AccessibleName = null;
            resources.ApplyResources(this.label15, "label15");
            this.label15.Font = null;
            this.label15.Name = "label15";
            this.toolTipTZ.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // label14
            // 
            this.label14.AccessibleDescription = null;
            this.label14.AccessibleName = null;
            resources.ApplyResources(this.label14, "label14");
            this.label14.Font = null;
            this.label14.Name = "label14";
            this.toolTipTZ.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
            // 
            // geoFenceLineOpacityTrackBar
            // 
            this.geoFenceLineOpacityTrackBar.AccessibleDescription = null;
            this.geoFenceLineOpacityTrackBar.AccessibleName = null;
            resources.ApplyResources(this.geoFenceLineOpacityTrackBar, "geoFenceLineOpacityTrackBar");
            this.geoFenceLineOpacityTrackBar.BackgroundImage = null;
            this.geoFenceLineOpacityTrackBar.Font = null;
            this.geoFenceLineOpacityTrackBar.Name = "geoFenceLineOpacityTrackBar";
            this.toolTipTZ.SetToolTip(this.geoFenceLineOpacityTrackBar, resources.GetString("geoFenceLineOpacityTrackBar.ToolTip"));
            this.geoFenceLineOpacityTrackBar.Value = 5;
            // 
            // showGeoFenceThicknessCheckBox
            // 
            this.showGeoFenceThicknessCheckBox.AccessibleDescription = null;
            this.showGeoFenceThicknessCheckBox.AccessibleName = null;
            resources.ApplyResources(this.showGeoFenceThicknessCheckBox, "showGeoFenceThicknessCheckBox");
            this.showGeoFenceThicknessCheckBox.BackgroundImage = null;
            this.showGeoFenceThicknessCheckBox.Font = null;
            this.showGeoFenceThicknessCheckBox.Name = "showGeoFenceThicknessCheckBox";
            this.toolTipTZ.SetToolTip(this.showGeoFenceThicknessCheckBox, resources.GetString("showGeoFenceThicknessCheckBox.ToolTip"));
            this.showGeoFenceThicknessCheckBox.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AccessibleDescription = null;
            this.label13.AccessibleName = null;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Font = null;
            this.label13.Name = "label13";
            this.toolTipTZ.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // label10
            // 
            this.label10.AccessibleDescription = null;
            this.label10.AccessibleName = null;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Font = null;
            this.label10.Name = "label10";
            this.toolTipTZ.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // geofencingZoneLineWidthNumericUpDown
            // 
            this.geofencingZoneLineWidthNumericUpDown.AccessibleDescription = null;
            this.geofencingZoneLineWidthNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.geofencingZoneLineWidthNumericUpDown, "geofencingZoneLineWidthNumericUpDown");
            this.geofencingZoneLineWidthNumericUpDown.Font = null;
            this.geofencingZoneLineWidthNumericUpDown.Name = "geofencingZoneLineWidthNumericUpDown";
            this.toolTipTZ.SetToolTip(this.geofencingZoneLineWidthNumericUpDown, resources.GetString("geofencingZoneLineWidthNumericUpDown.ToolTip"));
            // 
            // label11
            // 
            this.label11.AccessibleDescription = null;
            this.label11.AccessibleName = null;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Font = null;
            this.label11.Name = "label11";
            this.toolTipTZ.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // geofencingZoneLineColorPicker
            // 
            this.geofencingZoneLineColorPicker.AccessibleDescription = null;
            this.geofencingZoneLineColorPicker.AccessibleName = null;
            resources.ApplyResources(this.geofencingZoneLineColorPicker, "geofencingZoneLineColorPicker");
            this.geofencingZoneLineColorPicker.BackColor = System.Drawing.SystemColors.Window;
            this.geofencingZoneLineColorPicker.BackgroundImage = null;
            this.geofencingZoneLineColorPicker.Context = null;
            this.geofencingZoneLineColorPicker.Font = null;
            this.geofencingZoneLineColorPicker.ForeColor = System.Drawing.SystemColors.WindowText;
            this.geofencingZoneLineColorPicker.Name = "geofencingZoneLineColorPicker";
            this.geofencingZoneLineColorPicker.ReadOnly = false;
            this.toolTipTZ.SetToolTip(this.geofencingZoneLineColorPicker, resources.GetString("geofencingZoneLineColorPicker.ToolTip"));
            this.geofencingZoneLineColorPicker.Value = System.Drawing.Color.White;
            // 
            // gpsSerialPortOptionsTabPage
            // 
            this.gpsSerialPortOptionsTabPage.AccessibleDescription = null;
            this.gpsSerialPortOptionsTabPage.AccessibleName = null;
            resources.ApplyResources(this.gpsSerialPortOptionsTabPage, "gpsSerialPortOptionsTabPage");
            this.gpsSerialPortOptionsTabPage.BackgroundImage = null;
            this.gpsSerialPortOptionsTabPage.Controls.Add(this.gpsSerialPortOptionsUserControl);
            this.gpsSerialPortOptionsTabPage.Font = null;
            this.gpsSerialPortOptionsTabPage.Name = "gpsSerialPortOptionsTabPage";
            this.toolTipTZ.SetToolTip(this.gpsSerialPortOptionsTabPage, resources.GetString("gpsSerialPortOptionsTabPage.ToolTip"));
            this.gpsSerialPortOptionsTabPage.UseVisualStyleBackColor = true;
            // 
            // gpsSerialPortOptionsUserControl
            // 
            this.gpsSerialPortOptionsUserControl.AccessibleDescription = null;
            this.gpsSerialPortOptionsUserControl.AccessibleName = null;
            resources.ApplyResources(this.gpsSerialPortOptionsUserControl, "gpsSerialPortOptionsUserControl");
            this.gpsSerialPortOptionsUserControl.BackgroundImage = null;
            this.gpsSerialPortOptionsUserControl.BaudRateEnabled = false;
            this.gpsSerialPortOptionsUserControl.DataBitsEnabled = false;
            this.gpsSerialPortOptionsUserControl.FlowControlEnabled = false;
            this.gpsSerialPortOptionsUserControl.Font = null;
            this.gpsSerialPortOptionsUserControl.HandshakeEnabled = false;
            this.gpsSerialPortOptionsUserControl.Name = "gpsSerialPortOptionsUserControl";
            this.gpsSerialPortOptionsUserControl.ParityEnabled = false;
            this.gpsSerialPortOptionsUserControl.SaveSettings = false;
            this.gpsSerialPortOptionsUserControl.SettingsKey = "GpsSerialPortOptions";
            this.gpsSerialPortOptionsUserControl.StopBitsEnabled = false;
            this.gpsSerialPortOptionsUserControl.TimeoutEnabled = true;
            this.toolTipTZ.SetToolTip(this.gpsSerialPortOptionsUserControl, resources.GetString("gpsSerialPortOptionsUserControl.ToolTip"));
            // 
            // gsmModemOptionsTabPage
            // 
            this.gsmModemOptionsTabPage.AccessibleDescription = null;
            this.gsmModemOptionsTabPage.AccessibleName = null;
            resources.ApplyResources(this.gsmModemOptionsTabPage, "gsmModemOptionsTabPage");
            this.gsmModemOptionsTabPage.BackgroundImage = null;
            this.gsmModemOptionsTabPage.Controls.Add(this.gsmModemSerialPortOptionsUserControl);
            this.gsmModemOptionsTabPage.Font = null;
            this.gsmModemOptionsTabPage.Name = "gsmModemOptionsTabPage";
            this.toolTipTZ.SetToolTip(this.gsmModemOptionsTabPage, resources.GetString("gsmModemOptionsTabPage.ToolTip"));
            this.gsmModemOptionsTabPage.UseVisualStyleBackColor = true;
            // 
            // gsmModemSerialPortOptionsUserControl
            // 
            this.gsmModemSerialPortOptionsUserControl.AccessibleDescription = null;
            this.gsmModemSerialPortOptionsUserControl.AccessibleName = null;
            resources.ApplyResources(this.gsmModemSerialPortOptionsUserControl, "gsmModemSerialPortOptionsUserControl");
            this.gsmModemSerialPortOptionsUserControl.BackgroundImage = null;
            this.gsmModemSerialPortOptionsUserControl.BaudRateEnabled = true;
            this.gsmModemSerialPortOptionsUserControl.DataBitsEnabled = true;
            this.gsmModemSerialPortOptionsUserControl.FlowControlEnabled = true;
            this.gsmModemSerialPortOptionsUserControl.Font = null;
            this.gsmModemSerialPortOptionsUserControl.HandshakeEnabled = true;
            this.gsmModemSerialPortOptionsUserControl.Name = "gsmModemSerialPortOptionsUserControl";
            this.gsmModemSerialPortOptionsUserControl.ParityEnabled = true;
            this.gsmModemSerialPortOptionsUserControl.SaveSettings = true;
            this.gsmModemSerialPortOptionsUserControl.SettingsKey = "GsmModemSerialPortOptions";
            this.gsmModemSerialPortOptionsUserControl.StopBitsEnabled = true;
            this.gsmModemSerialPortOptionsUserControl.TimeoutEnabled = true;
            this.toolTipTZ.SetToolTip(this.gsmModemSerialPortOptionsUserControl, resources.GetString("gsmModemSerialPortOptionsUserControl.ToolTip"));
            // 
            // smsTabPage
            // 
            this.smsTabPage.AccessibleDescription = null;
            this.smsTabPage.AccessibleName = null;
            resources.ApplyResources(this.smsTabPage, "smsTabPage");
            this.smsTabPage.BackgroundImage = null;
            this.smsTabPage.Controls.Add(this.groupBox6);
            this.smsTabPage.Controls.Add(this.groupBox7);
            this.smsTabPage.Controls.Add(this.groupBox5);
            this.smsTabPage.Font = null;
            this.smsTabPage.Name = "smsTabPage";
            this.toolTipTZ.SetToolTip(this.smsTabPage, resources.GetString("smsTabPage.ToolTip"));
            this.smsTabPage.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.AccessibleDescription = null;
            this.groupBox6.AccessibleName = null;
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.BackgroundImage = null;
            this.groupBox6.Controls.Add(this.smsNotificationCheckBox);
            this.groupBox6.Controls.Add(this.smsNotificationNotActiveRadioButton);
            this.groupBox6.Controls.Add(this.smsNotificationAllwaysRadioButton);
            this.groupBox6.Font = null;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            this.toolTipTZ.SetToolTip(this.groupBox6, resources.GetString("groupBox6.ToolTip"));
            // 
            // smsNotificationCheckBox
            // 
            this.smsNotificationCheckBox.AccessibleDescription = null;
            this.smsNotificationCheckBox.AccessibleName = null;
            resources.ApplyResources(this.smsNotificationCheckBox, "smsNotificationCheckBox");
            this.smsNotificationCheckBox.BackgroundImage = null;
            this.smsNotificationCheckBox.Font = null;
            this.smsNotificationCheckBox.Name = "smsNotificationCheckBox";
            this.toolTipTZ.SetToolTip(this.smsNotificationCheckBox, resources.GetString("smsNotificationCheckBox.ToolTip"));
            this.smsNotificationCheckBox.UseVisualStyleBackColor = true;
            this.smsNotificationCheckBox.CheckedChanged += new System.EventHandler(this.smsNotificationCheckBox_CheckedChanged);
            // 
            // smsNotificationNotActiveRadioButton
            // 
            this.smsNotificationNotActiveRadioButton.AccessibleDescription = null;
            this.smsNotificationNotActiveRadioButton.AccessibleName = null;
            resources.ApplyResources(this.smsNotificationNotActiveRadioButton, "smsNotificationNotActiveRadioButton");
            this.smsNotificationNotActiveRadioButton.BackgroundImage = null;
            this.smsNotificationNotActiveRadioButton.Font = null;
            this.smsNotificationNotActiveRadioButton.Name = "smsNotificationNotActiveRadioButton";
            this.smsNotificationNotActiveRadioButton.TabStop = true;
            this.toolTipTZ.SetToolTip(this.smsNotificationNotActiveRadioButton, resources.GetString("smsNotificationNotActiveRadioButton.ToolTip"));
            this.smsNotificationNotActiveRadioButton.UseVisualStyleBackColor = true;
            // 
            // smsNotificationAllwaysRadioButton
            // 
            this.smsNotificationAllwaysRadioButton.AccessibleDescription = null;
            this.smsNotificationAllwaysRadioButton.AccessibleName = null;
            resources.ApplyResources(this.smsNotificationAllwaysRadioButton, "smsNotificationAllwaysRadioButton");
            this.smsNotificationAllwaysRadioButton.BackgroundImage = null;
            this.smsNotificationAllwaysRadioButton.Font = null;
            this.smsNotificationAllwaysRadioButton.Name = "smsNotificationAllwaysRadioButton";
            this.smsNotificationAllwaysRadioButton.TabStop = true;
            this.toolTipTZ.SetToolTip(this.smsNotificationAllwaysRadioButton, resources.GetString("smsNotificationAllwaysRadioButton.ToolTip"));
            this.smsNotificationAllwaysRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.AccessibleDescription = null;
            this.groupBox7.AccessibleName = null;
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.BackgroundImage = null;
            this.groupBox7.Controls.Add(this.playSmsAlarmSoundFile);
            this.groupBox7.Controls.Add(this.browseSmsAlarmSoundFileButton);
            this.groupBox7.Controls.Add(this.smsAlarmSoundFileTextBox);
            this.groupBox7.Controls.Add(this.smsPopupOnAlarmCheckbox);
            this.groupBox7.Controls.Add(this.smsPlaySoundCheckbox);
            this.groupBox7.Font = null;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            this.toolTipTZ.SetToolTip(this.groupBox7, resources.GetString("groupBox7.ToolTip"));
            // 
            // playSmsAlarmSoundFile
            // 
            this.playSmsAlarmSoundFile.AccessibleDescription = null;
            this.playSmsAlarmSoundFile.AccessibleName = null;
            resources.ApplyResources(this.playSmsAlarmSoundFile, "playSmsAlarmSoundFile");
            this.playSmsAlarmSoundFile.BackgroundImage = null;
            this.playSmsAlarmSoundFile.Font = null;
            this.playSmsAlarmSoundFile.Image = GH1x00Configurator.Properties.Resources.play_16x16;
            this.playSmsAlarmSoundFile.Name = "playSmsAlarmSoundFile";
            this.toolTipTZ.SetToolTip(this.playSmsAlarmSoundFile, resources.GetString("playSmsAlarmSoundFile.ToolTip"));
            this.playSmsAlarmSoundFile.UseVisualStyleBackColor = true;
            this.playSmsAlarmSoundFile.Click += new System.EventHandler(this.playSmsAlarmSoundFile_Click);
            // 
            // browseSmsAlarmSoundFileButton
            // 
            this.browseSmsAlarmSoundFileButton.AccessibleDescription = null;
            this.browseSmsAlarmSoundFileButton.AccessibleName = null;
            resources.ApplyResources(this.browseSmsAlarmSoundFileButton, "browseSmsAlarmSoundFileButton");
            this.browseSmsAlarmSoundFileButton.BackgroundImage = null;
            this.browseSmsAlarmSoundFileButton.Font = null;
            this.browseSmsAlarmSoundFileButton.Name = "browseSmsAlarmSoundFileButton";
            this.toolTipTZ.SetToolTip(this.browseSmsAlarmSoundFileButton, resources.GetString("browseSmsAlarmSoundFileButton.ToolTip"));
            this.browseSmsAlarmSoundFileButton.UseVisualStyleBackColor = true;
            this.browseSmsAlarmSoundFileButton.Click += new System.EventHandler(this.browseSmsAlarmSoundFileButton_Click);
            // 
            // smsAlarmSoundFileTextBox
            // 
            this.smsAlarmSoundFileTextBox.AccessibleDescription = null;
            this.smsAlarmSoundFileTextBox.AccessibleName = null;
            resources.ApplyResources(this.smsAlarmSoundFileTextBox, "smsAlarmSoundFileTextBox");
            this.smsAlarmSoundFileTextBox.BackgroundImage = null;
            this.smsAlarmSoundFileTextBox.Font = null;
            this.smsAlarmSoundFileTextBox.Name = "smsAlarmSoundFileTextBox";
            this.smsAlarmSoundFileTextBox.ReadOnly = true;
            this.toolTipTZ.SetToolTip(this.smsAlarmSoundFileTextBox, resources.GetString("smsAlarmSoundFileTextBox.ToolTip"));
            this.smsAlarmSoundFileTextBox.TextChanged += new System.EventHandler(this.smsAlarmSoundFileTextBox_TextChanged);
            // 
            // smsPopupOnAlarmCheckbox
            // 
            this.smsPopupOnAlarmCheckbox.AccessibleDescription = null;
            this.smsPopupOnAlarmCheckbox.AccessibleName = null;
            resources.ApplyResources(this.smsPopupOnAlarmCheckbox, "smsPopupOnAlarmCheckbox");
            this.smsPopupOnAlarmCheckbox.BackgroundImage = null;
            this.smsPopupOnAlarmCheckbox.Font = null;
            this.smsPopupOnAlarmCheckbox.Name = "smsPopupOnAlarmCheckbox";
            this.toolTipTZ.SetToolTip(this.smsPopupOnAlarmCheckbox, resources.GetString("smsPopupOnAlarmCheckbox.ToolTip"));
            this.smsPopupOnAlarmCheckbox.UseVisualStyleBackColor = true;
            // 
            // smsPlaySoundCheckbox
            // 
            this.smsPlaySoundCheckbox.AccessibleDescription = null;
            this.smsPlaySoundCheckbox.AccessibleName = null;
            resources.ApplyResources(this.smsPlaySoundCheckbox, "smsPlaySoundCheckbox");
            this.smsPlaySoundCheckbox.BackgroundImage = null;
            this.smsPlaySoundCheckbox.Font = null;
            this.smsPlaySoundCheckbox.Name = "smsPlaySoundCheckbox";
            this.toolTipTZ.SetToolTip(this.smsPlaySoundCheckbox, resources.GetString("smsPlaySoundCheckbox.ToolTip"));
            this.smsPlaySoundCheckbox.UseVisualStyleBackColor = true;
            this.smsPlaySoundCheckbox.CheckedChanged += new System.EventHandler(this.smsPlaySoundCheckbox_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.AccessibleDescription = null;
            this.groupBox5.AccessibleName = null;
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.BackgroundImage = null;
            this.groupBox5.Controls.Add(this.moveSmsAllRadioButton);
            this.groupBox5.Controls.Add(this.moveSmsAskRadioButton);
            this.groupBox5.Controls.Add(this.label18);
            this.groupBox5.Controls.Add(this.moveSmsToComputerCheckBox);
            this.groupBox5.Font = null;
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            this.toolTipTZ.SetToolTip(this.groupBox5, resources.GetString("groupBox5.ToolTip"));
            // 
            // moveSmsAllRadioButton
            // 
            this.moveSmsAllRadioButton.AccessibleDescription = null;
            this.moveSmsAllRadioButton.AccessibleName = null;
            resources.ApplyResources(this.moveSmsAllRadioButton, "moveSmsAllRadioButton");
            this.moveSmsAllRadioButton.BackgroundImage = null;
            this.moveSmsAllRadioButton.Font = null;
            this.moveSmsAllRadioButton.Name = "moveSmsAllRadioButton";
            this.moveSmsAllRadioButton.TabStop = true;
            this.toolTipTZ.SetToolTip(this.moveSmsAllRadioButton, resources.GetString("moveSmsAllRadioButton.ToolTip"));
            this.moveSmsAllRadioButton.UseVisualStyleBackColor = true;
            // 
            // moveSmsAskRadioButton
            // 
            this.moveSmsAskRadioButton.AccessibleDescription = null;
            this.moveSmsAskRadioButton.AccessibleName = null;
            resources.ApplyResources(this.moveSmsAskRadioButton, "moveSmsAskRadioButton");
            this.moveSmsAskRadioButton.BackgroundImage = null;
            this.moveSmsAskRadioButton.Font = null;
            this.moveSmsAskRadioButton.Name = "moveSmsAskRadioButton";
            this.moveSmsAskRadioButton.TabStop = true;
            this.toolTipTZ.SetToolTip(this.moveSmsAskRadioButton, resources.GetString("moveSmsAskRadioButton.ToolTip"));
            this.moveSmsAskRadioButton.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.AccessibleDescription = null;
            this.label18.AccessibleName = null;
            resources.ApplyResources(this.label18, "label18");
            this.label18.Font = null;
            this.label18.Name = "label18";
            this.toolTipTZ.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // moveSmsToComputerCheckBox
            // 
            this.moveSmsToComputerCheckBox.AccessibleDescription = null;
            this.moveSmsToComputerCheckBox.AccessibleName = null;
            resources.ApplyResources(this.moveSmsToComputerCheckBox, "moveSmsToComputerCheckBox");
            this.moveSmsToComputerCheckBox.BackgroundImage = null;
            this.moveSmsToComputerCheckBox.Font = null;
            this.moveSmsToComputerCheckBox.Name = "moveSmsToComputerCheckBox";
            this.toolTipTZ.SetToolTip(this.moveSmsToComputerCheckBox, resources.GetString("moveSmsToComputerCheckBox.ToolTip"));
            this.moveSmsToComputerCheckBox.UseVisualStyleBackColor = true;
            this.moveSmsToComputerCheckBox.CheckedChanged += new System.EventHandler(this.moveSmsToComputerCheckBox_CheckedChanged);
            // 
            // miscOptionsTabPage
            // 
            this.miscOptionsTabPage.AccessibleDescription = null;
            this.miscOptionsTabPage.AccessibleName = null;
            resources.ApplyResources(this.miscOptionsTabPage, "miscOptionsTabPage");
            this.miscOptionsTabPage.BackgroundImage = null;
            this.miscOptionsTabPage.Controls.Add(this.groupBox8);
            this.miscOptionsTabPage.Controls.Add(this.advancedCFGGroupBox);
            this.miscOptionsTabPage.Controls.Add(this.groupBox4);
            this.miscOptionsTabPage.Controls.Add(this.groupBox3);
            this.miscOptionsTabPage.Font = null;
            this.miscOptionsTabPage.Name = "miscOptionsTabPage";
            this.toolTipTZ.SetToolTip(this.miscOptionsTabPage, resources.GetString("miscOptionsTabPage.ToolTip"));
            this.miscOptionsTabPage.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.AccessibleDescription = null;
            this.groupBox8.AccessibleName = null;
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.BackgroundImage = null;
            this.groupBox8.Controls.Add(this.minimizeToTrayCheckBox);
            this.groupBox8.Controls.Add(this.autoConnectModemCheckBox);
            this.groupBox8.Font = null;
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            this.toolTipTZ.SetToolTip(this.groupBox8, resources.GetString("groupBox8.ToolTip"));
            // 
            // minimizeToTrayCheckBox
            // 
            this.minimizeToTrayCheckBox.AccessibleDescription = null;
            this.minimizeToTrayCheckBox.AccessibleName = null;
            resources.ApplyResources(this.minimizeToTrayCheckBox, "minimizeToTrayCheckBox");
            this.minimizeToTrayCheckBox.BackgroundImage = null;
            this.minimizeToTrayCheckBox.Font = null;
            this.minimizeToTrayCheckBox.Name = "minimizeToTrayCheckBox";
            this.toolTipTZ.SetToolTip(this.minimizeToTrayCheckBox, resources.GetString("minimizeToTrayCheckBox.ToolTip"));
            this.minimizeToTrayCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoConnectModemCheckBox
            // 
            this.autoConnectModemCheckBox.AccessibleDescription = null;
            this.autoConnectModemCheckBox.AccessibleName = null;
            resources.ApplyResources(this.autoConnectModemCheckBox, "autoConnectModemCheckBox");
            this.autoConnectModemCheckBox.BackgroundImage = null;
            this.autoConnectModemCheckBox.Font = null;
            this.autoConnectModemCheckBox.Name = "autoConnectModemCheckBox";
            this.toolTipTZ.SetToolTip(this.autoConnectModemCheckBox, resources.GetString("autoConnectModemCheckBox.ToolTip"));
            this.autoConnectModemCheckBox.UseVisualStyleBackColor = true;
            // 
            // advancedCFGGroupBox
            // 
            this.advancedCFGGroupBox.AccessibleDescription = null;
            this.advancedCFGGroupBox.AccessibleName = null;
            resources.ApplyResources(this.advancedCFGGroupBox, "advancedCFGGroupBox");
            this.advancedCFGGroupBox.BackgroundImage = null;
            this.advancedCFGGroupBox.Controls.Add(this.warnOnCFGChoiseCheckBox);
            this.advancedCFGGroupBox.Font = null;
            this.advancedCFGGroupBox.Name = "advancedCFGGroupBox";
            this.advancedCFGGroupBox.TabStop = false;
            this.toolTipTZ.SetToolTip(this.advancedCFGGroupBox, resources.GetString("advancedCFGGroupBox.ToolTip"));
            // 
            // warnOnCFGChoiseCheckBox
            // 
            this.warnOnCFGChoiseCheckBox.AccessibleDescription = null;
            this.warnOnCFGChoiseCheckBox.AccessibleName = null;
            resources.ApplyResources(this.warnOnCFGChoiseCheckBox, "warnOnCFGChoiseCheckBox");
            this.warnOnCFGChoiseCheckBox.BackgroundImage = null;
            this.warnOnCFGChoiseCheckBox.Font = null;
            this.warnOnCFGChoiseCheckBox.Name = "warnOnCFGChoiseCheckBox";
            this.toolTipTZ.SetToolTip(this.warnOnCFGChoiseCheckBox, resources.GetString("warnOnCFGChoiseCheckBox.ToolTip"));
            this.warnOnCFGChoiseCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.AccessibleDescription = null;
            this.groupBox4.AccessibleName = null;
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.BackgroundImage = null;
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.languageComboBox);
            this.groupBox4.Font = null;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            this.toolTipTZ.SetToolTip(this.groupBox4, resources.GetString("groupBox4.ToolTip"));
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            this.toolTipTZ.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            this.toolTipTZ.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // languageComboBox
            // 
            this.languageComboBox.AccessibleDescription = null;
            this.languageComboBox.AccessibleName = null;
            resources.ApplyResources(this.languageComboBox, "languageComboBox");
            this.languageComboBox.BackgroundImage = null;
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.Font = null;
            this.languageComboBox.FormattingEnabled = true;
            this.languageComboBox.Name = "languageComboBox";
            this.toolTipTZ.SetToolTip(this.languageComboBox, resources.GetString("languageComboBox.ToolTip"));
            // 
            // groupBox3
            // 
            this.groupBox3.AccessibleDescription = null;
            this.groupBox3.AccessibleName = null;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackgroundImage = null;
            this.groupBox3.Controls.Add(this.timeZoneComboBox);
            this.groupBox3.Controls.Add(this.timeOffsetDescLabel);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.timeOffsetLabel);
            this.groupBox3.Font = null;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            this.toolTipTZ.SetToolTip(this.groupBox3, resources.GetString("groupBox3.ToolTip"));
            // 
            // timeZoneComboBox
            // 
            this.timeZoneComboBox.AccessibleDescription = null;
            this.timeZoneComboBox.AccessibleName = null;
            resources.ApplyResources(this.timeZoneComboBox, "timeZoneComboBox");
            this.timeZoneComboBox.BackgroundImage = null;
            this.timeZoneComboBox.DisplayMember = "TimeZoneName";
            this.timeZoneComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timeZoneComboBox.Font = null;
            this.timeZoneComboBox.FormattingEnabled = true;
            this.timeZoneComboBox.Name = "timeZoneComboBox";
            this.toolTipTZ.SetToolTip(this.timeZoneComboBox, resources.GetString("timeZoneComboBox.ToolTip"));
            this.timeZoneComboBox.ValueMember = "UTCOffset";
            this.timeZoneComboBox.Enter += new System.EventHandler(this.timeZoneComboBox_Enter);
            this.timeZoneComboBox.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.timeZoneComboBox_PropertyChanged);
            // 
            // timeOffsetDescLabel
            // 
            this.timeOffsetDescLabel.AccessibleDescription = null;
            this.timeOffsetDescLabel.AccessibleName = null;
            resources.ApplyResources(this.timeOffsetDescLabel, "timeOffsetDescLabel");
            this.timeOffsetDescLabel.Font = null;
            this.timeOffsetDescLabel.Name = "timeOffsetDescLabel";
            this.toolTipTZ.SetToolTip(this.timeOffsetDescLabel, resources.GetString("timeOffsetDescLabel.ToolTip"));
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            this.toolTipTZ.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // timeOffsetLabel
            // 
            this.timeOffsetLabel.AccessibleDescription = null;
            this.timeOffsetLabel.AccessibleName = null;
            resources.ApplyResources(this.timeOffsetLabel, "timeOffsetLabel");
            this.timeOffsetLabel.Font = null;
            this.timeOffsetLabel.Name = "timeOffsetLabel";
            this.toolTipTZ.SetToolTip(this.timeOffsetLabel, resources.GetString("timeOffsetLabel.ToolTip"));
            // 
            // colorDialog
            // 
            this.colorDialog.AllowFullOpen = false;
            this.colorDialog.SolidColorOnly = true;
            // 
            // toolTipTZ
            // 
            this.toolTipTZ.AutomaticDelay = 100;
            // 
            // OptionsForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTipTZ.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.tabControl.ResumeLayout(false);
            this.trackOptionsTabPage.ResumeLayout(false);
            this.trackOptionsTabPage.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackLineOpacityTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackLineWidthNumericUpDown)).EndInit();
            this.geoFenceOptionsTabPage.ResumeLayout(false);
            this.geoFenceOptionsTabPage.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.geoFenceLineOpacityTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.geofencingZoneLineWidthNumericUpDown)).EndInit();
            this.gpsSerialPortOptionsTabPage.ResumeLayout(false);
            this.gsmModemOptionsTabPage.ResumeLayout(false);
            ((System.Configuration.IPersistComponentSettings)(this.gsmModemSerialPortOptionsUserControl)).LoadComponentSettings();
            this.smsTabPage.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.miscOptionsTabPage.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.advancedCFGGroupBox.ResumeLayout(false);
            this.advancedCFGGroupBox.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage gpsSerialPortOptionsTabPage;
        private System.Windows.Forms.TabPage trackOptionsTabPage;
        private System.Windows.Forms.CheckBox connectPushpinsCheckBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown trackLineWidthNumericUpDown;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.GroupBox groupBox2;
        private Com.Windows.Forms.ColorPicker trackLineColorPicker;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TrackBar trackLineOpacityTrackBar;
        private System.Windows.Forms.Label label20;
        private SerialPortOptionsUserControl gpsSerialPortOptionsUserControl;
        private System.Windows.Forms.TabPage gsmModemOptionsTabPage;
        private SerialPortOptionsUserControl gsmModemSerialPortOptionsUserControl;
        private System.Windows.Forms.TabPage miscOptionsTabPage;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label timeOffsetLabel;
        private System.Windows.Forms.Label timeOffsetDescLabel;
        private System.Windows.Forms.TabPage geoFenceOptionsTabPage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TrackBar geoFenceLineOpacityTrackBar;
        private System.Windows.Forms.CheckBox showGeoFenceThicknessCheckBox;
        private System.Windows.Forms.Label label13;
        private Com.Windows.Forms.ColorPicker geofencingZoneLineColorPicker;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown geofencingZoneLineWidthNumericUpDown;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox languageComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage smsTabPage;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.CheckBox moveSmsToComputerCheckBox;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.RadioButton smsNotificationAllwaysRadioButton;
        private System.Windows.Forms.RadioButton smsNotificationNotActiveRadioButton;
        private System.Windows.Forms.CheckBox smsNotificationCheckBox;
        private System.Windows.Forms.RadioButton moveSmsAskRadioButton;
        private System.Windows.Forms.RadioButton moveSmsAllRadioButton;
        private System.Windows.Forms.CheckBox smsPopupOnAlarmCheckbox;
        private System.Windows.Forms.CheckBox smsPlaySoundCheckbox;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button playSmsAlarmSoundFile;
        private System.Windows.Forms.Button browseSmsAlarmSoundFileButton;
        private System.Windows.Forms.TextBox smsAlarmSoundFileTextBox;
        private System.Windows.Forms.GroupBox advancedCFGGroupBox;
        private System.Windows.Forms.CheckBox warnOnCFGChoiseCheckBox;
        private GH1x00Configurator.Common.GUI.TimeZones.TimeZoneComboBox timeZoneComboBox;
        private System.Windows.Forms.ToolTip toolTipTZ;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.CheckBox autoConnectModemCheckBox;
        private System.Windows.Forms.CheckBox minimizeToTrayCheckBox;
    }
}
