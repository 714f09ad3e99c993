/*
 * Lists the stored track logs of each profile and shows the entries of one track log in a second
 * grid. Entries can come from a stored log (read by log id), from a track log file, or from the
 * GPS device over the serial port. All three sources end in LogEntryListControler.CreateList,
 * whose ListCreated event binds the entry grid and unlocks the form. The shown entries can be
 * filtered by date range and minimum distance, exported to track log, CSV or KML files, drawn on
 * the active map, or saved as a new stored log. Each asynchronous operation records a task Guid,
 * and SetLoadingState or SetExportingState locks the controls until its completion handler runs.
 * _listControler is created on the first VisibleChanged, so every load path expects the form to
 * have been shown once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.Common.TrackLog;
using GH1x00Configurator.Common.TrackLog.Data;
using GH1x00Configurator.GPS;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using GH1x00Configurator.Properties;
using Jalterex.Gps;
using Jalterex.Logging;
using Jalterex.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ProgressChangedEventHandler = System.ComponentModel.ProgressChangedEventHandler;
using Timer = System.Windows.Forms.Timer;

namespace GH1x00Configurator.GUI
{
	public partial class LogsForm : DockContent
	{
		/// <summary>
		/// DATE_PROPERTY names the UTC date column of an entry table. LOCALDATE_PROPERTY names the
		/// column that the LogEntryListControler.DataTable setter adds and fills with converted
		/// local times. The EntryDate column binding, the filter strings, the map pushpins and the
		/// converters switch between these two names.
		/// </summary>
		private const string DATE_PROPERTY       = "Date";
		private const string LOCALDATE_PROPERTY  = "LocalDate";
		/// <summary>
		/// Assigned in the constructor. While a grid is disabled during loading or exporting, its
		/// cell formatting handler shows selected rows in the gray colour instead of the normal
		/// highlight.
		/// </summary>
		private readonly Color DISABLED_GRID_SELECTION_BGCOLOR;
		private readonly Color ENABLED_GRID_SELECTION_BGCOLOR;
		private readonly Color SELECTED_GRID_ROW_BGCOLOR;
		private readonly Color DEFAULT_GRID_ROW_BGCOLOR;

		/// <summary>
		/// Back colours for entry rows while colorizing is on, chosen from the speed symbol that
		/// TrackLogConverter.SpeedSymbol returns.
		/// </summary>
		private readonly Color COLORIZE_GREEN  = Color.LightGreen;
		private readonly Color COLORIZE_YELLOW = Color.LightYellow;
		private readonly Color COLORIZE_RED    = Color.Red;

		/// <summary>
		/// One-space text used by the spacer labels between the groups of the filter tool strip.
		/// </summary>
		private readonly string _SPACE = new string(' ', 1);

		/// <summary>
		/// Created lazily by RefreshProfileComboBox and RefreshLogGrid. Neither method creates its
		/// source while its control is disabled.
		/// </summary>
		private ProfileBindingSource _profileBindingSource;
		private InternalLogBindingSource _internalLogBindingSource;

		/// <summary>
		/// Null until the first VisibleChanged with Visible set to true. It owns the entry table
		/// and its binding source, and it raises ListCreated after each load.
		/// </summary>
		private LogEntryListControler _listControler;

		/// <summary>
		/// _trackStorageReaderContext reads stored logs by id. _trackFileReader reads track log
		/// files chosen in the open dialog.
		/// </summary>
		private TrackStorageReaderContext _trackStorageReaderContext;
		private TrackLogReader _trackFileReader;

		/// <summary>
		/// Shared serial port instance. Its read, error and progress events are hooked once in the
		/// constructor.
		/// </summary>
		private GpsSerialPort _serialPort;

		/// <summary>
		/// One writer per export format. Each raises its own progress and completion events, which
		/// this form handles separately.
		/// </summary>
		private TrackLogWriter _trackLogWriter;
		private TrackLog2CSVWriter _trackLogCsvWriter;
		private TrackLog2KMLWriter _trackLogKmlWriter;

		/// <summary>
		/// Filter controls built in code by the constructor and appended to gridFilterToolStrip
		/// after the designer items.
		/// </summary>
		private ToolStripNumericUpDown minDistNumericUpDown;
		private ToolStripDateTimePicker fromDateToolStripPicker;
		private ToolStripDateTimePicker fromTimeToolStripPicker;
		private ToolStripDateTimePicker toDateToolStripPicker;
		private ToolStripDateTimePicker toTimeToolStripPicker;
		private ToolStripCheckBox localTimeToolStripCheckBox;
		private ToolStripButton applyFilterToolStripButton;
		private ToolStripButton resetFilterToolStripButton;

		/// <summary>
		/// Set at the end of the constructor. LogEntryListControler reaches the form's local time
		/// check box and date pickers through it.
		/// </summary>
		private static LogsForm _instance;

		private ILog _logger = LogManager.GetLogger();

		/// <summary>
		/// Holds whether saving was already disabled when a filter was applied, so that
		/// ResetFilterToolStripButton_Click can restore the earlier state of the save button.
		/// </summary>
		private bool logSavedBeforeFiltering = false;
		/// <summary>
		/// Guid.Empty means no operation of that kind is running. Each start assigns a new Guid,
		/// and each completion or cancellation sets the field back to Empty. HasExecutingOperations
		/// reads all five fields.
		/// </summary>
		private Guid _trackFileReaderTaskId = Guid.Empty;
		private Guid _serialPortReaderTaskId = Guid.Empty;
		private Guid _trackLogWriterTaskId = Guid.Empty;
		private Guid _trackLogCsvWriterTaskId = Guid.Empty;
		/// <summary>
		/// DataPropertyName of each visible entry column, rebuilt by SetVisibleColumn and passed to
		/// the CSV writer as its column list.
		/// </summary>
		private List<string> headerCsvFile = new List<string>();

		/// <summary>
		/// Set by the export split button, so that the KML completion handler opens the written
		/// file instead of showing the done message.
		/// </summary>
		private bool _openKmlFile = false;
		private string _tempKmlFileName = null;
		/// <summary>
		/// Temporary KML files that have been opened. MainForm_FormClosing deletes them.
		/// </summary>
		private List<String> _tempKmlFileNameList = new List<string>();
		private Guid _trackLogKmlWriterTaskId = Guid.Empty;
		/// <summary>
		/// Toggled by the colorize menu item and read by dataGridView_CellFormatting for every cell
		/// it formats.
		/// </summary>
		private bool _colorizeTrackGrid = false;

		/// <summary>
		/// The pattern built here is ID digits, a colon, an optional sign, value digits and a
		/// semicolon. For example, "1:5;12:-3;" yields the pairs (1, 5) and (12, -3).
		/// </summary>
		private static readonly Regex IOPairsRegex = new Regex(string.Format("(?<ID>\\d+){0}(?<Value>[\\+|-]?\\d+){1}", ':', ';'), RegexOptions.Compiled | RegexOptions.CultureInvariant);

		/// <summary>
		/// One generated entry column per IO id, keyed by that id. ReInitializeGridColumns removes
		/// and rebuilds these columns on every load.
		/// </summary>
		IDictionary<Int32, DataGridViewColumn> extraColumns = new Dictionary<Int32, DataGridViewColumn>();

		/// <summary>
		/// Builds the designer controls, adds the filter strip controls, hooks the reader, writer,
		/// serial port and config events, and binds the profile and log lists.
		/// </summary>
		public LogsForm()
		{
			InitializeComponent();

			DISABLED_GRID_SELECTION_BGCOLOR = Color.Gray;
			ENABLED_GRID_SELECTION_BGCOLOR = SystemColors.Highlight;
			SELECTED_GRID_ROW_BGCOLOR = Color.LightSteelBlue;
			DEFAULT_GRID_ROW_BGCOLOR = SystemColors.Window;

			// Both grids hide their row headers, so only the data columns are shown.
			logsDataGridView.RowHeadersVisible = dataGridView.RowHeadersVisible = false;

			// These two grid handlers are attached here in code. The other grid events are wired
			// in the designer.
			dataGridView.SelectionChanged += new EventHandler(dataGridView_SelectionChanged);
			logsDataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(logsDataGridView_CellMouseClick);

			ConfigManager.Instance.CurrentProfileChanged += new EventHandler(CurrentProfileChanged);

			// AutoGenerateColumns is off, so only the designer columns and the generated IO
			// columns appear, whatever fields the bound table holds.
			dataGridView.AutoGenerateColumns = false;
			foreach (DataGridViewColumn column in dataGridView.Columns)
				column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

			logsDataGridView.AutoGenerateColumns = false;

			// Right alignment places the info label at the far end of the status strip.
			infoStatusLabel.Alignment = ToolStripItemAlignment.Right;

			// Local Time CheckBox
			localTimeToolStripCheckBox = new ToolStripCheckBox();
			localTimeToolStripCheckBox.Text = Resources.TrackLog_LocalTime;
			localTimeToolStripCheckBox.CheckBoxControl.CheckAlign = ContentAlignment.MiddleRight;
			localTimeToolStripCheckBox.ToolTipText = Resources.TrackLog_DisplayLocalTime;
			localTimeToolStripCheckBox.CheckedChanged += new EventHandler(LocalTimeToolStripCheckBox_CheckedChanged);
			// The box starts checked, so dates are shown and filtered in local time. This line
			// runs before _listControler exists.
			localTimeToolStripCheckBox.Checked = true;
			gridFilterToolStrip.Items.Add(localTimeToolStripCheckBox);

			// Espacio para editar los Filtros del Grid
			ToolStripLabel spacelabel1 = new ToolStripLabel(_SPACE);
			gridFilterToolStrip.Items.Add(spacelabel1);

			// Minimum distance
			ToolStripLabel minDistLabel = new ToolStripLabel(Resources.TrackLog_MinDistFilter);
			minDistLabel.ToolTipText = Resources.TrackLog_MinDistFilterToolTip;
			gridFilterToolStrip.Items.Add(minDistLabel);
			minDistNumericUpDown = new ToolStripNumericUpDown();
			// The value is in metres. ApplyFilterInternal divides it by 1000 to get kilometres, so
			// the maximum of 10000 is 10 km.
			minDistNumericUpDown.NumericUpDownControl.Maximum = 10000;
			gridFilterToolStrip.Items.Add(minDistNumericUpDown);

			ToolStripLabel spacelabel2 = new ToolStripLabel(_SPACE);
			gridFilterToolStrip.Items.Add(spacelabel2);

			// From date and time
			ToolStripLabel fromLabel = new ToolStripLabel(Resources.TrackLog_From);
			gridFilterToolStrip.Items.Add(fromLabel);
			fromDateToolStripPicker = new ToolStripDateTimePicker();
			fromDateToolStripPicker.DateTimePickerControl.Format = DateTimePickerFormat.Short;
			fromDateToolStripPicker.DateTimePickerControl.Width = 90;
			fromDateToolStripPicker.DateTimePickerControl.MinDate = DateTime.MinValue;
			fromDateToolStripPicker.DateTimePickerControl.MaxDate = DateTime.MaxValue;
			gridFilterToolStrip.Items.Add(fromDateToolStripPicker);

			fromTimeToolStripPicker = new ToolStripDateTimePicker();
			fromTimeToolStripPicker.DateTimePickerControl.Format = DateTimePickerFormat.Time;
			fromTimeToolStripPicker.DateTimePickerControl.ShowUpDown = true;
			fromTimeToolStripPicker.DateTimePickerControl.Width = 90;
			fromTimeToolStripPicker.DateTimePickerControl.MinDate = DateTime.MinValue;
			fromTimeToolStripPicker.DateTimePickerControl.MaxDate = DateTime.MaxValue;
			// Today's date minus its time of day gives midnight, so the default start of the
			// filter is 00:00.
			fromTimeToolStripPicker.Value = DateTime.Now.Subtract(DateTime.Now.TimeOfDay);
			gridFilterToolStrip.Items.Add(fromTimeToolStripPicker);

			// To date and time
			ToolStripLabel toLabel = new ToolStripLabel(Resources.TrackLog_To);
			gridFilterToolStrip.Items.Add(toLabel);

			toDateToolStripPicker = new ToolStripDateTimePicker();
			toDateToolStripPicker.DateTimePickerControl.Format = DateTimePickerFormat.Short;
			toDateToolStripPicker.DateTimePickerControl.Width = 90;
			toDateToolStripPicker.DateTimePickerControl.MinDate = DateTime.MinValue;
			toDateToolStripPicker.DateTimePickerControl.MaxDate = DateTime.MaxValue;
			gridFilterToolStrip.Items.Add(toDateToolStripPicker);

			toTimeToolStripPicker = new ToolStripDateTimePicker();
			toTimeToolStripPicker.DateTimePickerControl.Format = DateTimePickerFormat.Time;
			toTimeToolStripPicker.DateTimePickerControl.ShowUpDown = true;
			toTimeToolStripPicker.DateTimePickerControl.Width = 90;
			toTimeToolStripPicker.DateTimePickerControl.MinDate = DateTime.MinValue;
			toTimeToolStripPicker.DateTimePickerControl.MaxDate = DateTime.MaxValue;
			// Midnight plus one day minus one tick gives 23:59:59.9999999 today, the last instant
			// of the day.
			toTimeToolStripPicker.Value = DateTime.Now.Subtract(DateTime.Now.TimeOfDay).AddDays(1).AddTicks(-1);
			gridFilterToolStrip.Items.Add(toTimeToolStripPicker);

			// Apply
			applyFilterToolStripButton = new ToolStripButton(Resources.TrackLog_Apply);
			applyFilterToolStripButton.Image = Resources.NewFilter2HS;
			applyFilterToolStripButton.Click += new EventHandler(ApplyFilterToolStripButton_Click);
			applyFilterToolStripButton.ToolTipText = Resources.TrackLog_ApplyFilter;
			// Apply stays disabled until a load with rows. Reset stays disabled until a filter has
			// been applied.
			applyFilterToolStripButton.Enabled = false;
			gridFilterToolStrip.Items.Add(applyFilterToolStripButton);

			// Reset
			resetFilterToolStripButton = new ToolStripButton(Resources.TrackLog_Reset);
			resetFilterToolStripButton.Image = Resources.ResetFilter;
			resetFilterToolStripButton.ToolTipText = Resources.TrackLog_ResetFilter;
			resetFilterToolStripButton.Click += new EventHandler(ResetFilterToolStripButton_Click);
			resetFilterToolStripButton.Enabled = false;
			gridFilterToolStrip.Items.Add(resetFilterToolStripButton);

			// Completion handlers of the readers and writers run the unlock and display steps, so
			// they must be attached before any read or write starts.
			_trackStorageReaderContext = new TrackStorageReaderContext();
			_trackStorageReaderContext.Completed += new EventHandler<TrackStorageReadingCompletedEventArgs>(TrackStorageReaderContext_Completed);

			_trackFileReader = new TrackLogReader();
			_trackFileReader.Completed += new EventHandler<TrackLogReadingCompletedEventArgs>(TrackFileReader_Completed);
			_trackFileReader.ProgressChanged += new EventHandler<ProgressChangedEventArgs>(TrackFileReader_ProgressChanged);

			_serialPort = GpsSerialPort.Instance;
			_serialPort.Error += new EventHandler<GpsErrorEventArgs>(SerialPort_Error);
			_serialPort.TrackLogReceived += new TrackLogCompletedEventHandler(SerialPort_TrackLogReceived);
			_serialPort.TrackLogProgressChanged += new TrackLogProgressChangedEventHandler(SerialPort_TrackLogProgressChanged);

			_trackLogWriter = new TrackLogWriter();
			_trackLogWriter.ProgressChanged += new TrackLogWriteProgressChangedEventHandler(TrackLogWriter_ProgressChanged);
			_trackLogWriter.TrackLogWriten += new TrackLogWriteCompletedEventHandler(TrackLogWriter_TrackLogWriten);

			_trackLogCsvWriter = new TrackLog2CSVWriter();
			_trackLogCsvWriter.ProgressChanged += new TrackLogWriteProgressChangedEventHandler(TrackLogCsvWriter_ProgressChanged);
			_trackLogCsvWriter.TrackLogWriten += new TrackLogWriteCompletedEventHandler(TrackLogCsvWriter_TrackLogWriten);

			_trackLogKmlWriter = new TrackLog2KMLWriter();
			_trackLogKmlWriter.ProgressChanged += new TrackLogWriteProgressChangedEventHandler(TrackLogKmlWriter_ProgressChanged);
			_trackLogKmlWriter.TrackLogWriten += new TrackLogWriteCompletedEventHandler(TrackLogKmlWriter_TrackLogWriten);

			// Any change to the set of profiles reloads the profile list while keeping the
			// selected profile and log.
			ConfigManager configManager;
			configManager               = ConfigManager.Instance;
			configManager.ProfileChanged += new EventHandler<ProfileChangedEventArgs>(ConfigManager_ProfileChanged);
			configManager.ProfileCreated += new EventHandler<ProfileChangedEventArgs>(ConfigManager_ProfileCreated);
			configManager.ProfileRemoved += new EventHandler<ProfileChangedEventArgs>(ConfigManager_ProfileRemoved);
			configManager.ProfileRenamed += new EventHandler<ProfileChangedEventArgs>(ConfigManager_ProfileRenamed);

			// On connect or disconnect the owner-drawn profile combo box is repainted.
			GpsSerialPort.Instance.Connected += new EventHandler(GpsSerialPort_Connected);
			GpsSerialPort.Instance.Disconnected += new EventHandler(GpsSerialPort_Disconnected);


			// RefreshProfileComboBox runs before RefreshLogGrid because RefreshLogGrid reads
			// profileComboBox.SelectedValue to build the log binding source for that profile.
			CheckLocalTimeCheckbox();
			RefreshProfileComboBox();
			RefreshLogGrid();
			_instance = this;
		}

		/// <summary>
		/// Reacts to a change of the configuration's current profile by reloading the profile list
		/// while keeping the selection.
		/// </summary>
		private void CurrentProfileChanged(Object sender, EventArgs e)
		{
			RefreshProfileLogList();
		}

		public static LogsForm Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// Completion of a stored-log read started by DisplayCurrentLogEntries.
		/// </summary>
		private void TrackStorageReaderContext_Completed(object sender, TrackStorageReadingCompletedEventArgs e)
		{
			// A failed read, or a result with a missing header, missing data or no table, unlocks
			// the form and hides the loading panel; the grid stays empty.
			if (e.Error != null || e.Header == null || e.Data == null || e.Data.Tables.Count == 0)
			{
				SetLoadingState(false, false, null, false, false);
				if (e.Error != null)
					RtlAwareMessageBox.Show(this, e.Error.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				// Runs before CreateList, so the IO columns for this table are rebuilt before the
				// grid is bound. When called off the UI thread, the rebuild is only queued.
				ReInitializeGridColumns(e.Data.Tables[0]);

				// CreateList raises ListCreated, whose handler binds the grid and ends the loading
				// state, so this branch doesn't unlock the form itself.
				_listControler.CreateList(e.Header, e.Data.Tables[0]);

				applyFilterToolStripButton.Enabled = e.Data.Tables[0].Rows.Count > 0;

				// Marks the log at the binding source's current position as the one whose entries
				// are shown, so logsDataGridView_CellFormatting highlights it. The value -1
				// matches no row, and the setter ignores it.
				Int32 logId = -1;
				if (_internalLogBindingSource.Position != -1 && _internalLogBindingSource.Current != null)
				{
					logId = Convert.ToInt32(((DataRowView)_internalLogBindingSource.Current)["LogId"], NumberFormatInfo.InvariantInfo);
				}
				_internalLogBindingSource.SelectedLogId = logId;
			}
		}
		/// <summary>
		/// Number of rows currently in the entry grid, which counts only the rows visible through
		/// the active filter.
		/// </summary>
		public Int32 countPoints
		{
			get { return dataGridView.Rows.Count; }
		}
		private Boolean ConfirmDeleteLog()
		{
			DialogResult result = RtlAwareMessageBox.Show(this, Resources.TrackLog_ConfirmDeleteLog, String.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			return result == DialogResult.Yes;
		}

		/// <summary>
		/// Asks only while an operation holds a task id. The No button is the default. When the
		/// user confirms, every tracked operation is cancelled and the form is unlocked, so closing
		/// can go ahead.
		/// </summary>
		private Boolean ConfirmCloseForm()
		{
			if (HasExecutingOperations)
			{
				Boolean confirmation = RtlAwareMessageBox.Show(this, String.Format(Resources.TrackLog_ConfirmCloseForm, Environment.NewLine), String.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
				if (confirmation)
				{
					CancelExecutingOperations();

					SetLoadingState(false, false, null, false, false);
				}

				return confirmation;
			}

			return true;
		}

		/// <summary>
		/// Does nothing when no log row is selected. Otherwise it locks the form with the loading
		/// panel, clears the shown entries and starts an asynchronous read of the current log.
		/// </summary>
		private void DisplayCurrentLogEntries()
		{
			if (logsDataGridView.SelectedRows.Count == 0)
				return;

			SetLoadingState(true, true, null, false, true);
			ProgressReportWaitingState(false, null);
			// DoEvents lets the loading panel paint before the read starts.
			Application.DoEvents();

			// No task id is recorded for this read, so HasExecutingOperations doesn't count it and
			// the cancel button stays hidden.
			Int32 logId = Convert.ToInt32(((DataRowView)_internalLogBindingSource.Current)["LogId"], NumberFormatInfo.InvariantInfo);
			_trackStorageReaderContext.ReadAsync(new ByLogIdTrackStorageReader(logId));
		}

		/// <summary>
		/// isLoadingState disables the toolbars, grids and profile combo box. showIndicator shows
		/// loadPanel. statusText is used only while loading. clearEntryList takes effect only while
		/// loading. Leaving the loading state clears the status text and shows the info label, but
		/// it doesn't enable the save button again; callers do that.
		/// </summary>
		private void SetLoadingState(bool isLoadingState, bool showIndicator, string statusText, bool showCancelButton, bool clearEntryList)
		{
			gridToolStrip.Enabled = !isLoadingState;
			gridFilterToolStrip.Enabled = !isLoadingState;
			dataGridView.Enabled = !isLoadingState;
			profileComboBox.Enabled = !isLoadingState;
			logsDataGridView.Enabled = !isLoadingState;

			// Clearing the log selection and unbinding the grid removes the highlight and the
			// entries of the previous log before new ones arrive.
			if (isLoadingState)
			{
				if (clearEntryList)
				{
					_internalLogBindingSource.ClearSelection();
					dataGridView.DataSource = null;
				}
				saveToolStripButton1.Enabled = false;
			}


			// The indicator follows showIndicator in both states, so calls that end loading pass
			// false to hide the panel.
			loadPanel.Visible = showIndicator;
			if (isLoadingState && !string.IsNullOrEmpty(statusText))

				toolStripStatusStatusLabel.Text = statusText;
			else if (!isLoadingState)

				toolStripStatusStatusLabel.Text = string.Empty;

			cancelStatusStripButton.Visible = showCancelButton;

			if (isLoadingState)
			{
				infoStatusLabel.Text = string.Empty;
				infoStatusLabel.Visible = false;
			}
			else
			{
				infoStatusLabel.Visible = true;
			}
		}

		/// <summary>
		/// Locks the same controls as SetLoadingState for the duration of a file export. It leaves
		/// the loading panel, save button, cancel button and info label as they are.
		/// </summary>
		private void SetExportingState(bool isExportingState, string statusText)
		{
			gridToolStrip.Enabled = !isExportingState;
			gridFilterToolStrip.Enabled = !isExportingState;
			dataGridView.Enabled = !isExportingState;
			profileComboBox.Enabled = !isExportingState;
			logsDataGridView.Enabled = !isExportingState;

			if (isExportingState && !string.IsNullOrEmpty(statusText))
				toolStripStatusStatusLabel.Text = statusText;
			else if (!isExportingState)
				toolStripStatusStatusLabel.Text = string.Empty;
		}

		/// <summary>
		/// A negative value hides and resets the bar and clears the label. Any other value shows
		/// it. For example, 42 sets the bar to 42 and formats 42 into the label with
		/// TrackLog_ProgressLabelFormat.
		/// </summary>
		private void ReportProgress(int progressPercentage)
		{
			if (progressPercentage < 0)
			{
				if (toolStripProgressBar.ProgressBar != null)
				{
					toolStripProgressBar.Value = 0;
					toolStripProgressBar.Visible = false;
					progressStatusLabel.Visible = false;
				}
				progressStatusLabel.Text = string.Empty;
			}
			else
			{
				if (toolStripProgressBar.ProgressBar != null)
				{
					toolStripProgressBar.Visible = true;
					progressStatusLabel.Visible = true;
					toolStripProgressBar.Value = progressPercentage;
				}
				progressStatusLabel.Text = string.Format(CultureInfo.InvariantCulture, Resources.TrackLog_ProgressLabelFormat, progressPercentage);
			}
		}

		/// <summary>
		/// Waiting mode shows a marquee bar, used while the device sends entries without a
		/// percentage. Leaving it returns the bar to continuous, value 0 and hidden, and hides the
		/// status label.
		/// </summary>
		private void ProgressReportWaitingState(bool waitingState, string statusText)
		{
			progressStatusLabel.Text = string.Empty;
			if (waitingState)
			{
				toolStripProgressBar.Visible = true;
				toolStripProgressBar.Style = ProgressBarStyle.Marquee;
			}
			else
			{
				toolStripProgressBar.Visible = false;
				toolStripProgressBar.Style = ProgressBarStyle.Continuous;
				toolStripProgressBar.Value = 0;
			}
			if (waitingState && !string.IsNullOrEmpty(statusText))
			{
				toolStripStatusStatusLabel.Visible = true;
				toolStripStatusStatusLabel.Text = statusText;
			}
			else if (!waitingState)
			{
				toolStripStatusStatusLabel.Visible = false;
				toolStripStatusStatusLabel.Text = string.Empty;
			}
		}

		/// <summary>
		/// Shows how many GPS entries have arrived so far. The serial port's progress event can be
		/// raised off the UI thread, so the update is posted with BeginInvoke when required.
		/// </summary>
		private void ProgressReportTrackReading(int gpsEntryCount)
		{
			MethodInvoker invoker = new MethodInvoker(delegate ()
			{
				infoStatusLabel.Text = string.Format(CultureInfo.InvariantCulture, Resources.TrackLog_ProgressChanged, gpsEntryCount);
				infoStatusLabel.Visible = true;
			});
			if (InvokeRequired)
				BeginInvoke(invoker);
			else
				invoker();
		}

		/// <summary>
		/// Requires a connected device. It locks the form without the loading panel, clears the
		/// shown entries and starts a marquee with a status text chosen by log type. Other log
		/// types get no text.
		/// </summary>
		private void ReadSerialPortLog(LogType logType)
		{
			if (!_serialPort.IsConnected)
			{
				RtlAwareMessageBox.Show(this, Resources.TrackLog_PlsConnectDevice, Resources.DeviceNotFoundLabel, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			string statusText = null;
			if (logType == LogType.EventPoints)
				statusText = Resources.TrackLog_ReadingEventPoints;
			else if (logType == LogType.PeriodicalPoints)
				statusText = Resources.TrackLog_ReadingPeriodicalPoints;
			else if (logType == LogType.AlarmPoints)
				statusText = Resources.TrackLog_ReadingAlarmPoints;
			SetLoadingState(true, false, null, false, true);
			ProgressReportWaitingState(true, statusText);
			Application.DoEvents();
			// The new Guid is stored in the argument expression before ReadTrackLogAsync runs, so
			// HasExecutingOperations is already true when the read begins.
			// SerialPort_TrackLogReceived handles the result.
			_serialPort.ReadTrackLogAsync((int)logType, _serialPortReaderTaskId = Guid.NewGuid());
		}

		/// <summary>
		/// Deletes a log on the connected device after confirmation. The deletions run
		/// synchronously on the UI thread, with DoEvents between calls so the form keeps
		/// repainting.
		/// </summary>
		private void ClearSerialPortLog(LogType logType)
		{
			if (!_serialPort.IsConnected)
			{
				RtlAwareMessageBox.Show(this, Resources.TrackLog_PlsConnectDevice, Resources.DeviceNotFoundLabel, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			DialogResult confirmation = RtlAwareMessageBox.Show(this, Resources.TrackLog_ConfirmClearLogs, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (confirmation == DialogResult.No)
				return;
			// For AllPoints the three results are combined with |, and success is reported only
			// when the combined value equals OpCompletionStatus.Done.
			OpCompletionStatus status = OpCompletionStatus.Done;
			SetLoadingState(true, false, null, false, true);
			if (logType == LogType.AllPoints)
			{
				status = _serialPort.DeleteTrackLog((Int32)LogType.EventPoints);
				Application.DoEvents();
				status |= _serialPort.DeleteTrackLog((Int32)LogType.PeriodicalPoints);
				Application.DoEvents();
				status |= _serialPort.DeleteTrackLog((Int32)LogType.AlarmPoints);
				Application.DoEvents();
			}
			else
			{
				status = _serialPort.DeleteTrackLog((Int32)logType);
				Application.DoEvents();
			}
			SetLoadingState(false, false, null, false, false);
			if (status == OpCompletionStatus.Done)
				RtlAwareMessageBox.Show(this, Resources.TrackLog_Done, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				RtlAwareMessageBox.Show(this, Resources.TrackLog_ErrorWhileClearingLogs, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// The creation time comes from the log marked as selected, or the current time when none
		/// is marked. localTime chooses the CreatedLocalTime or Created column and converts the
		/// list's date range with ToLocalDateTime. The IMEI is taken from the current profile row,
		/// or left empty when there is none.
		/// </summary>
		private TrackLogHeader BuildTrackLogHeader(int locations, bool localTime)
		{
			DateTime createdLocalTime = DateTime.Now;
			int rowIdx = _internalLogBindingSource.Find("LogId", _internalLogBindingSource.SelectedLogId);
			if (rowIdx != -1)
			{
				DataRowView current = (DataRowView)_internalLogBindingSource[rowIdx];
				if (localTime)
					createdLocalTime = Convert.ToDateTime(current["CreatedLocalTime"], DateTimeFormatInfo.InvariantInfo);
				else
					createdLocalTime = Convert.ToDateTime(current["Created"], DateTimeFormatInfo.InvariantInfo);
			}

			string imei = string.Empty;
			DataRowView profileDataRow = _profileBindingSource.Current as DataRowView;
			if (profileDataRow != null)
			{
				imei = Convert.ToString(profileDataRow["Imei"], CultureInfo.InvariantCulture);
			}

			TrackLogHeader header = null;
			if (localTime)
			{
				header = new TrackLogHeader(imei, createdLocalTime, Converter.ToLocalDateTime(_listControler.ListMinDateTime), Converter.ToLocalDateTime(_listControler.ListMaxDateTime), locations);
			}
			else
			{
				header = new TrackLogHeader(imei, createdLocalTime, _listControler.ListMinDateTime, _listControler.ListMaxDateTime, locations);
			}
			return header;
		}

		/// <summary>
		/// Skipped while the combo box is disabled, that is during loading or exporting. The first
		/// call creates the profile binding source and binds the combo box to it. Later calls only
		/// reload the list.
		/// </summary>
		private void RefreshProfileComboBox()
		{
			if (profileComboBox.Enabled)
			{
				if (_profileBindingSource == null)
				{
					_profileBindingSource = new ProfileBindingSource();
					_profileBindingSource.CurrentChanged += new EventHandler(ProfileBindingSource_CurrentChanged);
					profileComboBox.DisplayMember = "Name";
					profileComboBox.ValueMember = "ProfileId";
					profileComboBox.DataSource = _profileBindingSource;
				}
				else
				{
					// The ProfileBindingSource CurrentChanged event should trigger 
					// InternalLogBindingSource.ApplyProfileFilter method.
					_profileBindingSource.RefreshList();
				}
			}
		}

		/// <summary>
		/// When the binding source isn't at position 0, the configuration's current profile is
		/// reselected in the combo box. Any exception from that, for example when there is no
		/// current profile, is swallowed. The log list is then filtered by the row the binding
		/// source now points at.
		/// </summary>
		private void ProfileBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			Int32 profileId = -1;

			Profile current = ConfigManager.Instance.CurrentProfile;
			if (_profileBindingSource.Position != 0)
			{
				try
				{
					profileComboBox.SelectedValue = current.Id;
				}
				catch { profileId = -1; }
			}

			// The id is read from the binding source's row (the combo box shows the same row; under
			// Mono its index can still point into the old list). With no row, the filter receives -1.
			DataRowView row = _profileBindingSource.Current as DataRowView;
			if (row != null)
			{
				profileId = Convert.ToInt32(row["ProfileId"], NumberFormatInfo.InvariantInfo);
			}
			_internalLogBindingSource.ApplyProfileFilter(profileId);
		}

		/// <summary>
		/// Skipped while the log grid is disabled. The first call builds the log binding source for
		/// the profile selected in the combo box, or -1 when none is selected, and binds the grid.
		/// Later calls reload the list.
		/// </summary>
		private void RefreshLogGrid()
		{
			if (logsDataGridView.Enabled)
			{
				Int32 profileId = -1;
				if (profileComboBox.SelectedValue != null)
				{
					profileId = Convert.ToInt32(profileComboBox.SelectedValue, NumberFormatInfo.InvariantInfo);
				}

				if (_internalLogBindingSource == null)
				{
					_internalLogBindingSource = new InternalLogBindingSource(profileId);
					_internalLogBindingSource.SaveLogProgressChanged += new ProgressChangedEventHandler(InternalLogBindingSource_SaveLogProgressChanged);

					logsDataGridView.DataSource = _internalLogBindingSource;
				}
				else
				{
					_internalLogBindingSource.RefreshList();
				}
			}
		}

		/// <summary>
		/// Each cancel helper asks its component to cancel by task id and clears the id at once.
		/// HasExecutingOperations is false from then on, even before the component reports that it
		/// has stopped.
		/// </summary>
		private void CancelTrackLogReader()
		{
			if (_serialPortReaderTaskId != Guid.Empty)
			{
				_serialPort.CancelTrackLogAsync(_serialPortReaderTaskId);
				_serialPortReaderTaskId = Guid.Empty;
			}
		}

		private void CancelTrackFileReader()
		{
			if (_trackFileReaderTaskId != Guid.Empty)
			{
				_trackFileReader.CancelAsync(_trackFileReaderTaskId);
				_trackFileReaderTaskId = Guid.Empty;
			}
		}

		private void CancelTrackLogWriter()
		{
			if (_trackLogWriterTaskId != Guid.Empty)
			{
				_trackLogWriter.CancelWriteTrackLogAsync(_trackLogWriterTaskId);
				_trackLogWriterTaskId = Guid.Empty;
			}
		}

		private void CancelTrackLogCsvWriter()
		{
			if (_trackLogCsvWriterTaskId != Guid.Empty)
			{
				_trackLogCsvWriter.CancelWriteTrackLogAsync(_trackLogCsvWriterTaskId);
				_trackLogCsvWriterTaskId = Guid.Empty;
			}
		}

		private void CancelTrackLogKmlWriter()
		{
			if (_trackLogKmlWriterTaskId != Guid.Empty)
			{
				_trackLogKmlWriter.CancelWriteTrackLogAsync(_trackLogKmlWriterTaskId);
				_trackLogKmlWriterTaskId = Guid.Empty;
			}
		}

		/// <summary>
		/// Cancels every operation that holds a task id. The stored-log read has no id and isn't
		/// included.
		/// </summary>
		private void CancelExecutingOperations()
		{
			CancelTrackLogReader();
			CancelTrackFileReader();
			CancelTrackLogWriter();
			CancelTrackLogCsvWriter();
			CancelTrackLogKmlWriter();

		}

		private bool HasExecutingOperations
		{
			get { return (_serialPortReaderTaskId != Guid.Empty || _trackFileReaderTaskId != Guid.Empty || _trackLogWriterTaskId != Guid.Empty || _trackLogCsvWriterTaskId != Guid.Empty || _trackLogKmlWriterTaskId != Guid.Empty); }
		}

		/// <summary>
		/// Rebinds the date column to local or UTC time. With a filter active, the filter is
		/// applied again so the picker values are read in the new time base. Without one, the
		/// pickers are reset to the list's range. Before the first load only the rebinding happens.
		/// </summary>
		private void CheckLocalTimeCheckbox()
		{
			if (localTimeToolStripCheckBox.Checked)
			{
				dataGridView.Columns["EntryDate"].DataPropertyName = LOCALDATE_PROPERTY;
			}
			else
			{
				dataGridView.Columns["EntryDate"].DataPropertyName = DATE_PROPERTY;
			}

			if (_listControler != null)
			{
				if (_listControler.IsFiltered)
				{
					ApplyFilterToolStripButton_Click(this, EventArgs.Empty);
				}
				else
				{
					SetDateTimeControlValues();
				}
			}
		}

		/// <summary>
		/// Reloads the profile list while keeping the selection. profileIndex holds a profile id,
		/// not a list index, and stays -1 when there is no current profile. The marked log id is
		/// read before the refresh and written back after it.
		/// </summary>
		private void RefreshProfileLogList()
		{
			// it keeps the original values
			Int32 profileIndex = -1;
			if (_profileBindingSource != null)
			{
				if (_profileBindingSource.Position != -1 && _profileBindingSource.Current != null)
				{
					if (ConfigManager.Instance.CurrentProfile != null)
					{
						profileIndex = ConfigManager.Instance.CurrentProfile.Id;
					}
				}
			}
			Int32 logId = _internalLogBindingSource.SelectedLogId;

			_profileBindingSource.RefreshList();

			profileComboBox.SelectedValue = profileIndex;

			_internalLogBindingSource.SelectedLogId = logId;
		}

		/// <summary>
		/// Copies the list's first and last entry times into the date and time pickers, in local
		/// time when the check box is set. Each date and time picker pair receives the same
		/// DateTime, and ApplyFilterToolStripButton_Click later takes the date from one and the
		/// time from the other.
		/// </summary>
		private void SetDateTimeControlValues()
		{
			DateTime listMinDate = localTimeToolStripCheckBox.Checked ? Converter.ToLocalDateTime(_listControler.ListMinDateTime) : _listControler.ListMinDateTime;
			DateTime listMaxDate = localTimeToolStripCheckBox.Checked ? Converter.ToLocalDateTime(_listControler.ListMaxDateTime) : _listControler.ListMaxDateTime;

			// A bound is copied only when it lies strictly inside the limits of both pickers.
			// MinValue and MaxValue, the defaults before a list exists, pass through
			// ToLocalDateTime unchanged and are skipped here.
			if (listMinDate > fromDateToolStripPicker.DateTimePickerControl.MinDate && listMinDate < fromDateToolStripPicker.DateTimePickerControl.MaxDate
				 && listMinDate > fromTimeToolStripPicker.DateTimePickerControl.MinDate && listMinDate < fromTimeToolStripPicker.DateTimePickerControl.MaxDate)
			{
				fromDateToolStripPicker.Value = listMinDate;
				fromTimeToolStripPicker.Value = listMinDate;
			}
			if (listMaxDate > toDateToolStripPicker.DateTimePickerControl.MinDate && listMaxDate < toDateToolStripPicker.DateTimePickerControl.MaxDate
				 && listMaxDate > toTimeToolStripPicker.DateTimePickerControl.MinDate && listMaxDate < toTimeToolStripPicker.DateTimePickerControl.MaxDate)
			{
				toDateToolStripPicker.Value = listMaxDate;
				toTimeToolStripPicker.Value = listMaxDate;
			}
		}

		/// <summary>
		/// While filtered, the label shows the visible row count and the total row count, for
		/// example 120 of 500. Otherwise it shows only the count.
		/// </summary>
		private void SetInfoLabel()
		{
			if (_listControler.IsFiltered)
			{
				infoStatusLabel.Text = string.Format(CultureInfo.InvariantCulture, Resources.TrackLog_FilteredTrackStatusLabel, _listControler.ListBindingSource.Count, _listControler.DataTable.Rows.Count);
			}
			else
			{
				infoStatusLabel.Text = string.Format(CultureInfo.InvariantCulture, Resources.TrackLog_TrackStatusLabel, _listControler.ListBindingSource.Count);
			}
		}

		/// <summary>
		/// Subscribes to the main form's closing so that the temporary KML files are deleted when
		/// the application closes.
		/// </summary>
		private void LogsForm_Load(object sender, EventArgs e)
		{
			MainForm.Default.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
		}

		/// <summary>
		/// Saves the collapsed state of the log list panel only when the close goes ahead.
		/// </summary>
		private void LogsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (ConfirmCloseForm())
			{
				AppConfig.Default.LogsFormPanelCollapsed = splitContainer.Panel1Collapsed;
				e.Cancel = false;
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Each time the form is shown, it reloads the profile and log lists, selects the main
		/// form's profile, creates the list controller once, and starts with an empty entry grid
		/// and no marked log.
		/// </summary>
		private void LogsForm_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				RefreshProfileComboBox();
				RefreshLogGrid();

				Profile profile = MainForm.Default.SelectedProfile;
				if (profile != null)
				{
					profileComboBox.SelectedValue = profile.Id;
				}
				if (_listControler == null)
				{
					_listControler = new LogEntryListControler();
					_listControler.ListCreated += new EventHandler(LogEntryListControler_ListCreated);
				}

				_internalLogBindingSource.ClearSelection();
				dataGridView.DataSource = null;

				// The saved collapse state and the toggle button are set together so the button's
				// check mark matches the panel.
				splitContainer.Panel1Collapsed = AppConfig.Default.LogsFormPanelCollapsed;
				toolStripButton1.Checked = !AppConfig.Default.LogsFormPanelCollapsed;
			}
		}

		/// <summary>
		/// Does nothing when another handler has already cancelled the close. A file that can't be
		/// deleted is logged, and the loop goes on with the next file.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.Cancel) return;

			foreach (string fileName in _tempKmlFileNameList)
			{
				try
				{
					if (File.Exists(fileName))
					{
						File.Delete(fileName);
					}
				}
				catch (Exception err)
				{
					_logger.Error("Deleting temporary generating KML file", err);
				}
			}
		}

		/// <summary>
		/// Fired during the synchronous SaveLog call on the UI thread. At 100 the bar is hidden
		/// again, and DoEvents lets each step repaint.
		/// </summary>
		private void InternalLogBindingSource_SaveLogProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			ReportProgress(e.ProgressPercentage);
			if (e.ProgressPercentage == 100)
			{
				ReportProgress(-1);
			}
			Application.DoEvents();
		}

		/// <summary>
		/// SetVisibleColumn runs on the thread that raised ListCreated. The binding, unlock, picker
		/// update and info label then run on the UI thread through a blocking Invoke.
		/// </summary>
		private void LogEntryListControler_ListCreated(object sender, EventArgs e)
		{
			SetVisibleColumn();

			Invoke(new MethodInvoker(delegate
			{
				SetLoadingState(false, false, null, false, false);
				dataGridView.DataSource = _listControler.ListBindingSource;
				SetDateTimeControlValues();
				SetInfoLabel();
			}));
		}

		/// <summary>
		/// Decides column visibility from the loaded data by summing each field over every row. A
		/// column is shown only when its sum is positive, nonzero for latitude and longitude. Text
		/// fields count their string length, and USB is shown when any row is true. For example,
		/// all speeds being 0 hides EntrySpeed.
		/// </summary>
		private void SetVisibleColumn()
		{
			Double latitud = 0, longitud = 0;
			Int32 cellId = 0, operatorCode = 0, signalQuality = 0, altitud = 0, speed = 0, satellites = 0, angulo = 0;
			Int32 hdop = 0, vdop = 0, pdop = 0;
			Int32 batery = 0, live = 0;
			Boolean USB = false;
			// Lat, Long, HDOP, VDOP and PDOP are unboxed as Double, so the table must hold doubles
			// in those columns. NaN values are skipped.
			for (int i = 0; i < _listControler.DataTable.Rows.Count; i++)
			{
				if (Double.IsNaN((Double)_listControler.DataTable.Rows[i]["Lat"]) == false)
					latitud += Convert.ToDouble(_listControler.DataTable.Rows[i]["Lat"]);
				if (Double.IsNaN((Double)_listControler.DataTable.Rows[i]["Long"]) == false)
					longitud += Convert.ToDouble(_listControler.DataTable.Rows[i]["Long"]);

				cellId += _listControler.DataTable.Rows[i]["CellId"].ToString().Length;
				operatorCode += _listControler.DataTable.Rows[i]["OperatorCode"].ToString().Length;
				signalQuality += Convert.ToInt32(_listControler.DataTable.Rows[i]["SignalQuality"]);
				altitud += Convert.ToInt32(_listControler.DataTable.Rows[i]["Alt"]);
				speed += Convert.ToInt32(_listControler.DataTable.Rows[i]["Speed"]);
				satellites += Convert.ToInt32(_listControler.DataTable.Rows[i]["Satellites"]);
				angulo += Convert.ToInt32(_listControler.DataTable.Rows[i]["Angle"]);
				if (Double.IsNaN((Double)_listControler.DataTable.Rows[i]["HDOP"]) == false)
					hdop += Convert.ToInt32(_listControler.DataTable.Rows[i]["HDOP"]);
				if (Double.IsNaN((Double)_listControler.DataTable.Rows[i]["VDOP"]) == false)
					vdop += Convert.ToInt32(_listControler.DataTable.Rows[i]["VDOP"]);
				if (Double.IsNaN((Double)_listControler.DataTable.Rows[i]["PDOP"]) == false)
					pdop += Convert.ToInt32(_listControler.DataTable.Rows[i]["PDOP"]);
				batery += Convert.ToInt32(_listControler.DataTable.Rows[i]["Battery"]);
				live += Convert.ToInt32(_listControler.DataTable.Rows[i]["Live"]);
				USB = USB || Convert.ToBoolean(_listControler.DataTable.Rows[i]["USB"]);
			}
			// These settings override the visibility that ReInitializeGridColumns set for the same
			// three columns.
			dataGridView.Columns["EntryCellId"].Visible = cellId > 0;
			dataGridView.Columns["EntryOpCode"].Visible = operatorCode > 0;
			dataGridView.Columns["EntrySignalQuality"].Visible = signalQuality > 0;

			dataGridView.Columns["EntryLatitude"].Visible = latitud != 0;
			dataGridView.Columns["EntryLongitude"].Visible = longitud != 0;
			dataGridView.Columns["EntryAltitude"].Visible = altitud > 0;
			dataGridView.Columns["EntrySpeed"].Visible = speed > 0;
			dataGridView.Columns["EntrySatellites"].Visible = satellites > 0;
			dataGridView.Columns["EntryAngle"].Visible = angulo > 0;
			dataGridView.Columns["EntryHDOP"].Visible = hdop > 0;
			dataGridView.Columns["EntryVDOP"].Visible = vdop > 0;
			dataGridView.Columns["EntryPDOP"].Visible = pdop > 0;
			dataGridView.Columns["EntryBattery"].Visible = batery > 0;
			dataGridView.Columns["EntryLive"].Visible = live > 0;
			dataGridView.Columns["EntryUSB"].Visible = USB;

			// Walks the columns in collection order, so generated IO columns are included with
			// their ExtraData property name.
			headerCsvFile.Clear();
			foreach (DataGridViewColumn column in dataGridView.Columns)
			{
				if (column.Visible)
					headerCsvFile.Add(column.DataPropertyName);
			}
		}

		/// <summary>
		/// Builds the two bounds from the picker pairs and applies the date and distance filter.
		/// </summary>
		private void ApplyFilterToolStripButton_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			DateTime datePart = fromDateToolStripPicker.Value;
			DateTime timePart = fromTimeToolStripPicker.Value;
			// The date part with its time of day removed, plus the time picker's time of day. For
			// example, day D at 09:15 and a time picker at 14:30 give day D at 14:30.
			DateTime fromDateTime = datePart.Subtract(datePart.TimeOfDay).Add(timePart.TimeOfDay);

			datePart = toDateToolStripPicker.Value;
			timePart = toTimeToolStripPicker.Value;
			DateTime toDateTime = datePart.Subtract(datePart.TimeOfDay).Add(timePart.TimeOfDay);

			_listControler.ApplyFilter(fromDateTime, toDateTime, (int)minDistNumericUpDown.Value, localTimeToolStripCheckBox.Checked);
			SetInfoLabel();
			Cursor = Cursors.Default;
			resetFilterToolStripButton.Enabled = true;
			// Records whether saving was already disabled before filtering. Saving is then allowed
			// only when rows remain visible and a profile id is available.
			logSavedBeforeFiltering = !saveToolStripButton1.Enabled;
			saveToolStripButton1.Enabled = false;
			int profileId = GetProfileId();
			if (dataGridView.RowCount > 0 && profileId != -1)
				saveToolStripButton1.Enabled = true;
		}

		/// <summary>
		/// Shows all entries again and returns the save button to the state recorded when the
		/// filter was applied.
		/// </summary>
		private void ResetFilterToolStripButton_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			_listControler.ResetFilter();
			SetInfoLabel();
			Cursor = Cursors.Default;
			resetFilterToolStripButton.Enabled = false;
			saveToolStripButton1.Enabled = !logSavedBeforeFiltering;
		}

		/// <summary>
		/// Rejects an empty log name and puts the old value back into the editing cell.
		/// </summary>
		private void logsDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{

			if (e.FormattedValue == null || String.IsNullOrEmpty(e.FormattedValue.ToString()))
			{
				e.Cancel = true;
				logsDataGridView.RefreshEdit();
			}
		}
		/// <summary>
		/// Deleting with the keyboard goes ahead only after the user confirms.
		/// </summary>
		private void logsDataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			if (logsDataGridView.SelectedRows.Count == 0)
				return;
			if (!ConfirmDeleteLog())
				e.Cancel = true;
		}

		/// <summary>
		/// A double-click on the header row has row index -1 and is ignored. Any other row loads
		/// that log's entries.
		/// </summary>
		private void logsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex == -1)
				return;
			DisplayCurrentLogEntries();
		}

		/// <summary>
		/// Handles a single right-click on a data cell. Selecting the cell selects its whole row,
		/// because the grid uses full-row selection.
		/// </summary>
		private void logsDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.Button == MouseButtons.Right && e.Clicks == 1)
			{
				logsDataGridView[e.ColumnIndex, e.RowIndex].Selected = true;
				Rectangle rectContextMenu = logsDataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
				// e.X and e.Y are relative to the cell, so the cell's display rectangle is added
				// to place the menu at the pointer.
				logContextMenuStrip.Show((Control)sender, rectContextMenu.Left + e.X, rectContextMenu.Top + e.Y);
			}
		}

		/// <summary>
		/// Selected rows use gray while the grid is disabled. The log whose entries are shown gets
		/// its own back colour. A DBNull Selected value counts as not selected.
		/// </summary>
		private void logsDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Si el Grid está inactivo cambiamos el BackColor de la selección
			if (logsDataGridView.Enabled)
			{
				e.CellStyle.SelectionBackColor = ENABLED_GRID_SELECTION_BGCOLOR;
			}
			else
			{
				e.CellStyle.SelectionBackColor = DISABLED_GRID_SELECTION_BGCOLOR;
			}
			object selectedValue = ((DataRowView)_internalLogBindingSource[e.RowIndex])["Selected"];
			bool selected = selectedValue != System.DBNull.Value && Convert.ToBoolean(selectedValue, NumberFormatInfo.InvariantInfo);
			if (selected)
			{
				e.CellStyle.BackColor = SELECTED_GRID_ROW_BGCOLOR;
			}
			else
			{
				e.CellStyle.BackColor = DEFAULT_GRID_ROW_BGCOLOR;
			}
		}

		/// <summary>
		/// Applies all display rules of the entry grid, in this order: selection colour, speed
		/// colour, DOP rounding, CellId hex text, date text and IO pair values.
		/// </summary>
		private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Si el Grid está inactivo cambiamos el BackColor de la selección
			if (dataGridView.Enabled)
			{
				e.CellStyle.SelectionBackColor = ENABLED_GRID_SELECTION_BGCOLOR;
			}
			else
			{
				e.CellStyle.SelectionBackColor = DISABLED_GRID_SELECTION_BGCOLOR;
			}

			// Colorear Speed en Grid
			if (_colorizeTrackGrid)
			{
				// The row is read through ListBindingSource at the grid's row index, which matches
				// because the grid is bound to that source.
				DataRowView row = (DataRowView)_listControler.ListBindingSource[e.RowIndex];
				int speed = Convert.ToInt32(row["Speed"], NumberFormatInfo.InvariantInfo);
				Symbol symbol = TrackLogConverter.SpeedSymbol(speed);
				if (symbol == Symbol.arrow1green || symbol == Symbol.arrow2green)
				{
					e.CellStyle.BackColor = COLORIZE_GREEN;
				}
				else if (symbol == Symbol.arrow1yellow || symbol == Symbol.arrow2yellow)
				{
					e.CellStyle.BackColor = COLORIZE_YELLOW;
				}
				else if (symbol == Symbol.arrow1red || symbol == Symbol.arrow2red)
				{
					e.CellStyle.BackColor = COLORIZE_RED;
				}
			}

			// Limpiar Columnas en Grid
			String colName = dataGridView.Columns[e.ColumnIndex].Name;
			// Redondear HDOP, VDOP y PDOP a un decimal
			if (colName == "EntryHDOP" || colName == "EntryVDOP" || colName == "EntryPDOP")
			{
				// The value is parsed with the current culture and rounded to one decimal. For
				// example, 1.46 is shown as 1.5. Text that doesn't parse is left as it is.
				double number = Double.NaN;
				if (Double.TryParse(e.Value.ToString(), NumberStyles.Float, NumberFormatInfo.CurrentInfo, out number))
				{
					double valueDouble = Math.Round(number, 1);
					e.Value = Convert.ToString(valueDouble);
					e.FormattingApplied = true;
				}
			}

			if (colName == "EntryCellId")
			{
				if (!(e.Value == DBNull.Value))
				{
					// Each space-separated number is shown as four hex digits, and a part that
					// doesn't parse becomes 0000. For example, "4660 22136" becomes "1234 5678".
					// Only values with exactly two parts are replaced, but FormattingApplied is
					// set in either case.
					String[] hexParts = Array.ConvertAll<string, string>(e.Value.ToString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), new Converter<string, string>(delegate (string str) {
						UInt16 val = 0;
						UInt16.TryParse(str, out val);
						return val.ToString("X4");
					}));
					if (hexParts.Length == 2)
						e.Value = hexParts[0] + " " + hexParts[1];
					e.FormattingApplied = true;
				}
			}

			if (colName == "EntryDate")
			{
				if (!(e.Value == DBNull.Value))
				{
					e.Value = ((DateTime)e.Value).ToString("yyyy-MM-dd HH:mm:ss");
					e.FormattingApplied = true;
				}
			}
			// IO pairs: Column.Name="ID_xxx" where xxx = ID value
			if (Char.IsNumber(colName, 3))
			{
				// Designer column names all have a letter at index 3, so only the generated
				// "ID_<n>" columns get here. The id is the text after "ID_".
				Int32 id = Int32.Parse(colName.Substring(3));

				// Get value
				if (e.Value != null)
				{
					// Each generated column is bound to the whole ExtraData string and shows the
					// value of its own id. For example, with "1:5;12:-3;" column ID_12 shows "-3".
					// A row without that id shows Resources.NoneData.
					String[] IOPairsArray = e.Value.ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

					foreach (string IOPair in IOPairsArray)
					{
						String[] IOPairArray = IOPair.Split(new char[] { ':' });

						if (Convert.ToInt32(IOPairArray[0]) == id)
						{
							e.Value = IOPairArray[1];
							e.FormattingApplied = true;
							return;
						}
					}

					e.Value = Resources.NoneData;
					e.FormattingApplied = true;
				}
			}
		}

		/// <summary>
		/// Exporting the selected entries to KML is possible only while at least one entry row is
		/// selected.
		/// </summary>
		private void dataGridView_SelectionChanged(object sender, EventArgs e)
		{
			exportSelectedToKMLFileToolStripMenuItem.Enabled = dataGridView.SelectedRows.Count != 0;

		}

		private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		/// <summary>
		/// Does nothing when no entries are listed. The chosen folder is remembered for later
		/// dialogs. Track log files are written in UTC, since the header is built with localTime
		/// set to false and the UTC converter is used.
		/// </summary>
		private void exportToTrackLogFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_listControler.ListBindingSource == null || _listControler.ListBindingSource.Count == 0) return;

			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.InitialDirectory = CommonConfig.Instance.TrackLogsDirectory;
				saveFileDialog.Filter = Resources.TrackLog_TrackLogFileFilter;
				DialogResult result = saveFileDialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					CommonConfig.Instance.TrackLogsDirectory = Path.GetDirectoryName(saveFileDialog.FileName);

					SetExportingState(true, Resources.TrackLog_WritingTrackLogFile);
					_trackLogWriter.WriteTrackLogAsync(BuildTrackLogHeader(_listControler.ListBindingSource.Count, false), _listControler.ListBindingSource, Converter.ObjectToLogEntry, saveFileDialog.FileName, _trackLogWriterTaskId = Guid.NewGuid());
				}
			}
		}

		/// <summary>
		/// The task id is cleared and the form unlocked before any message, so the form is usable
		/// again whether the write succeeded, failed or was cancelled. A cancelled write shows
		/// nothing.
		/// </summary>
		private void TrackLogWriter_TrackLogWriten(object sender, AsyncCompletedEventArgs e)
		{
			_trackLogWriterTaskId = Guid.Empty;
			SetExportingState(false, null);
			ReportProgress(-1);
			if (e.Error != null)
			{
				RtlAwareMessageBox.Show(this, e.Error.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			else if (e.Cancelled)
			{
				return;
			}
			RtlAwareMessageBox.Show(this, Resources.TrackLog_Done, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Writer progress handlers forward the percentage to the status bar.
		/// </summary>
		private void TrackLogWriter_ProgressChanged(ProgressChangedEventArgs e)
		{
			ReportProgress(e.ProgressPercentage);
		}

		/// <summary>
		/// Uses the local time setting for both the header and the entry converter. headerCsvFile
		/// limits the output to the visible columns.
		/// </summary>
		private void exportToCSVFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_listControler.ListBindingSource == null || _listControler.ListBindingSource.Count == 0) return;

			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.InitialDirectory = CommonConfig.Instance.TrackLogsDirectory;
				saveFileDialog.Filter = Resources.TrackLog_CSVFileFilter;
				DialogResult result = saveFileDialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					CommonConfig.Instance.TrackLogsDirectory = Path.GetDirectoryName(saveFileDialog.FileName);

					SetExportingState(true, Resources.TrackLog_WritingCSVFile);
					_trackLogCsvWriter.WriteTrackLogAsync(BuildTrackLogHeader(_listControler.ListBindingSource.Count, localTimeToolStripCheckBox.Checked), _listControler.ListBindingSource, Converter.GetPreferedConverter(localTimeToolStripCheckBox.Checked), saveFileDialog.FileName, _trackLogCsvWriterTaskId = Guid.NewGuid(), headerCsvFile);
				}
			}
		}

		private void TrackLogCsvWriter_TrackLogWriten(object sender, AsyncCompletedEventArgs e)
		{
			_trackLogCsvWriterTaskId = Guid.Empty;
			SetExportingState(false, null);
			ReportProgress(-1);
			if (e.Error != null)
			{
				RtlAwareMessageBox.Show(this, e.Error.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			else if (e.Cancelled)
			{
				return;
			}
			RtlAwareMessageBox.Show(this, Resources.TrackLog_Done, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void TrackLogCsvWriter_ProgressChanged(ProgressChangedEventArgs e)
		{
			ReportProgress(e.ProgressPercentage);
		}

		/// <summary>
		/// Writes every entry visible through the binding source to a chosen KML file.
		/// </summary>
		private void exportToKMLFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_listControler.ListBindingSource == null || _listControler.ListBindingSource.Count == 0) return;
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.InitialDirectory = CommonConfig.Instance.TrackLogsDirectory;
				saveFileDialog.Filter = Resources.TrackLog_KMLFileFilter;
				DialogResult result = saveFileDialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					CommonConfig.Instance.TrackLogsDirectory = Path.GetDirectoryName(saveFileDialog.FileName);

					SetExportingState(true, Resources.TrackLog_WritingKMLFile);
					_trackLogKmlWriter.WriteTrackLogAsync(BuildTrackLogHeader(_listControler.ListBindingSource.Count, localTimeToolStripCheckBox.Checked), _listControler.ListBindingSource, Converter.GetPreferedConverter(localTimeToolStripCheckBox.Checked), saveFileDialog.FileName, _trackLogKmlWriterTaskId = Guid.NewGuid());
				}
			}
		}
		/// <summary>
		/// Writes only the selected grid rows. The header's location count is the selection count,
		/// and the converter reads each DataGridViewRow's bound DataRowView.
		/// </summary>
		private void exportSelectedToKMLFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_listControler.ListBindingSource == null || _listControler.ListBindingSource.Count == 0) return;
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.InitialDirectory = CommonConfig.Instance.TrackLogsDirectory;
				saveFileDialog.Filter = Resources.TrackLog_KMLFileFilter;
				DialogResult result = saveFileDialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					CommonConfig.Instance.TrackLogsDirectory = Path.GetDirectoryName(saveFileDialog.FileName);

					SetExportingState(true, Resources.TrackLog_WritingKMLFile);
					_trackLogKmlWriter.WriteTrackLogAsync(BuildTrackLogHeader(dataGridView.SelectedRows.Count, localTimeToolStripCheckBox.Checked), dataGridView.SelectedRows, Converter.GetPreferedConverterForDGVRow(localTimeToolStripCheckBox.Checked), saveFileDialog.FileName, _trackLogKmlWriterTaskId = Guid.NewGuid());
				}
			}
		}

		/// <summary>
		/// Shared by the KML file exports and the temporary export of the split button.
		/// </summary>
		private void TrackLogKmlWriter_TrackLogWriten(object sender, AsyncCompletedEventArgs e)
		{
			_trackLogKmlWriterTaskId = Guid.Empty;
			SetExportingState(false, null);
			ReportProgress(-1);
			if (e.Error != null)
			{
				RtlAwareMessageBox.Show(this, e.Error.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			else if (e.Cancelled)
			{
				return;
			}
			// The flag is reset before opening, so a later export to a chosen file ends with the
			// done message. The file is added to the delete list before Process.Start, so it is
			// deleted even when opening fails.
			if (_openKmlFile)
			{
				_openKmlFile = false;
				_tempKmlFileNameList.Add(_tempKmlFileName);//It will be delete when Form is closing
				try
				{
					Process.Start(_tempKmlFileName);
				}
				catch (Exception ex)
				{
					// A Win32Exception from Process.Start gets a specific message about opening
					// the associated file. Any other error shows its own message.
					if (ex is System.ComponentModel.Win32Exception)
					{
						RtlAwareMessageBox.Show(this, Resources.TrackLog_ErrorOpeingAssocFile, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						RtlAwareMessageBox.Show(this, ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				RtlAwareMessageBox.Show(this, Resources.TrackLog_Done, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);

			}
		}

		private void TrackLogKmlWriter_ProgressChanged(ProgressChangedEventArgs e)
		{
			ReportProgress(e.ProgressPercentage);
		}

		/// <summary>
		/// The main part of the split button writes the visible entries to a temporary KML file and
		/// opens it when writing completes. It shows no save dialog and doesn't lock the form.
		/// </summary>
		private void exportToolStripSplitButton_ButtonClick(object sender, EventArgs e)
		{
			if (_listControler.ListBindingSource == null || _listControler.ListBindingSource.Count == 0) return;
			_openKmlFile = true;
			// A random name in the temporary folder; only this .kml file is written and later
			// deleted.
			_tempKmlFileName = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetRandomFileName(), ".kml"));
			_trackLogKmlWriter.WriteTrackLogAsync(BuildTrackLogHeader(_listControler.ListBindingSource.Count, localTimeToolStripCheckBox.Checked), _listControler.ListBindingSource, Converter.GetPreferedConverter(localTimeToolStripCheckBox.Checked), _tempKmlFileName, _trackLogKmlWriterTaskId = Guid.NewGuid());
		}

		private void displayToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DisplayCurrentLogEntries();
		}

		/// <summary>
		/// Does nothing without a selection or while a cell is already being edited. Otherwise it
		/// starts editing the current cell, and logsDataGridView_CellValidating rejects an empty
		/// name.
		/// </summary>
		private void renameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (logsDataGridView.SelectedRows.Count == 0)
				return;
			if (logsDataGridView.CurrentCell.IsInEditMode)
				return;

			logsDataGridView.BeginEdit(false);
		}

		/// <summary>
		/// Removes the current log from the binding source after confirmation. It is skipped while
		/// a cell is being edited.
		/// </summary>
		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (logsDataGridView.SelectedRows.Count == 0)
				return;
			if (logsDataGridView.CurrentCell.IsInEditMode)
				return;
			if (ConfirmDeleteLog())
				_internalLogBindingSource.RemoveCurrent();
		}

		/// <summary>
		/// Each change to the profile configuration reloads the profile list and keeps the
		/// selections.
		/// </summary>
		private void ConfigManager_ProfileRenamed(object sender, ProfileChangedEventArgs e)
		{
			RefreshProfileLogList();
		}

		private void ConfigManager_ProfileRemoved(object sender, ProfileChangedEventArgs e)
		{
			RefreshProfileLogList();
		}

		private void ConfigManager_ProfileCreated(object sender, ProfileChangedEventArgs e)
		{
			RefreshProfileLogList();
		}

		private void ConfigManager_ProfileChanged(object sender, ProfileChangedEventArgs e)
		{
			RefreshProfileLogList();
		}

		/// <summary>
		/// Lets other forms show a stored log's entries. The log must be in the current list: its
		/// position is found by id and its grid row is selected before the read starts.
		/// </summary>
		public void DisplayLogEntries(Int32 logId)
		{
			_internalLogBindingSource.SelectedLogId = logId;

			int position = _internalLogBindingSource.Find("LogId", logId);
			_internalLogBindingSource.Position = position;
			logsDataGridView.ClearSelection();
			logsDataGridView.Rows[_internalLogBindingSource.Position].Selected = true;

			DisplayCurrentLogEntries();
		}

		/// <summary>
		/// Collapses or expands the log list panel. The button's CheckOnClick state changes
		/// together with it.
		/// </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			splitContainer.Panel1Collapsed = !splitContainer.Panel1Collapsed;
		}

		/// <summary>
		/// Reads a track log file chosen by the user. Its completion is handled by
		/// TrackFileReader_Completed, and the status bar cancel button is shown only for this
		/// operation.
		/// </summary>
		private void openToolStripButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Multiselect = false;
				openFileDialog.InitialDirectory = CommonConfig.Instance.TrackLogsDirectory;
				openFileDialog.Filter = Resources.TrackLog_TrackLogFileFilter;
				DialogResult result = openFileDialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					CommonConfig.Instance.TrackLogsDirectory = Path.GetDirectoryName(openFileDialog.FileName);

					// DoEvents lets the closed dialog repaint away before the form is locked.
					Application.DoEvents();
					SetLoadingState(true, false, Resources.TrackLog_OpeningTrackLogFile, true, true);
					_trackFileReader.ReadAsync(openFileDialog.FileName, _trackFileReaderTaskId = Guid.NewGuid());
				}
			}

		}

		/// <summary>
		/// Returns -1 when the profile binding source has no current row. For real-time lists the
		/// configuration's current profile is used, otherwise the profile selected in the combo
		/// box.
		/// </summary>
		private int GetProfileId()
		{
			int profileId = -1;
			if (_profileBindingSource.Position != -1 && _profileBindingSource.Current != null)
			{
				if (_listControler.TrackLogSource == TrackLogSource.RealTime)
				{
					Profile current = ConfigManager.Instance.CurrentProfile;
					if (current != null)
					{
						profileId = current.Id;
					}
				}
				else
				{
					profileId = Convert.ToInt32(((DataRowView)_profileBindingSource.Current)["ProfileId"], NumberFormatInfo.InvariantInfo);
				}
			}
			return profileId;
		}

		/// <summary>
		/// Saves the entries shown in the grid as a new stored log of the chosen profile.
		/// </summary>
		private void saveToolStripButton1_Click(object sender, EventArgs e)
		{
			// Does nothing when no entries are loaded. Without a profile, saving is disabled until
			// a later load or profile selection enables it again.
			if (_listControler.DataTable == null || _listControler.DataTable.Rows.Count == 0) return;
			string logName;
			int profileId = -1;
			bool create;
			using (LogsNewForm logForm = new LogsNewForm())
			{
				profileId = GetProfileId();
				if (profileId == -1)
				{
					MessageBox.Show("You must create a Profile");
					saveToolStripButton1.Enabled = false;
					return;
				}
				logForm.AllowChangeProfile = false;
				logForm.ProfileId = profileId;
				// The proposed name is the list's first and last entry times, formatted in the
				// current culture.
				logForm.LogName = string.Format(CultureInfo.CurrentCulture, "{0} - {1}", _listControler.ListMinDateTime, _listControler.ListMaxDateTime);
				create = logForm.ShowDialog(this) == DialogResult.OK;
				logName = logForm.LogName;
				profileId = logForm.ProfileId;
			}

			if (create)
			{
				SetLoadingState(true, false, null, false, false);

				// Guardar solo los mostrados
				DataTable data = _listControler.DataTable.Clone();
				// Clone copies only the schema. Rows are taken through the binding source, so the
				// date filter applies, and rows excluded by the distance filter are skipped.
				for (Int32 i = 0; i < _listControler.ListBindingSource.Count; i++)
				{
					DataRowView row = _listControler.ListBindingSource[i] as DataRowView;
					if (Convert.ToBoolean(row["Included"])) data.ImportRow(row.Row);
				}
				// AcceptChanges marks the copied rows as unchanged before they are handed to
				// SaveLog.
				data.AcceptChanges();

				_logger.DebugFormat("LogEntryListControler contains {0} entries; saving {1} entries", _listControler.DataTable.Rows.Count, data.Rows.Count);

				Stopwatch watch = new Stopwatch();
				Int32 logId = 0;
				// SaveLog runs synchronously. An exception is logged and leaves logId at 0, which
				// leads to the error branch below.
				try
				{
					watch.Start();
					logId = _internalLogBindingSource.SaveLog(logName, profileId, data, _listControler.ListCreatedDateTime);
				}
				catch (Exception error)
				{
					_logger.Error("Error while saving log:", error);
				}
				finally
				{
					watch.Stop();
					_logger.DebugFormat("_internalLogBindingSource.SaveLog() took {0}", watch.Elapsed);
				}

				// A positive id means the log was stored. The list is reloaded for that profile,
				// the new log is marked and the profile is selected.
				if (logId > 0)
				{

					_internalLogBindingSource.RefreshList(profileId);
					_internalLogBindingSource.SelectedLogId = logId;
					saveToolStripButton1.Enabled = false;
					SetLoadingState(false, false, null, false, false);
					profileComboBox.SelectedValue = profileId;
				}
				else
				{
					// The list is unlocked and stays unsaved, so the save can be tried again.
					SetLoadingState(false, false, null, false, false);
					saveToolStripButton1.Enabled = true;
					RtlAwareMessageBox.Show(Resources.ErrorMessage, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void TrackFileReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			ReportProgress(e.ProgressPercentage);
		}

		/// <summary>
		/// The form is unlocked and the progress bar hidden before the result is checked. A
		/// cancelled read ends silently, because CancelTrackFileReader has already cleared the id.
		/// </summary>
		private void TrackFileReader_Completed(object sender, TrackLogReadingCompletedEventArgs e)
		{
			_trackFileReaderTaskId = Guid.Empty;
			SetLoadingState(false, false, null, false, true);
			ReportProgress(-1);
			if (e.Error != null)
			{
				RtlAwareMessageBox.Show(this, e.Error.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (e.Cancelled)
			{
				return;
			}
			else
			{
				applyFilterToolStripButton.Enabled = e.Data.Rows.Count > 0;

				_internalLogBindingSource.ClearSelection();
				ReInitializeGridColumns(e.Data);

				_listControler.CreateList(e.Header, e.Data);

				// Saving is offered only when the file had rows and at least one profile exists.
				if (e.Data.Rows.Count > 0 && _profileBindingSource.Count > 0)
				{
					saveToolStripButton1.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Each GPS menu item forwards its log type to ReadSerialPortLog or ClearSerialPortLog.
		/// </summary>
		private void eventPointsToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ReadSerialPortLog(LogType.EventPoints);
		}

		private void periodicalPointsToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ReadSerialPortLog(LogType.PeriodicalPoints);
		}

		private void alarmPointsToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ReadSerialPortLog(LogType.AlarmPoints);
		}

		private void clearEventPointsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ClearSerialPortLog(LogType.EventPoints);
		}

		private void clearPeriodicalPointsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ClearSerialPortLog(LogType.PeriodicalPoints);
		}

		private void clearAlarmPointsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ClearSerialPortLog(LogType.AlarmPoints);
		}

		private void clearAllPointsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ClearSerialPortLog(LogType.AllPoints);
		}

		/// <summary>
		/// On change of check box, convert time format between UTC and local time
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LocalTimeToolStripCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			CheckLocalTimeCheckbox();
		}

		/// <summary>
		/// Draws all visible entries, with the date column chosen by the local time setting.
		/// </summary>
		private void showOnMapToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_listControler.ShowTrackOnMap(localTimeToolStripCheckBox.Checked);
		}

		private void showSelectedEntriesOnMapToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DataGridViewSelectedRowCollection selectedRows = dataGridView.SelectedRows;
			if (selectedRows.Count > 0)
			{
				// Grid row indexes are used as positions in ListBindingSource, which the grid is
				// bound to.
				int[] rowIndexArray = new int[selectedRows.Count];
				for (int i = 0; i < selectedRows.Count; i++)
				{
					rowIndexArray[i] = selectedRows[i].Index;
				}
				_listControler.ShowOnMap(rowIndexArray, localTimeToolStripCheckBox.Checked);
			}
		}

		/// <summary>
		/// Cancels only a file read. The cancel button is made visible only while a file is being
		/// read.
		/// </summary>
		private void cancelStatusStripButton_Click(object sender, EventArgs e)
		{
			CancelTrackFileReader();
		}

		/// <summary>
		/// The flag and the menu item's check mark change together. Refresh repaints the grid, so
		/// dataGridView_CellFormatting runs again with the new setting.
		/// </summary>
		private void colorizeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_colorizeTrackGrid = !_colorizeTrackGrid;
			dataGridView.Refresh();
		}

		private void clearMapToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_listControler.ClearMap();
		}

		private void SerialPort_Error(object sender, GpsErrorEventArgs e)
		{

		}

		/// <summary>
		/// Completion of a device read started by ReadSerialPortLog. The marquee is stopped first,
		/// whatever the outcome.
		/// </summary>
		private void SerialPort_TrackLogReceived(object sender, TrackLogCompletedEventArgs e)
		{
			ProgressReportWaitingState(false, null);
			if (e.Error != null)
			{
				_serialPortReaderTaskId = Guid.Empty;
				SetLoadingState(false, false, null, false, false);
				RtlAwareMessageBox.Show(this, e.Error.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (e.Cancelled)
			{
				// A cancelled read returns here without unlocking. Cancellation comes through
				// CancelTrackLogReader, which has already cleared the task id.
				return;
			}
			else
			{
				// On success CreateList raises ListCreated, which unlocks the form. An empty
				// result also goes through CreateList and then shows the no-points message.
				ReInitializeGridColumns(e.Data);

				_listControler.CreateList(e.Header, e.Data);

				applyFilterToolStripButton.Enabled = e.Data.Rows.Count > 0;

				_serialPortReaderTaskId = Guid.Empty;
				_internalLogBindingSource.ClearSelection();
				// Saving is offered only when rows arrived and the main form has a selected
				// profile.
				if (e.Data.Rows.Count > 0)
				{
					Profile profile = MainForm.Default.SelectedProfile;
					if (profile != null)
					{
						saveToolStripButton1.Enabled = true;
					}
				}
				else
				{
					RtlAwareMessageBox.Show(this, Resources.TrackLog_NoPoints, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		/// <summary>
		/// The device reports a running entry count, not a percentage.
		/// </summary>
		private void SerialPort_TrackLogProgressChanged(object sender, TrackLogProgressChangedEventArgs e)
		{
			ProgressReportTrackReading(e.GPSEntryCount);
		}

		/// <summary>
		/// Sets the visibility of the cell columns from the table and rebuilds the generated IO
		/// columns. The work is posted to the UI thread when called from another thread.
		/// </summary>
		private void ReInitializeGridColumns(DataTable table)
		{
			MethodInvoker invoker = new MethodInvoker(delegate()
			{
				// Select counts the rows with a non-empty CellId or OperatorCode, or a nonzero
				// SignalQuality. A column is shown when any such row exists.
				bool hasCellId = table.Select("CellId <> ''").Length != 0;
				bool hasOperatorCode = table.Select("OperatorCode <> ''").Length != 0;
				bool hasSignalQuality = table.Select("SignalQuality <> 0").Length != 0;

				dataGridView.Columns["EntryCellId"].Visible = hasCellId;
				dataGridView.Columns["EntryOpCode"].Visible = hasOperatorCode;
				dataGridView.Columns["EntrySignalQuality"].Visible = hasSignalQuality;

				// The columns generated for the previous table are removed first, so only the ids
				// in this table get columns.
				foreach (DataGridViewColumn column in extraColumns.Values)
				{
					dataGridView.Columns.Remove(column);
				}
				extraColumns.Clear();

				// find unique IO IDs
				string extraData;
				MatchCollection matches;
				// Every row's ExtraData is scanned, and a column is added for each id the first
				// time it is seen. For example, rows "3:1;7:0;" and "3:0;" produce ID_3 and ID_7
				// in that order.
				foreach (DataRow row in table.Rows)
				{
					// IOPairs
					extraData = row["ExtraData"].ToString();
					matches = IOPairsRegex.Matches(extraData);
					if (matches != null && matches.Count > 0)
					{
						foreach (Match match in matches)
						{
							Int32 id = Convert.ToInt32(match.Groups["ID"].Value);
							if (!extraColumns.ContainsKey(id))
							{
								// Add
								DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
								column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
								column.DataPropertyName = "ExtraData";
								column.Name = string.Format("ID_{0}", id);
								extraColumns.Add(id, column);
								dataGridView.Columns.Add(column);
							}
						}
					}
				}
			});
			if (InvokeRequired)
				BeginInvoke(invoker);
			else
				invoker();
		}

		/// <summary>
		/// Invoke needs a window handle, so events raised before the handle exists are ignored.
		/// </summary>
		private void GpsSerialPort_Disconnected(object sender, EventArgs e)
		{
			if (IsHandleCreated)
				Invoke(new MethodInvoker(delegate ()
				{
					profileComboBox.Refresh();
				}));
		}

		private void GpsSerialPort_Connected(object sender, EventArgs e)
		{
			if (IsHandleCreated)
				Invoke(new MethodInvoker(delegate ()
				{
					profileComboBox.Refresh();
				}));
		}

		/// <summary>
		/// Selecting a profile enables saving whenever the combo box has items.
		/// saveToolStripButton1_Click returns early when no entries are loaded.
		/// </summary>
		private void profileComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			if (profileComboBox.Items.Count > 0)
				saveToolStripButton1.Enabled = true;
		}

		/// <summary>
		/// Log list source that adds a Selected flag to mark the log whose entries are shown, and
		/// refreshes the main form's track list when a log of its profile changes.
		/// </summary>
		private sealed class InternalLogBindingSource : LogBindingSource
		{
			public InternalLogBindingSource(int profileId) : base(profileId) { }

			public Int32 SelectedLogId
			{
				get
				{
					// Returns the LogId of the first row flagged Selected, or -1 when none is
					// flagged. DBNull counts as not selected.
					foreach (DataRow row in _DataTable.Rows)
					{
						if (!(row["Selected"] is DBNull) && Convert.ToBoolean(row["Selected"], CultureInfo.InvariantCulture))
							return Convert.ToInt32(row["LogId"], NumberFormatInfo.InvariantInfo);
					}
					return -1;
				}
				set
				{
					// Rows.Find searches by the primary key, so the setter expects LogId to be
					// that key. An id that isn't found leaves the current mark unchanged.
					DataRow row = _DataTable.Rows.Find(value);
					if (row != null)
					{
						ClearSelection();
						row["Selected"] = true;
					}
				}
			}

			/// <summary>
			/// Clears the Selected flag on every row of the table.
			/// </summary>
			public void ClearSelection()
			{
				foreach (DataRow row in _DataTable.Rows)
				{
					row["Selected"] = false;
				}
			}

			#region Internal Log Binding Source

			/// <summary>
			/// The Selected column defaults to false, so rows added later start unmarked.
			/// </summary>
			protected override void AddAdditionalColumns(ref DataTable data)
			{
				base.AddAdditionalColumns(ref data);
				data.Columns.Add("Selected", typeof(Boolean)).DefaultValue = false;
			}

			protected override void OnLogCreated(LogBindingSourceChangedEventArgs e)
			{
				base.OnLogCreated(e);
				RefreshMainForm(e.ProfileId);
			}

			protected override void OnLogNameChanged(LogBindingSourceChangedEventArgs e)
			{
				base.OnLogNameChanged(e);
				RefreshMainForm(e.ProfileId);
			}

			protected override void OnLogDeleted(LogBindingSourceChangedEventArgs e)
			{
				base.OnLogDeleted(e);
				RefreshMainForm(e.ProfileId);
			}

			/// <summary>
			/// The main form renews its track list only when the changed log belongs to its
			/// selected profile.
			/// </summary>
			private void RefreshMainForm(int profileId)
			{
				Profile current = MainForm.Default.SelectedProfile;
				if (current != null)
				{
					if (current.Id == profileId)
					{
						MainForm.Default.RenewTrackList();
					}
				}
			}

			#endregion

		}

		/// <summary>
		/// Holds the loaded entry table and a binding source over it, and handles filtering and map
		/// drawing. Filtering has two layers: a distance pass that sets each row's Included flag,
		/// then a date-range filter string that also requires Included to be true.
		/// </summary>
		private sealed class LogEntryListControler
		{
			/// <summary>
			/// Dates are formatted with the invariant culture between # delimiters, as DataColumn
			/// expressions expect for date literals. For example, "LocalDate &gt;= #…# AND
			/// LocalDate &lt;= #…# AND Included = True".
			/// </summary>
			private const string UTC_FILTER_FORMAT = "Date >= #{0}# AND Date <= #{1}# AND Included = True";
			private const string LOCAL_FILTER_FORMAT = "LocalDate >= #{0}# AND LocalDate <= #{1}# AND Included = True";

			private BindingSource _listBindingSource;
			private DataTable _dataTable;
			private EventHandler _listCreatedHandler;

			/// <summary>
			/// Guid of the pending map drawing. It is cleared by
			/// MapManager_AddPushpinCollectionCompleted.
			/// </summary>
			private Guid _mapDrawingTaskId = Guid.Empty;

			/// <summary>
			/// Local times are recomputed only when a new offset differs from this value, which
			/// starts at 100.
			/// </summary>
			private double lastTimeOffset = 100;

			/// <summary>
			/// MinValue and MaxValue stand for an empty range until the first CreateList.
			/// ToLocalDateTime returns them unchanged, and SetDateTimeControlValues skips them.
			/// </summary>
			private DateTime _listCreated = DateTime.Now;
			private DateTime _listMinDateTime = DateTime.MinValue;
			private DateTime _listMaxDateTime = DateTime.MaxValue;
			private TrackLogSource _trackLogSource;
			/// <summary>
			/// Set when pushpins are sent to the map and cleared on completion. While it is set,
			/// new drawings and map clearing are ignored.
			/// </summary>
			private bool _mapBusy = false;

			/// <summary>
			/// Subscribes to map completion for the busy flag, and to settings changes to attach
			/// the time offset handler of the options form.
			/// </summary>
			public LogEntryListControler()
			{
				MapManager.Default.AddPushpinCollectionCompleted += new AddPushpinCollectionCompletedEventHandler(MapManager_AddPushpinCollectionCompleted);
				CommonConfig.Instance.SettingChanging += new SettingChangingEventHandler(CommonConfig_SettingChanging);
			}

			/// <summary>
			/// Add and remove are synchronized, and OnListCreated copies the delegate before
			/// calling it.
			/// </summary>
			public event EventHandler ListCreated
			{
				[MethodImpl(MethodImplOptions.Synchronized)]
				add { _listCreatedHandler += value; }
				[MethodImpl(MethodImplOptions.Synchronized)]
				remove { _listCreatedHandler -= value; }
			}

			public BindingSource ListBindingSource
			{
				get { return _listBindingSource; }
			}

			/// <summary>
			/// The header values are stored before the table is assigned, because the setter raises
			/// ListCreated, whose handler reads ListMinDateTime and ListMaxDateTime.
			/// </summary>
			public void CreateList(TrackLogHeader header, DataTable data)
			{
				_listCreated = header.Created;
				_listMinDateTime = header.DateFrom;
				_listMaxDateTime = header.DateTo;
				_trackLogSource = header.Source;

				DataTable = data;
			}

			/// <summary>
			/// A null table is ignored. The given table gets Included and LocalDate columns, so the
			/// same table can't be passed twice, since the second Add would fail on the existing
			/// name.
			/// </summary>
			public DataTable DataTable
			{
				get { return _dataTable; }
				private set
				{
					if (value == null) return;

					_dataTable = value;
					_dataTable.Columns.Add("Included", typeof(Boolean));
					_dataTable.Columns.Add(LOCALDATE_PROPERTY, typeof(DateTime));

					DateTime dateUTC;
					foreach (DataRow row in _dataTable.Rows)
					{
						dateUTC = Convert.ToDateTime(row[DATE_PROPERTY], DateTimeFormatInfo.InvariantInfo);
						// The date is rebuilt with Kind set to Utc, which also drops ticks below
						// one millisecond, and then converted into LocalDate. Every row starts as
						// included.
						dateUTC = new DateTime(dateUTC.Year, dateUTC.Month, dateUTC.Day, dateUTC.Hour, dateUTC.Minute, dateUTC.Second, dateUTC.Millisecond, DateTimeKind.Utc);
						row[LOCALDATE_PROPERTY] = Converter.ToLocalDateTime(dateUTC);
						row["Included"] = true;
					}

					// The previous binding source is disposed before a new one is made over the
					// new table, and ListCreated is then raised.
					if (_listBindingSource != null)
					{
						_listBindingSource.Dispose();
						_listBindingSource = null;
					}
					_listBindingSource = new BindingSource(_dataTable, string.Empty);
					OnListCreated();
				}
			}

			/// <summary>
			/// Does nothing before a list exists. The distance pass sets Included first, then the
			/// filter string applies the date range in local or UTC time.
			/// </summary>
			public void ApplyFilter(DateTime fromDateTime, DateTime toDateTime, Int32 distance, bool localDate)
			{
				if (_listBindingSource != null)
				{
					ApplyFilterInternal(distance);
					if (localDate)
					{
						_listBindingSource.Filter = string.Format(CultureInfo.InvariantCulture, LOCAL_FILTER_FORMAT, fromDateTime, toDateTime);
					}
					else
					{
						_listBindingSource.Filter = string.Format(CultureInfo.InvariantCulture, UTC_FILTER_FORMAT, fromDateTime, toDateTime);
					}
				}
			}

			/// <summary>
			/// Marks every row as included and removes the filter string, so IsFiltered becomes
			/// false.
			/// </summary>
			public void ResetFilter()
			{
				ResetFilterInternal();
				if (_listBindingSource != null)
				{
					_listBindingSource.RemoveFilter();
				}
			}

			/// <summary>
			/// Filtered means that a filter string is set on the binding source.
			/// </summary>
			public bool IsFiltered
			{
				get { return _listBindingSource != null && _listBindingSource.Filter != null; }
			}

			public DateTime ListCreatedDateTime
			{
				get { return _listCreated; }
			}

			public DateTime ListMinDateTime
			{
				get { return _listMinDateTime; }
			}

			public DateTime ListMaxDateTime
			{
				get { return _listMaxDateTime; }
			}

			public TrackLogSource TrackLogSource
			{
				get { return _trackLogSource; }
			}

			public bool IsMapBusy
			{
				get { return _mapBusy; }
				set { _mapBusy = value; }
			}

			/// <summary>
			/// Ignored while the map is busy or when no entries are visible. Pushpins follow the
			/// order of the binding source, which includes only filtered rows, and the map stays
			/// busy until drawing completes.
			/// </summary>
			public void ShowTrackOnMap(bool localDate)
			{
				if (IsMapBusy || _listBindingSource == null || _listBindingSource.Count == 0)
					return;
				IMap map = GetMap();
				if (map != null)
				{
					PushpinCollection pushpins = new PushpinCollection();
					IEnumerator enumerator = _listBindingSource.GetEnumerator();
					while (enumerator.MoveNext())
					{

						Pushpin pushpin = TrackLogConverter.DataRowToPushpin(((DataRowView)enumerator.Current).Row, localDate ? LOCALDATE_PROPERTY : DATE_PROPERTY);
						pushpins.Add(pushpin);
					}
					IsMapBusy = true;
					map.AddPushpinCollectionAsync(pushpins, MapConfig.Default.ConnectPushpins, true, _mapDrawingTaskId = Guid.NewGuid());

				}
			}

			/// <summary>
			/// The indexes are positions in the binding source, as passed by
			/// showSelectedEntriesOnMapToolStripMenuItem_Click.
			/// </summary>
			public void ShowOnMap(int[] rowIndexArray, bool localDate)
			{
				if (IsMapBusy || rowIndexArray.Length == 0 || _listBindingSource == null || _listBindingSource.Count == 0)
					return;
				IMap map = GetMap();
				if (map != null)
				{
					PushpinCollection pushpins = new PushpinCollection();
					foreach (Int32 iterator in rowIndexArray)
					{
						Pushpin pushpin = TrackLogConverter.DataRowToPushpin(((DataRowView)_listBindingSource[iterator]).Row, localDate ? LOCALDATE_PROPERTY : DATE_PROPERTY);
						pushpins.Add(pushpin);
					}
					IsMapBusy = true;
					map.AddPushpinCollectionAsync(pushpins, MapConfig.Default.ConnectPushpins, true, _mapDrawingTaskId = Guid.NewGuid());
				}
			}

			/// <summary>
			/// Cancel display operation of ShowOnMap() or ShowTrackOnMap()
			/// </summary>
			public void CancelShowOnMap()
			{
				// Cancels only when a drawing is pending and the active map still exists.
				if (_mapDrawingTaskId != Guid.Empty)
				{
					IMap map = GetMap();
					if (map != null)
					{
						map.CancelAsync(_mapDrawingTaskId);
					}
				}
			}

			/// <summary>
			/// Clearing is ignored while a drawing is in progress.
			/// </summary>
			public void ClearMap()
			{
				if (IsMapBusy) return;
				MapManager.Default.Clear();
			}

			/// <summary>
			/// Copying the delegate first means a handler removed during the call can't leave a
			/// null reference here.
			/// </summary>
			private void OnListCreated()
			{
				EventHandler listCreated = _listCreatedHandler;
				if (listCreated != null)
				{
					listCreated(this, EventArgs.Empty);
				}
			}

			/// <summary>
			/// Returns the map whose id is the map panel's active id, or null when no map has that
			/// id.
			/// </summary>
			private IMap GetMap()
			{
				if (MapManager.Default.Maps.ContainsKey(MapPanel.Default.ActiveMapId))
				{
					return MapManager.Default.Maps[MapPanel.Default.ActiveMapId];
				}
				else
				{
					return null;
				}
			}

			/// <summary>
			/// Thins the track by distance. A distance of 0 or less includes every row.
			/// </summary>
			private void ApplyFilterInternal(int distance)
			{
				if (_dataTable != null)
				{
					if (distance > 0)
					{
						// The distance in metres is divided by 1000. For example, 250 gives a 0.25
						// km threshold.
						Double deltaDistance = distance / 1000f;						// in kilometres
						Double lastLatitude = Double.NaN;
						Double lastLongitude = Double.NaN;
						bool firstPass = true;
						for (int i = 0; i < _dataTable.Rows.Count; i++)
						{
							_dataTable.Rows[i]["Included"] = true;
							Double currentLatitude = Convert.ToDouble(_dataTable.Rows[i]["Lat"], NumberFormatInfo.InvariantInfo);
							Double currentLongitude = Convert.ToDouble(_dataTable.Rows[i]["Long"], NumberFormatInfo.InvariantInfo);
							// A row with both latitude and longitude NaN has no position and is
							// always excluded.
							if (Double.IsNaN(currentLatitude) && Double.IsNaN(currentLongitude))
							{
								_dataTable.Rows[i]["Included"] = false;
							}
							else if (firstPass)
							{
								// The first row with a position is kept and becomes the anchor.
								_dataTable.Rows[i]["Included"] = true;
								lastLatitude = Convert.ToDouble(_dataTable.Rows[i]["Lat"], NumberFormatInfo.InvariantInfo);
								lastLongitude = Convert.ToDouble(_dataTable.Rows[i]["Long"], NumberFormatInfo.InvariantInfo);
								firstPass = false;
							}
							else
							{
								// A row is kept only when it is at least the threshold away from
								// the last kept row, and it then becomes the new anchor. With a
								// 0.25 km threshold, points 0.1 km and then 0.3 km from anchor A
								// are dropped and kept respectively.
								Double cunrrentDelta = GpsUtil.Distance(lastLongitude, lastLatitude, currentLongitude, currentLatitude);
								if (cunrrentDelta >= deltaDistance)
								{
									_dataTable.Rows[i]["Included"] = true;
									lastLatitude = currentLatitude;
									lastLongitude = currentLongitude;
								}
								else
								{
									_dataTable.Rows[i]["Included"] = false;
								}
							}
						}
					}
					else
					{
						ResetFilterInternal();
					}
				}
			}

			/// <summary>
			/// Marks every row of the table as included again.
			/// </summary>
			private void ResetFilterInternal()
			{
				if (_dataTable != null)
				{
					foreach (DataRow row in _dataTable.Rows)
					{
						row["Included"] = true;
					}
				}
			}

			/// <summary>
			/// Any completion from the map manager clears the busy flag and the pending task id,
			/// whatever the task.
			/// </summary>
			private void MapManager_AddPushpinCollectionCompleted(object sender, AsyncCompletedEventArgs e)
			{
				_mapBusy = false;
				_mapDrawingTaskId = Guid.Empty;
			}

			/// <summary>
			/// Recomputes every LocalDate with a new time offset from the options form. A call with
			/// the current offset does nothing.
			/// </summary>
			private void Instance_optionsOk_Click(double timeOffset)
			{
				bool wasChecked = false;
				if (lastTimeOffset != timeOffset)
				{
					lastTimeOffset = timeOffset;
					if (_dataTable == null) return;
					// The local time box is unchecked while LocalDate values change, which rebinds
					// the date column to UTC, and checked again afterwards.
					if (LogsForm.Instance.localTimeToolStripCheckBox.Checked)
					{
						LogsForm.Instance.localTimeToolStripCheckBox.Checked = false;
						wasChecked = true;
					}
					using (SplashUpdateLogForm splashForm = new SplashUpdateLogForm())
					{
						splashForm.Show();
						Double progress = 0;
						foreach (DataRow row in _dataTable.Rows)
						{
							progress += 1;
							// The progress is a fraction of the rows done. For example, row 50 of
							// 200 shows 0.25.
							splashForm.SetProgressBar(progress / _dataTable.Rows.Count);

							DateTime dateUTC = Convert.ToDateTime(row[DATE_PROPERTY], DateTimeFormatInfo.InvariantInfo);
							dateUTC = new DateTime(dateUTC.Year, dateUTC.Month, dateUTC.Day, dateUTC.Hour, dateUTC.Minute, dateUTC.Second, dateUTC.Millisecond, DateTimeKind.Utc);
							row[LOCALDATE_PROPERTY] = Converter.ToLocalDateTime(dateUTC, lastTimeOffset);
						}
						splashForm.Close();
					}
					if (wasChecked)
						LogsForm.Instance.localTimeToolStripCheckBox.Checked = true;

					// The pickers are refreshed on the form's UI thread so they show the new local
					// range.
					LogsForm.Instance.Invoke(new MethodInvoker(delegate ()
					{
						LogsForm.Instance.SetDateTimeControlValues();
					}));

				}
			}

			private void CommonConfig_SettingChanging(object sender, SettingChangingEventArgs e)
			{
				// The handler is taken off before it is added, so repeated settings changes leave it
				// attached once.
				if (OptionsForm.Instance != null)
				{
					OptionsForm.Instance.SaveTime_OK -= Instance_optionsOk_Click;
					OptionsForm.Instance.SaveTime_OK += Instance_optionsOk_Click;
				}

			}
		}

		/// <summary>
		/// Static converters that turn bound rows into LogEntry objects for the writers. The local
		/// time variants replace the entry's date with the LocalDate column.
		/// </summary>
		private sealed class Converter
		{
			private Converter()
			{
			}

			/// <summary>
			/// Reads a DataRowView and keeps the UTC date that TrackLogConverter copies from the
			/// row. Any other object causes an ArgumentException.
			/// </summary>
			public static LogEntry ObjectToLogEntry(object obj)
			{
				DataRowView drv = obj as DataRowView;
				if (drv == null) throw new ArgumentException("DataRowView type expected");

				LogEntry entry = TrackLogConverter.DataRowToLogEntry(drv.Row);
				return entry;
			}

			public static LogEntry ObjectToLogEntryLocalTime(object obj)
			{
				DataRowView drv = obj as DataRowView;
				if (drv == null) throw new ArgumentException("DataRowView type expected");

				LogEntry entry = TrackLogConverter.DataRowToLogEntry(drv.Row);
				entry.Date = Convert.ToDateTime(drv[LOCALDATE_PROPERTY], DateTimeFormatInfo.InvariantInfo);
				return entry;
			}

			/// <summary>
			/// Chooses the local time or UTC converter for rows that come from the binding source.
			/// </summary>
			public static Converter<object, LogEntry> GetPreferedConverter(bool toLocalTime)
			{
				if (toLocalTime)
					return new Converter<object, LogEntry>(Converter.ObjectToLogEntryLocalTime);
				else
					return new Converter<object, LogEntry>(Converter.ObjectToLogEntry);
			}

			/// <summary>
			/// The DataGridViewRow variants read each row's DataBoundItem, so they work on
			/// dataGridView.SelectedRows.
			/// </summary>
			public static LogEntry DGVRowObjectToLogEntry(object obj)
			{
				DataGridViewRow dgvRow = obj as DataGridViewRow;
				DataRowView drv = dgvRow.DataBoundItem as DataRowView;
				if (drv == null) throw new ArgumentException("DataRowView type expected");

				LogEntry entry = TrackLogConverter.DataRowToLogEntry(drv.Row);
				return entry;
			}

			public static LogEntry DGVRowObjectToLogEntryLocalTime(object obj)
			{
				DataGridViewRow dgvRow = obj as DataGridViewRow;
				DataRowView drv = dgvRow.DataBoundItem as DataRowView;
				if (drv == null) throw new ArgumentException("DataRowView type expected");

				LogEntry entry = TrackLogConverter.DataRowToLogEntry(drv.Row);
				entry.Date = Convert.ToDateTime(drv[LOCALDATE_PROPERTY], DateTimeFormatInfo.InvariantInfo);
				return entry;
			}

			/// <summary>
			/// Chooses the local time or UTC converter for grid rows.
			/// </summary>
			public static Converter<object, LogEntry> GetPreferedConverterForDGVRow(bool toLocalTime)
			{
				if (toLocalTime)
					return new Converter<object, LogEntry>(Converter.DGVRowObjectToLogEntryLocalTime);
				else
					return new Converter<object, LogEntry>(Converter.DGVRowObjectToLogEntry);
			}

			/// <summary>
			/// Converts a UTC time using CommonConfig.Instance.TimeOffset in hours, plus the
			/// daylight delta when the date falls in daylight saving time.
			/// </summary>
			public static DateTime ToLocalDateTime(DateTime dateTime)
			{
				// MinValue and MaxValue are returned unchanged, so empty range bounds stay
				// recognisable and adding hours can't overflow.
				if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
					return dateTime;


				double daylightDelta;
				// The daylight delta comes from the current year's rules, even when the converted
				// date is in another year. For example, an offset of 1 and a delta of 1 turn 10:00
				// UTC into 12:00 on a summer date and 11:00 on a winter date.
				daylightDelta = TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year).Delta.TotalHours;

				DateTime dateLocalTime = dateTime.AddHours(CommonConfig.Instance.TimeOffset + (TimeZone.CurrentTimeZone.IsDaylightSavingTime(dateTime) ? daylightDelta : 0));
				return dateLocalTime;
			}

			/// <summary>
			/// Same conversion with an explicit offset, used when the options form supplies a new
			/// one.
			/// </summary>
			public static DateTime ToLocalDateTime(DateTime dateTime, double timeOffset)
			{
				if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
					return dateTime;


				double daylightDelta;
				daylightDelta = TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year).Delta.TotalHours;

				DateTime dateLocalTime = dateTime.AddHours(timeOffset + (TimeZone.CurrentTimeZone.IsDaylightSavingTime(dateTime) ? daylightDelta : 0));
				return dateLocalTime;
			}
		}
	}
}
