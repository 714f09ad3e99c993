using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.Properties;
using Jalterex.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace GH1x00Configurator.GUI
{
	public partial class LogsForm
	{
		private IContainer components = null;

		private ToolStripContainer toolStripContainer;
		private StatusStrip statusStrip;
		private SplitContainer splitContainer;
		private ToolStripContainer gridToolStripContainer;
		private ToolStrip gridToolStrip;
		private ToolStripContainer listToolStripContainer;
		private DataGridView dataGridView;
		private ToolStripButton toolStripButton1;
		private ToolStripSeparator toolStripSeparator1;
		private DataGridView logsDataGridView;
		private TableLayoutPanel profileTableLayoutPanel;
		private Label label1;
		private ProfileComboBox profileComboBox;
		private ContextMenuStrip logContextMenuStrip;
		private ToolStripMenuItem renameToolStripMenuItem;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private ToolStripMenuItem displayToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private PictureBox pictureBox1;
		private Panel loadPanel;
		private Label loadingLabel;
		private ToolStripProgressBar toolStripProgressBar;
		private ToolStripStatusLabel progressStatusLabel;
		private ToolStripButton openToolStripButton1;
		private ToolStripButton saveToolStripButton1;
		private ToolStrip gridFilterToolStrip;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripSplitButton exportToolStripSplitButton;
		private ToolStripMenuItem exportToTrackLogFileToolStripMenuItem;
		private ToolStripMenuItem exportToCSVFileToolStripMenuItem;
		private ToolStripMenuItem exportToKMLFileToolStripMenuItem;
		private ToolStripDropDownButton gpsToolStripDropDownButton;
		private ToolStripMenuItem eventPointsToolStripMenuItem1;
		private ToolStripMenuItem periodicalPointsToolStripMenuItem1;
		private ToolStripMenuItem alarmPointsToolStripMenuItem1;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem clearEventPointsToolStripMenuItem;
		private ToolStripMenuItem clearPeriodicalPointsToolStripMenuItem;
		private ToolStripMenuItem clearAlarmPointsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem clearAllPointsToolStripMenuItem;
		private ToolStripStatusLabel toolStripStatusStatusLabel;
		private ContextMenuStrip gridContextMenuStrip;
		private ToolStripMenuItem showOnMapToolStripMenuItem;
		private ToolStripMenuItem showSelectedEntriesOnMapToolStripMenuItem;
		private StatusStripButton cancelStatusStripButton;
		private DataGridViewTextBoxColumn LogName;
		private DataGridViewTextBoxColumn LogCreated;
		private DataGridViewTextBoxColumn LogLocations;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem colorizeToolStripMenuItem;
		private ToolStripMenuItem clearMapToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripStatusLabel infoStatusLabel;
		private ToolStripMenuItem exportSelectedToKMLFileToolStripMenuItem;
		private DataGridViewTextBoxColumn EntryDate;
		private DataGridViewTextBoxColumn EntryLatitude;
		private DataGridViewTextBoxColumn EntryLongitude;
		private DataGridViewTextBoxColumn EntryAltitude;
		private DataGridViewTextBoxColumn EntrySpeed;
		private DataGridViewTextBoxColumn EntrySatellites;
		private DataGridViewTextBoxColumn EntryCellId;
		private DataGridViewTextBoxColumn EntryAngle;
		private DataGridViewTextBoxColumn EntrySignalQuality;
		private DataGridViewTextBoxColumn EntryOpCode;
		private DataGridViewTextBoxColumn EntryHDOP;
		private DataGridViewTextBoxColumn EntryVDOP;
		private DataGridViewTextBoxColumn EntryPDOP;
		private DataGridViewTextBoxColumn EntryBattery;
		private DataGridViewTextBoxColumn EntryUSB;
		private DataGridViewTextBoxColumn EntryLive;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LogsForm));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			toolStripContainer = new ToolStripContainer();
			statusStrip = new StatusStrip();
			toolStripProgressBar = new ToolStripProgressBar();
			progressStatusLabel = new ToolStripStatusLabel();
			toolStripStatusStatusLabel = new ToolStripStatusLabel();
			cancelStatusStripButton = new StatusStripButton();
			infoStatusLabel = new ToolStripStatusLabel();
			splitContainer = new SplitContainer();
			listToolStripContainer = new ToolStripContainer();
			logsDataGridView = new DataGridView();
			LogName = new DataGridViewTextBoxColumn();
			LogCreated = new DataGridViewTextBoxColumn();
			LogLocations = new DataGridViewTextBoxColumn();
			profileTableLayoutPanel = new TableLayoutPanel();
			label1 = new Label();
			profileComboBox = new ProfileComboBox();
			gridToolStripContainer = new ToolStripContainer();
			loadPanel = new Panel();
			loadingLabel = new Label();
			pictureBox1 = new PictureBox();
			dataGridView = new DataGridView();
			gridContextMenuStrip = new ContextMenuStrip(components);
			showOnMapToolStripMenuItem = new ToolStripMenuItem();
			showSelectedEntriesOnMapToolStripMenuItem = new ToolStripMenuItem();
			exportSelectedToKMLFileToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator2 = new ToolStripSeparator();
			clearMapToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator7 = new ToolStripSeparator();
			colorizeToolStripMenuItem = new ToolStripMenuItem();
			gridToolStrip = new ToolStrip();
			toolStripButton1 = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			openToolStripButton1 = new ToolStripButton();
			gpsToolStripDropDownButton = new ToolStripDropDownButton();
			eventPointsToolStripMenuItem1 = new ToolStripMenuItem();
			periodicalPointsToolStripMenuItem1 = new ToolStripMenuItem();
			alarmPointsToolStripMenuItem1 = new ToolStripMenuItem();
			toolStripSeparator5 = new ToolStripSeparator();
			clearEventPointsToolStripMenuItem = new ToolStripMenuItem();
			clearPeriodicalPointsToolStripMenuItem = new ToolStripMenuItem();
			clearAlarmPointsToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator6 = new ToolStripSeparator();
			clearAllPointsToolStripMenuItem = new ToolStripMenuItem();
			saveToolStripButton1 = new ToolStripButton();
			toolStripSeparator4 = new ToolStripSeparator();
			exportToolStripSplitButton = new ToolStripSplitButton();
			exportToTrackLogFileToolStripMenuItem = new ToolStripMenuItem();
			exportToCSVFileToolStripMenuItem = new ToolStripMenuItem();
			exportToKMLFileToolStripMenuItem = new ToolStripMenuItem();
			gridFilterToolStrip = new ToolStrip();
			logContextMenuStrip = new ContextMenuStrip(components);
			displayToolStripMenuItem = new ToolStripMenuItem();
			toolStripSeparator3 = new ToolStripSeparator();
			renameToolStripMenuItem = new ToolStripMenuItem();
			deleteToolStripMenuItem = new ToolStripMenuItem();
			EntryDate = new DataGridViewTextBoxColumn();
			EntryLatitude = new DataGridViewTextBoxColumn();
			EntryLongitude = new DataGridViewTextBoxColumn();
			EntryAltitude = new DataGridViewTextBoxColumn();
			EntrySpeed = new DataGridViewTextBoxColumn();
			EntrySatellites = new DataGridViewTextBoxColumn();
			EntryCellId = new DataGridViewTextBoxColumn();
			EntryAngle = new DataGridViewTextBoxColumn();
			EntrySignalQuality = new DataGridViewTextBoxColumn();
			EntryOpCode = new DataGridViewTextBoxColumn();
			EntryHDOP = new DataGridViewTextBoxColumn();
			EntryVDOP = new DataGridViewTextBoxColumn();
			EntryPDOP = new DataGridViewTextBoxColumn();
			EntryBattery = new DataGridViewTextBoxColumn();
			EntryUSB = new DataGridViewTextBoxColumn();
			EntryLive = new DataGridViewTextBoxColumn();
			toolStripContainer.BottomToolStripPanel.SuspendLayout();
			toolStripContainer.ContentPanel.SuspendLayout();
			toolStripContainer.SuspendLayout();
			statusStrip.SuspendLayout();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			listToolStripContainer.ContentPanel.SuspendLayout();
			listToolStripContainer.SuspendLayout();
			((ISupportInitialize)logsDataGridView).BeginInit();
			profileTableLayoutPanel.SuspendLayout();
			gridToolStripContainer.ContentPanel.SuspendLayout();
			gridToolStripContainer.TopToolStripPanel.SuspendLayout();
			gridToolStripContainer.SuspendLayout();
			loadPanel.SuspendLayout();
			((ISupportInitialize)pictureBox1).BeginInit();
			((ISupportInitialize)dataGridView).BeginInit();
			gridContextMenuStrip.SuspendLayout();
			gridToolStrip.SuspendLayout();
			logContextMenuStrip.SuspendLayout();
			SuspendLayout();
			// 
			// toolStripContainer
			// 
			toolStripContainer.BottomToolStripPanel.Controls.Add(statusStrip);
			toolStripContainer.ContentPanel.Controls.Add(splitContainer);
			resources.ApplyResources(toolStripContainer.ContentPanel, "toolStripContainer.ContentPanel");
			resources.ApplyResources(toolStripContainer, "toolStripContainer");
			toolStripContainer.LeftToolStripPanelVisible = false;
			toolStripContainer.Name = "toolStripContainer";
			toolStripContainer.RightToolStripPanelVisible = false;
			toolStripContainer.TopToolStripPanelVisible = false;
			// 
			// statusStrip
			// 
			resources.ApplyResources(statusStrip, "statusStrip");
			statusStrip.Items.AddRange(new ToolStripItem[] {
				toolStripProgressBar,
				progressStatusLabel,
				toolStripStatusStatusLabel,
				cancelStatusStripButton,
				infoStatusLabel});
			statusStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			statusStrip.Name = "statusStrip";
			statusStrip.RenderMode = ToolStripRenderMode.Professional;
			statusStrip.SizingGrip = false;
			// 
			// toolStripProgressBar
			// 
			toolStripProgressBar.Name = "toolStripProgressBar";
			resources.ApplyResources(toolStripProgressBar, "toolStripProgressBar");
			// 
			// progressStatusLabel
			// 
			progressStatusLabel.Name = "progressStatusLabel";
			resources.ApplyResources(progressStatusLabel, "progressStatusLabel");
			// 
			// toolStripStatusStatusLabel
			// 
			toolStripStatusStatusLabel.Name = "toolStripStatusStatusLabel";
			resources.ApplyResources(toolStripStatusStatusLabel, "toolStripStatusStatusLabel");
			// 
			// cancelStatusStripButton
			// 
			resources.ApplyResources(cancelStatusStripButton, "cancelStatusStripButton");
			cancelStatusStripButton.Image = Resources.delete;
			cancelStatusStripButton.Name = "cancelStatusStripButton";
			cancelStatusStripButton.Click += new System.EventHandler(cancelStatusStripButton_Click);
			// 
			// infoStatusLabel
			// 
			infoStatusLabel.Name = "infoStatusLabel";
			resources.ApplyResources(infoStatusLabel, "infoStatusLabel");
			// 
			// splitContainer
			// 
			resources.ApplyResources(splitContainer, "splitContainer");
			splitContainer.FixedPanel = FixedPanel.Panel1;
			splitContainer.Name = "splitContainer";
			splitContainer.Panel1.Controls.Add(listToolStripContainer);
			splitContainer.Panel1Collapsed = true;
			splitContainer.Panel2.Controls.Add(gridToolStripContainer);
			// 
			// listToolStripContainer
			// 
			listToolStripContainer.BottomToolStripPanelVisible = false;
			listToolStripContainer.ContentPanel.Controls.Add(logsDataGridView);
			listToolStripContainer.ContentPanel.Controls.Add(profileTableLayoutPanel);
			resources.ApplyResources(listToolStripContainer.ContentPanel, "listToolStripContainer.ContentPanel");
			resources.ApplyResources(listToolStripContainer, "listToolStripContainer");
			listToolStripContainer.LeftToolStripPanelVisible = false;
			listToolStripContainer.Name = "listToolStripContainer";
			listToolStripContainer.RightToolStripPanelVisible = false;
			listToolStripContainer.TopToolStripPanelVisible = false;
			// 
			// logsDataGridView
			// 
			logsDataGridView.AllowUserToAddRows = false;
			logsDataGridView.AllowUserToResizeRows = false;
			logsDataGridView.BackgroundColor = SystemColors.Window;
			logsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			logsDataGridView.Columns.AddRange(new DataGridViewColumn[] {
				LogName,
				LogCreated,
				LogLocations});
			resources.ApplyResources(logsDataGridView, "logsDataGridView");
			logsDataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
			logsDataGridView.MultiSelect = false;
			logsDataGridView.Name = "logsDataGridView";
			logsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			logsDataGridView.UserDeletingRow += new DataGridViewRowCancelEventHandler(logsDataGridView_UserDeletingRow);
			logsDataGridView.CellDoubleClick += new DataGridViewCellEventHandler(logsDataGridView_CellDoubleClick);
			logsDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(logsDataGridView_CellFormatting);
			logsDataGridView.CellValidating += new DataGridViewCellValidatingEventHandler(logsDataGridView_CellValidating);
			// 
			// LogName
			// 
			LogName.DataPropertyName = "Name";
			LogName.Frozen = true;
			resources.ApplyResources(LogName, "LogName");
			LogName.MaxInputLength = 50;
			LogName.Name = "LogName";
			// 
			// LogCreated
			// 
			LogCreated.DataPropertyName = "CreatedLocalTime";
			LogCreated.Frozen = true;
			resources.ApplyResources(LogCreated, "LogCreated");
			LogCreated.Name = "LogCreated";
			LogCreated.ReadOnly = true;
			// 
			// LogLocations
			// 
			LogLocations.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			LogLocations.DataPropertyName = "Locations";
			resources.ApplyResources(LogLocations, "LogLocations");
			LogLocations.Name = "LogLocations";
			LogLocations.ReadOnly = true;
			// 
			// profileTableLayoutPanel
			// 
			resources.ApplyResources(profileTableLayoutPanel, "profileTableLayoutPanel");
			profileTableLayoutPanel.Controls.Add(label1, 0, 0);
			profileTableLayoutPanel.Controls.Add(profileComboBox, 1, 0);
			profileTableLayoutPanel.Name = "profileTableLayoutPanel";
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// profileComboBox
			// 
			resources.ApplyResources(profileComboBox, "profileComboBox");
			profileComboBox.DisplayMember = "Name";
			profileComboBox.DrawMode = DrawMode.OwnerDrawFixed;
			profileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			profileComboBox.FormattingEnabled = true;
			profileComboBox.Name = "profileComboBox";
			profileComboBox.ValueMember = "ProfileId";
			profileComboBox.SelectedValueChanged += new System.EventHandler(profileComboBox_SelectedValueChanged);
			// 
			// gridToolStripContainer
			// 
			gridToolStripContainer.BottomToolStripPanelVisible = false;
			gridToolStripContainer.ContentPanel.Controls.Add(loadPanel);
			gridToolStripContainer.ContentPanel.Controls.Add(dataGridView);
			resources.ApplyResources(gridToolStripContainer.ContentPanel, "gridToolStripContainer.ContentPanel");
			resources.ApplyResources(gridToolStripContainer, "gridToolStripContainer");
			gridToolStripContainer.LeftToolStripPanelVisible = false;
			gridToolStripContainer.Name = "gridToolStripContainer";
			gridToolStripContainer.RightToolStripPanelVisible = false;
			gridToolStripContainer.TopToolStripPanel.Controls.Add(gridFilterToolStrip);
			gridToolStripContainer.TopToolStripPanel.Controls.Add(gridToolStrip);
			// 
			// loadPanel
			// 
			resources.ApplyResources(loadPanel, "loadPanel");
			loadPanel.BackColor = SystemColors.Window;
			loadPanel.Controls.Add(loadingLabel);
			loadPanel.Controls.Add(pictureBox1);
			loadPanel.Name = "loadPanel";
			// 
			// loadingLabel
			// 
			resources.ApplyResources(loadingLabel, "loadingLabel");
			loadingLabel.BackColor = Color.White;
			loadingLabel.Name = "loadingLabel";
			// 
			// pictureBox1
			// 
			pictureBox1.BackColor = Color.White;
			pictureBox1.Image = Resources.indicator_arrows;
			resources.ApplyResources(pictureBox1, "pictureBox1");
			pictureBox1.Name = "pictureBox1";
			pictureBox1.TabStop = false;
			// 
			// dataGridView
			// 
			dataGridView.AllowUserToAddRows = false;
			dataGridView.AllowUserToDeleteRows = false;
			dataGridView.AllowUserToOrderColumns = true;
			dataGridView.AllowUserToResizeRows = false;
			dataGridView.BackgroundColor = SystemColors.Window;
			dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridView.Columns.AddRange(new DataGridViewColumn[] {
				EntryDate,
				EntryLatitude,
				EntryLongitude,
				EntryAltitude,
				EntrySpeed,
				EntrySatellites,
				EntryCellId,
				EntryAngle,
				EntrySignalQuality,
				EntryOpCode,
				EntryHDOP,
				EntryVDOP,
				EntryPDOP,
				EntryBattery,
				EntryUSB,
				EntryLive});
			dataGridView.ContextMenuStrip = gridContextMenuStrip;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Window;
			dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle1.NullValue = "-";
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
			dataGridView.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(dataGridView, "dataGridView");
			dataGridView.Name = "dataGridView";
			dataGridView.ReadOnly = true;
			dataGridViewCellStyle2.NullValue = "-";
			dataGridView.RowsDefaultCellStyle = dataGridViewCellStyle2;
			dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridView_CellFormatting);
			// 
			// gridContextMenuStrip
			// 
			gridContextMenuStrip.Items.AddRange(new ToolStripItem[] {
				showOnMapToolStripMenuItem,
				showSelectedEntriesOnMapToolStripMenuItem,
				exportSelectedToKMLFileToolStripMenuItem,
				toolStripSeparator2,
				clearMapToolStripMenuItem,
				toolStripSeparator7,
				colorizeToolStripMenuItem});
			gridContextMenuStrip.Name = "gridContextMenuStrip";
			resources.ApplyResources(gridContextMenuStrip, "gridContextMenuStrip");
			// 
			// showOnMapToolStripMenuItem
			// 
			showOnMapToolStripMenuItem.Name = "showOnMapToolStripMenuItem";
			resources.ApplyResources(showOnMapToolStripMenuItem, "showOnMapToolStripMenuItem");
			showOnMapToolStripMenuItem.Click += new System.EventHandler(showOnMapToolStripMenuItem_Click);
			// 
			// showSelectedEntriesOnMapToolStripMenuItem
			// 
			showSelectedEntriesOnMapToolStripMenuItem.Name = "showSelectedEntriesOnMapToolStripMenuItem";
			resources.ApplyResources(showSelectedEntriesOnMapToolStripMenuItem, "showSelectedEntriesOnMapToolStripMenuItem");
			showSelectedEntriesOnMapToolStripMenuItem.Click += new System.EventHandler(showSelectedEntriesOnMapToolStripMenuItem_Click);
			// 
			// exportSelectedToKMLFileToolStripMenuItem
			// 
			resources.ApplyResources(exportSelectedToKMLFileToolStripMenuItem, "exportSelectedToKMLFileToolStripMenuItem");
			exportSelectedToKMLFileToolStripMenuItem.Name = "exportSelectedToKMLFileToolStripMenuItem";
			exportSelectedToKMLFileToolStripMenuItem.Click += new System.EventHandler(exportSelectedToKMLFileToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
			// 
			// clearMapToolStripMenuItem
			// 
			clearMapToolStripMenuItem.Name = "clearMapToolStripMenuItem";
			resources.ApplyResources(clearMapToolStripMenuItem, "clearMapToolStripMenuItem");
			clearMapToolStripMenuItem.Click += new System.EventHandler(clearMapToolStripMenuItem_Click);
			// 
			// toolStripSeparator7
			// 
			toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources(toolStripSeparator7, "toolStripSeparator7");
			// 
			// colorizeToolStripMenuItem
			// 
			colorizeToolStripMenuItem.CheckOnClick = true;
			colorizeToolStripMenuItem.Name = "colorizeToolStripMenuItem";
			resources.ApplyResources(colorizeToolStripMenuItem, "colorizeToolStripMenuItem");
			colorizeToolStripMenuItem.Click += new System.EventHandler(colorizeToolStripMenuItem_Click);
			// 
			// gridToolStrip
			// 
			resources.ApplyResources(gridToolStrip, "gridToolStrip");
			gridToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			gridToolStrip.Items.AddRange(new ToolStripItem[] {
				toolStripButton1,
				toolStripSeparator1,
				openToolStripButton1,
				gpsToolStripDropDownButton,
				saveToolStripButton1,
				toolStripSeparator4,
				exportToolStripSplitButton});
			gridToolStrip.Name = "gridToolStrip";
			gridToolStrip.RenderMode = ToolStripRenderMode.System;
			gridToolStrip.Stretch = true;
			// 
			// toolStripButton1
			// 
			toolStripButton1.CheckOnClick = true;
			toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButton1.Image = Resources.application_side_list;
			resources.ApplyResources(toolStripButton1, "toolStripButton1");
			toolStripButton1.Name = "toolStripButton1";
			toolStripButton1.Click += new System.EventHandler(toolStripButton1_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
			// 
			// openToolStripButton1
			// 
			openToolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(openToolStripButton1, "openToolStripButton1");
			openToolStripButton1.Name = "openToolStripButton1";
			openToolStripButton1.Click += new System.EventHandler(openToolStripButton_Click);
			// 
			// gpsToolStripDropDownButton
			// 
			gpsToolStripDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			gpsToolStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[] {
				eventPointsToolStripMenuItem1,
				periodicalPointsToolStripMenuItem1,
				alarmPointsToolStripMenuItem1,
				toolStripSeparator5,
				clearEventPointsToolStripMenuItem,
				clearPeriodicalPointsToolStripMenuItem,
				clearAlarmPointsToolStripMenuItem,
				toolStripSeparator6,
				clearAllPointsToolStripMenuItem});
			gpsToolStripDropDownButton.Image = Resources.Webcontrol_Phonecall;
			resources.ApplyResources(gpsToolStripDropDownButton, "gpsToolStripDropDownButton");
			gpsToolStripDropDownButton.Name = "gpsToolStripDropDownButton";
			// 
			// eventPointsToolStripMenuItem1
			// 
			eventPointsToolStripMenuItem1.Name = "eventPointsToolStripMenuItem1";
			resources.ApplyResources(eventPointsToolStripMenuItem1, "eventPointsToolStripMenuItem1");
			eventPointsToolStripMenuItem1.Click += new System.EventHandler(eventPointsToolStripMenuItem1_Click);
			// 
			// periodicalPointsToolStripMenuItem1
			// 
			periodicalPointsToolStripMenuItem1.Name = "periodicalPointsToolStripMenuItem1";
			resources.ApplyResources(periodicalPointsToolStripMenuItem1, "periodicalPointsToolStripMenuItem1");
			periodicalPointsToolStripMenuItem1.Click += new System.EventHandler(periodicalPointsToolStripMenuItem1_Click);
			// 
			// alarmPointsToolStripMenuItem1
			// 
			alarmPointsToolStripMenuItem1.Name = "alarmPointsToolStripMenuItem1";
			resources.ApplyResources(alarmPointsToolStripMenuItem1, "alarmPointsToolStripMenuItem1");
			alarmPointsToolStripMenuItem1.Click += new System.EventHandler(alarmPointsToolStripMenuItem1_Click);
			// 
			// toolStripSeparator5
			// 
			toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(toolStripSeparator5, "toolStripSeparator5");
			// 
			// clearEventPointsToolStripMenuItem
			// 
			clearEventPointsToolStripMenuItem.Name = "clearEventPointsToolStripMenuItem";
			resources.ApplyResources(clearEventPointsToolStripMenuItem, "clearEventPointsToolStripMenuItem");
			clearEventPointsToolStripMenuItem.Click += new System.EventHandler(clearEventPointsToolStripMenuItem_Click);
			// 
			// clearPeriodicalPointsToolStripMenuItem
			// 
			clearPeriodicalPointsToolStripMenuItem.Name = "clearPeriodicalPointsToolStripMenuItem";
			resources.ApplyResources(clearPeriodicalPointsToolStripMenuItem, "clearPeriodicalPointsToolStripMenuItem");
			clearPeriodicalPointsToolStripMenuItem.Click += new System.EventHandler(clearPeriodicalPointsToolStripMenuItem_Click);
			// 
			// clearAlarmPointsToolStripMenuItem
			// 
			clearAlarmPointsToolStripMenuItem.Name = "clearAlarmPointsToolStripMenuItem";
			resources.ApplyResources(clearAlarmPointsToolStripMenuItem, "clearAlarmPointsToolStripMenuItem");
			clearAlarmPointsToolStripMenuItem.Click += new System.EventHandler(clearAlarmPointsToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(toolStripSeparator6, "toolStripSeparator6");
			// 
			// clearAllPointsToolStripMenuItem
			// 
			clearAllPointsToolStripMenuItem.Name = "clearAllPointsToolStripMenuItem";
			resources.ApplyResources(clearAllPointsToolStripMenuItem, "clearAllPointsToolStripMenuItem");
			clearAllPointsToolStripMenuItem.Click += new System.EventHandler(clearAllPointsToolStripMenuItem_Click);
			// 
			// saveToolStripButton1
			// 
			saveToolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(saveToolStripButton1, "saveToolStripButton1");
			saveToolStripButton1.Name = "saveToolStripButton1";
			saveToolStripButton1.Click += new System.EventHandler(saveToolStripButton1_Click);
			// 
			// toolStripSeparator4
			// 
			toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(toolStripSeparator4, "toolStripSeparator4");
			// 
			// exportToolStripSplitButton
			// 
			exportToolStripSplitButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			exportToolStripSplitButton.DropDownItems.AddRange(new ToolStripItem[] {
				exportToTrackLogFileToolStripMenuItem,
				exportToCSVFileToolStripMenuItem,
				exportToKMLFileToolStripMenuItem});
			exportToolStripSplitButton.Image = Resources.kml;
			resources.ApplyResources(exportToolStripSplitButton, "exportToolStripSplitButton");
			exportToolStripSplitButton.Name = "exportToolStripSplitButton";
			exportToolStripSplitButton.ButtonClick += new System.EventHandler(exportToolStripSplitButton_ButtonClick);
			// 
			// exportToTrackLogFileToolStripMenuItem
			// 
			exportToTrackLogFileToolStripMenuItem.Name = "exportToTrackLogFileToolStripMenuItem";
			resources.ApplyResources(exportToTrackLogFileToolStripMenuItem, "exportToTrackLogFileToolStripMenuItem");
			exportToTrackLogFileToolStripMenuItem.Click += new System.EventHandler(exportToTrackLogFileToolStripMenuItem_Click);
			// 
			// exportToCSVFileToolStripMenuItem
			// 
			exportToCSVFileToolStripMenuItem.Name = "exportToCSVFileToolStripMenuItem";
			resources.ApplyResources(exportToCSVFileToolStripMenuItem, "exportToCSVFileToolStripMenuItem");
			exportToCSVFileToolStripMenuItem.Click += new System.EventHandler(exportToCSVFileToolStripMenuItem_Click);
			// 
			// exportToKMLFileToolStripMenuItem
			// 
			exportToKMLFileToolStripMenuItem.Name = "exportToKMLFileToolStripMenuItem";
			resources.ApplyResources(exportToKMLFileToolStripMenuItem, "exportToKMLFileToolStripMenuItem");
			exportToKMLFileToolStripMenuItem.Click += new System.EventHandler(exportToKMLFileToolStripMenuItem_Click);
			// 
			// gridFilterToolStrip
			// 
			resources.ApplyResources(gridFilterToolStrip, "gridFilterToolStrip");
			gridFilterToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			gridFilterToolStrip.Name = "gridFilterToolStrip";
			gridFilterToolStrip.RenderMode = ToolStripRenderMode.System;
			gridFilterToolStrip.Stretch = true;
			// 
			// logContextMenuStrip
			// 
			logContextMenuStrip.Items.AddRange(new ToolStripItem[] {
				displayToolStripMenuItem,
				toolStripSeparator3,
				renameToolStripMenuItem,
				deleteToolStripMenuItem});
			logContextMenuStrip.Name = "logContextMenuStrip";
			resources.ApplyResources(logContextMenuStrip, "logContextMenuStrip");
			// 
			// displayToolStripMenuItem
			// 
			displayToolStripMenuItem.Name = "displayToolStripMenuItem";
			resources.ApplyResources(displayToolStripMenuItem, "displayToolStripMenuItem");
			displayToolStripMenuItem.Click += new System.EventHandler(displayToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
			// 
			// renameToolStripMenuItem
			// 
			renameToolStripMenuItem.Name = "renameToolStripMenuItem";
			resources.ApplyResources(renameToolStripMenuItem, "renameToolStripMenuItem");
			renameToolStripMenuItem.Click += new System.EventHandler(renameToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			resources.ApplyResources(deleteToolStripMenuItem, "deleteToolStripMenuItem");
			deleteToolStripMenuItem.Click += new System.EventHandler(deleteToolStripMenuItem_Click);
			// 
			// EntryDate
			// 
			EntryDate.DataPropertyName = "LocalDate";
			resources.ApplyResources(EntryDate, "EntryDate");
			EntryDate.Name = "EntryDate";
			EntryDate.ReadOnly = true;
			// 
			// EntryLatitude
			// 
			EntryLatitude.DataPropertyName = "Lat";
			resources.ApplyResources(EntryLatitude, "EntryLatitude");
			EntryLatitude.Name = "EntryLatitude";
			EntryLatitude.ReadOnly = true;
			// 
			// EntryLongitude
			// 
			EntryLongitude.DataPropertyName = "Long";
			resources.ApplyResources(EntryLongitude, "EntryLongitude");
			EntryLongitude.Name = "EntryLongitude";
			EntryLongitude.ReadOnly = true;
			// 
			// EntryAltitude
			// 
			EntryAltitude.DataPropertyName = "Alt";
			resources.ApplyResources(EntryAltitude, "EntryAltitude");
			EntryAltitude.Name = "EntryAltitude";
			EntryAltitude.ReadOnly = true;
			// 
			// EntrySpeed
			// 
			EntrySpeed.DataPropertyName = "Speed";
			resources.ApplyResources(EntrySpeed, "EntrySpeed");
			EntrySpeed.Name = "EntrySpeed";
			EntrySpeed.ReadOnly = true;
			// 
			// EntrySatellites
			// 
			EntrySatellites.DataPropertyName = "Satellites";
			resources.ApplyResources(EntrySatellites, "EntrySatellites");
			EntrySatellites.Name = "EntrySatellites";
			EntrySatellites.ReadOnly = true;
			// 
			// EntryCellId
			// 
			EntryCellId.DataPropertyName = "CellId";
			resources.ApplyResources(EntryCellId, "EntryCellId");
			EntryCellId.Name = "EntryCellId";
			EntryCellId.ReadOnly = true;
			// 
			// EntryAngle
			// 
			EntryAngle.DataPropertyName = "Angle";
			resources.ApplyResources(EntryAngle, "EntryAngle");
			EntryAngle.Name = "EntryAngle";
			EntryAngle.ReadOnly = true;
			// 
			// EntrySignalQuality
			// 
			EntrySignalQuality.DataPropertyName = "SignalQuality";
			resources.ApplyResources(EntrySignalQuality, "EntrySignalQuality");
			EntrySignalQuality.Name = "EntrySignalQuality";
			EntrySignalQuality.ReadOnly = true;
			// 
			// EntryOpCode
			// 
			EntryOpCode.DataPropertyName = "OperatorCode";
			resources.ApplyResources(EntryOpCode, "EntryOpCode");
			EntryOpCode.Name = "EntryOpCode";
			EntryOpCode.ReadOnly = true;
			// 
			// EntryHDOP
			// 
			EntryHDOP.DataPropertyName = "HDOP";
			resources.ApplyResources(EntryHDOP, "EntryHDOP");
			EntryHDOP.Name = "EntryHDOP";
			EntryHDOP.ReadOnly = true;
			// 
			// EntryVDOP
			// 
			EntryVDOP.DataPropertyName = "VDOP";
			resources.ApplyResources(EntryVDOP, "EntryVDOP");
			EntryVDOP.Name = "EntryVDOP";
			EntryVDOP.ReadOnly = true;
			// 
			// EntryPDOP
			// 
			EntryPDOP.DataPropertyName = "PDOP";
			resources.ApplyResources(EntryPDOP, "EntryPDOP");
			EntryPDOP.Name = "EntryPDOP";
			EntryPDOP.ReadOnly = true;
			// 
			// EntryBattery
			// 
			EntryBattery.DataPropertyName = "Battery";
			resources.ApplyResources(EntryBattery, "EntryBattery");
			EntryBattery.Name = "EntryBattery";
			EntryBattery.ReadOnly = true;
			// 
			// EntryUSB
			// 
			EntryUSB.DataPropertyName = "USB";
			resources.ApplyResources(EntryUSB, "EntryUSB");
			EntryUSB.Name = "EntryUSB";
			EntryUSB.ReadOnly = true;
			// 
			// EntryLive
			// 
			EntryLive.DataPropertyName = "Live";
			resources.ApplyResources(EntryLive, "EntryLive");
			EntryLive.Name = "EntryLive";
			EntryLive.ReadOnly = true;
			// 
			// LogsForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(toolStripContainer);
			MinimizeBox = false;
			Name = "LogsForm";
			ShowHint = DockState.DockBottom;
			ShowIcon = false;
			ShowInTaskbar = false;
			Load += new System.EventHandler(LogsForm_Load);
			VisibleChanged += new System.EventHandler(LogsForm_VisibleChanged);
			FormClosing += new FormClosingEventHandler(LogsForm_FormClosing);
			toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
			toolStripContainer.BottomToolStripPanel.PerformLayout();
			toolStripContainer.ContentPanel.ResumeLayout(false);
			toolStripContainer.ResumeLayout(false);
			toolStripContainer.PerformLayout();
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			splitContainer.ResumeLayout(false);
			listToolStripContainer.ContentPanel.ResumeLayout(false);
			listToolStripContainer.ResumeLayout(false);
			listToolStripContainer.PerformLayout();
			((ISupportInitialize)logsDataGridView).EndInit();
			profileTableLayoutPanel.ResumeLayout(false);
			profileTableLayoutPanel.PerformLayout();
			gridToolStripContainer.ContentPanel.ResumeLayout(false);
			gridToolStripContainer.TopToolStripPanel.ResumeLayout(false);
			gridToolStripContainer.TopToolStripPanel.PerformLayout();
			gridToolStripContainer.ResumeLayout(false);
			gridToolStripContainer.PerformLayout();
			loadPanel.ResumeLayout(false);
			loadPanel.PerformLayout();
			((ISupportInitialize)pictureBox1).EndInit();
			((ISupportInitialize)dataGridView).EndInit();
			gridContextMenuStrip.ResumeLayout(false);
			gridToolStrip.ResumeLayout(false);
			gridToolStrip.PerformLayout();
			logContextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
