/*
 * Implements the main window's user actions: menu and toolbar handlers, status-bar text,
 * navigation-pane and panel toggles, display of saved tracks, splash and tray handling, and an
 * interactive SIM PIN check. Most handlers are thin and forward to shared singletons such as
 * ConfigurationControl, ConnHandler, GpsSerialPort, MapManager, SmsEventObserver and AppConfig, so
 * this code mostly keeps the visible form state in step with them. Form fields link the pieces:
 * _logBindingSource feeds logGrid and supplies the log ids that are read asynchronously onto the
 * active map, configurationWasReadAfterConnect limits device configuration reads, and the tray
 * icon's visibility doubles as the minimized-to-tray state.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using Ascend.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Point = System.Drawing.Point;
using Jalterex.Windows.Forms;

using GH1x00Configurator.Common;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.DeviceUtils;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.Common.GUI.Help;
using GH1x00Configurator.Common.Messages;

using GH1x00Configurator.Configuration;

using GH1x00Configurator.GPS;

using GH1x00Configurator.GSM;

using GH1x00Configurator.Mapping;

using log4net;

namespace GH1x00Configurator.GUI
{
    public partial class MainForm : DeviceAwareForm
    {
        /// <summary>
        /// One static logger, named after the declaring type, shared by every MainForm instance.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Win32 ShowWindow command codes: 3 shows the window maximized and 9 restores it to its
        /// normal size and position.
        /// </summary>
        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_RESTORE = 9;

        /// <summary>
        /// Managed copy of the Win32 DEV_BROADCAST_DEVICEINTERFACE layout, which carries a device
        /// interface class GUID and name. The name is marshaled inline as a fixed buffer of 512
        /// characters, and Win32 expects dbcc_size to hold the structure's size in bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public uint dbcc_size;
            public uint dbcc_devicetype;
            public uint dbcc_reserved;
            public Guid dbcc_classguid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string dbcc_name;
        }

        /// <summary>
        /// Managed copy of the Win32 DEV_BROADCAST_PORT layout, whose inline name holds a port name
        /// such as a COM port, again as a fixed buffer of 512 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct DEV_BROADCAST_PORT
        {
            public uint dbcp_size;
            public uint dbcp_devicetype;
            public uint dbcp_reserved;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string dbcp_name;
        }

        /// <summary>
        /// Common header shared by the DEV_BROADCAST layouts; dbcd_devicetype tells which larger
        /// layout a device-change notification really points to, so it is read first before
        /// choosing one of the other structures.
        /// </summary>
        private struct DEV_BROADCAST_HDR
        {
            public uint dbcd_size;
            public uint dbcd_devicetype;
            public uint dbcd_reserved;
        }

        private struct DEV_BROADCAST_NET
        {
            public uint dbcn_size;
            public uint dbcn_devicetype;
            public uint dbcn_reserved;
            public uint dbcn_resource;
            public uint dbcn_flags;
        }

        private struct DEV_BROADCAST_VOLUME
        {
            public uint dbcv_size;
            public uint dbcv_devicetype;
            public uint dbcv_reserved;
            public uint dbcv_unitmask;
            public UInt16 dbcv_flags;
        }

        private struct DEV_BROADCAST_HANDLE
        {
            public uint dbch_size;
            public uint dbch_devicetype;
            public uint dbch_reserved;
            public IntPtr dbch_handle;
            public IntPtr dbch_hdevnotify;
            public Guid dbch_eventguid;
            public int dbch_nameoffset;
            public byte[] dbch_data;
        }

        /// <summary>
        /// Combinable flags matching the Win32 DuplicateHandle options: 1 closes the source handle
        /// and 2 keeps the source handle's access rights; None passes neither.
        /// </summary>
        [Flags]
        private enum DuplicateOptions : uint
        {
            None = 0,
            CloseSource = 1,
            SameAccess = 2
        }

        private delegate void unknownLengthOperationStartedHandler(bool started, string message);
        private delegate void setInfoToolStripHandler(string message, MethodWithUserStateInvoker callBack, object userState, Icon icon, ErrorBlinkStyle iconBlinkStyle);
        private delegate void ReInitConfigDelegate(byte configNumber) ;
        private delegate void OnTrackLogSavedDelegate();
        private delegate void UpdateGUIOnConnectedDelegate();
        private delegate void UpdateGUIOnDisconnectedDelegate();

        /// <summary>
        /// Toggles the navigation pane and saves the new state in HideNavigationPane, so the choice
        /// persists with the user settings. The menu item and toolbar button then offer the
        /// opposite action: when the pane is collapsed they read "show" with the show image,
        /// otherwise "hide".
        /// </summary>
        private void ShowHideNavPanel()
        {
            this.mainSplitContainer.Panel1Collapsed = !this.mainSplitContainer.Panel1Collapsed;

            Properties.Settings.Default.HideNavigationPane = this.mainSplitContainer.Panel1Collapsed;
            string caption;
            if (this.mainSplitContainer.Panel1Collapsed)
            {
                this.toolStripMenuItem2.Text = this.hidePanelToolStripButton.Text = caption = Properties.Resources.ShowNavPanel;
                this.hidePanelToolStripButton.Image = Properties.Resources.ShowNavPanel1;
            }
            else
            {
                this.toolStripMenuItem2.Text = this.hidePanelToolStripButton.Text = caption = Properties.Resources.HideNavPanel;
                this.hidePanelToolStripButton.Image = Properties.Resources.HideNavPanel1;
            }
        }

        /// <summary>
        /// Disables every page whose Key differs from key; the matching page is left as it is, not
        /// enabled, so a page that was already disabled stays disabled. If no page has that key,
        /// all pages end up disabled.
        /// </summary>
        private void disableAllNavigationPagesButThis(string key)
        {
            foreach (NavigationPanePage page in this.navigationPane.NavigationPages)
            {
                if(page.Key != key) {
                    page.Enabled = false;
                }
            }
        }

        private void enableAllNavigationPages()
        {
            enableAllNavigationPages(true);
        }

        /// <summary>
        /// Passing false disables every page, including the one currently selected.
        /// </summary>
        private void enableAllNavigationPages(bool enable)
        {
            foreach (NavigationPanePage page in this.navigationPane.NavigationPages)
            {
                page.Enabled = enable;
            }
        }

        /// <summary>
        /// Clears the map and SMS list selections first, then does nothing more when the pane is
        /// already at index 2 or the user does not pass UserIsExperienced.
        /// </summary>
        private void ShowConfigurationControl()
        {
            this.mapsListView.SelectedIndices.Clear();
            this.smsListView.SelectedIndices.Clear();
            
            if (this.navigationPane.SelectedIndex != 2)
            {
                if (UserIsExperienced())
                {
                    // The geofence window is hidden while the configuration page is active.
                    if (GeofenceForm.Instance.Visible) GeofenceForm.Instance.Hide();

                    this.navigationPane.SelectNavigationPage("configurationNavigationPanePage");
                    this.setActiveControl(this.ConfigurationControl);

                    // The device configuration is read at most once per connection: the flag
                    // becomes true only when ReadConfiguration succeeds, so a failed read is tried
                    // again on the next visit, and nothing is read while the GPS port is
                    // disconnected.
                    if (!this.configurationWasReadAfterConnect)
                    {
                        if (GpsSerialPort.Instance.IsConnected)
                        {
                            bool result = this.ConfigurationControl.ReadConfiguration();
                            this.configurationWasReadAfterConnect = result;
                        }
                    }

                    // Groups are initialized on every visit, whether or not a read took place.
                    ConfigurationUserControl.Default.InitializeGroups();
                }
            }
        }

        /// <summary>
        /// Update main form status bar profile information
        /// </summary>
        /// <param name="profileName"></param>
        private void SetStatusProfileName(string profileName)
        {
            // Null or empty shows the "not selected" text; otherwise the text is the "selected"
            // resource, a space, the profile name and a full stop.
            if (String.IsNullOrEmpty(profileName))
            {
                this.profileToolStripStatusLabel.Text = Properties.Resources.StatusStripProfileNotSelected;
            }
            else
            {
                this.profileToolStripStatusLabel.Text = String.Format(CultureInfo.InvariantCulture, "{0} {1}.",
                    Properties.Resources.StatusStripProfileSelected, profileName);
            }
        }

        private void SetGPSConnectionStatus(string imei, Version version)
        {
            // Concatenating a null Version adds nothing, so the "not connected" text appears only
            // when imei is null or empty and version is null. An empty imei with a non-null
            // version still counts as connected.
            if (String.IsNullOrEmpty(imei + version))
            {
                this.gpsToolStripStatusLabel.Text = Properties.Resources.StatusStripDeviceNotConnected;
            }
            else
            {
                // Driver details are looked up by the current port name; the longest text, with
                // provider and driver version, is shown only when both a firmware version and
                // driver properties are available.
                PortUtils.DriverProperties driverProperties =
                    PortUtils.GetDriverProperties(this._comport.PortName);
                if (version != null)
                {
                    if (driverProperties != null)
                    {
                        // For port COM3, IMEI 123 and version 1.2 this yields the connected text,
                        // "COM3,", the IMEI label, "123,", the version label, "1.2,", then the
                        // driver label, the provider name and the driver version, ending with a
                        // full stop.
                        this.gpsToolStripStatusLabel.Text = String.Format(CultureInfo.InvariantCulture,
                            "{0} {1}, {2} {3}, {4} {5}, {6} {7} {8}.",
                            Properties.Resources.StatusStripDeviceConnected,
                            this._comport.PortName,
                            Properties.Resources.StatusStripImei,
                            imei,
                            Properties.Resources.StatusStripVersion,
                            version,
                            Properties.Resources.StatusStripDriver,
                            driverProperties.ProviderName,
                            driverProperties.Version);
                    }
                    else
                    {
                        this.gpsToolStripStatusLabel.Text = String.Format(CultureInfo.InvariantCulture,
                            "{0} {1}, {2} {3}, {4} {5}.",
                            Properties.Resources.StatusStripDeviceConnected,
                            this._comport.PortName,
                            Properties.Resources.StatusStripImei,
                            imei,
                            Properties.Resources.StatusStripVersion,
                            version);
                    }
                }
                else
                {
                    // With no version only the port and IMEI are shown, whatever the driver lookup
                    // returned.
                    this.gpsToolStripStatusLabel.Text = String.Format(CultureInfo.InvariantCulture,
                        "{0} {1}, {2} {3}.",
                        Properties.Resources.StatusStripDeviceConnected,
                        this._comport.PortName,
                        Properties.Resources.StatusStripImei,
                        imei);
                }
            }
        }

        private void LoadConfiguration()
        {
            this.ConfigurationControl.LoadConfiguration();
        }

        private void SaveConfiguration()
        {
            this.ConfigurationControl.SaveConfiguration();
        }

        // Loads all configurations
        private void openAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ConfigurationControl.LoadAllConfigurations();
        }

        // Saves all configurations
        private void saveAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ConfigurationControl.SaveAllConfigurations();
        }

        /// <summary>
        /// Acts as a toggle: while the GPS port is connected it disconnects and returns; otherwise
        /// it connects using the stored GPS serial port settings.
        /// </summary>
        private void Connect()
        {
            if (this._comport.IsConnected)
            { 
                ConnHandler.TrackerConnHandler.Disconnect();
                return;
            }

            ConnHandler.TrackerConnHandler.Connect(this.gpsSerialPortConfig);
        }

        /// <summary>
        /// Write currently displayed configuration data to device
        /// </summary>
        private void SendConfigurations()
        {
            this.ConfigurationControl.SendConfigurations();
        }

        private void SendChanges()
        {
            this.ConfigurationControl.SendChanges();
        }

        private void ResetConfigurations()
        {
            // After resetting the configurations, every map is cleared, and geofence zones are
            // drawn again only when the map settings ask for them.
            this.ConfigurationControl.ResetConfigurations(Default);

            MapManager.Default.Clear();
            if (MapConfig.Default.ShowGeoFenceZones)
            {
                ShowAllGeoFences(false);
            }
        }

        /// <summary>
        /// renews track list, called at connection, configuration load, send, reset
        /// </summary>
        public void RenewTrackList()
        {
            // The binding source is created lazily on the first call that finds a current profile
            // and is then bound to logGrid; later calls only refresh it for the current profile's
            // id. With no current profile the list stays as it was, but the show button state is
            // still rechecked.
            if (_logBindingSource == null)
            {
                if (configManager.CurrentProfile != null)
                {
                    _logBindingSource = new LogBindingSource(configManager.CurrentProfile.Id);
                    logGrid.DataSource = _logBindingSource;
                }
            }
            else
            {
                if (configManager.CurrentProfile != null)
                {
                    _logBindingSource.RefreshList(configManager.CurrentProfile.Id);
                }
            }
            checkIfShowTrackListViewButtonEnabled();
        }

        private void showTrackListViewButton_Click(object sender, EventArgs e)
        {
            showCurrentTrackListViewTrack();
        }

        /// <summary>
        /// Remove old pushpins and shows a track on map.
        /// </summary>
        private bool showCurrentTrackListViewTrack()
        {
            // Both buttons are disabled while tracks load; nothing in this method enables them
            // again.
            if (logGrid.SelectedRows.Count > 0 && mapPanel.MapAvailable)
            { // must be at least one selected at DataGridView
                mapPanel.MapControlPanel.ShowButtonEnabled = false;
                showTrackFromListViewButton.Enabled = false;

                // delete all previusly displayed pushpins before show new ones
                MapManager.Default.Maps[mapPanel.ActiveMapId].DeleteAllPushpins();

                EnsureTrackLogFormVisible();

                // show log entries of the last selected row
                DataGridViewRow currentRow = logGrid.SelectedRows[logGrid.SelectedRows.Count - 1];
                // Grid row indices are used directly as positions in _logBindingSource, which
                // holds because RenewTrackList binds logGrid to that same source.
                DataRowView logData = ((DataRowView)_logBindingSource[currentRow.Index]);
                // The log form shows entries only for the row at the end of the SelectedRows
                // collection, while the map receives every selected track.
                int currentLogId = Convert.ToInt32(logData["LogId"], NumberFormatInfo.InvariantInfo);
                _logsForm.DisplayLogEntries(currentLogId); 

                // show all selected tracks on map
                foreach (DataGridViewRow selectedRow in logGrid.SelectedRows)
                { // cycle for each selected row
                    DataRowView rowData = (DataRowView)_logBindingSource[selectedRow.Index];
                    int logId = Convert.ToInt32(rowData["LogId"], NumberFormatInfo.InvariantInfo);

                    // Each selected log id is handed to the shared reader for an asynchronous read
                    // that produces pushpins, so tracks can appear on the map after this method
                    // has returned true.
                    _trackStorageReader.ReadAsync(new WToPushpinTrackStorageReader(new ByLogIdTrackStorageReader(logId)));
                }
                // The return value tells callers whether anything was shown; the Enter key handler
                // marks the key handled only when it is true.
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Checks if alloed to show track button on track list view tab.
        /// </summary>
        private void checkIfShowTrackListViewButtonEnabled()
        {
            // The button is usable only when at least one log row is selected and a map is
            // available, the same test the show method applies before doing anything.
            if (logGrid.SelectedRows.Count > 0 && mapPanel.MapAvailable)
            {
                showTrackFromListViewButton.Enabled = true;
            }
            else
            { 
                showTrackFromListViewButton.Enabled = false;
            }
        }

        private void trackListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkIfShowTrackListViewButtonEnabled();
        }

        private void trackListView_DoubleClick(object sender, EventArgs e)
        {
            showCurrentTrackListViewTrack();
        }

        private void trackListView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the Enter key, which arrives as a carriage return, opens the selected tracks.
            if (e.KeyChar == '\r')
            {
                if (showCurrentTrackListViewTrack())
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Connect to GSM modem if any.
        /// </summary>
        /// <returns>True if connection is successful. False otherwise.</returns>
        private bool GsmModemConnect()
        {
            return ConnHandler.ModemConnHandler.Connect(this.gsmModemSerialPortConfig);
        }

        /// <summary>
        /// Disconnect from modem.
        /// </summary>
        /// <returns>True if disconnection is successful. False otherwise.</returns>
        private bool GsmModemDisconnect()
        {
            return ConnHandler.ModemConnHandler.Disconnect();
        }

        private void ShowTrackLogForm()
        {
            // Whether the map container was already hosted is checked before ShowMaps runs; the
            // track log panel is toggled only in that case, so a call that first brings the maps
            // into view only updates the button text.
            bool wasInContainer = this.mainSplitContainer.Panel2.Controls.Contains(this.mapAndTrackLogContainer);
            ShowMaps();

            if (wasInContainer)
            {
                this.mapAndTrackLogContainer.Panel2Collapsed = !this.mapAndTrackLogContainer.Panel2Collapsed;
                // Gives the log panel the log form's height: for a 600-pixel container and a
                // 200-pixel log form the splitter sits at 400.
                this.mapAndTrackLogContainer.SplitterDistance = this.mapAndTrackLogContainer.Height - this._logsForm.Height;
                _logsForm.Show(this.trackLogDockPanel, DockState.Document);
            }

            // The button text follows the panel's final state, offering "show" when collapsed and
            // "hide" when expanded.
            if (this.mapAndTrackLogContainer.Panel2Collapsed)
            {
                this.trackLogToolStripButton.Text = Properties.Resources.ShowTrackLog;
            }
            else
            {
                this.trackLogToolStripButton.Text = Properties.Resources.HideTrackLog;
            }
        }

        private void HideTrackLogForm()
        {
            if (_logsForm.Visible) _logsForm.Hide();
        }

        /// <summary>
        /// Shows the track log panel if it is collapsed.
        /// </summary>
        private void EnsureTrackLogFormVisible()
        {
            // Unlike ShowTrackLogForm this never collapses the panel: it returns at once when the
            // log is already expanded and otherwise opens it with the same splitter sizing.
            if (!this.mapAndTrackLogContainer.Panel2Collapsed) return;

            ShowMaps();
            this.mapAndTrackLogContainer.Panel2Collapsed = false;
            this.mapAndTrackLogContainer.SplitterDistance = this.mapAndTrackLogContainer.Height - this._logsForm.Height;
            _logsForm.Show(this.trackLogDockPanel, DockState.Document);
            this.trackLogToolStripButton.Text = Properties.Resources.HideTrackLog;
        }

        /// <summary>
        /// Triggered after when new log is saved.
        /// </summary>
        private void LogsForm_NewTrackSaved(object sender, NewTrackSavedEventArgs e)
        {
            // The track list is refreshed only when the saved track belongs to the profile
            // selected first in the profiles list; with no selection nothing happens.
            ListView.SelectedListViewItemCollection items = this.profilesListView.SelectedItems;
            if (items.Count > 0)
            {
                Profile profile = items[0].Tag as Profile;
                if (e.ProfileId == profile.Id) 
                {
                    RenewTrackList();
                }
            }
        }

        private void ShowOptionsForm()
        {
            using (OptionsForm f = new OptionsForm())
            {
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    // Both port configurations are reloaded after OK. The new GPS port parameters
                    // are copied into _comport only while it is disconnected, so an open
                    // connection keeps its old settings until it is reconnected.
                    gpsSerialPortConfig.Reload();
                    gsmModemSerialPortConfig.Reload();
                    if (!_comport.IsConnected)
                    {
                        _comport.PortName = f.GpsSerialPortConfig.PortName;
                        _comport.BaudRate = f.GpsSerialPortConfig.BaudRate;
                        _comport.DataBits = f.GpsSerialPortConfig.DataBits;
                        _comport.Parity = f.GpsSerialPortConfig.Parity;
                        _comport.StopBits = f.GpsSerialPortConfig.StopBits;
                        _comport.Timeout = f.GpsSerialPortConfig.Timeout;
                    }
                }
            }
        }

        private void DisplayLocationForm()
        {
            ShowLocation form = ShowLocation.Default;

            // The first call places the location window at the top-right corner of the main split
            // container on screen, 5 pixels in from each edge, and makes sure the maps are shown;
            // later calls while it is visible just focus it.
            if (!form.Visible)
            {
                int offset = 5;
                Point umainSplitContainer_right_top = this.mainSplitContainer.PointToScreen(new Point(this.mainSplitContainer.Right, this.mainSplitContainer.Top));
                // Example: a container corner at screen (1200, 100) and a form 300 pixels wide
                // give a location of (895, 105).
                form.Location = new Point(umainSplitContainer_right_top.X - form.Width - offset, umainSplitContainer_right_top.Y + offset);
                this.ShowMaps();
                form.Show(this);
            }
            else
            {
                form.Focus();
            }
        }

        // Displays AboutBox
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (Form aboutBox = new AboutBox())
            {
                aboutBox.ShowDialog(this);
            }
        }

        private void showLocationOnMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisplayLocationForm();
        }

        private void showProgressBar()
        {
            // The Contains check keeps the bar from being added twice; inserting at index 0 puts
            // it first in the status strip.
            if (!this.mainStatusStrip.Items.Contains(this.toolStripProgressBar))
            {
                this.mainStatusStrip.Items.Insert(0, this.toolStripProgressBar);
            }
        }

        private void hideProgressBar()
        {
            // Removing only when present makes repeated hide calls harmless.
            if (this.mainStatusStrip.Items.Contains(this.toolStripProgressBar))
            {
                this.mainStatusStrip.Items.Remove(this.toolStripProgressBar);
            }
        }

        private void setStatusInfoDismissTimer(bool set)
        {
            // Stopping before starting makes a repeated call restart the full interval instead of
            // keeping the old countdown; passing false just stops it.
            if (this.statusInfoDismissTimer.Enabled)
            {
                this.statusInfoDismissTimer.Stop();
            }

            if (set)
            {
                this.statusInfoDismissTimer.Start();
            }
        }

        private void statusInfoDismissTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // When the interval elapses the status text is cleared by setting it to an empty
            // string.
            this.SetInfoToolStrip(string.Empty);
        }

        private void deviceInfoButton_Click(object sender, EventArgs e)
        {
            using (DeviceInfoForm form = new DeviceInfoForm())
            {
                form.ShowDialog(this);
                // A non-null Error from the device info dialog is treated as a lost device
                // connection, and the form switches to its disconnected state.
                Exception exp = form.Error;
                if (exp != null)
                {
                    this.UpdateGUIOnDisconnected();
                }
            }
        }

        /// <summary>
        /// Refresh location for main menu strip in the main form client area
        /// </summary>
        private void SetMainMenuStripLocation()
        {
            // The menu strip is pinned to the top-left corner of the client area.
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
        }

        /// <summary>
        /// Refresh location for navigationToolStrip in the main form client area
        /// </summary>
        private void SetNavigationToolStripLocation()
        {
            // The navigation tool strip is placed at the fixed point (3, 24) of the client area.
            this.navigationToolStrip.Location = new System.Drawing.Point(3, 24);
        }

        private void mapManager_MapInitialized(object sender, EventArgs e)
        {
            // Geofences are redrawn after a map initializes only when the map settings ask for
            // zones to be shown.
            if (MapConfig.Default.ShowGeoFenceZones)
            {
                RedrawGeoFences(true, false);
            }
        }

        private void configManager_CurrentProfileChanged(object sender, EventArgs e)
        {
            // A profile change passes the current ShowGeoFenceZones setting to RedrawGeoFences.
            RedrawGeoFences(MapConfig.Default.ShowGeoFenceZones, false);
        }

        private void configManager_ActiveConfigurationNumberChanged(object sender, EventArgs e)
        {
            // A new active configuration also changes whether the geofencing button may be used,
            // so the button state is rechecked after the redraw.
            RedrawGeoFences(MapConfig.Default.ShowGeoFenceZones, false);
            CheckGeofencingEnabled();
        }

        public void CloseSplashScreen()
        {
            this.CloseSplash();
        }

        private void CloseSplash()
        {
            // Returns without acting when there is no splash or its window handle is missing or
            // disposed; after a close the field is set to null, so later calls return early.
            if (splash == null ||
                splash.IsHandleCreated == false || splash.IsDisposed)
            {
                return;
            }

            splash.Close();
            splash = null;
        }

        private static void StartSplash()
        {
            splash = new SplashForm();
            // Application.Run starts a message loop for the splash on the calling thread and
            // blocks that thread until the splash closes.
            Application.Run(splash);
        }

        private void wizardToolStripButton_Click(object sender, EventArgs e)
        {

        }

        private void wizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the help file at its keyword index, searched with the given keyword.
            LocalizedHelp.ShowHelp(this, "EN_help.chm", HelpNavigator.KeywordIndex, "GPS assistant");
        }

        private void indexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LocalizedHelp.ShowHelp(this, "wizard.chm", HelpNavigator.KeywordIndex, "GPS");
        }

        /// <summary>
        /// Loops while the device reports that the SIM needs a PIN and the user has not cancelled.
        /// Each pass makes sure the main configuration can be read, letting the user enter the
        /// device's own PIN if needed, then asks for the SIM PIN, writes it into the configuration
        /// and sends it.
        /// </summary>
        public bool CheckPinStatus()
        {
            int changedPinsCount = 0;
            bool wasCancelled = false;
            Status status = null;
            try
            {
                status = GpsSerialPort.Instance.GetStatus();
                // The device's own status provides the retry count shown in its PIN dialog.
                GHStatus ghStatus = GpsSerialPort.Instance.GetGHStatus();

                while (!wasCancelled && status != null && status.SimStatus == SimStatus.PINRequired)
                {

                    // A null configuration leads to the device PIN prompt before the SIM PIN can
                    // be edited.
                    ConfigMessages ghConfigs = GpsSerialPort.Instance.ReadMainConfiguration();
                    if (ghConfigs == null)
                    {
                        string ghPin = string.Empty;
                        using (EnterGHPinForm epinForm = new EnterGHPinForm(ghStatus.LeftRetryCount))
                        {
                            if (epinForm.ShowDialog(base.Parent) == DialogResult.OK)
                            {
                                ghPin = epinForm.Pin;
                            }
                        }
                        // An empty PIN (dialog cancelled or left blank) is never sent. The
                        // configuration is still re-read; while the device stays locked it is
                        // null, and the check ends as cancelled.
                        if (!string.IsNullOrEmpty(ghPin))
                        {
                            bool ghPinConnectedSuccessfully = GpsSerialPort.Instance.SetPin(ghPin);
                        }
                        ghConfigs = GpsSerialPort.Instance.ReadMainConfiguration();
                        if (ghConfigs == null)
                        {
                            wasCancelled = true;
                            continue;
                        }
                    }

                    using (EnterPinForm form = new EnterPinForm())
                    {
                        // The SIM PIN is stored as parameter 4 of the first GeneralSettings
                        // message; the dialog starts with the stored value.
                        form.Pin = ghConfigs.FindFirstByType(ConfigMessageType.GeneralSettings).Params[4].Value;
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            ConfigMessage msg = ghConfigs.FindFirstByType(ConfigMessageType.GeneralSettings);
                            msg.Params[4].Value = form.Pin;
                            // The message is marked as changed whenever the user confirms, and
                            // each confirmation counts toward the number reported in the PUK
                            // warning.
                            msg.Changed = true;
                            changedPinsCount++;
                        }
                        else
                        {
                            wasCancelled = true;
                        }
                    }

                    if (ghConfigs.HasChanges)
                    {
                        // Only changed messages are sent, then after a two-second pause the SIM
                        // status is read again for the next loop test.
                        using (SplashSendForm sendForm = new SplashSendForm(ghConfigs.ChangedMessages, null, null, null))
                        {
                            sendForm.ShowDialog(this);
                        }

                        Thread.Sleep(2 * 1000);

                        status = GpsSerialPort.Instance.GetStatus();
                    }
                }
                 
            }
            catch
            {
                // The status read before the failure no longer holds.
                status = null;
                this.UpdateGUIOnDisconnected();
            }

            // The PUK warning appears only when the SIM ended up needing a PUK after at least one
            // PIN was sent, and the count of PIN attempts is passed into the message.
            if (status != null && status.SimStatus == SimStatus.PUKRequired && changedPinsCount > 0)
            {
                string msg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.PUKRequired, changedPinsCount);
                RtlAwareMessageBox.Show(this, msg, string.Empty);
            }

            // && binds tighter than ||: a cancelled check gives true; otherwise the result is true
            // only for a known status that is not PUK-locked. A PUK-locked SIM or an error without
            // a cancel gives false.
            return wasCancelled || status != null && status.SimStatus != SimStatus.PUKRequired;
        }

        /// <summary>
        /// SettingChanging runs before the new value is stored, so AppConfig.Default still holds
        /// the old value here and can be compared with e.NewValue.
        /// </summary>
        private void AppConfig_SettingChanging(object sender, SettingChangingEventArgs e)
        {
            string name = e.SettingName;
            switch (name)
            {
                case "MoveSmsToComputerType":
                    // The user is asked straight away only when the setting changes to Ask while a
                    // modem is connected and no per-modem entry exists yet for its IMEI.
                    if (e.NewValue is MoveSmsToComputerType
                        && AppConfig.Default.MoveSmsToComputerType !=     (MoveSmsToComputerType)e.NewValue
                        && SMS.Default.IsConnected
                        && (MoveSmsToComputerType)e.NewValue == MoveSmsToComputerType.Ask
                        && AppConfig.Default.ModemItemConfigs[SMS.Default.Imei] == null)
                    {
                        askIfMoveSmsToComputer();
                    }
                    break;
                case "AutomaticallyPopupSmsEvents":
                    // The popup handler is registered for Alarm responses only when the chosen
                    // event type maps to Alarm; the IsRegistered check keeps it from being
                    // registered twice, and any other choice unregisters it.
                    SmsEventType eventType = (SmsEventType)e.NewValue;
                    ICollection<SmsResponseType> respTypes = SmsTypeConverter.GetSmsResponseTypes(eventType);

                    SmsEventObserver observer = SmsEventObserver.Instance;
                    if (respTypes.Contains(SmsResponseType.Alarm))
                    {
                        if (!observer.IsRegistered(SmsResponseType.Alarm, this._smsEventPopupHandler))
                        {
                            observer.RegisterEventHandling(SmsResponseType.Alarm, this._smsEventPopupHandler);
                        }
                    }
                    else
                    {
                        observer.UnregisterEventHandling(SmsResponseType.Alarm, this._smsEventPopupHandler);
                    }
                    break;

                case "PlaySoundOnSmsEvent":
                    observer = SmsEventObserver.Instance;
                    // The sound handler follows the boolean in the same way: true registers it
                    // once for Alarm responses and false unregisters it.
                    if ((bool)e.NewValue)
                    {
                        if (!observer.IsRegistered(SmsResponseType.Alarm, this._smsAlarmEventSoundAlertHandler))
                        {
                            observer.RegisterEventHandling(SmsResponseType.Alarm, this._smsAlarmEventSoundAlertHandler);
                        }
                    }
                    else
                    {
                        observer.UnregisterEventHandling(SmsResponseType.Alarm, this._smsAlarmEventSoundAlertHandler);
                    }
                    break;
                default:
                    break;
            }
        }

        private void printMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An unknown or empty active map id leaves map null, and then nothing is printed.
            IMap map;
            MapManager.Default.Maps.TryGetValue(this.mapPanel.ActiveMapId ?? "", out map);
            if (map != null)
            {
                try
                {
                    // Map types that cannot print throw NotImplementedException, which is shown as
                    // an error message instead of escaping the handler.
                    map.Print(String.Empty);
                }
                catch (NotImplementedException)
                {
                    RtlAwareMessageBox.Show(this, Properties.Resources.PrintingNotImplemented, Properties.Resources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void monitoringToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void viewLocationOnMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DisplayLocationForm();
        }

        /// <summary>
        /// Same checks and one-time configuration read as ShowConfigurationControl, but it leaves
        /// list selections, the geofence window and the active control unchanged.
        /// </summary>
        private void DisplayConfigurationControl()
        {
            if (this.navigationPane.SelectedIndex != 2)
            {
                if (UserIsExperienced())
                {
                    this.navigationPane.SelectNavigationPage("configurationNavigationPanePage");
                    if (!this.configurationWasReadAfterConnect)
                    {
                        if (GpsSerialPort.Instance.IsConnected)
                        {
                            bool result = this.ConfigurationControl.ReadConfiguration();
                            this.configurationWasReadAfterConnect = result;
                        }
                    }

                    ConfigurationUserControl.Default.InitializeGroups();
                }
            }
        }

        private void advancedConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowConfigurationControl();
        }

        private void geofencingToolStripButton_Click(object sender, EventArgs e)
        {
            // The geofence window opens with the same top-right placement as the location window,
            // without showing the maps first; if already visible it only gets focus.
            var geoForm = GeofenceForm.Instance;

            if (!geoForm.Visible)
            {
                int offset = 5;
                Point umainSplitContainer_right_top = this.mainSplitContainer.PointToScreen(new Point(this.mainSplitContainer.Right, this.mainSplitContainer.Top));
                geoForm.Location = new Point(umainSplitContainer_right_top.X - geoForm.Width - offset, umainSplitContainer_right_top.Y + offset);
                geoForm.Show(this);
            }
            else 
            {
                geoForm.Focus(); 
            }
        }

        private void resetConfigurationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetConfigurations();
        }

        private void deviceInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DeviceInfoForm form = new DeviceInfoForm())
            {
                form.ShowDialog(this);
                Exception exp = form.Error;
                if (exp != null)
                {
                    this.UpdateGUIOnDisconnected();
                }
            }
        }

        private void connectToolStripButton_Click(object sender, EventArgs e)
        {
            this.Connect();
        }

        private void connectModemToolStripButton_Click(object sender, EventArgs e)
        {
            // Toggles the modem connection according to whether the SMS link currently reports
            // itself connected.
            if (!SMS.Default.IsConnected)
            {
                GsmModemConnect();
            }
            else
            {
                GsmModemDisconnect();
            }
        }

        private void CheckGeofencingEnabled()
        {
            // Geofencing is enabled only when the active configuration number is non-zero and the
            // configuration page is not selected. Example: number 1 with no page selected gives
            // true; number 0 gives false on any page.
            if ((ConfigManager.Instance.ActiveConfigurationNum != 0) &&
                ((this.navigationPane.SelectedIndex == -1) ||
                ((this.navigationPane.SelectedIndex != -1) &&
                (this.navigationPane.SelectedNavigationPage.Key != "configurationNavigationPanePage"))))
            {
                this.geofencingToolStripButton.Enabled = true;
            }
            else
            {
                this.geofencingToolStripButton.Enabled = false;
            }
        }

        #region Assembly Attribute Accessors

        /// <summary>
        /// When the fallback is taken, the name comes from the assembly's CodeBase URI, so a
        /// CodeBase ending in "/App.exe" gives "App".
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }
        #endregion

        /// <summary>
        /// The tray icon is visible only while the window is minimized to the tray, so its
        /// visibility serves as that state.
        /// </summary>
        public bool IsMinimizedToTray
        {
            get
            {
                return trayNotifyIcon.Visible;
            }
        }

        private void trayNotifyIcon_Click(object sender, EventArgs e)
        {
            RestoreFromTray();
        }

        public void RestoreFromTray()
        {
            // Makes the window visible in the taskbar again and shows it maximized; hiding the
            // icon afterwards makes IsMinimizedToTray return false.
            this.Visible = this.ShowInTaskbar = true;
            User32Imports.ShowWindow(this.Handle, SW_SHOWMAXIMIZED);

            trayNotifyIcon.Visible = false;
        }

        public void Restore()
        {
            // Restores the window to its normal size and position without changing taskbar or tray
            // state.
            User32Imports.ShowWindow(this.Handle, SW_RESTORE);
        }

        private void autoConnectModemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's checked state is copied into AutoConnectModem as soon as it is
            // clicked.
            AppConfig.Default.AutoConnectModem = autoConnectModemToolStripMenuItem.Checked;
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Update handling is left entirely to AssistantUpdater.
            AssistantUpdater.AssistantUpdate();
        }
    }
}
