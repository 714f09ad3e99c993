/*
 * Partial MainForm code that drives the status strip and progress bar, switches navigation pages,
 * reacts to Windows device-change messages, and forwards menu, toolbar, profile and track-log
 * events to helper methods. SetInfoToolStrip and UnknownLengthOperationStarted can be called from
 * any thread because they re-post themselves to the UI thread with BeginInvoke. Drawing tracks
 * sets _lastMapTaskId, and map_AddPushpinCollectionCompleted compares each completion against it
 * before re-enabling the show buttons. Circle-selection mode is driven by freezeOnMaps and
 * prevNavigationPanePage, which the entering, exiting and DonePanel handlers read and write.
 * Device notifications are registered by the Initialize methods, arrive in WndProc and are decoded
 * there with GetDeviceInformation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Ascend.Windows.Forms;

using GH1x00Configurator.DataStorage;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Configuration;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.Common.DB;
using Jalterex.Windows.Forms;
using System.Security.Principal;
using GH1x00Configurator.Common.DeviceUtils;
using System.Runtime;
using GH1x00Configurator.Common.GUI;

namespace GH1x00Configurator.GUI
{
    public partial class MainForm : DeviceAwareForm
    {
        #region " Set setInfo "

        /// <summary>
        /// Shows a message in the status strip, with an optional clickable callback and an optional
        /// error-provider icon, and then decides whether the message should clear itself through
        /// setStatusInfoDismissTimer.
        /// </summary>
        public void SetInfoToolStrip(string message, MethodWithUserStateInvoker callBack, object userState, Icon icon, ErrorBlinkStyle iconBlinkStyle) {
            if (InvokeRequired) {

                // Off the UI thread the call is re-posted with the same five arguments and returns
                // at once, so the label has not changed yet when the caller continues.
                this.BeginInvoke(new setInfoToolStripHandler(SetInfoToolStrip),
                    new object[] { message, callBack, userState, icon, iconBlinkStyle });
                return;
            }
            // Messages dismiss themselves unless they carry a callback or are empty; both of those
            // cases stay on screen until replaced.
            bool autoDismiss = true;
            if (callBack != null) {
                autoDismiss = false;
                // The callback and its user state are stored together as a two-element array in
                // the label's Tag, and the label is turned into a link.
                infoToolStripStatusLabel.IsLink = true;
                infoToolStripStatusLabel.Tag = new object[] { callBack, userState };
            }
            else {
                // Without a callback any earlier link state and Tag are cleared and the strip
                // cursor is reset, so an old callback cannot stay attached to a new message.
                infoToolStripStatusLabel.IsLink = false;
                infoToolStripStatusLabel.Tag = null;
                mainStatusStrip.Cursor = Cursors.Default;
            }
            infoToolStripStatusLabel.Text = message;
            // An empty message also turns off auto-dismiss, because there is nothing to time out.
            if (String.IsNullOrEmpty(message)) {
                autoDismiss = false;
            }
            // With an icon, the error provider shows it beside the message with the requested
            // blink style.
            if (icon != null) {
                toolStripErrorProvider.SetError(message);
                toolStripErrorProvider.ErrorProvider.Icon = icon;
                toolStripErrorProvider.ErrorProvider.BlinkStyle = iconBlinkStyle;
                if (!String.IsNullOrEmpty(message)) {
                    // Three spaces separate the icon from the text when both are shown; with an
                    // empty message the spacer is removed.
                    spacingToolStripStatusLabel.Text = "   ";
                }
                else {
                    spacingToolStripStatusLabel.Text = String.Empty;
                }
            }
            else {
                // With no icon the provider is cleared and the spacer removed, so an icon from a
                // previous message does not remain.
                toolStripErrorProvider.ErrorProvider.Clear();
                spacingToolStripStatusLabel.Text = String.Empty;
            }

            // The timer receives the flag computed above: false for a callback link or an empty
            // message, true otherwise.
            setStatusInfoDismissTimer(autoDismiss);
        }
        /// <summary>
        /// Switches the status-strip progress bar to an indeterminate marquee while an operation of
        /// unknown length runs, and back afterwards; safe to call from any thread because it
        /// re-posts itself.
        /// </summary>
        public void UnknownLengthOperationStarted(bool started, string message) {
            if (InvokeRequired) {
                BeginInvoke(new unknownLengthOperationStartedHandler(UnknownLengthOperationStarted),
                    new object[] { started, message });
            }
            else {
                if (started) {
                    // Marquee style is set before the bar is shown, so it never appears briefly as
                    // an empty continuous bar.
                    toolStripProgressBar.ProgressBar.Style = ProgressBarStyle.Marquee;
                    showProgressBar();
                }
                else {
                    hideProgressBar();
                    // The bar is hidden first and then returned to continuous style, ready for
                    // percentage updates such as those in map_ProgressChanged.
                    toolStripProgressBar.ProgressBar.Style = ProgressBarStyle.Continuous;
                }
                // An optional message is shown with the info icon; a null or empty message leaves
                // the current status text as it is.
                if (!String.IsNullOrEmpty(message)) {
                    SetInfoToolStrip(message, null, null, Properties.Resources.Icon_Info, ErrorBlinkStyle.BlinkIfDifferentError);
                }
            }
        }

        #endregion

        public void ShowMaps() {
            navigationPane.SelectNavigationPage("mapsNavigationPanePage");
        }

        /// <summary>
        /// Switches to the SMS page; with a key, the list item tagged with that key is selected and
        /// made the active control, otherwise setSmsControl picks the control.
        /// </summary>
        public void ShowSms(string subItemKey) {
            navigationPane.SelectNavigationPage("smsNavigationPanePage");
            if (!String.IsNullOrEmpty(subItemKey)) {
                Util.SelectListViewItemWithTag(smsListView, subItemKey);
                setActiveControl(subItemKey);
            }
            else {
                setSmsControl();
            }
        }

        public void RefreshSmsList() {
            refreshSmsList();
        }

        #region " DeviceAware insterted code "

        /// <summary>
        /// Lets the base form process every message first, then adds handling for the activation
        /// request, minimize-to-tray and device-change notifications.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m) {
            // The base call comes first, so for SC_MINIMIZE the window has already been minimized
            // when it is hidden from the taskbar below.
            base.WndProc(ref m);

            switch (m.Msg) {
                // Brings the window back from the tray or from minimized state, then flashes it
                // twice so the user sees which instance is active.
                case 1025: // activation request from another instance
                    if (IsMinimizedToTray)
                        RestoreFromTray();
                    else
                        Restore();

                    Common.WindowAnimator.FlashWindow(m.HWnd, 2);
                    break;
                case 0x0112: // WM_SYSCOMMAND, system menu clicked
                    switch (m.WParam.ToInt32()) {
                        case 0xF020: // SC_MINIMIZE
                            // With the tray option set, a minimize removes the window from the
                            // taskbar, hides it and shows the tray icon instead.
                            if (AppConfig.Default.MinimizeToTrayAfterStart) {
                                ShowInTaskbar = false;
                                Visible = false;
                                trayNotifyIcon.Visible = true;
                            }
                            break;
                    }
                    break;
                // Most device-change events are only logged; only a completed removal is decoded
                // further.
                case WM_DEVICECHANGE:
                    switch (m.WParam.ToInt32()) {
                        case DBT_DEVNODES_CHANGED:
                            log.InfoFormat("DBT_DEVNODES_CHANGED");
                            break;
                        case DBT_DEVICEARRIVAL:
                            log.InfoFormat("DBT_DEVICEARRIVAL");
                            break;
                        case DBT_DEVICEQUERYREMOVE:
                            log.InfoFormat("DBT_DEVICEQUERYREMOVE");
                            break;
                        case DBT_DEVICEQUERYREMOVEFAILED:
                            log.InfoFormat("DBT_DEVICEQUERYREMOVEFAILED");
                            break;
                        case DBT_DEVICEREMOVEPENDING:
                            log.InfoFormat("DBT_DEVICEREMOVEPENDING");
                            break;
                        case DBT_DEVICEREMOVECOMPLETE: // device removed!
                            // Only the common header is marshaled first, to read the device type;
                            // the full structure is then marshaled from the same pointer according
                            // to that type.
                            DEV_BROADCAST_HDR dbh = (DEV_BROADCAST_HDR)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HDR));

                            switch (dbh.dbcd_devicetype) {
                                // Port-type removals are accepted without any action.
                                case DBT_DEVTYP_PORT: // serial, parallel
                                    break;

                                case DBT_DEVTYP_HANDLE: // file system handle
                                    DEV_BROADCAST_HANDLE dbh_ = (DEV_BROADCAST_HANDLE)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_HANDLE));
                                    log.InfoFormat("DBT_DEVICEREMOVECOMPLETE DeviceType = DBT_DEVTYP_HANDLE, devtype={0}, handle={1}", dbh_.dbch_devicetype, dbh_.dbch_handle.ToInt32());

                                    break;
                                case DBT_DEVTYP_DEVICEINTERFACE: // indicates a class of devices.
                                    // For a device-interface removal the name is split into device
                                    // id and class, and the COM port name is looked up and logged;
                                    // no other action is taken.
                                    DEV_BROADCAST_DEVICEINTERFACE dbi = (DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_DEVICEINTERFACE));
                                    string dbcc_name = dbi.dbcc_name;
                                    Guid guid = dbi.dbcc_classguid;
                                    log.InfoFormat("DBT_DEVICEREMOVECOMPLETE DeviceType = DBT_DEVTYP_DEVICEINTERFACE; dbi.dbcc_name={0}, classguid={1}", dbcc_name, dbi.dbcc_classguid);

                                    string deviceId = string.Empty;
                                    string deviceClass = string.Empty;
                                    if (this.GetDeviceInformation(dbcc_name, out deviceId, out deviceClass)) {
                                        log.InfoFormat("deviceId={0}, deviceClass={1}", deviceId, deviceClass);
                                        string portName = GH1x00Configurator.Common.PortUtils.GetPortName(deviceId, guid);
                                        log.InfoFormat("portName={0}", portName);
                                    }

                                    break;
                            }
                            break;
                        default:
                            log.InfoFormat("WM_DEVICECHANGE, WParam={0}", m.WParam.ToInt32());
                            break;
                    }
                    break;
            }
        }


        /// <summary>
        /// Registers this window for device-interface notifications of the COM port interface
        /// class, so WndProc receives WM_DEVICECHANGE for serial ports; the handle is kept in
        /// deviceNotifyHandle for StopDeviceNotification.
        /// </summary>
        private bool InitializeDeviceNotification() {
            DEV_BROADCAST_DEVICEINTERFACE devBroadcastDeviceInterface = new DEV_BROADCAST_DEVICEINTERFACE();

            // The size field must hold the structure's marshaled size, which Windows reads to
            // interpret the buffer.
            devBroadcastDeviceInterface.dbcc_size = (uint)Marshal.SizeOf(devBroadcastDeviceInterface);
            devBroadcastDeviceInterface.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            devBroadcastDeviceInterface.dbcc_classguid = GH1x00Configurator.Common.PortUtils.GUID_DEVINTERFACE_COMPORT;

            IntPtr DevBroadcastDeviceInterfaceBuffer = IntPtr.Zero;
            try {
                // The filter has to be in unmanaged memory because RegisterDeviceNotification
                // takes a raw pointer.
                DevBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(devBroadcastDeviceInterface));

                Marshal.StructureToPtr(devBroadcastDeviceInterface, DevBroadcastDeviceInterfaceBuffer, true);

                // Register for DBT_DEVTYP_DEVICEINTERFACE (DEVICE_NOTIFY_WINDOW_HANDLE).
                deviceNotifyHandle = RegisterDeviceNotification(Handle, DevBroadcastDeviceInterfaceBuffer, DEVICE_NOTIFY_WINDOW_HANDLE);

                // True is returned once the call has been made; the returned notification handle
                // is not checked here.
                return true;
            }
            finally {
                // The buffer is freed in every case, whether the registration call returned or
                // threw.
                Marshal.FreeHGlobal(DevBroadcastDeviceInterfaceBuffer);
            }
        }

        /// <summary>
        /// Unregisters the interface notification saved by InitializeDeviceNotification; it should
        /// run only after a successful registration.
        /// </summary>
        private bool StopDeviceNotification() {
            return UnregisterDeviceNotification(deviceNotifyHandle);
        }

        /// <summary>
        /// Registers this window for notifications about one opened port handle, so removal of that
        /// port's device arrives as DBT_DEVTYP_HANDLE in WndProc; it follows the same buffer
        /// pattern as InitializeDeviceNotification.
        /// </summary>
        private bool InitializeHandleNotification(Microsoft.Win32.SafeHandles.SafeFileHandle portHandle) {
            DEV_BROADCAST_HANDLE devBroadcastHandle = new DEV_BROADCAST_HANDLE();

            devBroadcastHandle.dbch_size = (uint)Marshal.SizeOf(devBroadcastHandle);
            devBroadcastHandle.dbch_devicetype = DBT_DEVTYP_HANDLE;
            // The raw handle is read without taking a reference, so the SafeFileHandle must stay
            // open while the notification is registered.
            devBroadcastHandle.dbch_handle = portHandle.DangerousGetHandle();

            IntPtr DevBroadcastHandleBuffer = IntPtr.Zero;
            try {
                DevBroadcastHandleBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(devBroadcastHandle));

                Marshal.StructureToPtr(devBroadcastHandle, DevBroadcastHandleBuffer, true);

                // Register for DBT_DEVTYP_HANDLE (DEVICE_NOTIFY_WINDOW_HANDLE). The handle is kept
                // for StopHandleNotification.
                handleNotifyHandle = RegisterDeviceNotification(Handle, DevBroadcastHandleBuffer, DEVICE_NOTIFY_WINDOW_HANDLE);

                return true;
            }
            finally {
                Marshal.FreeHGlobal(DevBroadcastHandleBuffer);
            }
        }

        /// <summary>
        /// Unregisters whatever notification handle is passed in, not a field, so callers must pass
        /// the value returned by the handle registration.
        /// </summary>
        private bool StopHandleNotification(IntPtr handle) {
            return UnregisterDeviceNotification(handle);
        }
        /// <summary>
        /// Turns a device-interface name into a device id and its class. For example, a name of
        /// backslash backslash question-mark backslash then
        /// USB#VID_0001&amp;PID_0002#ABC#{class-guid} loses its four-character prefix and last #
        /// segment, becomes USB\VID_0001&amp;PID_0002\ABC in upper case, and yields class USB.
        /// </summary>
        private bool GetDeviceInformation(string dbcc_name, out string deviceId, out string deviceClass) {
            deviceId = string.Empty;
            deviceClass = string.Empty;

            // A name of four characters or fewer has nothing after the prefix, so both outputs
            // stay empty and false is returned.
            if (dbcc_name.Length <= 4) {
                return false;
            }

            deviceId = dbcc_name.Substring(4);
            int i = deviceId.LastIndexOf('#');

            // Without any # there is no trailing class-guid segment to drop, and the name is
            // rejected.
            if (i == -1) {
                return false;
            }
            deviceId = deviceId.Remove(i);

            // Remaining # separators become backslashes and everything is upper-cased to match the
            // device-id form.
            deviceId = deviceId.Replace('#', '\\').ToUpper();

            // The class is the text before the first backslash; an id without one is rejected,
            // though deviceId stays filled in.
            i = deviceId.IndexOf('\\');
            if (i == -1)
                return false;
            else
                deviceClass = deviceId.Substring(0, i);

            return true;
        }
        #endregion

        private void configManager_ProfileCreated(object sender, ProfileChangedEventArgs e) {
            AddProfileToListView(e.Profile);
        }

        /// <summary>
        /// Removes the profile's list item and clears the status profile name, then makes sure that
        /// some item is selected whenever items remain.
        /// </summary>
        private void configManager_ProfileRemoved(object sender, ProfileChangedEventArgs e) {
            RemoveProfileFromListView(e.Profile);
            SetStatusProfileName(string.Empty);
            // With no current profile a leftover selection is cleared first, so the check below
            // selects the first item instead.
            if (configManager.CurrentProfile == null && profilesListView.SelectedItems.Count > 0) {
                profilesListView.SelectedItems.Clear();
            }
            // When items remain but none is selected, the first item is selected; an empty list is
            // left without a selection.
            if (profilesListView.Items.Count > 0 && profilesListView.SelectedItems.Count == 0)
                profilesListView.Items[0].Selected = true;
        }

        /// <summary>
        /// Handles a profile edit: e.Params carries an object array with the old profile at index 0
        /// and the new one at index 1.
        /// </summary>
        private void configManager_ProfileChanged(object sender, ProfileChangedEventArgs e) {
            Profile oldProfile = ((object[])e.Params)[0] as Profile;
            Profile newProfile = ((object[])e.Params)[1] as Profile;
            // The list item is found by its old profile tag; when none matches, only the status
            // name is updated.
            ListViewItem lvi = Util.FindListViewItemWithTag(profilesListView, oldProfile);
            if (lvi != null) {
                lvi.Text = newProfile.Name;
                // The item stores a clone, not the profile object from the event, so later changes
                // to that object do not reach the list.
                lvi.Tag = newProfile.Clone();
            }
            SetStatusProfileName(newProfile.Name);
        }

        /// <summary>
        /// Invoke blocks the raising thread until RenewTrackList has run on the UI thread; the
        /// removed and renamed handlers below call it directly on whatever thread raises them.
        /// </summary>
        private void configManager_TrackLogSaved(object sender, TrackLogChangeEventArgs e) {
            Invoke(new OnTrackLogSavedDelegate(RenewTrackList));
        }

        private void configManager_TrackLogRemoved(object sender, TrackLogChangeEventArgs e) {
            RenewTrackList();
        }

        private void configManager_TrackLogRenamed(object sender, TrackLogChangeEventArgs e) {
            RenewTrackList();
        }

        #region NavBar and ButtonBar

        /// <summary>
        /// Re-evaluates the visibility of the map, SMS and configuration tool strips together;
        /// called after every page change.
        /// </summary>
        private void checkVisibleToolStrips() {
            checkIfMapToolStripVisible();
            checkSmsToolStrip();
            checkConfigToolStrip();
        }

        private void checkActiveToolBarButtons() {
        }

        /// <summary>
        /// The profile dialog is modal and disposed when it closes; profile changes made in it come
        /// back through the configManager events above.
        /// </summary>
        private void profilesToolStripButton_Click(object sender, EventArgs e) {
            using (ManageProfilesForm manProf = new ManageProfilesForm()) {
                manProf.ShowDialog(this);
            }
        }
        private void navigationToolStripButton_Click(object sender, EventArgs e) {

        }

        private void hidePanelToolStripButton_Click(object sender, EventArgs e) {
            ShowHideNavPanel();
        }

        private void trackLogToolStripButton_Click(object sender, EventArgs e) {
            ShowTrackLogForm();
        }

        private void configurationStripButton_Click(object sender, EventArgs e) {
            ShowConfigurationControl();
        }

        #endregion

        /// <summary>
        /// Returns whether the user may open advanced settings: true at once when the warning is
        /// switched off, otherwise true only if the warning dialog returns OK.
        /// </summary>
        private bool UserIsExperienced() {
            if (CommonConfig.Instance.ShowAdvancedConfigurationWarning) {
                using (WarningAdvancedForm advForm = new WarningAdvancedForm()) {
                    if (advForm.ShowDialog(this) == DialogResult.OK) {
                        // Only an accepted dialog with the checkbox ticked turns the warning off;
                        // a cancelled dialog returns false and keeps the setting unchanged.
                        if (advForm.warnOnCFGChoiseCheckBox.Checked) {
                            CommonConfig.Instance.ShowAdvancedConfigurationWarning = false;
                        }
                        return true;
                    }
                    else
                        return false;
                }
            }
            else {
                return true;
            }
        }


        #region ToolStrip
        private void mapsToolStripButton_Click(object sender, EventArgs e) {
            // The page is selected only when page 0 is not already the selected one; the SMS and
            // configuration handlers follow the same pattern with indexes 1 and 2.
            if (navigationPane.SelectedIndex != 0) {
                navigationPane.SelectNavigationPage(0);
            }
        }

        private void smsToolStripButton_Click(object sender, EventArgs e) {
            if (!(navigationPane.SelectedIndex == 1)) {
                navigationPane.SelectNavigationPage(1);
            }
        }

        private void sendAllToolStripButton_Click(object sender, EventArgs e) {
            SendConfigurations();
        }

        private void sendChangesToolStripButton_Click(object sender, EventArgs e) {
            SendChanges();
        }
        /// <summary>
        /// The toolbar button and the menu item both read the configuration through the same call.
        /// </summary>
        private void readToolStripButton_Click(object sender, EventArgs e)
        {
            ConfigurationControl.ReadConfiguration();
        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e) {
            Connect();
        }

        private void sendConfigurationToolStripMenuItem1_Click(object sender, EventArgs e) {
            SendConfigurations();
        }

        private void sendChangesToolStripMenuItem2_Click(object sender, EventArgs e) {
            SendChanges();
        }

        private void readConfigurationToolStripMenuItem_Click(object sender, EventArgs e) {
            ConfigurationControl.ReadConfiguration();
        }

        #endregion


        #region SoftwareMenu
        private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
            // Copy and cut act only on a focused text box with a non-empty selection; any other
            // focused control is ignored.
            TextBoxBase textbox = KeyboardInput.GetFocusedControl() as TextBoxBase;
            if (textbox != null) {
                if (textbox.SelectedText.Length > 0)
                    textbox.Copy();
            }
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e) {
            TextBoxBase textbox = KeyboardInput.GetFocusedControl() as TextBoxBase;
            if (textbox != null) {
                if (textbox.SelectedText.Length > 0)
                    textbox.Cut();
            }
        }

        /// <summary>
        /// Paste needs a focused text box but no selection.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e) {
            TextBoxBase textbox = KeyboardInput.GetFocusedControl() as TextBoxBase;
            if (textbox != null) {
                textbox.Paste();
            }
        }

        private void trackLogToolStripMenuItem_Click(object sender, EventArgs e) {
            ShowTrackLogForm();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            Close();
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e) {
            ShowHideNavPanel();
        }

        private void editProfilesToolStripMenuItem_Click(object sender, EventArgs e) {
            using (ManageProfilesForm manProf = new ManageProfilesForm()) {
                manProf.ShowDialog(this);
            }
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e) {
            ShowOptionsForm();
        }
        #endregion

        #region FileMenu
        private void openToolStripMenuItem_Click(object sender, EventArgs e) {
            LoadConfiguration();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e) {
            SaveConfiguration();
        }
        #endregion

        #region NavigationMenu
        private void mapsToolStripMenuItem_Click(object sender, EventArgs e) {
            if (navigationPane.SelectedIndex != 0) {
                navigationPane.SelectNavigationPage(0);
            }
        }

        private void sMSToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!(navigationPane.SelectedIndex == 1)) {
                navigationPane.SelectNavigationPage(1);
            }
        }

        private void configurationToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!(navigationPane.SelectedIndex == 2)) {
                navigationPane.SelectNavigationPage(2);
            }
        }

        #endregion

        #region ToolsMenu
        /// <summary>
        /// The menu item toggles the modem connection according to the current SMS connection
        /// state.
        /// </summary>
        private void gsmModemConnectToolStripMenuItem_Click(object sender, EventArgs e) {

            if (!SMS.Default.IsConnected) {
                GsmModemConnect();
            }
            else {
                GsmModemDisconnect();
            }
        }

        /// <summary>
        /// Shows the time dialog modally; when it reports Closing as its status, the COM port is
        /// disconnected after the dialog closes.
        /// </summary>
        private void timeToolStripMenuItem_Click(object sender, EventArgs e) {
            using (TimeForm dlg = new TimeForm()) {
                dlg.ShowDialog();
                if (dlg.Status == OpCompletionStatus.Closing) {
                    _comport.Disconnect();
                }
            }
        }


        #endregion

        #region Maps
        /// <summary>
        /// Makes the selected map active and focuses the maps page; ShowMaps runs even when the
        /// selection is empty or untagged.
        /// </summary>
        private void mapsListView_SelectedIndexChanged(object sender, EventArgs e) {
            ListView listView = sender as ListView;
            if (listView != null && listView.SelectedItems != null && listView.SelectedItems.Count > 0
                && listView.SelectedItems[0].Tag != null) {
                string mapId = listView.SelectedItems[0].Tag.ToString();
                setActiveMap(mapId);
                setActiveControl("mapsNavigationPanePage");
            }
            ShowMaps();
        }

        /// <summary>
        /// Draws one track on the given map, optionally clearing earlier pushpins first, and
        /// reports the location count in the status strip.
        /// </summary>
        private void ShowTrackOnMap(PushpinCollection pushpins, string mapId, bool clear) {
            if (clear) {
                MapManager.Default.Maps[mapId].DeleteAllPushpins();
            }
            // With zero points nothing is drawn, the count message blinks if it differs, and the
            // show buttons are re-enabled at once because no completion will follow.
            if (pushpins.Count == 0) {
                SetInfoToolStrip(String.Empty);
                SetInfoToolStrip(
                    String.Format(CultureInfo.InvariantCulture, GH1x00Configurator.Properties.Resources.TrackContainsNLocationsFormat, pushpins.Count),
                    null, null, GH1x00Configurator.Properties.Resources.Icon_Info, ErrorBlinkStyle.BlinkIfDifferentError);
                mapPanel.MapControlPanel.ShowButtonEnabled = true;
                showTrackFromListViewButton.Enabled = true;
            }
            else {
                SetInfoToolStrip(
                    String.Format(CultureInfo.InvariantCulture, GH1x00Configurator.Properties.Resources.TrackContainsNLocationsFormat, pushpins.Count),
                    null, null, GH1x00Configurator.Properties.Resources.Icon_Info, ErrorBlinkStyle.NeverBlink);
                // With points, the show buttons stay disabled until
                // map_AddPushpinCollectionCompleted sees this task's id.
                mapPanel.MapControlPanel.ShowButtonEnabled = false;
                showTrackFromListViewButton.Enabled = false;
                // A new id is stored in _lastMapTaskId before the asynchronous add starts, so only
                // the completion for this drawing re-enables the buttons.
                Guid lastPushpinCollectionTaskId = Guid.NewGuid();
                _lastMapTaskId = lastPushpinCollectionTaskId;
                showTrackFromListViewButton.Enabled = false;
                MapManager.Default.Maps[mapId].AddPushpinCollectionAsync(pushpins, MapConfig.Default.ConnectPushpins, true,
                    lastPushpinCollectionTaskId);
            }
        }

        /// <summary>
        /// Draws several tracks on one map as separate asynchronous adds, reporting the total
        /// location count across all collections.
        /// </summary>
        private void ShowTrackListOnMap(List<PushpinCollection> pushpinColl, string mapId, bool clear) {
            if (clear) {
                MapManager.Default.Maps[mapId].DeleteAllPushpins();
            }
            // Total points across all collections; for example 3 collections of 10, 0 and 5 give
            // 15, and only a total of 0 takes the nothing-to-draw branch.
            int count = 0;
            foreach (PushpinCollection pps in pushpinColl) {
                count += pps.Count;
            }
            if (count == 0) {
                SetInfoToolStrip(String.Empty);
                SetInfoToolStrip(
                    String.Format(CultureInfo.InvariantCulture, GH1x00Configurator.Properties.Resources.TrackContainsNLocationsFormat, count),
                    null, null, GH1x00Configurator.Properties.Resources.Icon_Info, ErrorBlinkStyle.BlinkIfDifferentError);
                mapPanel.MapControlPanel.ShowButtonEnabled = true;
                showTrackFromListViewButton.Enabled = true;
            }
            else {
                SetInfoToolStrip(
                    String.Format(CultureInfo.InvariantCulture, GH1x00Configurator.Properties.Resources.TrackContainsNLocationsFormat, count),
                    null, null, GH1x00Configurator.Properties.Resources.Icon_Info, ErrorBlinkStyle.NeverBlink);
                mapPanel.MapControlPanel.ShowButtonEnabled = false;
                showTrackFromListViewButton.Enabled = false;
                // Each collection gets its own task id, but only the last one is saved, so the
                // buttons come back only when the completion for the last-started collection
                // arrives.
                for (int i = 0; i < pushpinColl.Count; i++) {
                    Guid pushpinCollectionTaskId = Guid.NewGuid();
                    if (i + 1 == pushpinColl.Count) {
                        _lastMapTaskId = pushpinCollectionTaskId;
                    }
                    MapManager.Default.Maps[mapId].AddPushpinCollectionAsync(pushpinColl[i], MapConfig.Default.ConnectPushpins, true,
                        pushpinCollectionTaskId);
                }
            }
        }


        /// <summary>
        /// Starts an asynchronous read of the current profile's track points for the requested
        /// period; nothing happens when no profile is selected.
        /// </summary>
        private void mapManager_ShowMap(object sender, ShowMapEventArgs e) {
            if (configManager.CurrentProfile != null) {
                mapPanel.MapControlPanel.ShowButtonEnabled = false;
                showTrackFromListViewButton.Enabled = false;

                // Shifts the displayed times back by the configured offset in hours before
                // querying storage; with an offset of 2, a 10:00 start becomes 08:00.
                DateTime fromDt = e.FromDateTime.AddHours(-CommonConfig.Instance.TimeOffset);
                DateTime toDt = e.ToDateTime.AddHours(-CommonConfig.Instance.TimeOffset);
                // The profile-and-date reader is wrapped in a second reader and read
                // asynchronously; the show buttons disabled above are re-enabled by the
                // track-drawing code or the completion handler.
                _trackStorageReader.ReadAsync(new WToPushpinTrackStorageReader(
                    new ByProfileAndDateTrackStorageReader(configManager.CurrentProfile.Id, fromDt, toDt)));
            }
        }

        #region Map events
        /// <summary>
        /// Refreshes the newly active map, but only when a map is available and the manager knows
        /// its id.
        /// </summary>
        private void mapPanel_ActiveMapChanged(object sender, EventArgs e) {
            if (mapPanel.MapAvailable) {
                IMap activeMap = MapManager.Default.Maps[mapPanel.ActiveMapId];
                if (activeMap != null) {
                    activeMap.Refresh();
                }
            }
        }

        private void mapPanel_ActivateMe(object sender, EventArgs e) {
            ShowMaps();
        }

        /// <summary>
        /// Runs when one asynchronous pushpin add finishes; the progress bar is reset for every
        /// task, but the buttons return only for the last-started one.
        /// </summary>
        private void map_AddPushpinCollectionCompleted(object sender, AsyncCompletedEventArgs e) {
            toolStripProgressBar.Value = 0;
            hideProgressBar();
            // The cast assumes UserState is a Guid; a completion whose id no longer matches leaves
            // the buttons alone.
            if (_lastMapTaskId.Equals((Guid)e.UserState)) {
                showTrackFromListViewButton.Enabled = true;
                mapPanel.MapControlPanel.ShowButtonEnabled = true;
                _lastMapTaskId = Guid.Empty;
            }
            if (e.Cancelled) {
            }
            else if (e.Error != null) {
                // On error the buttons are re-enabled and the pending id cleared whichever task
                // failed, and the error is then rethrown from this handler.
                _lastMapTaskId = Guid.Empty;
                showTrackFromListViewButton.Enabled = true;
                mapPanel.MapControlPanel.ShowButtonEnabled = true;
                throw e.Error;
            }
        }

        /// <summary>
        /// Shows the bar for any non-zero percentage and hides it at 0.
        /// </summary>
        private void map_ProgressChanged(ProgressChangedEventArgs e) {
            // The style comes from toolStripProgressBarStyle, since UnknownLengthOperationStarted
            // may have switched the same bar to marquee.
            toolStripProgressBar.Style = toolStripProgressBarStyle;
            toolStripProgressBar.Value = e.ProgressPercentage;
            if (e.ProgressPercentage == 0) {
                hideProgressBar();
            }
            else {
                showProgressBar();
            }
        }
        #endregion

        /// <summary>
        /// Chooses the map to show, in this order: the saved id if the manager still has that map,
        /// then the selected list item, then the first list item.
        /// </summary>
        private void setActiveMap() {
            string activeMapId = string.Empty;
            if (!string.IsNullOrEmpty(AppConfig.Default.ActiveMapId)
                && MapManager.Default.Maps.ContainsKey(AppConfig.Default.ActiveMapId)) {
                activeMapId = AppConfig.Default.ActiveMapId;
            }
            else if (mapsListView.SelectedItems.Count > 0) {
                // The list items' Tags are expected to hold map ids.
                activeMapId = mapsListView.SelectedItems[0].Tag.ToString();
            }
            else if (mapsListView.Items.Count > 0) {
                activeMapId = mapsListView.Items[0].Tag.ToString();
            }
            // An empty list with no usable saved id leaves the active map unchanged.
            if (!string.IsNullOrEmpty(activeMapId)) {
                setActiveMap(activeMapId);
            }

        }

        /// <summary>
        /// Saves the id in the configuration before activating it, so the same map is chosen by
        /// setActiveMap() next time.
        /// </summary>
        private void setActiveMap(string mapId) {
            AppConfig.Default.ActiveMapId = mapId;
            mapPanel.SetActiveMap(mapId);
        }



        /// <summary>
        /// Leaves circle selection: removes the handlers added on entry and returns to the page
        /// saved in prevNavigationPanePage.
        /// </summary>
        private void mapManager_ExitingCircleSelectionMode(object sender, EventArgs e) {
            // While freezeOnMaps is true both mode handlers do nothing, so subscriptions and page
            // state stay as they are.
            if (!freezeOnMaps) {
                navigationPane.SelectedIndexChanged -= exitGeoFenceSelectionMode;
                MapPanel.Default.DonePanel.DoneEvent -= DonePanel_DoneEvent;
                MapPanel.Default.DonePanel.EnableOperationChanged -= DonePanel_EnableOperationChanged;
                if (prevNavigationPanePage != null) {
                    navigationPane.SelectNavigationPage(prevNavigationPanePage);
                }
            }
        }

        /// <summary>
        /// Enters circle selection: subscribes to the DonePanel, remembers the current page, forces
        /// the maps page and watches for page changes.
        /// </summary>
        private void mapManager_EnteringCircleSelectionMode(object sender, EventArgs e) {
            if (!freezeOnMaps) {
                MapPanel.Default.DonePanel.DoneEvent += DonePanel_DoneEvent;
                MapPanel.Default.DonePanel.EnableOperationChanged += new EnabledChangedHandler(DonePanel_EnableOperationChanged);
                prevNavigationPanePage = navigationPane.SelectedNavigationPage;
                navigationPane.SelectNavigationPage("mapsNavigationPanePage");
                // The page-change handler is added after switching to maps, so this switch itself
                // does not end the selection.
                navigationPane.SelectedIndexChanged += exitGeoFenceSelectionMode;
            }
        }

        /// <summary>
        /// freezeOnMaps is set by EnableOperationChanged and cleared by Done, gating the enter and
        /// exit handlers in between.
        /// </summary>
        private void DonePanel_DoneEvent(object sender, EventArgs e) {
            freezeOnMaps = false;
        }

        private void DonePanel_EnableOperationChanged(object sender, EnabledChangedEventArgs e) {
            freezeOnMaps = true;
        }

        /// <summary>
        /// Runs when the user changes page during circle selection and finishes the selection
        /// through the done panel.
        /// </summary>
        private void exitGeoFenceSelectionMode(object sender, EventArgs e) {
            // The newly chosen page is stored, so a later return to prevNavigationPanePage lands
            // on the page the user picked rather than the one before selection began.
            prevNavigationPanePage = navigationPane.SelectedNavigationPage;
            if (mapPanel.ActiveControlPanelType == ControlPanelType.DonePanel) {
                DonePanel donePanel = mapPanel.ControlPanel as DonePanel;
                donePanel.Done();
            }
        }

        /// <summary>
        /// Redraws geofences without zooming whenever the map panel's show-geofences switch
        /// changes.
        /// </summary>
        private void MapControlPanel_ShowGeoFencesChanged(object sender, EnabledChangedEventArgs e) {
            RedrawGeoFences(e.Enabled, false);
        }

        /// <summary>
        /// Draws one circle for each geofence in the active configuration whose first parameter is
        /// the string "1"; other geofences are skipped.
        /// </summary>
        public void ShowAllGeoFences(bool zoom) {
            foreach (ConfigMessage cfg in ConfigManager.Instance.ActiveConfiguration) {
                if (cfg.Type == ConfigMessageType.GeoFence) {
                    if (cfg.Params[0].Value == "1") {
                        // Parameters 2 to 5 are parsed with invariant culture and the last two are
                        // divided by 100, so "150" becomes 1.5; a non-numeric value makes
                        // double.Parse throw, which ends the loop. The result replaces any circle
                        // stored under the same number.
                        MapManager.Default.StaticCircles[cfg.Number] = MapManager.Default.DrawCircle(double.Parse(cfg.Params[2].Value, CultureInfo.InvariantCulture),
                            double.Parse(cfg.Params[3].Value, CultureInfo.InvariantCulture),
                            double.Parse(cfg.Params[4].Value, CultureInfo.InvariantCulture) / 100.0, double.Parse(cfg.Params[5].Value, CultureInfo.InvariantCulture) / 100.0, false);
                    }
                }
            }

            // Zoom is applied after all circles are drawn, so it covers every one of them.
            if (zoom) {
                MapManager.Default.ZoomToAllCircles();
            }
        }

        /// <summary>
        /// Always clears the static circles first, so false only hides the geofences and true
        /// redraws them from the current configuration.
        /// </summary>
        public void RedrawGeoFences(bool redraw, bool zoom) {
            MapManager.Default.ClearStaticCircles();
            if (redraw) {
                ShowAllGeoFences(zoom);
            }
        }
        #endregion

        /// <summary>
        /// Handles a page switch: hides the location window, activates the page's control, updates
        /// tool strips and renews the track list on the maps page.
        /// </summary>
        private void navigationPane_Selected(object sender, NavigationPaneEventArgs e) {
            // WaitSend is true for the whole switch and set back to false only at the end of the
            // method.
            SMS.Default.WaitSend = true;
            if (ShowLocation.Default.Visible) {
                ShowLocation.Default.Hide();
            }
            setActiveControl(e.NavigationPanePageKey);
            checkVisibleToolStrips();
            // The log grid and the show-track button are enabled only on the maps page.
            logGrid.Enabled = showTrackFromListViewButton.Enabled
                = (e.NavigationPanePageKey == "mapsNavigationPanePage");

            if (e.NavigationPanePageKey == "mapsNavigationPanePage") {
                RenewTrackList();

            }
            SMS.Default.WaitSend = false;
        }

        #region MainForm methods

        /// <summary>
        /// Skipped in the designer; at run time it activates the first page's control and builds
        /// the configuration controls before closing the splash screen.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e) {
            if (!DesignMode) {
                setActiveControl(navigationPane.NavigationPages[0].Key);
                ConfigurationUserControl.Default.BuildConfigControls();
                CloseSplash();
                if (log.IsDebugEnabled) log.Debug("Splash screen closed.");
                // The form is activated only after the splash closes, so it comes to the front
                // instead of staying behind it.
                Activate();                
            }
        }
        #endregion
       
    }
}
