/*
 * Shows SMS messages in a filterable grid, with the selected message's text in a read-only box
 * below it. The rows come from an in-memory DataTable that holds messages loaded from local
 * storage and messages read from a connected phone. The constructor builds the table and binds it
 * to the grid through a BindingSource, which carries both the descending timestamp sort and the
 * address/date filter; OnLoad then adds stored rows and, if a phone is connected, calls
 * RefreshMessages. Derived lists supply behaviour through the virtual hooks RefreshMessages,
 * MoveMessagesToLocalStorage, LoadMessagesFromLocalStorage, DeleteMessagesFromLocalStorage and
 * MessageType. In this class those hooks do nothing or return empty or false results. Phone rows
 * are also tracked in phoneMessageDataRowList, so that ClearPhoneMessages can drop them without
 * touching stored rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using log4net;

using GH1x00Configurator.Common;
using GH1x00Configurator.DataStorage;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Properties;
using Jalterex.Windows.Forms;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using Ascend.Windows.Forms;
using Point = System.Drawing.Point;

namespace GH1x00Configurator.GUI
{
	/// <summary>
	/// Base panel for an SMS list; a row whose Message cell is empty is decoded on demand from the
	/// PDU in its MessageData cell.
	/// </summary>
	public class SmsListBase : Common.GUI.BasePanel, ISmsList
	{
		#region Private fields

		/// <summary>
		/// One logger per declaring type; used for refresh failures and label layout tracing.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

		/// <summary>
		/// Matches SetPhoneMessages so that the call can be re-posted to the grid's UI thread
		/// through BeginInvoke.
		/// </summary>
		private delegate void SetPhoneMessagesHandler( List<SmsMessage> messages, bool clearPreviouse );

		/// <summary>
		/// Owns the tool tip created in InitializeComponent and is disposed in Dispose.
		/// </summary>
		private IContainer components = null;

		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.TextBox messageTextTextBox;
		private System.Windows.Forms.Label memoryStorageCapacityLabel;
		/// <summary>
		/// Exposed to derived lists so they can add columns or read the selection.
		/// </summary>
		protected internal System.Windows.Forms.DataGridView dataGridView;
		private System.Windows.Forms.DataGridViewImageColumn statusColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn addressColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn messageTextColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn timeStampColumn;
		private System.Windows.Forms.DataGridViewImageColumn commandColumn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox filterNumberTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.DateTimePicker filterFromDateTimePicker;
		private System.Windows.Forms.DateTimePicker filterToDateTimePicker;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.CheckBox filterSelectedProfileCheckBox;
		/// <summary>
		/// Serves only as a position anchor; the memory usage label is right-aligned against its
		/// left edge.
		/// </summary>
		private System.Windows.Forms.Label edgeMarkingLabel;
		private Ascend.Windows.Forms.GradientPanel filterGradientPanel;

		/// <summary>
		/// Wraps messageTable.DefaultView. Grid row indexes address this filtered and sorted view,
		/// not messageTable.Rows.
		/// </summary>
		protected BindingSource messageBindingSource;
		/// <summary>
		/// Holds the columns Message, MessageData, Status, Address, MessageText and TimeStamp,
		/// which are built in createMessageTable.
		/// </summary>
		private DataTable messageTable;
		/// <summary>
		/// SetPhoneMessages sets this to true and ClearPhoneMessages sets it back to false; OnLoad
		/// skips RefreshMessages while it is true.
		/// </summary>
		private bool phoneMessagesShowing;

		/// <summary>
		/// Phone messages shown without being moved to local storage; kept alongside
		/// phoneMessageDataRowList.
		/// </summary>
		protected List<SmsMessage> phoneMessageList = new List<SmsMessage>();
		/// <summary>
		/// Rows added for phone messages. Single-row removal keeps this list in step, and
		/// ClearPhoneMessages empties it.
		/// </summary>
		private List<DataRow> phoneMessageDataRowList = new List<DataRow>();

		/// <summary>
		/// Used by DeleteMessages to look up the stored Id of a row that does not yet know it.
		/// </summary>
		ISmsStorage smsStorage = StorageAccess.GetSmsStorage();

		#endregion

		#region Public constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SmsListBase"/> class.
		/// </summary>
		public SmsListBase()
		{
			// Must run first, because it creates every control and column that the rest of the
			// constructor touches.
			InitializeComponent();

			//show messages from last month by default
			filterFromDateTimePicker.Value = DateTime.Now.AddMonths( -1 );
			// Setting Value raises ValueChanged, which calls setFilter before messageBindingSource
			// exists. The null check in setFilter makes these early calls do nothing.
			filterToDateTimePicker.Value = DateTime.Now;
			// An unchecked picker makes setFilter use MinValue or MaxValue, so all dates show by
			// default. The preset values only take effect once the user ticks the box.
			filterFromDateTimePicker.Checked = false;
			filterToDateTimePicker.Checked = false;

			// remember to set property AutoGenerateColumns in DataGridView to false
			// otherwise DataGridView will autogenerate its shadow columns on the end
			dataGridView.AutoGenerateColumns = false;

			// set up or messages table and bind its data to the data grid view
			messageTable = createMessageTable();
			// An empty data member binds directly to the view's rows.
			messageBindingSource = new BindingSource( messageTable.DefaultView, "" );
			dataGridView.DataSource = messageBindingSource;

			// Sorting through the grid sets the sort on the binding source, so rows added later
			// are also placed newest first.
			dataGridView.Sort( timeStampColumn, ListSortDirection.Descending );

			// Applies the empty address prefix and open date range now that the binding source
			// exists.
			setFilter();

			// Selection changes update the text box, the read state and SelectedMessageChanged
			// through OnSelectedMessageChanged.
			dataGridView.SelectionChanged += new EventHandler( dataGridView_SelectionChanged );
			dataGridView.PreviewKeyDown += new PreviewKeyDownEventHandler( dataGridView_PreviewKeyDown );
			dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler( dataGridView_CellFormatting );
			dataGridView.CellContentClick += new DataGridViewCellEventHandler( dataGridView_CellContentClick );
			dataGridView.CellMouseEnter += new DataGridViewCellEventHandler( dataGridView_CellMouseEnter );
			dataGridView.CellDoubleClick += new DataGridViewCellEventHandler( dataGridView_CellDoubleClick );
			dataGridView.KeyDown += new KeyEventHandler( dataGridView_KeyDown );

			// Keeps the number filter locked to the new profile's phone while the profile checkbox
			// is ticked.
			ConfigManager.Instance.CurrentProfileChanged += new EventHandler( ConfigManager_CurrentProfileChanged );
		}

		#endregion

		#region Public events

		/// <summary>
		/// Occurs when [message list changed].
		/// </summary>
		public event EventHandler MessageListChanged;

		#endregion

		#region Public properties

		/// <summary>
		/// Gets a value indicating whether [phone messages showing].
		/// </summary>
		/// <value><c>true</c> if [phone messages showing]; otherwise, <c>false</c>.</value>
		public bool PhoneMessagesShowing
		{
			get
			{
				return phoneMessagesShowing;
			}
		}

		/// <summary>
		/// Gets the currently selected message.
		/// </summary>
		/// <value>The selected message.</value>
		public SmsMessage SelectedMessage
		{
			get
			{
				// May decode the current row's PDU as a side effect, through getSelectedMessage.
				return getSelectedMessage();
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Refreshes the messages.
		/// </summary>
		/// <returns></returns>
		public virtual bool RefreshMessages()
		{
			// The base version only refreshes the memory label and reports false; overrides are
			// expected to load the phone messages.
			RefreshMemoryUsage();

			return false;
		}

		/// <summary>
		/// Deletes the messages.
		/// </summary>
		public void DeleteMessages()
		{
			// Deletion runs only when rows are selected, but the memory refresh and the TopMost
			// reset at the end run in every case.
			if( dataGridView.SelectedRows.Count > 0 )
			{
				// A topmost popup form would stay above the message box, so it is lowered here and
				// raised again at the end of the method. The default button is the second one, No.
				MainForm.Default.PopupForm.TopMost = false;
				if( DialogResult.Yes == RtlAwareMessageBox.Show( this, Resources.DeleteSelectedMessages, Properties.Resources.MessageBoxTitleConfirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) )
				{
					SmsMessage message = null;
					SmsMessageRowData data = null;
					List<SmsMessageRowData> messageDataList = new List<SmsMessageRowData>();
					DataGridViewRow row;
					DataRowView bindingRow;
					// The selection is copied into an array first, because removing rows from the
					// table changes dataGridView.SelectedRows while it is being walked.
					DataGridViewRow[] selectedRows = new DataGridViewRow[ dataGridView.SelectedRows.Count ];
					dataGridView.SelectedRows.CopyTo( selectedRows, 0 );
					for( int index = 0; index < selectedRows.Length; index++ )
					{
						row = selectedRows[index];
						bindingRow = row.DataBoundItem as DataRowView;
						if( bindingRow != null )
						{
							data = bindingRow["MessageData"] as SmsMessageRowData;
							// An Id of 0 means the row is not yet tied to a stored record, so the
							// stored table for this list's type is scanned for a row with the same
							// PDU and timestamp.
							if( data != null && data.Id == 0 )
							{
								// The list's own type decides which stored table is searched.
								SmsMessageType type = MessageType == MessageType.Sent ? SmsMessageType.Sent : SmsMessageType.Received;
								// Any MessageType other than Sent, including None, searches the
								// received table.
								DataTable dt = smsStorage.ReadSms( (byte)type );
								SmsMessageRowData newData;
								foreach( DataRow dataRow in dt.Rows )
								{
									newData = new SmsMessageRowData( Convert.ToInt64( dataRow["SmsMessageId"], NumberFormatInfo.InvariantInfo ), Convert.ToString( dataRow["PDU"], CultureInfo.InvariantCulture ), Convert.ToDateTime( dataRow["TimeStamp"], DateTimeFormatInfo.InvariantInfo ) );
									// Timestamps are compared to the second (the stored table keeps
									// no fractions). If no row matches, Id stays 0.
									if( data.PDU == newData.PDU && data.TimeStamp.ToString( "s", CultureInfo.InvariantCulture ) == newData.TimeStamp.ToString( "s", CultureInfo.InvariantCulture ) )
									{
										data.Id = newData.Id;
										break;
									}
								}

							}
							// A row that has MessageData is a stored message and is queued for one
							// batch delete. A row that has only Message is a phone message and is
							// deleted from phone storage right away.
							message = bindingRow["Message"] as SmsMessage;
							if( data != null )
							{
								messageDataList.Add( data );
								// The grid row index addresses the same position in the binding
								// source, which gives the underlying DataRow; removing it also
								// unlists it from the phone row list.
								removeFromMessageTable( ( (DataRowView)messageBindingSource[row.Index] ).Row );
							}
							else if( message != null )
							{
								SMS.Default.DeleteMessageFromStorage( message );
								removeFromMessageTable( ( (DataRowView)messageBindingSource[row.Index] ).Row );
							}
						}
					}

					// Stored rows are deleted together, after they have all left the table.
					if( messageDataList.Count > 0 )
					{
						DeleteMessagesFromLocalStorage( messageDataList );
					}
				}
			}

			// refresh memory from phone info, after deleting messages
			if( SMS.Default.IsConnected )
			{
				// Phone counts change after deletion, so the label is refreshed while connected.
				RefreshMemoryUsage();
			}
			MainForm.Default.PopupForm.TopMost = true;
		}

		/// <summary>
		/// Gets the messages from table, in desired date range.
		/// </summary>
		/// <param name="fromDate">Date from.</param>
		/// <param name="toDate">Date to.</param>
		/// <returns></returns>
		public List<SmsMessage> GetMessages( DateTime fromDate, DateTime toDate )
		{
			// Reads messageTable through its own DataView, so the user's filter on the binding
			// source does not limit the result.
			List<SmsMessage> smsMessageList = new List<SmsMessage>();
			if( messageTable != null )
			{
				DataView dataView = new DataView( messageTable );
				// Invariant formatting writes the dates in the form that DataColumn expressions
				// parse inside #...#. Rows with a MinValue timestamp always pass the filter.
				dataView.RowFilter = string.Format( CultureInfo.InvariantCulture, "(TimeStamp >= #{0}# AND TimeStamp <= #{1}# OR TimeStamp = #{2}#)", fromDate, toDate, DateTime.MinValue );

				foreach( DataRowView rowView in dataView )
				{
					// Rows that have been removed but are still referenced are skipped.
					if( rowView.Row.RowState == DataRowState.Detached )
					{
						continue;
					}
					smsMessageList.Add( (SmsMessage)rowView["Message"] );
				}
			}

			return smsMessageList;
		}

		/// <summary>
		/// Occurs when [selected message changed].
		/// </summary>
		public event EventHandler SelectedMessageChanged;

		/// <summary>
		/// Shows the locations of all listed messages on the map.
		/// </summary>
		public void ShowAllOnMap()
		{
			// Does nothing when no map is available; the info strip is not touched either.
			if( MapPanel.Default.MapAvailable == false )
			{
				return;
			}

			PushpinCollection pushpinCollection;
			// Only the rows that pass the current grid filter are used, because getMessageList
			// reads the binding source.
			Dictionary<string, SortedList<DateTime, ISmsResponse>> locationListDict = SmsResponseParser.GetAllLocations( getMessageList() );

			// Adds up the locations across all groups. For example, groups of 3 and 5 give 8, and
			// the info strip reports 2 tracks with 8 locations.
			int totalLocationCount = 0;
			foreach( SortedList<DateTime, ISmsResponse> locationList in locationListDict.Values )
			{
				totalLocationCount += locationList.Count;
			}

			if( totalLocationCount > 0 )
			{
				MainForm.Default.SetInfoToolStrip( string.Format( CultureInfo.InvariantCulture, Properties.Resources.ShowingTracksWithTotalOfLocationsFormat, locationListDict.Count, totalLocationCount ), null, null, Properties.Resources.Icon_Info, ErrorBlinkStyle.NeverBlink );
			}
			else
			{
				// With no locations the message may blink, unlike the success message.
				MainForm.Default.SetInfoToolStrip( string.Format( CultureInfo.InvariantCulture, Properties.Resources.TrackContainsNLocationsFormat, totalLocationCount ), null, null, Properties.Resources.Icon_Info, ErrorBlinkStyle.BlinkIfDifferentError );
			}

			if( locationListDict != null && locationListDict.Count > 0 )
			{
				// Clears the active map before drawing, so that earlier tracks do not mix with
				// these.
				MapManager.Default.Maps[MapPanel.Default.ActiveMapId].DeleteAllPushpins();
				MainForm.Default.ShowMaps();
				foreach( SortedList<DateTime, ISmsResponse> locationList in locationListDict.Values )
				{
					if( locationList.Count > 0 )
					{
						pushpinCollection = SmsResponseParser.PushpinCollectionFromSmsLocationList( locationList );
						// Each non-empty group becomes its own pushpin collection with a fresh
						// Guid, added asynchronously.
						MapManager.Default.Maps[MapPanel.Default.ActiveMapId].AddPushpinCollectionAsync( pushpinCollection, MapConfig.Default.ConnectPushpins, true, Guid.NewGuid() );
					}
				}
			}
		}

		/// <summary>
		/// Selects the message.
		/// </summary>
		/// <param name="smsMessage">The SMS message.</param>
		public void SelectMessage( SmsMessage smsMessage )
		{
			// Matches on TimeStamp alone in the filtered view. With duplicate timestamps the first
			// match is chosen, and a message hidden by the filter leaves the position unchanged.
			int index = messageBindingSource.Find( "TimeStamp", smsMessage.TimeStamp );
			if( index == -1 )
			{
				return;
			}
			messageBindingSource.Position = index;
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Called when [messages changed].
		/// </summary>
		protected virtual void OnMessageListChanged()
		{
			// Raised once per FillMessageTable call, even when no rows were added.
			if( MessageListChanged != null )
			{
				MessageListChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// The columns are exposed read-only so that derived lists can hide, rename or reorder
		/// them.
		/// </summary>
		protected DataGridViewImageColumn StatusColumn
		{
			get
			{
				return statusColumn;
			}
		}

		protected DataGridViewTextBoxColumn AddressColumn
		{
			get
			{
				return addressColumn;
			}
		}

		protected DataGridViewTextBoxColumn MessageTextColumn
		{
			get
			{
				return messageTextColumn;
			}
		}

		protected DataGridViewTextBoxColumn TimeStampColumn
		{
			get
			{
				return timeStampColumn;
			}
		}

		protected DataGridViewImageColumn CommandColumn
		{
			get
			{
				return commandColumn;
			}
		}

		/// <summary>
		/// Sets the phone messages.
		/// </summary>
		/// <param name="messages">The messages.</param>
		/// <param name="clearPreviouse">if set to <c>true</c> [clear previouse].</param>
		protected void SetPhoneMessages( List<SmsMessage> messages, bool clearPreviouse )
		{
			// Calls from a worker thread are re-posted to the UI thread and return at once,
			// without waiting for the rows to appear.
			if( dataGridView.InvokeRequired )
			{
				dataGridView.BeginInvoke( new SetPhoneMessagesHandler( SetPhoneMessages ), new object[] { messages, clearPreviouse } );
				return;
			}

			// A full reload drops the earlier phone rows first, so that they are not shown twice.
			if( clearPreviouse )
			{
				ClearPhoneMessages();
			}

			if( messages.Count > 0 )
			{
				SmsMessage message;
				List<SmsMessage> dirtyMessageList = new List<SmsMessage>();
				for( int index = 0; index < messages.Count; index++ )
				{
					message = messages[index];
					// A message with unknown status and unknown storage is taken out of the
					// caller's list, marked Unread and moved to local storage whatever the move
					// setting. The index-- keeps the loop on the next element: with [A unknown,
					// B], removing A at 0 sets index to -1, and the loop then reads B at 0.
					if( message.Status == MessageStatus.Unknown && message.MemoryStorage == MemoryStorageName.Unknown )
					{
						messages.RemoveAt( index );
						index--;
						message.Status = MessageStatus.Unread;
						dirtyMessageList.Add( message );
					}
				}

				// load dirty messages - unknown message status and storage
				if( dirtyMessageList.Count > 0 )
				{
					MoveMessagesToLocalStorage( dirtyMessageList );
				}

				// Everything is moved when the setting is All. With Ask, the modem entry for the
				// current IMEI must exist and have MoveSmsTocomputer set.
				if( AppConfig.Default.MoveSmsToComputerType == MoveSmsToComputerType.All || (
						AppConfig.Default.MoveSmsToComputerType == MoveSmsToComputerType.Ask &&
						AppConfig.Default.ModemItemConfigs[SMS.Default.Imei] != null &&
						AppConfig.Default.ModemItemConfigs[SMS.Default.Imei].MoveSmsTocomputer
					) )
				{
					// Moved messages are not tracked as phone rows; the override is expected to
					// add them to the table itself.
					MoveMessagesToLocalStorage( messages );

					// refresh memory from phone info, after deleting messages
					RefreshMemoryUsage();
				}
				else
				{
					// Both tracking lists grow by the same messages and their new rows, which
					// keeps them paired for ClearPhoneMessages.
					phoneMessageList.AddRange( messages );
					phoneMessageDataRowList.AddRange( FillMessageTable( messages ) );
				}
			}

			// Set even when the list is empty, so OnLoad will not refresh again.
			phoneMessagesShowing = true;
		}

		#endregion

		#region protected override methods

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="SmsListBase"/>
		/// and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release only unmanaged resources.
		/// </param>
		protected override void Dispose( bool disposing )
		{
			// components is null only if InitializeComponent never ran.
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Fires when view is loaded.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad( EventArgs e )
		{
			// The base panel loads first, then rows are added.
			base.OnLoad( e );

			// Stored rows are added before any phone rows, whether or not a phone is connected.
			FillMessageTable( LoadMessagesFromLocalStorage() );

			// Refreshes only when connected and phone messages are not already shown. Any failure
			// is logged and not rethrown, so the panel still loads.
			if( SMS.Default.IsConnected )
			{
				if( !PhoneMessagesShowing )
				{
					try
					{
						RefreshMessages();
					}
					catch( Exception ex )
					{
						log.Error( "While refreshing sms list.", ex );
					}
				}
			}

			// Applied again after the new rows are added; MoveFirst then selects the newest
			// message in the current view.
			dataGridView.Sort( timeStampColumn, ListSortDirection.Descending );
			messageBindingSource.MoveFirst();
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SmsListBase ) );
			splitContainer = new System.Windows.Forms.SplitContainer();
			dataGridView = new System.Windows.Forms.DataGridView();
			statusColumn = new System.Windows.Forms.DataGridViewImageColumn();
			addressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			messageTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			timeStampColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			commandColumn = new System.Windows.Forms.DataGridViewImageColumn();
			filterGradientPanel = new Ascend.Windows.Forms.GradientPanel();
			filterSelectedProfileCheckBox = new System.Windows.Forms.CheckBox();
			filterToDateTimePicker = new System.Windows.Forms.DateTimePicker();
			label4 = new System.Windows.Forms.Label();
			filterFromDateTimePicker = new System.Windows.Forms.DateTimePicker();
			label3 = new System.Windows.Forms.Label();
			filterNumberTextBox = new System.Windows.Forms.TextBox();
			label2 = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			messageTextTextBox = new System.Windows.Forms.TextBox();
			memoryStorageCapacityLabel = new System.Windows.Forms.Label();
			toolTip = new System.Windows.Forms.ToolTip( components );
			edgeMarkingLabel = new System.Windows.Forms.Label();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)dataGridView ).BeginInit();
			filterGradientPanel.SuspendLayout();
			SuspendLayout();
			// 
			// panel
			// 
			resources.ApplyResources( panel, "panel" );
			// 
			// descriptionLabel
			// 
			resources.ApplyResources( descriptionLabel, "descriptionLabel" );
			// 
			// splitContainer
			// 
			resources.ApplyResources( splitContainer, "splitContainer" );
			splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			splitContainer.Panel1.Controls.Add( dataGridView );
			splitContainer.Panel1.Controls.Add( filterGradientPanel );
			// 
			// splitContainer.Panel2
			// 
			splitContainer.Panel2.Controls.Add( messageTextTextBox );
			// 
			// dataGridView
			// 
			dataGridView.AllowUserToAddRows = false;
			dataGridView.AllowUserToDeleteRows = false;
			dataGridView.AllowUserToOrderColumns = true;
			dataGridView.AllowUserToResizeRows = false;
			dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
			dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridView.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
				statusColumn,
				addressColumn,
				messageTextColumn,
				timeStampColumn,
				commandColumn} );
			resources.ApplyResources( dataGridView, "dataGridView" );
			dataGridView.Name = "dataGridView";
			dataGridView.ReadOnly = true;
			dataGridView.RowHeadersVisible = false;
			dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			dataGridView.StandardTab = true;
			// 
			// statusColumn
			// 
			statusColumn.DataPropertyName = "Status";
			resources.ApplyResources( statusColumn, "statusColumn" );
			statusColumn.Name = "statusColumn";
			statusColumn.ReadOnly = true;
			// 
			// addressColumn
			// 
			addressColumn.DataPropertyName = "Address";
			resources.ApplyResources( addressColumn, "addressColumn" );
			addressColumn.Name = "addressColumn";
			addressColumn.ReadOnly = true;
			// 
			// messageTextColumn
			// 
			messageTextColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			messageTextColumn.DataPropertyName = "MessageText";
			resources.ApplyResources( messageTextColumn, "messageTextColumn" );
			messageTextColumn.Name = "messageTextColumn";
			messageTextColumn.ReadOnly = true;
			// 
			// timeStampColumn
			// 
			timeStampColumn.DataPropertyName = "TimeStamp";
			resources.ApplyResources( timeStampColumn, "timeStampColumn" );
			timeStampColumn.Name = "timeStampColumn";
			timeStampColumn.ReadOnly = true;
			// 
			// commandColumn
			// 
			resources.ApplyResources( commandColumn, "commandColumn" );
			commandColumn.Name = "commandColumn";
			commandColumn.ReadOnly = true;
			commandColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// filterGradientPanel
			// 
			filterGradientPanel.Controls.Add( filterSelectedProfileCheckBox );
			filterGradientPanel.Controls.Add( filterToDateTimePicker );
			filterGradientPanel.Controls.Add( label4 );
			filterGradientPanel.Controls.Add( filterFromDateTimePicker );
			filterGradientPanel.Controls.Add( label3 );
			filterGradientPanel.Controls.Add( filterNumberTextBox );
			filterGradientPanel.Controls.Add( label2 );
			filterGradientPanel.Controls.Add( label1 );
			resources.ApplyResources( filterGradientPanel, "filterGradientPanel" );
			filterGradientPanel.GradientHighColor = System.Drawing.SystemColors.Control;
			filterGradientPanel.GradientLowColor = System.Drawing.SystemColors.ControlLightLight;
			filterGradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			filterGradientPanel.Name = "filterGradientPanel";
			// 
			// filterSelectedProfileCheckBox
			// 
			resources.ApplyResources( filterSelectedProfileCheckBox, "filterSelectedProfileCheckBox" );
			filterSelectedProfileCheckBox.Name = "filterSelectedProfileCheckBox";
			filterSelectedProfileCheckBox.UseVisualStyleBackColor = true;
			filterSelectedProfileCheckBox.CheckedChanged += new System.EventHandler( filterSelectedProfileCheckBox_CheckedChanged );
			// 
			// filterToDateTimePicker
			// 
			filterToDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources( filterToDateTimePicker, "filterToDateTimePicker" );
			filterToDateTimePicker.Name = "filterToDateTimePicker";
			filterToDateTimePicker.ShowCheckBox = true;
			filterToDateTimePicker.ValueChanged += new System.EventHandler( filterToDateTimePicker_ValueChanged );
			// 
			// label4
			// 
			resources.ApplyResources( label4, "label4" );
			label4.Name = "label4";
			// 
			// filterFromDateTimePicker
			// 
			filterFromDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			resources.ApplyResources( filterFromDateTimePicker, "filterFromDateTimePicker" );
			filterFromDateTimePicker.Name = "filterFromDateTimePicker";
			filterFromDateTimePicker.ShowCheckBox = true;
			filterFromDateTimePicker.ValueChanged += new System.EventHandler( filterFromDateTimePicker_ValueChanged );
			// 
			// label3
			// 
			resources.ApplyResources( label3, "label3" );
			label3.Name = "label3";
			// 
			// filterNumberTextBox
			// 
			resources.ApplyResources( filterNumberTextBox, "filterNumberTextBox" );
			filterNumberTextBox.Name = "filterNumberTextBox";
			filterNumberTextBox.TextChanged += new System.EventHandler( filterNumberTextBox_TextChanged );
			// 
			// label2
			// 
			resources.ApplyResources( label2, "label2" );
			label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources( label1, "label1" );
			label1.Name = "label1";
			// 
			// messageTextTextBox
			// 
			messageTextTextBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources( messageTextTextBox, "messageTextTextBox" );
			messageTextTextBox.Name = "messageTextTextBox";
			messageTextTextBox.ReadOnly = true;
			toolTip.SetToolTip( messageTextTextBox, resources.GetString( "messageTextTextBox.ToolTip" ) );
			// 
			// memoryStorageCapacityLabel
			// 
			resources.ApplyResources( memoryStorageCapacityLabel, "memoryStorageCapacityLabel" );
			memoryStorageCapacityLabel.Name = "memoryStorageCapacityLabel";
			memoryStorageCapacityLabel.TextChanged += new System.EventHandler( memoryStorageCapacityLabel_TextChanged );
			// 
			// edgeMarkingLabel
			// 
			resources.ApplyResources( edgeMarkingLabel, "edgeMarkingLabel" );
			edgeMarkingLabel.Name = "edgeMarkingLabel";
			edgeMarkingLabel.LocationChanged += new System.EventHandler( edgeMarkingLabel_LocationChanged );
			// 
			// SmsListBase
			// 
			resources.ApplyResources( this, "$this" );
			Controls.Add( edgeMarkingLabel );
			Controls.Add( memoryStorageCapacityLabel );
			Controls.Add( splitContainer );
			Name = "SmsListBase";
			Controls.SetChildIndex( panel, 0 );
			Controls.SetChildIndex( splitContainer, 0 );
			Controls.SetChildIndex( memoryStorageCapacityLabel, 0 );
			Controls.SetChildIndex( edgeMarkingLabel, 0 );
			splitContainer.Panel1.ResumeLayout( false );
			splitContainer.Panel2.ResumeLayout( false );
			splitContainer.Panel2.PerformLayout();
			splitContainer.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)dataGridView ).EndInit();
			filterGradientPanel.ResumeLayout( false );
			filterGradientPanel.PerformLayout();
			ResumeLayout( false );
			PerformLayout();
		}

		#endregion

		#region Protected virtual methods

		/// <summary>
		/// Called when [selected message changed].
		/// </summary>
		protected void OnSelectedMessageChanged()
		{
			// Decodes the row lazily if needed, through getSelectedMessage.
			SmsMessage message = getSelectedMessage();
			if( message != null )
			{
				// The received text may use lone CR or LF characters, which the multiline text box
				// would not break on.
				messageTextTextBox.Text = normalizeNewLines( message.MessageText );
			}
			else
			{
				messageTextTextBox.Clear();
			}

			// update message state in storage if it was unread
			if( message != null && message.Status == MessageStatus.Unread )
			{
				// Updates the message object and the phone. The Status cell in the table keeps its
				// old value, but CellFormatting reads Status from the object, so the icon still
				// changes.
				message.Status = MessageStatus.Read;
				SMS.Default.SetMessageStateRead( message );
			}

			if( SelectedMessageChanged != null )
			{
				// Raised on every selection change, including when nothing is selected.
				SelectedMessageChanged( this, new EventArgs() );
			}
		}

		/// <summary>
		/// Refreshes the memory usage.
		/// </summary>
		protected virtual void RefreshMemoryUsage()
		{
			// Does nothing when the phone is disconnected; the label keeps its previous text.
			if( !SMS.Default.IsConnected )
			{
				return;
			}

			// Re-posts itself to the UI thread, because it writes to the label.
			if( InvokeRequired )
			{
				BeginInvoke( new MethodInvoker( RefreshMemoryUsage ) );
				return;
			}

			// Records whether phone memory text was already written, so that SIM text is appended
			// after "; " and does not replace it.
			bool isFirst = false;
			if( SMS.Default.SupportedMessageStorage[MemoryStorageType.Recieve].Contains( MemoryStorageName.ME.ToString() ) )
			{
				isFirst = true;
				if( !SMS.Default.Mem1.Name.Equals( MemoryStorageName.ME.ToString(), StringComparison.OrdinalIgnoreCase ) )
				{
					// Switching the preferred storage makes Mem1 report that storage's counts.
					// With both storages supported, ME is checked first and Mem1 is left on SM.
					SMS.Default.SetPreferredMessageStorage( MemoryStorageName.ME );
				}
				// Shows used and free slots, where free is Total - Used; for example, Used 12 and
				// Total 50 show 12 and 38.
				memoryStorageCapacityLabel.Text = string.Format( CultureInfo.InvariantCulture, Resources.PhoneMemoryUsageFormat, SMS.Default.Mem1.Used, SMS.Default.Mem1.Total - SMS.Default.Mem1.Used );
			}

			if( SMS.Default.SupportedMessageStorage[MemoryStorageType.Recieve].Contains( MemoryStorageName.SM.ToString() ) )
			{
				if( !SMS.Default.Mem1.Name.Equals( MemoryStorageName.SM.ToString(), StringComparison.OrdinalIgnoreCase ) )
				{
					SMS.Default.SetPreferredMessageStorage( MemoryStorageName.SM );
				}
				if( isFirst )
				{
					memoryStorageCapacityLabel.Text += "; ";
				}
				else
				{
					// When only SIM storage is supported, old text is cleared before the SIM
					// figures are written. When neither storage is supported, the label is left as
					// it was.
					memoryStorageCapacityLabel.Text = string.Empty;
				}
				memoryStorageCapacityLabel.Text += string.Format( CultureInfo.InvariantCulture, Resources.SimMemoryUsageFormat, SMS.Default.Mem1.Used, SMS.Default.Mem1.Total - SMS.Default.Mem1.Used );
			}
		}

		/// <summary>
		/// Moves the messages to local storage. (persistent storage on hard drive)
		/// </summary>
		/// <param name="messages">The messages.</param>
		protected virtual void MoveMessagesToLocalStorage( List<SmsMessage> messages )
		{
		}

		/// <summary>
		/// Loads the messages from persistent storage.
		/// </summary>
		/// <returns></returns>
		protected virtual List<SmsMessageRowData> LoadMessagesFromLocalStorage()
		{
			// Base lists have no stored messages, so OnLoad adds nothing.
			return new List<SmsMessageRowData>();
		}

		/// <summary>
		/// Deletes the messages from local storage.
		/// </summary>
		/// <param name="messages">The messages.</param>
		protected virtual bool DeleteMessagesFromLocalStorage( List<SmsMessageRowData> messages )
		{
			// Base lists store nothing, so there is nothing to delete.
			return false;
		}

		/// <summary>
		/// Sends one delete request to the phone for each message, in list order.
		/// </summary>
		protected void DeleteMessagesFromPhone( List<SmsMessage> messages )
		{
			foreach( SmsMessage message in messages )
			{
				SMS.Default.DeleteMessageFromStorage( message );
			}
		}

		/// <summary>
		/// Fills the message table.
		/// </summary>
		/// <param name="sourceMessageList">The messages.</param>
		/// <returns></returns>
		protected List<DataRow> FillMessageTable( List<SmsMessage> sourceMessageList )
		{
			// Rows built here leave MessageData empty. That marks them as phone rows for the
			// status icon and for DeleteMessages.
			List<DataRow> dataRowList = new List<DataRow>( sourceMessageList.Count );

			DataRow row;
			foreach( SmsMessage message in sourceMessageList )
			{
				row = messageTable.NewRow();
				row["Message"] = message;
				row["Status"] = message.Status;
				row["Address"] = message.Address;
				row["MessageText"] = message.MessageText;
				row["TimeStamp"] = message.TimeStamp;
				// Each row is added as soon as it is built. The returned list lets the caller
				// track exactly these rows.
				messageTable.Rows.Add( row );
				dataRowList.Add( row );
			}
			OnMessageListChanged();
			return dataRowList;
		}

		/// <summary>
		/// Fills the message table.
		/// </summary>
		/// <param name="sourceMessageList">The messages.</param>
		/// <returns></returns>
		protected List<DataRow> FillMessageTable( List<SmsMessageRowData> sourceMessageList )
		{
			// Each stored PDU is decoded into an SmsMessage that serves as the key. Assigning
			// through the indexer means an equal key replaces the earlier entry instead of
			// throwing.
			Dictionary<SmsMessage, SmsMessageRowData> dict = new Dictionary<SmsMessage, SmsMessageRowData>( sourceMessageList.Count );
			foreach( SmsMessageRowData data in sourceMessageList )
			{
				dict[new SmsMessage( data.PDU )] = data;
			}
			return FillMessageTable( dict );
		}

		/// <summary>
		/// Fills the message table.
		/// </summary>
		/// <param name="sourceMessageDictionary">The message dictionary.</param>
		/// <returns></returns>
		protected List<DataRow> FillMessageTable( Dictionary<SmsMessage, SmsMessageRowData> sourceMessageDictionary )
		{
			// Rows built here carry both the stored data and its decoded message.
			List<DataRow> dataRowList = new List<DataRow>( sourceMessageDictionary.Count );

			DataRow row;
			SmsMessageRowData data;
			foreach( SmsMessage message in sourceMessageDictionary.Keys )
			{
				data = sourceMessageDictionary[message];
				row = messageTable.NewRow();
				row["MessageData"] = data;
				row["Message"] = message;
				row["Status"] = message.Status;
				row["Address"] = message.Address;
				row["MessageText"] = message.MessageText;
				// The stored timestamp is used rather than the decoded one; DeleteMessages later
				// matches it against the stored table.
				row["TimeStamp"] = data.TimeStamp;
				messageTable.Rows.Add( row );
				dataRowList.Add( row );
			}
			OnMessageListChanged();
			return dataRowList;
		}

		/// <summary>
		/// Shows the form of currently selected message.
		/// </summary>
		protected virtual void ShowCurrentMessageForm()
		{
			// Opens only the current row of the binding source, even when several rows are
			// selected.
			if( dataGridView.SelectedRows.Count > 0 )
			{
				DataRowView rowView = messageBindingSource.Current as DataRowView;
				if( rowView != null )
				{
					string address = rowView["Address"] as string;
					DateTime timeStamp = (DateTime)rowView["TimeStamp"];
					string messageText = rowView["MessageText"] as string;
					IntPtr winHandle = IntPtr.Zero;
					// Looks for an open SmsMessageForm whose hash equals the hash of this row's
					// address, time and text, which keeps one window per message.
					foreach( Form form in Application.OpenForms )
					{
						if(
							form is SmsMessageForm &&
							form.GetHashCode() == SmsMessageForm.CalculateSmsHash( address, timeStamp, messageText )
						)
						{
							winHandle = form.Handle;
							break;
						}
					}

					// No window exists yet, so a new one is opened, owned by this panel and told
					// the list type.
					if( winHandle == IntPtr.Zero )
					{
						SmsMessageForm msgForm = new SmsMessageForm( address, timeStamp, messageText );
						msgForm.MessageType = MessageType;
						msgForm.Show( this );
					}
					else
					{
						( Control.FromHandle( winHandle ) as Form ).Activate();
						// The existing window is brought forward and flashed twice instead of
						// opening a duplicate.
						WindowAnimator.FlashWindow( winHandle, 2 );
					}
				}
			}
		}

		#endregion

		#region Protected properties

		/// <summary>
		/// Gets the type of the current list.
		/// </summary>
		/// <value>The type of the current list.</value>
		protected virtual MessageType MessageType
		{
			// None in the base class; derived lists return Sent or Received. DeleteMessages treats
			// None as Received.
			get
			{
				return MessageType.None;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Clears the phone messages.
		/// </summary>
		protected void ClearPhoneMessages()
		{
			// Removes only the tracked phone rows; stored rows and moved messages stay in the
			// table.
			removeFromMessageTable( phoneMessageDataRowList );

			phoneMessageDataRowList.Clear();
			phoneMessageList.Clear();

			phoneMessagesShowing = false;
		}

		/// <summary>
		/// Normalizes the new lines. Carriage Return and Return symbol can be     
		/// different on system versus recived sms message. Control looks for only    
		/// one side of those symbols and makes it change.
		/// </summary>
		/// <param name="source">The source string</param>
		private string normalizeNewLines( string source )
		{
			// A null input is returned as null; an empty string leads to no changes.
			if( source == null )
			{
				return source;
			}

			string destination = source;
			int index;
			// Runs one pass for lone CR and then one for lone LF.
			string[] searchStrings = { "\r", "\n" };
			for( int i = 0; i < searchStrings.Length; i++ )
			{
				index = 0;
				while( ( index > -1 ) && ( index < destination.Length ) )
				{
					index = destination.IndexOf( searchStrings[i], index );
					if( index == -1 )
					{
						// With index -1 the while condition fails, which ends the pass for this
						// character.
						continue;
					}

					// check if message has "\r\n" symbols
					if( ( destination.Length < index + 2 || destination.Substring( index, 2 ) != "\r\n" ) && ( ( index < 1 || destination.Substring( index - 1, 2 ) != "\r\n" ) && ( destination.Length < index + 3 || destination.Substring( index + 1, 2 ) != "\r\n" ) ) )
					{
						// The character is not part of a CRLF pair (as its first or second char)
						// and not directly before one, so it becomes CRLF and the scan skips both.
						// For example, "a\nb" becomes "a\r\nb".
						destination = destination.Remove( index, 1 );
						destination = destination.Insert( index, "\r\n" );
						index += 2;
					}
					else
					{
						// The character belongs to an existing CRLF pair, or stands right before
						// one, so it is kept and the scan moves on by one.
						index++;
					}
				}
			}

			return destination;
		}

		/// <summary>
		/// Gets the selected message.
		/// </summary>
		/// <returns>Selected message.</returns>
		private SmsMessage getSelectedMessage()
		{
			// Returns null when no row is selected, or when the current item is not a DataRowView.
			if( dataGridView.SelectedRows.Count > 0 )
			{
				DataRowView bindingData = messageBindingSource.Current as DataRowView;
				if( bindingData != null )
				{
					// check to see if message is filled
					if( bindingData["Message"] == DBNull.Value )
					{
						// Decoding stores the message in the row, so later reads find it filled.
						fillMissingMessageFields( bindingData.Row );
					}

					return bindingData["Message"] as SmsMessage;
				}
			}
			return null;
		}

		/// <summary>
		/// Parses the message on the specified index to sensor response.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		private ISmsResponse parseSmsResponse( int rowIndex )
		{
			ISmsResponse response = null;

			// check to see if message is filled
			if( ( (DataRowView)messageBindingSource[rowIndex] )["Message"] == DBNull.Value )
			{
				fillMissingMessageFields( ( (DataRowView)messageBindingSource[rowIndex] ).Row );
			}

			SmsMessage message = ( (DataRowView)messageBindingSource[rowIndex] )["Message"] as SmsMessage;
			if( message != null )
			{
				response = SmsResponseParser.ParseResponse( message );
			}

			return response;
		}

		/// <summary>
		/// Creates the message table.
		/// </summary>
		private DataTable createMessageTable()
		{
			// The invariant locale keeps the filter's date literals and LIKE comparisons
			// independent of the user's culture.
			DataTable messageTable = new DataTable( "Messages" );
			messageTable.Locale = CultureInfo.InvariantCulture;

			// These column names must match the grid columns' DataPropertyName values and every
			// string lookup in this class.
			DataColumn messageColumn = new DataColumn();
			messageColumn.ColumnName = "Message";
			messageColumn.DataType = typeof( SmsMessage );
			messageTable.Columns.Add( messageColumn );

			messageColumn = new DataColumn();
			messageColumn.ColumnName = "MessageData";
			messageColumn.DataType = typeof( SmsMessageRowData );
			messageTable.Columns.Add( messageColumn );

			messageColumn = new DataColumn();
			messageColumn.ColumnName = "Status";
			messageColumn.DataType = typeof( MessageStatus );
			messageTable.Columns.Add( messageColumn );

			messageColumn = new DataColumn();
			messageColumn.ColumnName = "Address";
			messageColumn.DataType = typeof( string );
			messageTable.Columns.Add( messageColumn );

			messageColumn = new DataColumn();
			messageColumn.ColumnName = "MessageText";
			messageColumn.DataType = typeof( string );
			messageTable.Columns.Add( messageColumn );

			messageColumn = new DataColumn();
			messageColumn.ColumnName = "TimeStamp";
			messageColumn.DataType = typeof( DateTime );
			messageTable.Columns.Add( messageColumn );

			return messageTable;
		}

		/// <summary>
		/// Leaves phoneMessageDataRowList alone; ClearPhoneMessages empties it right afterwards.
		/// </summary>
		private void removeFromMessageTable( List<DataRow> messageDataRowList )
		{
			foreach( DataRow row in messageDataRowList )
			{
				messageTable.Rows.Remove( row );
			}
		}

		/// <summary>
		/// Removes the row from the phone tracking list too, if it is there, so that
		/// ClearPhoneMessages will not try to remove it a second time.
		/// </summary>
		private void removeFromMessageTable( DataRow row )
		{
			if( phoneMessageDataRowList.Contains( row ) )
			{
				phoneMessageDataRowList.Remove( row );
			}
			messageTable.Rows.Remove( row );
		}

		/// <summary>
		/// Needs a MessageData value in the row. The TimeStamp cell keeps its stored value.
		/// </summary>
		private void fillMissingMessageFields( DataRow dataRow )
		{
			SmsMessageRowData data = (SmsMessageRowData)dataRow["MessageData"];
			SmsMessage message = new SmsMessage( data.PDU );
			dataRow["Message"] = message;
			dataRow["Status"] = message.Status;
			dataRow["Address"] = message.Address;
			dataRow["MessageText"] = message.MessageText;
		}

		/// <summary>
		/// Handles the SelectionChanged event of the dataGridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void dataGridView_SelectionChanged( object sender, EventArgs e )
		{
			// Every selection change goes through OnSelectedMessageChanged.
			OnSelectedMessageChanged();
		}

		/// <summary>
		/// Handles the PreviewKeyDown event of the dataGridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.PreviewKeyDownEventArgs"/> instance containing the event data.</param>
		private void dataGridView_PreviewKeyDown( object sender, PreviewKeyDownEventArgs e )
		{
			// PreviewKeyDown sees Delete before the grid handles it; DeleteMessages still asks for
			// confirmation.
			if( e.KeyCode == Keys.Delete )
			{
				DeleteMessages();
			}
		}

		/// <summary>
		/// Handles the CellFormatting event of the dataGridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellFormattingEventArgs"/> instance containing the event data.</param>
		private void dataGridView_CellFormatting( object sender, DataGridViewCellFormattingEventArgs e )
		{
			// Header cells (row index -1) have no message.
			if( e.RowIndex < 0 )
			{
				return;
			}
			// The grid row index addresses the filtered and sorted binding source.
			DataRowView bindingData = (DataRowView)messageBindingSource[e.RowIndex];

			// check to see if message is filled
			if( bindingData["Message"] == DBNull.Value && bindingData["MessageData"] != DBNull.Value )
			{
				// This call only fills the row's fields and sets no icon; the changed cells cause
				// the row to be formatted again.
				fillMissingMessageFields( bindingData.Row );
			}
			else
			{
				SmsMessage message = bindingData["Message"] as SmsMessage;

				// Icon order: unread first; then saved on the computer when MessageData is
				// present; then phone-only when only Message is present.
				if( dataGridView.Columns[e.ColumnIndex] == statusColumn )
				{
					if( message.Status == MessageStatus.Unread )
					{
						e.Value = Resources.eps_closedHS;
						dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = Resources.MessageUnread;
					}
					else if( bindingData["MessageData"] != DBNull.Value )
					{
						e.Value = Resources.MessageOpenSaved;
						dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = Resources.MessageInComputer;
					}
					else if( bindingData["MessageData"] == DBNull.Value && bindingData["Message"] != DBNull.Value )
					{
						e.Value = Resources.MessageOpenCellphone;
						dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = Resources.MessageInPhone;
					}
					else
					{
						e.Value = Resources.eps_openHS;
					}
					e.FormattingApplied = true;
				}
				else if( dataGridView.Columns[e.ColumnIndex] == commandColumn )
				{
					// Alarms get a 16x16 error icon; other responses carrying a location get the
					// active map's icon while a map is available; every other row gets a blank
					// image.
					ISmsResponse response = parseSmsResponse( e.RowIndex );
					if( response != null && response is ISmsResponse )
					{
						if( response.SmsResponseType == SmsResponseType.Alarm )
						{
							e.Value = transformImage( Resources.Icon_Error.ToBitmap() );
							if( ( response.SmsResponseDataType & SmsResponseDataType.Location ) == SmsResponseDataType.Location && MapPanel.Default.MapAvailable )
							{
								dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = Resources.CommandShowOnMap;
							}
							e.FormattingApplied = true;
						}
						else if( ( response.SmsResponseDataType & SmsResponseDataType.Location ) == SmsResponseDataType.Location && MapPanel.Default.MapAvailable )
						{
							if( MapManager.Default.Maps[MapPanel.Default.ActiveMapId].MapIcon != null )
							{
								e.Value = transformImage( MapManager.Default.Maps[MapPanel.Default.ActiveMapId].MapIcon );
							}
							dataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = Resources.CommandShowOnMap;
							e.FormattingApplied = true;
						}
					}

					// Something must be set, because a null value in an image column would draw
					// the grid's default error image.
					if( !e.FormattingApplied )
					{
						e.Value = Resources.Blank;
					}
				}
			}
		}

		private Image transformImage( Image source )
		{
			// Scales the image to 16x16 to fit a row and clears its default transparent colour.
			Image img = source.GetThumbnailImage( 16, 16, null, IntPtr.Zero );
			if( img is Bitmap )
			{
				( (Bitmap)img ).MakeTransparent();
			}
			return img;
		}

		/// <summary>
		/// Handles the CellContentClick event of the dataGridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
		private void dataGridView_CellContentClick( object sender, DataGridViewCellEventArgs e )
		{
			// Row -1 is the header, which has no message.
			if( dataGridView.Columns[e.ColumnIndex] == commandColumn && e.RowIndex >= 0 )
			{
				executeRowCommand( e.RowIndex );
			}
		}

		/// <summary>
		/// Executes the row command.
		/// </summary>
		/// <param name="rowIndex">Index of the message.</param>
		private void executeRowCommand( int rowIndex )
		{
			// Acts only on responses that carry a location; other responses do nothing when
			// clicked.
			ISmsResponse response = parseSmsResponse( rowIndex );
			if( response != null && ( response.SmsResponseDataType & SmsResponseDataType.Location ) == SmsResponseDataType.Location )
			{
				response.ShowOnMap();
			}
		}

		/// <summary>
		/// Handles the CellMouseEnter event of the dataGridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
		private void dataGridView_CellMouseEnter( object sender, DataGridViewCellEventArgs e )
		{
			// The hand cursor appears over any command cell whose message parses to a response.
			if( dataGridView.Columns[e.ColumnIndex] == commandColumn && e.RowIndex >= 0 )
			{
				ISmsResponse response = parseSmsResponse( e.RowIndex );
				if( response != null && response is ISmsResponse )
				{
					dataGridView.Cursor = Cursors.Hand;
				}
				else
				{
					dataGridView.Cursor = Cursors.Default;
				}
			}
			else
			{
				dataGridView.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Handles the ValueChanged event of the filterFromDateTimePicker control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void filterFromDateTimePicker_ValueChanged( object sender, EventArgs e )
		{
			setFilter();
		}

		/// <summary>
		/// Handles the ValueChanged event of the filterToDateTimePicker control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void filterToDateTimePicker_ValueChanged( object sender, EventArgs e )
		{
			setFilter();
		}

		/// <summary>
		/// Handles the TextChanged event of the filterNumberTextBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void filterNumberTextBox_TextChanged( object sender, EventArgs e )
		{
			setFilter();
		}

		/// <summary>
		/// Sets the filter.
		/// </summary>
		private void setFilter()
		{
			string address = filterNumberTextBox.Text;
			// An unchecked From date means no lower bound; a checked one starts at midnight of the
			// chosen day.
			DateTime from = filterFromDateTimePicker.Checked ? filterFromDateTimePicker.Value.Date : DateTime.MinValue;
			// A checked To date covers the whole day, because Date + 1 day - 1 tick ends at
			// 23:59:59.9999999; unchecked means no upper bound.
			DateTime to = filterToDateTimePicker.Checked ? filterToDateTimePicker.Value.Date.AddDays( 1 ).AddTicks( -1 ) : DateTime.MaxValue;

			setFilter( address, from, to );

		}
		/// <summary>
		/// Sets the filter.
		/// </summary>
		/// <param name="address">The address.</param>
		/// <param name="dateFrom">The date from.</param>
		/// <param name="dateTo">The date to.</param>
		private void setFilter( string address, DateTime dateFrom, DateTime dateTo )
		{
			if( messageBindingSource != null )
			{
				// The address must start with the typed text. The date test is grouped so that
				// rows with a MinValue timestamp pass whatever range is chosen.
				messageBindingSource.Filter = string.Format( CultureInfo.InvariantCulture, "Address LIKE '{0}%' AND (TimeStamp >= #{1}# AND TimeStamp <= #{2}# OR TimeStamp = #{3}#)", escapeFilterValue( address ), dateFrom, dateTo, DateTime.MinValue );
			}
		}

		/// <summary>
		/// Escapes a value for use inside a LIKE pattern of a filter expression.
		/// </summary>
		/// <param name="value">The value.</param>
		private static string escapeFilterValue( string value )
		{
			// The LIKE wildcard and bracket characters are wrapped in brackets to match literally,
			// and quotes are doubled. For example, "+3'7*" becomes "+3''7[*]".
			if( value == null )
			{
				return value;
			}

			StringBuilder builder = new StringBuilder( value.Length );
			foreach( char c in value )
			{
				if( c == '*' || c == '%' || c == '[' || c == ']' )
				{
					builder.Append( '[' ).Append( c ).Append( ']' );
				}
				else if( c == '\'' )
				{
					builder.Append( "''" );
				}
				else
				{
					builder.Append( c );
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Handles the CellDoubleClick event of the dataGridView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
		private void dataGridView_CellDoubleClick( object sender, DataGridViewCellEventArgs e )
		{
			// Double-clicking any cell, including a header, opens the current message's window.
			ShowCurrentMessageForm();
		}

		private void dataGridView_KeyDown( object sender, KeyEventArgs e )
		{
			// Ctrl+Enter opens the message window; a plain Enter is left to the grid.
			if( e.KeyCode == Keys.Return && e.Control )
			{
				ShowCurrentMessageForm();
			}
			// Space runs the row command only while the command column cell is current.
			if( e.KeyCode == Keys.Space && dataGridView.CurrentCell != null && dataGridView.CurrentCell.ColumnIndex == commandColumn.Index )
			{
				executeRowCommand( dataGridView.CurrentCell.RowIndex );
			}
		}

		/// <summary>
		/// Gets a complete message list.
		/// </summary>
		/// <returns></returns>
		private List<SmsMessage> getMessageList()
		{
			// Uses the binding source, so the list follows the current filter and sort order.
			List<SmsMessage> messageList = new List<SmsMessage>( messageBindingSource.Count );
			foreach( DataRowView bindingData in messageBindingSource )
			{
				messageList.Add( (SmsMessage)bindingData["Message"] );
			}
			return messageList;
		}

		/// <summary>
		/// Handles the CheckedChanged event of the filterSelectedProfileCheckBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void filterSelectedProfileCheckBox_CheckedChanged( object sender, EventArgs e )
		{
			// Ticking the box locks the number filter to the current profile's phone. Setting Text
			// raises TextChanged, which calls setFilter; unticking clears the filter.
			if( filterSelectedProfileCheckBox.Checked )
			{
				filterNumberTextBox.Enabled = false;
				filterNumberTextBox.Text = ConfigManager.Instance.CurrentProfile.Phone;
			}
			else
			{
				filterNumberTextBox.Enabled = true;
				filterNumberTextBox.Text = string.Empty;
			}
		}

		/// <summary>
		/// Does nothing while the box is unticked, so a number typed by the user is not replaced.
		/// </summary>
		private void ConfigManager_CurrentProfileChanged( object sender, EventArgs e )
		{
			if( filterSelectedProfileCheckBox.Checked )
			{
				filterNumberTextBox.Enabled = false;
				filterNumberTextBox.Text = ConfigManager.Instance.CurrentProfile.Phone;
			}
		}

		/// <summary>
		/// The anchor moved, so the memory label is realigned.
		/// </summary>
		private void edgeMarkingLabel_LocationChanged( object sender, EventArgs e )
		{
			AdjustMemoryStorageInfoLocation();
		}

		/// <summary>
		/// A new text width moves the label's left edge.
		/// </summary>
		private void memoryStorageCapacityLabel_TextChanged( object sender, EventArgs e )
		{
			AdjustMemoryStorageInfoLocation();
		}

		/// <summary>
		/// Places the label so its right edge sits at the anchor's left X, on the same Y. For
		/// example, an anchor at X 500 and a text 120 wide put the label at X 380.
		/// </summary>
		private void AdjustMemoryStorageInfoLocation()
		{
			int textWidth;
			using( Graphics graphics = Graphics.FromHwnd( memoryStorageCapacityLabel.Handle ) )
			{
				textWidth = (int)graphics.MeasureString( memoryStorageCapacityLabel.Text, memoryStorageCapacityLabel.Font ).Width;
			}
			memoryStorageCapacityLabel.Location = new Point( edgeMarkingLabel.Location.X - textWidth, edgeMarkingLabel.Location.Y );
			log.DebugFormat( "textWidth={0}, memoryStorageCapacityLabel.Location={1}, edgeMarkingLabel.Location={2}", textWidth, memoryStorageCapacityLabel.Location, edgeMarkingLabel.Location );
		}

		#endregion
	}
}
