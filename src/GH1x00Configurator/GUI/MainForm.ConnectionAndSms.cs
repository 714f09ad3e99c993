/*
 * Manages the main window's lifetime, the device profile list, the device connection state of the
 * controls, the GSM modem and SMS views, and which view fills the right-hand panel. On close,
 * edits are pulled from the configuration groups into the current profile and saved along with
 * window and app settings. When the window is first shown, the saved profile, active map, modem
 * auto-connect and minimize-on-start settings are applied. While a device is connected, the
 * profile list's SelectedIndexChanged handler is detached, so the user cannot switch profiles.
 * `_allowSelectProfile` keeps that handler attached at most once. `activeSmsPanelKey` remembers
 * which SMS view was last shown, and `controlCollection` maps keys to the views.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;
using System.Drawing;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.GPS;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.DataStorage;
using GH1x00Configurator.Configuration;
using GH1x00Configurator.Common.DeviceUtils;
using GH1x00Configurator.Common.DB;
using System.ComponentModel;
using Ascend.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using log4net;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using Jalterex.Windows.Forms;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    public partial class MainForm : DeviceAwareForm
    {
        /// <summary>
        /// Persists state in a set order. The active profile name is recorded first. The
        /// configuration groups are read into the profile before `SaveAll`, so unsaved edits are
        /// included. The settings stores are saved last. If any step throws, the exception is
        /// logged as fatal and swallowed, and the remaining steps are skipped. The inner try keeps
        /// a failure in logging from escaping the closing event.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Device notifications are removed only when the config flag says they were set
                // up.
                if (AppConfig.Default.InitDeviceNotification)
                {
                    bool success = StopDeviceNotification();
                    log.Debug(success ? "DeviceNotification removed OK" : "DeviceNotification remove FAILED");
                }

                // Cleared first so that, with no current profile, no stale name is restored by
                // MainForm_Shown on the next start.
                AppConfig.Default.ActiveProfileName = String.Empty;
                if (configManager.CurrentProfile != null)
                {
                    AppConfig.Default.ActiveProfileName = configManager.CurrentProfile.Name;
                }

                // Always saved as false, so InitShowHideNavPanel sees a visible navigation pane on
                // the next start.
                Properties.Settings.Default.HideNavigationPane = false;
                Properties.Settings.Default.MapsSplitterDistance = mapsSplitContainer.SplitterDistance;

                // Must run before SaveAll, or the edits still in the configuration controls would
                // not reach the saved profile.
                ConfigurationControl.GetConfigurationFromGroups();

                configManager.SaveAll();

                Properties.Settings.Default.MainFormWindowState = this.WindowState;
                Mapping.MapManager.Default.Closing();
                // Three separate stores are saved here: AppConfig, the application Settings and
                // CommonConfig.
                AppConfig.Default.Save();
                GH1x00Configurator.Properties.Settings.Default.Save();
                CommonConfig.Instance.Save();
            }
            catch (Exception ex)
            {
                try
                {
                    log.Fatal("Exception on main form closing.", ex);
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// The log panel starts at its minimum height. For example, a container 600 high with a log
        /// form minimum of 150 gets Panel2MinSize 150 and a Panel1 height of 450.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            checkVisibleToolStrips();

            mapAndTrackLogContainer.Panel2MinSize = _logsForm.MinimumSize.Height;
            mapAndTrackLogContainer.Panel1.Size = new System.Drawing.Size(mapAndTrackLogContainer.Panel1.Size.Width, mapAndTrackLogContainer.Height - mapAndTrackLogContainer.Panel2MinSize);

            string profileName = AppConfig.Default.ActiveProfileName;
            // Restores the profile that was active at close. The track list is renewed only if its
            // list item could actually be selected.
            Profile profile = Profiles.Instance.FindByName(profileName);

            if (profile != null)
            {
                // Selecting the item raises SelectedIndexChanged, which makes the profile current
                // when that handler is attached.
                if (Util.SelectListViewItemWithTag(profilesListView, profile))
                {
                    RenewTrackList();
                }
            }

            // Only the active map is told that the form has been shown.
            if (MapPanel.Default.MapAvailable)
            {
                Mapping.MapManager.Default.Maps[MapPanel.Default.ActiveMapId].Shown();
            }

            // Auto-connect is skipped when the modem is already connected.
            if (AppConfig.Default.AutoConnectModem)
            {
                //connect modem
                if (!SMS.Default.IsConnected)
                {
                    GsmModemConnect();
                }
            }

            // The message goes to the form's own handle, so it minimizes exactly as if the user
            // had used the window's minimize command.
            if (AppConfig.Default.MinimizeToTrayAfterStart)
            {
                // WM_SYSCOMMAND, SC_MINIMIZE
                User32Imports.SendMessage(this.Handle, 0x0112, new IntPtr(0xF020), IntPtr.Zero);
            }
        }

        private void mainSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Splitter positions are stored in memory on every move and written to disk when the
            // form closes.
            Properties.Settings.Default.MainSplitterDistance = mainSplitContainer.SplitterDistance;
        }

        private void navigationSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            Properties.Settings.Default.NavigationSplitterDistance = navigationSplitContainer.SplitterDistance;
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Sizes are recorded only in the Normal state, so a maximized or minimized size never
            // overwrites the size to restore.
            if (this.WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.MainFormWidth = this.Width;
                Properties.Settings.Default.MainFormHeight = this.Height;
            }
        }

        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            // As with the size, a minimized or maximized location is not stored.
            if (this.WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.MainFormLocation = this.Location;
            }
        }

        private void mapsSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
        }

        private void connectLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each navigation link label forwards to the same method as its toolbar or menu
            // counterpart, so behaviour stays identical across them.
            Connect();
        }

        private void readConfigLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ConfigurationControl.ReadConfiguration();
        }

        private void sendConfigLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SendConfigurations();
        }

        private void sendChangesConfigLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SendChanges();
        }

        private void loadConfigLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadConfiguration();
        }

        private void saveConfigLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SaveConfiguration();
        }

        private void resetDefaultsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ResetConfigurations();
        }

        // connect\disconnect toolStripButton click
        private void connectButton_Click(object sender, EventArgs e)
        {
            Connect();
        }

        private void editProfilesButton_Click(object sender, EventArgs e)
        {
            // The profile manager is modal, and the using block disposes it after it closes.
            using (ManageProfilesForm profForm = new ManageProfilesForm())
            {
                profForm.ShowDialog(this);
            }
        }

        private void editProfilesLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (ManageProfilesForm profForm = new ManageProfilesForm())
            {
                profForm.ShowDialog(this);
            }
        }

        #region profiles
        /// <summary>
        /// Runs only while no device is connected, because UpdateGUIOnConnected detaches this
        /// handler. The count check skips the event raised when the selection is only cleared.
        /// Edits for the outgoing profile are pulled from the groups before the switch so they are
        /// kept. The new profile is then looked up by the item's text, which is the profile name.
        /// </summary>
        private void profilesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (profilesListView.SelectedItems.Count > 0)
            {
                if (configManager.CurrentProfile != null)
                {
                    ConfigurationControl.GetConfigurationFromGroups();
                }

                ListViewItem profileItem = profilesListView.SelectedItems[0];
                configManager.SetProfileByName(profileItem.Text);
                SetStatusProfileName(profileItem.Text);

                // The index check comes first so that SelectedNavigationPage is read only when a
                // page is selected.
                if (navigationPane.SelectedIndex >= 0 && navigationPane.SelectedNavigationPage.Key == "mapsNavigationPanePage")
                {
                    RenewTrackList();
                }

                // The configuration controls are rebuilt and their groups re-initialized after the
                // new profile has been set.
                ConfigurationUserControl.Default.BuildConfigControls();
                ConfigurationUserControl.Default.InitializeGroups();
            }
        }

        /// <summary>
        /// Edits configManager's current profile in a modal dialog. Returns false, without showing
        /// anything, when there is no manager or no current profile. Callers use the result to know
        /// whether a dialog was shown.
        /// </summary>
        private bool editCurrentProfilesListViewProfile()
        {
            if (configManager != null && configManager.CurrentProfile != null)
            {
                using (ProfileForm profileEditForm = new ProfileForm(configManager.CurrentProfile))
                {
                    profileEditForm.ShowDialog(this);
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The edit dialog works on the current profile, so the selected profile is made current
        /// only for the edit. Afterwards the previously active profile is restored. The result is
        /// true only when the dialog was shown.
        /// </summary>
        private bool editSelectedListViewProfile()
        {
            bool isProfileEdited = false;
            if (configManager != null)
            {
                if (profilesListView.SelectedItems.Count > 0)
                {
                    Profile activeProfile = configManager.CurrentProfile;
                    configManager.SetProfileByName(profilesListView.SelectedItems[0].Text);
                    isProfileEdited = editCurrentProfilesListViewProfile();
                    // With no profile active before (e.g. a connected device not registered),
                    // none is left active.
                    if (activeProfile != null)
                        configManager.SetProfileByName(activeProfile.Name);
                    else
                        configManager.ReleaseCurrentProfile();
                }
            }
            return isProfileEdited;
        }

        private void profilesListView_DoubleClick(object sender, EventArgs e)
        {
            editSelectedListViewProfile();
        }

        private void profilesListView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The Enter key is marked handled only when a dialog actually opened, so default key
            // processing continues otherwise.
            if (e.KeyChar == '\r')
            {
                if (editSelectedListViewProfile())
                {
                    e.Handled = true;
                }
            }
        }
        #endregion

        #region profiles ListView

        /// <summary>
        /// The tag holds a clone of the profile, not the instance passed in. The second column
        /// shows the IMEI. The first item added to an empty list is selected automatically, which
        /// raises SelectedIndexChanged while that handler is attached.
        /// </summary>
        private void AddProfileToListView(Profile profile)
        {
            ListViewItem profiletem = new ListViewItem(profile.Name);
            profiletem.Tag = profile.Clone();
            profiletem.ImageKey = "Prof.bmp";

            ListViewItem.ListViewSubItem phone = new ListViewItem.ListViewSubItem(profiletem, profile.Imei);
            profiletem.SubItems.Add(phone);

            // Items.Add returns the item that was added, and its Index is used to select it.
            profiletem = profilesListView.Items.Add(profiletem);
            if (profilesListView.Items.Count == 1) profilesListView.Items[profiletem.Index].Selected = true;
        }

        private void RemoveProfileFromListView(Profile profile)
        {
            // Does nothing when no item carries a matching tag.
            ListViewItem listViewItem = Util.FindListViewItemWithTag(profilesListView, profile);
            if (listViewItem != null)
            {
                profilesListView.Items.Remove(listViewItem);
            }
        }

        #endregion

        #region connection

        /// <summary>
        /// Enables every device command and then ties the connected device to a profile by IMEI. An
        /// unknown device prompts for registration. A known profile whose stored version is lower
        /// than the device's firmware version is updated to the device version, keeping its other
        /// fields. For example, profile "1.2" with device 1.3 is updated, while device 1.1 leaves
        /// it unchanged. Ends by detaching profile selection and, on the third navigation page,
        /// reading the configuration.
        /// </summary>
        private void UpdateGUIOnConnected()
        {
            SetGPSConnectionStatus(_comport.GetIMEI(), _comport.GetVersion());

            connectToolStripButton.Image = Resources.disconnect_32x32;
            connectToolStripButton.Text = connectToolStripButton.ToolTipText = Resources.DisconnectLabel;

            readConfigLinkLabel.Enabled = true;
            sendChangesConfigLinkLabel.Enabled = true;
            sendConfigLinkLabel.Enabled = true;
            resetDefaultsLinkLabel.Enabled = true;

            connectToolStripMenuItem.Text = Resources.DisconnectLabel;
            timeToolStripMenuItem.Enabled = true;

            ToolStripItem readItem = configToolStrip.Items[0];
            ToolStripItem sendAllItem = configToolStrip.Items[1];
            // Relies on the tool strip order: its first three items are enabled together.
            configToolStrip.Items[2].Enabled = sendAllItem.Enabled = readItem.Enabled = true;

            readConfigurationToolStripMenuItem.Enabled = true;
            sendConfigurationToolStripMenuItem1.Enabled = true;
            sendChangesToolStripMenuItem2.Enabled = true;
            resetConfigurationsToolStripMenuItem.Enabled = true;

            string imei = _comport.GetIMEI();

            Version deviceVersion = _comport.GetVersion();
            Profile profile = Profiles.Instance.FindByImei(imei);
            // Whenever the profile cannot be selected in the list, the user is asked whether to
            // register the device.
            if (!Util.SelectListViewItemWithTag(profilesListView, profile))
            {
                // Ask Register device
                if (MessageBox.Show(Resources.RegisterDeviceConfirm,
                    Resources.Registration, 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Device register dialog
                    using (ProfileForm deviceRegisterForm = new ProfileForm(imei, deviceVersion))
                    {
                        if (deviceRegisterForm.ShowDialog(this) == DialogResult.OK)
                        {
                            // After registration, the profile is made current through the manager
                            // by the device IMEI and re-read from it, then shown in bold.
                            configManager.SetProfileByDevice(imei);
                            profile = configManager.CurrentProfile;
                            UpdateProfileItemFont(profile, FontStyle.Bold);
                        }
                    }
                }

                // Covers a declined question, a cancelled dialog or a profile removed in the
                // dialog. Any old selection is cleared and released, so no profile stays current
                // for an unregistered device.
                if (!Util.SelectListViewItemWithTag(profilesListView, profile)) // removed by user
                {
                    if (profilesListView.SelectedItems.Count > 0)
                    {
                        profilesListView.SelectedItems[0].Selected = false;
                        configManager.ReleaseCurrentProfile();
                        SetStatusProfileName(null);
                    }
                }
            }
            else // exixsting, so check version
            {
                // The stored version string must parse as a Version, for example "1.2.3".
                // Otherwise the constructor throws.
                Version profileVersion = new Version(profile.Version);
                if (profileVersion < deviceVersion)
                {
                    profile = ConfigManager.Instance.ChangeProfile(profile,
                        profile.Imei, 
                        deviceVersion.ToString(),
                        profile.Name,
                        profile.Phone, 
                        profile.AlarmEventHandlingInfo.EmergencyBriefs);
                }

                UpdateProfileItemFont(profile, FontStyle.Bold);
            }

            ConfigurationUserControl.Default.BuildConfigControls();

            deviceInfoToolStripMenuItem.Enabled = true;
            deviceInfoButton.Enabled = true;

            // The flag ensures the handler is detached once, paired with the re-attach in
            // UpdateGUIOnDisconnected, so it is never attached twice.
            if (_allowSelectProfile)
            {
                profilesListView.SelectedIndexChanged -= new EventHandler(profilesListView_SelectedIndexChanged);
                _allowSelectProfile = false;
            }

            // Reset on every connect, and set only by a successful read on the third navigation
            // page while the GPS port is connected.
            configurationWasReadAfterConnect = false;
            if (navigationPane.SelectedIndex == 2)
            {
                if (GpsSerialPort.Instance.IsConnected)
                {
                    bool readCfgResult = ConfigurationControl.ReadConfiguration();
                    configurationWasReadAfterConnect = readCfgResult;
                }
            }
        }
        

        /// <summary>
        /// Mirrors UpdateGUIOnConnected by disabling the same commands and restoring the connect
        /// labels. Profile selection is re-attached through the flag, and the current profile's
        /// item returns to a regular font.
        /// </summary>
        public void UpdateGUIOnDisconnected()
        {
            SetGPSConnectionStatus(String.Empty, null);

            connectToolStripButton.Image = Resources.connect_32x32;
            connectToolStripButton.Text = connectToolStripButton.ToolTipText = Resources.ConnectLabel;

            readConfigLinkLabel.Enabled = false;
            sendChangesConfigLinkLabel.Enabled = false;
            sendConfigLinkLabel.Enabled = false;
            resetDefaultsLinkLabel.Enabled = false;
            connectToolStripMenuItem.Text = Resources.ConnectLabel;

            readConfigurationToolStripMenuItem.Enabled = false;
            sendConfigurationToolStripMenuItem1.Enabled = false;
            timeToolStripMenuItem.Enabled = false;
            sendChangesToolStripMenuItem2.Enabled = false;
            ToolStripItem readItem = configToolStrip.Items[0];
            ToolStripItem sendAllItem = configToolStrip.Items[1];
            configToolStrip.Items[2].Enabled = sendAllItem.Enabled = readItem.Enabled = false;
            resetConfigurationsToolStripMenuItem.Enabled = false;

            deviceInfoToolStripMenuItem.Enabled = false;
            deviceInfoButton.Enabled = false;

            if (!_allowSelectProfile)
            {
                profilesListView.SelectedIndexChanged += new EventHandler(profilesListView_SelectedIndexChanged);
                _allowSelectProfile = true;
            }

            UpdateProfileItemFont(configManager.CurrentProfile, FontStyle.Regular);
        }

        private void ReInitializeConfigurationPanel(byte activeConfigNum)
        {
            // Re-initializes the configuration control's groups.
            ConfigurationUserControl ucl = ConfigurationControl;

            ucl.InitializeGroups();
        }
        #endregion


        #region gsm modem control
        /// <summary>
        /// The modem event can arrive on a non-UI thread. The called method moves itself onto the
        /// UI thread.
        /// </summary>
        private void SMS_ConnectionStateChanged(object sender, EventArgs e)
        {
            modemConnectionStateChanged();
        }

        private void modemConnectionStateChanged()
        {
            // BeginInvoke queues the call without blocking the caller, and the method then runs
            // again on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(modemConnectionStateChanged));
            }
            else
            {
                string s;
                if (SMS.Default.IsConnected)
                {
                    gsmModemToolStripStatusLabel.Text = String.Format(CultureInfo.InvariantCulture, Resources.StatusStripModemConnectedFormat, SMS.Default.PortName);
                    gsmModemConnectToolStripMenuItem.Text = Resources.DisconnectModemLabel;
                    connectModemToolStripButton.ToolTipText = connectModemToolStripButton.Text = s = Resources.DisconnectModemLabel;
                    connectModemToolStripButton.Image = Resources.Modem_Disconnect_32x32;

                    // Under the Ask policy, the question appears only once per modem. A stored
                    // ModemItemConfig for the modem's IMEI suppresses it.
                    if (AppConfig.Default.MoveSmsToComputerType == MoveSmsToComputerType.Ask)
                    {
                        if (AppConfig.Default.ModemItemConfigs[SMS.Default.Imei] == null)
                        {
                            askIfMoveSmsToComputer();
                        }
                    }
                }
                else
                {
                    gsmModemToolStripStatusLabel.Text = Resources.StatusStripModemNotConnected;
                    gsmModemConnectToolStripMenuItem.Text = Resources.ConnectModemLabel;
                    connectModemToolStripButton.ToolTipText = connectModemToolStripButton.Text = s = Resources.ConnectModemLabel;
                    connectModemToolStripButton.Image = Resources.Modem_Connect_32x32;
                }
                // The shown view is refreshed because refreshIfNeeded reloads SMS lists whose
                // source no longer matches the modem state.
                checkSmsToolStripButtons();
                refreshIfNeeded(GetCurrentControl());
            }
        }

        /// <summary>
        /// Yes or No stores a per-IMEI choice of true or false. Cancel, which is also the default
        /// button, stores nothing, so the question returns on the next connect.
        /// </summary>
        private void askIfMoveSmsToComputer()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(askIfMoveSmsToComputer));
            }
            else
            {
                DialogResult answer = RtlAwareMessageBox.Show(this,
                        string.Format(CultureInfo.CurrentCulture, Resources.MoveSMSMessagesFromThisModemMessageText,
                        "\n", SMS.Default.PortName),
                    Resources.MoveSMSMessagesToComputerQuestion,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button3);

                if (answer != DialogResult.Cancel)
                {
                    AppConfig.Default.ModemItemConfigs[SMS.Default.Imei] =
                        new ModemItemConfig(SMS.Default.Imei, answer == DialogResult.Yes);
                }
            }
        }

        private void smsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // WaitSend is raised only while the view switches, and cleared afterwards.
            SMS.Default.WaitSend = true;
            setSmsControl();
            checkSmsToolStrip();
            SMS.Default.WaitSend = false;
        }

        /// <summary>
        /// Picks the key in this order: the selected item's tag, then the remembered key, then the
        /// first item's tag. The result is always remembered. For example, after the inbox was
        /// shown and the selection is cleared, the inbox key is still returned.
        /// </summary>
        private string getActiveSmsControlKey()
        {
            string key;
            if (smsListView.SelectedItems.Count > 0)
            {
                key = smsListView.SelectedItems[0].Tag.ToString();
            }
            else
            {
                if (!string.IsNullOrEmpty(activeSmsPanelKey))
                {
                    key = activeSmsPanelKey;
                }
                else
                {
                    key = smsListView.Items[0].Tag.ToString();
                }
            }
            activeSmsPanelKey = key;

            return key;
        }

        private Control getSmsControl()
        {
            string key = getActiveSmsControlKey();
            // Returns null when the control collection has not been created.
            if (controlCollection != null)
            {
                return controlCollection[key];
            }
            return null;
        }

        private Control setSmsControl()
        {
            // Switches the navigation pane to the SMS page first if it is not already shown.
            if (navigationPane.SelectedNavigationPage.Key != "smsNavigationPanePage") navigationPane.SelectNavigationPage("smsNavigationPanePage");
            string key = getActiveSmsControlKey();
            return setActiveControl(key);
        }

        /// <summary>
        /// Starts the operation indicator, called with true, showing the sending text.
        /// </summary>
        private void SMS_SendingMessage(object sender, CancelEventArgs e)
        {
            UnknownLengthOperationStarted(true, Resources.SendingSmsMessage);
        }

        private void SMS_MessageStateChanged(object sender, MessageStateChangedEventArgs e)
        {
            // The Sending state calls the indicator with false and the sent text. NotSending calls
            // it with false and empty text, then reports the failure in the info strip.
            if (e.MessageState == MessageState.Sending)
            {
                UnknownLengthOperationStarted(false, Resources.SmsMessageSent);
            }
            else if (e.MessageState == MessageState.NotSending)
            {
                UnknownLengthOperationStarted(false, String.Empty);
                string results = Resources.SmsMessageNotSent;
                if (e.Exception != null)
                {
                    // ThrowException is cleared, and the exception's message goes into the
                    // reported text instead.
                    e.ThrowException = false;
                    results = String.Format(CultureInfo.InvariantCulture, Resources.SmsMessageNotSentDoToExFormat, e.Exception.Message);
                }
                SetInfoToolStrip(results, null, null, Resources.Icon_Error, ErrorBlinkStyle.BlinkIfDifferentError);
            }
        }

        /// <summary>
        /// The wait cursor is reset in finally, even when a refresh throws. SMS lists refresh
        /// themselves. The commands view is refreshed with both flags true, whereas refreshIfNeeded
        /// passes true and false.
        /// </summary>
        private void refreshSmsList()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                Control control = getSmsControl();
                if (control is ISmsList)
                {
                    ((ISmsList)control).RefreshMessages();
                }
                else if (control == smsCommands)
                {
                    smsCommands.RefreshMessages(true, true);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void smsList_SelectedMessageChanged(object sender, EventArgs e)
        {
            checkSmsToolStripButtons();
        }

        /// <summary>
        /// Matches the handler's signature so the handler can be passed to Invoke.
        /// </summary>
        private delegate void simPinRequired(object sender, SimPinRequiredEventArgs e);
        private void SMS_SimPinRequired(object sender, SimPinRequiredEventArgs e)
        {
            // Invoke, unlike BeginInvoke, blocks the raising thread until the dialog closes, so
            // e.Pin and e.NewPin are set before the event returns.
            if (InvokeRequired)
            {
                Invoke(new simPinRequired(SMS_SimPinRequired), new object[] { sender, e });
            }
            else
            {
                // "SIM PUK" and "SIM PUK2", compared case-insensitively, need both a PUK and a new
                // PIN. Any other request gets the plain PIN form. On any result other than OK, e
                // is left unchanged.
                if (e.PinCode.Equals("SIM PUK", StringComparison.OrdinalIgnoreCase) || e.PinCode.Equals("SIM PUK2", StringComparison.OrdinalIgnoreCase))
                {
                    EnterPukForm pinCodeForm = new EnterPukForm();
                    pinCodeForm.PinCodeLabel = e.PinCode;

                    DialogResult dr = pinCodeForm.ShowDialog(this);
                    if (dr == DialogResult.OK)
                    {
                        e.Pin = pinCodeForm.Pin;
                        e.NewPin = pinCodeForm.NewPin;
                    }
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed here.
                    pinCodeForm.Dispose();
                }
                else
                {
                    EnterPinForm pinCodeForm = new EnterPinForm();
                    pinCodeForm.PinCodeLabel = e.PinCode;

                    DialogResult dr = pinCodeForm.ShowDialog(this);
                    if (dr == DialogResult.OK)
                    {
                        e.Pin = pinCodeForm.Pin;
                    }
                    pinCodeForm.Dispose();
                }
            }
        }

        private void checkSmsToolStrip()
        {
            // The SMS strip is enabled only on the SMS page, and only when the active view key
            // starts with "SMS.".
            if (navigationPane.SelectedIndex != -1 && navigationPane.SelectedNavigationPage != null && navigationPane.SelectedNavigationPage.Key == "smsNavigationPanePage" && activeSmsPanelKey.StartsWith("SMS."))
            {
                smsToolStrip.Enabled = true;
            }
            else
            {
                smsToolStrip.Enabled = false;
            }
            checkSmsToolStripButtons();
        }

        /// <summary>
        /// Refresh and delete appear only while the inbox or sent items fills the right panel.
        /// Refresh also needs a connected modem. Delete is shown for any SMS list but enabled only
        /// with a selected message. Show-on-map depends only on a selection in the active SMS view.
        /// </summary>
        private void checkSmsToolStripButtons()
        {
            Control control = getSmsControl();
            ISmsList smsList = control as ISmsList;
            if (mainSplitContainer.Panel2.Controls.Contains(smsInbox) || mainSplitContainer.Panel2.Controls.Contains(smsSentItems))
            {
                if (SMS.Default.IsConnected)
                {
                    smsRefreshToolStripButton.Enabled = true;
                    smsRefreshToolStripButton.Visible = true;
                }
                else
                {
                    smsRefreshToolStripButton.Enabled = false;
                    smsRefreshToolStripButton.Visible = false;
                }

                if (smsList != null)
                {
                    smsDeleteToolStripButton.Visible = true;
                    smsDeleteToolStripButton.Enabled = smsList.SelectedMessage != null;
                }
                else
                {
                    smsDeleteToolStripButton.Visible = false;
                }
            }
            else
            {
                smsRefreshToolStripButton.Visible = false;
                smsDeleteToolStripButton.Visible = false;
            }

            if (smsList != null && smsList.SelectedMessage != null)
            {
                smsShowAllOnMapToolStripButton.Enabled = true;
                smsShowAllOnMapToolStripButton.Visible = true;
            }
            else
            {
                smsShowAllOnMapToolStripButton.Enabled = false;
                smsShowAllOnMapToolStripButton.Visible = false;
            }
        }

        private void smsRefreshToolStripButton_Click(object sender, EventArgs e)
        {
            refreshSmsList();
        }

        private void smsDeleteToolStripButton_Click(object sender, EventArgs e)
        {
            // Deletes only when a message is selected. The cursor is restored in finally.
            ISmsList smsList = getSmsControl() as ISmsList;
            if (smsList != null && smsList.SelectedMessage != null)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    smsList.DeleteMessages();
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        private void smsShowAllOnMapToolStripButton_Click(object sender, EventArgs e)
        {
            // Acts on the control actually in the right panel, not on the remembered SMS key.
            Control control = GetCurrentControl();
            if (control is ISmsList)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    ((ISmsList)control).ShowAllOnMap();
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }
        #endregion

        #region configurations
        private void checkConfigToolStrip()
        {
            // The configuration strip and the geofencing button are mutually exclusive: on the
            // configuration page the strip is enabled and the button disabled, and elsewhere the
            // reverse.
            if (navigationPane.SelectedIndex != -1 && navigationPane.SelectedNavigationPage != null && navigationPane.SelectedNavigationPage.Key == "configurationNavigationPanePage")
            {
                geofencingToolStripButton.Enabled = false;
                configToolStrip.Enabled = true;
            }
            else
            {
                geofencingToolStripButton.Enabled = true;
                configToolStrip.Enabled = false;
            }
        }

        private void configurationControl_Disconnected(object sender, EventArgs e)
        {
            // A disconnect reported by the configuration control resets the controls the same way
            // as any other disconnect.
            UpdateGUIOnDisconnected();
        }
        #endregion

        #region map
        private void mapClearToolStripButton_Click(object sender, EventArgs e)
        {
            Mapping.MapManager.Default.Clear();
            // Geofence zones are redrawn after clearing when the option is on, so clearing the map
            // leaves them visible.
            if (MapConfig.Default.ShowGeoFenceZones)
            {
                ShowAllGeoFences(false);
            }
        }
        private void checkIfMapToolStripVisible()
        {
            // The map strip is also enabled when no navigation page is selected.
            if (navigationPane.SelectedIndex == -1 || (navigationPane.SelectedNavigationPage != null && navigationPane.SelectedNavigationPage.Key == "mapsNavigationPanePage"))
            {
                mapToolStrip.Enabled = true;
                toolStripSeparator1.Visible = true;
            }
            else
            {
                mapToolStrip.Enabled = false;
                toolStripSeparator1.Visible = false;
            }
        }
        #endregion

        #region info status strip
        private void infoToolStripStatusLabel_Click(object sender, EventArgs e)
        {
            // Only a link label with a tag acts. The tag is read as a two-element array holding a
            // callback and its argument, and a null callback is ignored.
            if (infoToolStripStatusLabel.IsLink && infoToolStripStatusLabel.Tag != null)
            {
                object[] data = (object[])infoToolStripStatusLabel.Tag;

                MethodWithUserStateInvoker concernedMethod = data[0] as MethodWithUserStateInvoker;
                object concernedData = data[1];

                if (concernedMethod != null)
                {
                    concernedMethod(concernedData);
                }
            }
        }
        #endregion

        #region GUI notyfi

        private void ChangeEditMenuItemState(bool enabled)
        {
            // Cut, copy and paste always share one state. getControl disables them for the maps
            // page and enables them for the other views.
            cutToolStripMenuItem.Enabled = copyToolStripMenuItem.Enabled = pasteToolStripMenuItem.Enabled = enabled;
        }
        #endregion

        #region Misc functions
        private void UpdateProfileItemFont(Profile profile, FontStyle fontStyle)
        {
            ListViewItem profileItem = Util.FindListViewItemWithTag(profilesListView, profile);
            if (profileItem != null)
            {
                // Builds a new Font from the item's font with the given style. Does nothing when
                // the profile has no list item.
                profileItem.Font = new Font(profileItem.Font, fontStyle);
            }
        }
        #endregion

        #region view control

        /// <summary>
        /// Resolves keys in this order: the maps page, a map id (also stored as ActiveMapId), a
        /// controlCollection key, then the SMS page. A key that is both a map id and a collection
        /// key resolves to the map. An unknown key returns null. Any control that is found fills
        /// its parent.
        /// </summary>
        private Control getControl(string key)
        {
            Control foundControl = null;
            if (key == "mapsNavigationPanePage")
            {
                ChangeEditMenuItemState(false);
                setActiveMap();
                foundControl = mapAndTrackLogContainer;
            }
            else if (Mapping.MapManager.Default.Maps.ContainsKey(key))
            {
                AppConfig.Default.ActiveMapId = key;
                mapPanel.SetActiveMap(key);
                foundControl = mapPanel;
            }
            else if (controlCollection.ContainsKey(key))
            {
                ChangeEditMenuItemState(true);
                foundControl = controlCollection[key];
            }
            else if (key == "smsNavigationPanePage")
            {
                ChangeEditMenuItemState(true);
                foundControl = getSmsControl();
            }
            if (foundControl != null)
            {
                foundControl.Dock = DockStyle.Fill;
            }
            return foundControl;
        }

        private Control GetCurrentControl()
        {
            // setActiveControl clears the panel before adding, so its first child is the shown
            // view. Returns null when the panel is empty.
            Control currentControl = null;
            if (mainSplitContainer.Panel2.Controls.Count > 0)
            {
                currentControl = mainSplitContainer.Panel2.Controls[0];
            }

            return currentControl;
        }

        private Control setActiveControl(string key)
        {
            // Resolves the key, then delegates to the overload that swaps the panel's content.
            Control control = getControl(key);
            setActiveControl(control);

            return control;
        }
        /// <summary>
        /// Matches the overload's signature so it can be passed to BeginInvoke.
        /// </summary>
        private delegate void setActiveControlHandler(Control control);
        private void setActiveControl(Control control)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new setActiveControlHandler(setActiveControl), new object[] { control });
            }
            else
            {
                // Showing the control that is already shown does nothing, which avoids a clear and
                // reload. A null control leaves the panel empty.
                if (GetCurrentControl() != control)
                {
                    mainSplitContainer.Panel2.Controls.Clear();
                    if (control != null)
                    {
                        mainSplitContainer.Panel2.Controls.Add(control);
                        // The SMS commands view syncs its date from the picker each time it is
                        // shown.
                        if (control == smsCommands)
                            smsCommands.SetDateFromDateTimePicker();
                    }
                    refreshIfNeeded(control);
                }
            }
        }

        /// <summary>
        /// An SMS list reloads only when its source disagrees with the modem state. For example,
        /// computer messages shown (PhoneMessagesShowing false) with the modem connected triggers a
        /// refresh, while a match in either state does not. The SMS commands view is always
        /// refreshed, with true and false.
        /// </summary>
        private void refreshIfNeeded(Control control)
        {
            if (control != null && control is ISmsList)
            {
                ISmsList smsList = control as ISmsList;
                if ((!smsList.PhoneMessagesShowing && SMS.Default.IsConnected) ||
                    (smsList.PhoneMessagesShowing && !SMS.Default.IsConnected))
                {
                    smsList.RefreshMessages();
                }
            }

            if (control != null && control is SmsCommands)
            {
                SmsCommands scmd = control as SmsCommands;
                scmd.RefreshMessages(true, false);
            }
        }

        #endregion

        private void InitShowHideNavPanel()
        {
            // Sets the button and menu labels from the saved flag. Since closing always saves
            // false, the labels read as hide after a restart.
            bool isHidden = Properties.Settings.Default.HideNavigationPane;
            string s;
            if (!isHidden)
            {
                toolStripMenuItem2.Text = hidePanelToolStripButton.Text = s = Resources.HideNavPanel;
            }
            else
            {
                toolStripMenuItem2.Text = hidePanelToolStripButton.Text = s = Resources.ShowNavPanel;
            }
        }
    }
}
