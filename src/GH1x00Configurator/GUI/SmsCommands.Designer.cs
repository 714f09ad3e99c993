namespace GH1x00Configurator.GUI
{
    partial class SmsCommands
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmsCommands));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.dateFromDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.positionGroupBox = new System.Windows.Forms.GroupBox();
            this.locationSmsResponsePanel = new SmsResponsePanel();
            this.getPositionButton = new System.Windows.Forms.Button();
            this.alarmGroupBox = new System.Windows.Forms.GroupBox();
            this.alarmSmsResponsePanel = new SmsResponsePanel();
            this.stopAlarmButton = new System.Windows.Forms.Button();
            this.startAlarmButton = new System.Windows.Forms.Button();
            this.infoGroupBox = new System.Windows.Forms.GroupBox();
            this.infoSmsResponsePanel = new SmsResponsePanel();
            this.restartDeviceButton = new System.Windows.Forms.Button();
            this.getSystemInfoButton = new System.Windows.Forms.Button();
            this.geofenceGroupBox = new System.Windows.Forms.GroupBox();
            this.geofenceSmsResponsePanel = new SmsResponsePanel();
            this.geofenceButton = new System.Windows.Forms.Button();
            this.miscGroupBox = new System.Windows.Forms.GroupBox();
            this.cfComboBox = new System.Windows.Forms.ComboBox();
            this.CFButton = new System.Windows.Forms.Button();
            this.trackOffButton = new System.Windows.Forms.Button();
            this.trackOnButton = new System.Windows.Forms.Button();
            this.sendTrackButton = new System.Windows.Forms.Button();
            this.silentCallButton = new System.Windows.Forms.Button();
            this.sendSmsPanel = new GH1x00Configurator.Common.GUI.SendSmsPanel();
            this.filterComboBox = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            this.positionGroupBox.SuspendLayout();
            this.alarmGroupBox.SuspendLayout();
            this.infoGroupBox.SuspendLayout();
            this.geofenceGroupBox.SuspendLayout();
            this.miscGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.panel1);
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.dateFromDateTimePicker);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.flowLayoutPanel);
            this.panel1.Controls.Add(this.filterComboBox);
            this.panel1.Controls.Add(this.label23);
            this.panel1.Name = "panel1";
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // 
            // dateFromDateTimePicker
            // 
            resources.ApplyResources(this.dateFromDateTimePicker, "dateFromDateTimePicker");
            this.dateFromDateTimePicker.Name = "dateFromDateTimePicker";
            this.dateFromDateTimePicker.ValueChanged += new System.EventHandler(this.dateFromDateTimePicker_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel
            // 
            resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
            this.flowLayoutPanel.Controls.Add(this.positionGroupBox);
            this.flowLayoutPanel.Controls.Add(this.alarmGroupBox);
            this.flowLayoutPanel.Controls.Add(this.infoGroupBox);
            this.flowLayoutPanel.Controls.Add(this.geofenceGroupBox);
            this.flowLayoutPanel.Controls.Add(this.miscGroupBox);
            this.flowLayoutPanel.Controls.Add(this.sendSmsPanel);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Resize += new System.EventHandler(this.flowLayoutPanel_Resize);
            // 
            // positionGroupBox
            // 
            this.positionGroupBox.Controls.Add(this.locationSmsResponsePanel);
            this.positionGroupBox.Controls.Add(this.getPositionButton);
            resources.ApplyResources(this.positionGroupBox, "positionGroupBox");
            this.positionGroupBox.Name = "positionGroupBox";
            this.positionGroupBox.TabStop = false;
            this.positionGroupBox.Resize += new System.EventHandler(this.positionGroupBox_Resize);
            // 
            // locationSmsResponsePanel
            // 
            resources.ApplyResources(this.locationSmsResponsePanel, "locationSmsResponsePanel");
            this.locationSmsResponsePanel.Name = "locationSmsResponsePanel";
            this.locationSmsResponsePanel.SmsResponse = null;
            // 
            // getPositionButton
            // 
            resources.ApplyResources(this.getPositionButton, "getPositionButton");
            this.getPositionButton.Name = "getPositionButton";
            this.getPositionButton.UseVisualStyleBackColor = true;
            this.getPositionButton.Click += new System.EventHandler(this.getPositionButton_Click);
            // 
            // alarmGroupBox
            // 
            this.alarmGroupBox.Controls.Add(this.alarmSmsResponsePanel);
            this.alarmGroupBox.Controls.Add(this.stopAlarmButton);
            this.alarmGroupBox.Controls.Add(this.startAlarmButton);
            resources.ApplyResources(this.alarmGroupBox, "alarmGroupBox");
            this.alarmGroupBox.Name = "alarmGroupBox";
            this.alarmGroupBox.TabStop = false;
            this.alarmGroupBox.Resize += new System.EventHandler(this.alarmGroupBox_Resize);
            // 
            // alarmSmsResponsePanel
            // 
            resources.ApplyResources(this.alarmSmsResponsePanel, "alarmSmsResponsePanel");
            this.alarmSmsResponsePanel.Name = "alarmSmsResponsePanel";
            this.alarmSmsResponsePanel.SmsResponse = null;
            // 
            // stopAlarmButton
            // 
            resources.ApplyResources(this.stopAlarmButton, "stopAlarmButton");
            this.stopAlarmButton.Name = "stopAlarmButton";
            this.stopAlarmButton.UseVisualStyleBackColor = true;
            this.stopAlarmButton.Click += new System.EventHandler(this.stopAlarmButton_Click);
            // 
            // startAlarmButton
            // 
            resources.ApplyResources(this.startAlarmButton, "startAlarmButton");
            this.startAlarmButton.Name = "startAlarmButton";
            this.startAlarmButton.UseVisualStyleBackColor = true;
            this.startAlarmButton.Click += new System.EventHandler(this.startAlarmButton_Click);
            // 
            // infoGroupBox
            // 
            this.infoGroupBox.Controls.Add(this.infoSmsResponsePanel);
            this.infoGroupBox.Controls.Add(this.restartDeviceButton);
            this.infoGroupBox.Controls.Add(this.getSystemInfoButton);
            resources.ApplyResources(this.infoGroupBox, "infoGroupBox");
            this.infoGroupBox.Name = "infoGroupBox";
            this.infoGroupBox.TabStop = false;
            this.infoGroupBox.Resize += new System.EventHandler(this.infoGroupBox_Resize);
            // 
            // infoSmsResponsePanel
            // 
            resources.ApplyResources(this.infoSmsResponsePanel, "infoSmsResponsePanel");
            this.infoSmsResponsePanel.Name = "infoSmsResponsePanel";
            this.infoSmsResponsePanel.SmsResponse = null;
            // 
            // restartDeviceButton
            // 
            resources.ApplyResources(this.restartDeviceButton, "restartDeviceButton");
            this.restartDeviceButton.Name = "restartDeviceButton";
            this.restartDeviceButton.UseVisualStyleBackColor = true;
            this.restartDeviceButton.Click += new System.EventHandler(this.restartDeviceButton_Click);
            // 
            // getSystemInfoButton
            // 
            resources.ApplyResources(this.getSystemInfoButton, "getSystemInfoButton");
            this.getSystemInfoButton.Name = "getSystemInfoButton";
            this.getSystemInfoButton.UseVisualStyleBackColor = true;
            this.getSystemInfoButton.Click += new System.EventHandler(this.getSystemInfoButton_Click);
            // 
            // geofenceGroupBox
            // 
            this.geofenceGroupBox.Controls.Add(this.geofenceSmsResponsePanel);
            this.geofenceGroupBox.Controls.Add(this.geofenceButton);
            resources.ApplyResources(this.geofenceGroupBox, "geofenceGroupBox");
            this.geofenceGroupBox.Name = "geofenceGroupBox";
            this.geofenceGroupBox.TabStop = false;
            this.geofenceGroupBox.Resize += new System.EventHandler(this.geofenceGroupBox_Resize);
            // 
            // geofenceSmsResponsePanel
            // 
            resources.ApplyResources(this.geofenceSmsResponsePanel, "geofenceSmsResponsePanel");
            this.geofenceSmsResponsePanel.Name = "geofenceSmsResponsePanel";
            this.geofenceSmsResponsePanel.SmsResponse = null;
            // 
            // geofenceButton
            // 
            resources.ApplyResources(this.geofenceButton, "geofenceButton");
            this.geofenceButton.Name = "geofenceButton";
            this.geofenceButton.UseVisualStyleBackColor = true;
            this.geofenceButton.Click += new System.EventHandler(this.geofenceButton_Click);
            // 
            // miscGroupBox
            // 
            this.miscGroupBox.Controls.Add(this.cfComboBox);
            this.miscGroupBox.Controls.Add(this.CFButton);
            this.miscGroupBox.Controls.Add(this.trackOffButton);
            this.miscGroupBox.Controls.Add(this.trackOnButton);
            this.miscGroupBox.Controls.Add(this.sendTrackButton);
            this.miscGroupBox.Controls.Add(this.silentCallButton);
            resources.ApplyResources(this.miscGroupBox, "miscGroupBox");
            this.miscGroupBox.Name = "miscGroupBox";
            this.miscGroupBox.TabStop = false;
            this.miscGroupBox.Resize += new System.EventHandler(this.miscGroupBox_Resize);
            // 
            // cfComboBox
            // 
            this.cfComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cfComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.cfComboBox, "cfComboBox");
            this.cfComboBox.Name = "cfComboBox";
            // 
            // CFButton
            // 
            resources.ApplyResources(this.CFButton, "CFButton");
            this.CFButton.Name = "CFButton";
            this.CFButton.UseVisualStyleBackColor = true;
            this.CFButton.Click += new System.EventHandler(this.CFButton_Click);
            // 
            // trackOffButton
            // 
            resources.ApplyResources(this.trackOffButton, "trackOffButton");
            this.trackOffButton.Name = "trackOffButton";
            this.trackOffButton.UseVisualStyleBackColor = true;
            this.trackOffButton.Click += new System.EventHandler(this.trackOffButton_Click);
            // 
            // trackOnButton
            // 
            resources.ApplyResources(this.trackOnButton, "trackOnButton");
            this.trackOnButton.Name = "trackOnButton";
            this.trackOnButton.UseVisualStyleBackColor = true;
            this.trackOnButton.Click += new System.EventHandler(this.trackOnButton_Click);
            // 
            // sendTrackButton
            // 
            resources.ApplyResources(this.sendTrackButton, "sendTrackButton");
            this.sendTrackButton.Name = "sendTrackButton";
            this.toolTip.SetToolTip(this.sendTrackButton, resources.GetString("sendTrackButton.ToolTip"));
            this.sendTrackButton.UseVisualStyleBackColor = true;
            this.sendTrackButton.Click += new System.EventHandler(this.sendTrackButton_Click);
            // 
            // silentCallButton
            // 
            resources.ApplyResources(this.silentCallButton, "silentCallButton");
            this.silentCallButton.Name = "silentCallButton";
            this.silentCallButton.UseVisualStyleBackColor = true;
            this.silentCallButton.Click += new System.EventHandler(this.silentCallButton_Click);
            // 
            // sendSmsPanel
            // 
            resources.ApplyResources(this.sendSmsPanel, "sendSmsPanel");
            this.sendSmsPanel.Name = "sendSmsPanel";
            this.sendSmsPanel.SmsText = "";
            this.sendSmsPanel.LocationChanged += new System.EventHandler(this.sendSmsPanel_LocationChanged);
            // 
            // filterComboBox
            // 
            this.filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterComboBox.FormattingEnabled = true;
            this.filterComboBox.Items.AddRange(new object[] {
            resources.GetString("filterComboBox.Items"),
            resources.GetString("filterComboBox.Items1")});
            resources.ApplyResources(this.filterComboBox, "filterComboBox");
            this.filterComboBox.Name = "filterComboBox";
            this.toolTip.SetToolTip(this.filterComboBox, resources.GetString("filterComboBox.ToolTip"));
            this.filterComboBox.SelectedIndexChanged += new System.EventHandler(this.filterComboBox_SelectedIndexChanged);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
            this.notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_BalloonTipClicked);
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // SmsCommands
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SmsCommands";
            this.Load += new System.EventHandler(this.SmsCommands_Load);
            this.Controls.SetChildIndex(this.panel, 0);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel.ResumeLayout(false);
            this.positionGroupBox.ResumeLayout(false);
            this.alarmGroupBox.ResumeLayout(false);
            this.infoGroupBox.ResumeLayout(false);
            this.geofenceGroupBox.ResumeLayout(false);
            this.miscGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox filterComboBox;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox positionGroupBox;
        private System.Windows.Forms.Button getPositionButton;
        private System.Windows.Forms.GroupBox alarmGroupBox;
        private System.Windows.Forms.Button stopAlarmButton;
        private System.Windows.Forms.Button startAlarmButton;
        private System.Windows.Forms.Button restartDeviceButton;
        private System.Windows.Forms.Button getSystemInfoButton;
        private System.Windows.Forms.GroupBox miscGroupBox;
        private System.Windows.Forms.Button silentCallButton;
        private GH1x00Configurator.Common.GUI.SendSmsPanel sendSmsPanel;
        private System.Windows.Forms.Button sendTrackButton;
        private System.Windows.Forms.ToolTip toolTip;
        private SmsResponsePanel locationSmsResponsePanel;
        private SmsResponsePanel alarmSmsResponsePanel;
        private SmsResponsePanel infoSmsResponsePanel;
        private System.Windows.Forms.GroupBox infoGroupBox;
        private System.Windows.Forms.GroupBox geofenceGroupBox;
        private SmsResponsePanel geofenceSmsResponsePanel;
        private System.Windows.Forms.Button geofenceButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateFromDateTimePicker;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.Button CFButton;
        private System.Windows.Forms.Button trackOffButton;
        private System.Windows.Forms.Button trackOnButton;
        private System.Windows.Forms.ComboBox cfComboBox;
    }
}
