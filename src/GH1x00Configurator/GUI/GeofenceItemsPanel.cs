/*
 * Shows and edits one geofence zone taken from the current item of a BindingSource and writes the
 * geofence settings of the active configuration to a tracker. A single flag,
 * _isZoneSelectionState, switches the panel into a map-picking mode. In that mode the name, enable
 * and save controls are locked, their "Enabled" bindings are frozen, and the name-box handlers
 * stop touching focus and errors. Each press of the map button flips the flag and then raises
 * SelectOnMapClick, so the host can start or finish picking on the map. Saving gathers the
 * geofence parameter and zone messages, keeps only the changed ones, and sends them over the
 * serial connection if one is open, otherwise by SMS through a valid GSM modem.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Configuration;
using static GH1x00Configurator.Common.GUI.Conn.ConnHandler;
using GH1x00Configurator.GPS;
using GH1x00Configurator.Common.MessageMapping;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.Properties;
using Jalterex.Windows.Forms;


namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Panel for one circular geofence zone. It binds to the current item of a BindingSource and
    /// writes changed geofence settings to a tracker over cable or by SMS.
    /// </summary>
    public class GeofenceItemsPanel : UserControl
    {
        private TableLayoutPanel tableLayoutPanel;
        private Label zoneNameLabel;
        private TextBox zoneNameTextBox;
        private Label centreLatitudeLabel;
        private Button selectOnMapButton;
        private Label centreLongitudeLabel;
        private Label radiusLabel;
        private Label fenceThicknessLabel;
        private TextBox centreLatitudeTextBox;
        private TextBox centreLongitudeTextBox;
        private TextBox radiusTextBox;
        private TextBox fenceThicknessTextBox;
        /// <summary>
        /// Holds the zone-name error only. It is set by zoneNameTextBox_Validating and cleared by
        /// the name handlers and when map selection starts.
        /// </summary>
        private ErrorProvider errorProvider;
        private Button enableButton;
        private Button saveSettingsButton;
        /// <summary>
        /// Holds only the SMS send error, shown beside the save button, so it is independent of the
        /// zone-name error.
        /// </summary>
        private ErrorProvider smsErrorProvider;
        /// <summary>
        /// Set only by the bound constructor. With the parameterless constructor it stays null, and
        /// enableButton_Click reads it.
        /// </summary>
        private BindingSource _zoneBindingSource;
        private IContainer components = null;

        /// <summary>
        /// Backing delegate for SelectOnMapClick, invoked by OnSelectOnMapClick.
        /// </summary>
        private EventHandler _selectOnMapClick;

        /// <summary>
        /// True between the first and second press of the map button. Every name-box handler checks
        /// it first.
        /// </summary>
        private bool _isZoneSelectionState = false;
        /// <summary>
        /// Uses explicit accessors that store subscribers in _selectOnMapClick. It fires after
        /// every map-button press, in both directions.
        /// </summary>
        public event EventHandler SelectOnMapClick
        {
            add
            {
                _selectOnMapClick += value;
            }
            remove
            {
                _selectOnMapClick -= value;
            }
        }

        /// <summary>
        /// Builds the controls only and adds no data bindings. Hosts that need the zone shown use
        /// the BindingSource overload.
        /// </summary>
        public GeofenceItemsPanel()
        {
            InitializeComponent();
        }
        

        /// <summary>
        /// Each control gets its "Enabled" binding first, so DataBindings[0] is always that binding
        /// and DataBindings[1] is the "Text" binding; later code relies on this order. Only the
        /// zone name writes back to the source. Centre, radius and fence width are display-only
        /// here.
        /// </summary>
        public GeofenceItemsPanel(BindingSource bindingSource):this()
        {
            _zoneBindingSource = bindingSource;
            zoneNameLabel.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            zoneNameTextBox.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            zoneNameTextBox.DataBindings.Add("Text", bindingSource, "ZoneName", false, DataSourceUpdateMode.OnPropertyChanged);
            selectOnMapButton.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            centreLatitudeLabel.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            centreLatitudeTextBox.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            centreLatitudeTextBox.DataBindings.Add("Text", bindingSource, "CentreLatitude", false, DataSourceUpdateMode.Never);
            centreLongitudeLabel.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            centreLongitudeTextBox.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            centreLongitudeTextBox.DataBindings.Add("Text", bindingSource, "CentreLongitude", false, DataSourceUpdateMode.Never);
            radiusLabel.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            radiusTextBox.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            radiusTextBox.DataBindings.Add("Text", bindingSource, "Radius",true, DataSourceUpdateMode.Never);
            // Formatting is on for this binding, so the value shows with up to three decimals and
            // no trailing zeros: 150.5 shows as "150.5", and 0.25 as ".25" because the format has
            // no forced leading digit.
            radiusTextBox.DataBindings[1].FormatString = "#######.###";
            fenceThicknessLabel.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            fenceThicknessTextBox.DataBindings.Add("Enabled", bindingSource, "Enabled", false, DataSourceUpdateMode.Never);
            fenceThicknessTextBox.DataBindings.Add("Text", bindingSource, "FenceThickness", true, DataSourceUpdateMode.Never);
            fenceThicknessTextBox.DataBindings[1].FormatString = "#######.###";
        }

        #region Properties
        /// <summary>
        /// Exposes the enable button itself, so callers can read or change its properties directly.
        /// </summary>
        public Button EnableDisableButton
        {
            get { return enableButton; }
        }

        /// <summary>
        /// Read-only. Only selectOnMapButton_Click changes the underlying flag.
        /// </summary>
        public bool IsZoneSelectionState
        {
            get { return _isZoneSelectionState; }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The components container owns both error providers, so disposing it releases them with
        /// the panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Takes text, sizes and positions from the resources for this type and places labels and
        /// boxes in a table. It wires the three name-box events and the three button clicks. The
        /// centre, radius and fence-width boxes are read-only and borderless.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GeofenceItemsPanel));
            this.tableLayoutPanel = new TableLayoutPanel();
            this.zoneNameLabel = new Label();
            this.centreLatitudeLabel = new Label();
            this.centreLatitudeTextBox = new TextBox();
            this.centreLongitudeLabel = new Label();
            this.centreLongitudeTextBox = new TextBox();
            this.radiusLabel = new Label();
            this.radiusTextBox = new TextBox();
            this.fenceThicknessLabel = new Label();
            this.fenceThicknessTextBox = new TextBox();
            this.zoneNameTextBox = new TextBox();
            this.enableButton = new Button();
            this.saveSettingsButton = new Button();
            this.selectOnMapButton = new Button();
            this.errorProvider = new ErrorProvider(this.components);
            this.smsErrorProvider = new ErrorProvider(this.components);
            this.tableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            ((ISupportInitialize)(this.smsErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.zoneNameLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.centreLatitudeLabel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.centreLatitudeTextBox, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.centreLongitudeLabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.centreLongitudeTextBox, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.radiusLabel, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.radiusTextBox, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.fenceThicknessLabel, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.fenceThicknessTextBox, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.zoneNameTextBox, 1, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // zoneNameLabel
            // 
            resources.ApplyResources(this.zoneNameLabel, "zoneNameLabel");
            this.zoneNameLabel.Name = "zoneNameLabel";
            // 
            // centreLatitudeLabel
            // 
            resources.ApplyResources(this.centreLatitudeLabel, "centreLatitudeLabel");
            this.centreLatitudeLabel.Name = "centreLatitudeLabel";
            // 
            // centreLatitudeTextBox
            // 
            resources.ApplyResources(this.centreLatitudeTextBox, "centreLatitudeTextBox");
            this.centreLatitudeTextBox.BorderStyle = BorderStyle.None;
            this.centreLatitudeTextBox.Name = "centreLatitudeTextBox";
            this.centreLatitudeTextBox.ReadOnly = true;
            // 
            // centreLongitudeLabel
            // 
            resources.ApplyResources(this.centreLongitudeLabel, "centreLongitudeLabel");
            this.centreLongitudeLabel.Name = "centreLongitudeLabel";
            // 
            // centreLongitudeTextBox
            // 
            resources.ApplyResources(this.centreLongitudeTextBox, "centreLongitudeTextBox");
            this.centreLongitudeTextBox.BorderStyle = BorderStyle.None;
            this.centreLongitudeTextBox.Name = "centreLongitudeTextBox";
            this.centreLongitudeTextBox.ReadOnly = true;
            // 
            // radiusLabel
            // 
            resources.ApplyResources(this.radiusLabel, "radiusLabel");
            this.radiusLabel.Name = "radiusLabel";
            // 
            // radiusTextBox
            // 
            resources.ApplyResources(this.radiusTextBox, "radiusTextBox");
            this.radiusTextBox.BorderStyle = BorderStyle.None;
            this.radiusTextBox.Name = "radiusTextBox";
            this.radiusTextBox.ReadOnly = true;
            // 
            // fenceThicknessLabel
            // 
            resources.ApplyResources(this.fenceThicknessLabel, "fenceThicknessLabel");
            this.fenceThicknessLabel.Name = "fenceThicknessLabel";
            // 
            // fenceThicknessTextBox
            // 
            resources.ApplyResources(this.fenceThicknessTextBox, "fenceThicknessTextBox");
            this.fenceThicknessTextBox.BorderStyle = BorderStyle.None;
            this.fenceThicknessTextBox.Name = "fenceThicknessTextBox";
            this.fenceThicknessTextBox.ReadOnly = true;
            // 
            // zoneNameTextBox
            // 
            resources.ApplyResources(this.zoneNameTextBox, "zoneNameTextBox");
            this.zoneNameTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.tableLayoutPanel.SetColumnSpan(this.zoneNameTextBox, 2);
            this.zoneNameTextBox.Name = "zoneNameTextBox";
            this.zoneNameTextBox.EnabledChanged += new EventHandler(this.zoneNameTextBox_EnabledChanged);
            this.zoneNameTextBox.Validating += new CancelEventHandler(this.zoneNameTextBox_Validating);
            this.zoneNameTextBox.TextChanged += new EventHandler(this.zoneNameTextBox_TextChanged);
            // 
            // enableButton
            // 
            resources.ApplyResources(this.enableButton, "enableButton");
            this.enableButton.Name = "enableButton";
            this.enableButton.UseVisualStyleBackColor = true;
            this.enableButton.Click += new EventHandler(this.enableButton_Click);
            // 
            // saveSettingsButton
            // 
            resources.ApplyResources(this.saveSettingsButton, "saveSettingsButton");
            this.saveSettingsButton.Name = "saveSettingsButton";
            this.saveSettingsButton.UseVisualStyleBackColor = true;
            this.saveSettingsButton.Click += new EventHandler(this.saveSettingsButton_Click);
            // 
            // selectOnMapButton
            // 
            resources.ApplyResources(this.selectOnMapButton, "selectOnMapButton");
            this.selectOnMapButton.Image = Resources.select_on_map_16x16;
            this.selectOnMapButton.Name = "selectOnMapButton";
            this.selectOnMapButton.UseVisualStyleBackColor = true;
            this.selectOnMapButton.Click += new EventHandler(this.selectOnMapButton_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // smsErrorProvider
            // 
            this.smsErrorProvider.ContainerControl = this;
            // 
            // GeofenceItemsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.enableButton);
            this.Controls.Add(this.selectOnMapButton);
            this.Controls.Add(this.saveSettingsButton);
            this.Name = "GeofenceItemsPanel";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            ((ISupportInitialize)(this.smsErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Raises the event only when at least one handler is attached, and it always uses this
        /// panel as sender. It is virtual so a derived panel can change how the event is raised.
        /// </summary>
        protected virtual void OnSelectOnMapClick()
        {
            if (_selectOnMapClick != null)
            {
                _selectOnMapClick(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Acts as a two-state toggle. The first press enters map selection and the second leaves
        /// it, and the button caption switches between the two resource strings to match.
        /// </summary>
        private void selectOnMapButton_Click(object sender, EventArgs e)
        {
            if (_isZoneSelectionState)
            {
                // Leaving selection sets the name controls and both buttons to enabled directly,
                // whatever the bound Enabled value is at that moment.
                _isZoneSelectionState = false;
                zoneNameLabel.Enabled = true;
                zoneNameTextBox.Enabled = true;
                enableButton.Enabled = true;
                saveSettingsButton.Enabled = true;
                // Lets the "Enabled" binding drive the name controls again once map selection
                // ends.
                zoneNameLabel.DataBindings[0].ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
                zoneNameTextBox.DataBindings[0].ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
                selectOnMapButton.Text = Resources.SelectOnMap;
            }
            else
            {
                _isZoneSelectionState = true;
                // Cleared here because Validating returns early in selection mode and could not
                // remove a stale name error later.
                errorProvider.Clear();
                zoneNameLabel.Enabled = false;
                zoneNameTextBox.Enabled = false;
                enableButton.Enabled = false;
                saveSettingsButton.Enabled = false;
                // Stops the "Enabled" binding from re-enabling the name controls while a zone is
                // being picked on the map. Without this, a change to the bound Enabled value would
                // undo the lock set just above.
                zoneNameLabel.DataBindings[0].ControlUpdateMode = ControlUpdateMode.Never;
                zoneNameTextBox.DataBindings[0].ControlUpdateMode = ControlUpdateMode.Never;
                selectOnMapButton.Text = Resources.Done;
            } 
            // Raised after the state flips, so subscribers read the new IsZoneSelectionState
            // value.
            OnSelectOnMapClick();
        }

        /// <summary>
        /// Leaves e.Cancel untouched, so focus can leave the box even with no name and the error
        /// icon is the only signal. Trimming means a name of only spaces, such as "   ", counts as
        /// empty and sets the error.
        /// </summary>
        private void zoneNameTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While picking on the map the name box is locked, so no name error is raised or
            // cleared.
            if (_isZoneSelectionState)
                return; 
            String text = zoneNameTextBox.Text.Trim();
            if (text.Length == 0)
            {
                errorProvider.SetError(zoneNameTextBox, Resources.EnterGeoZoneNamePls);
            }
            else
            {
                errorProvider.Clear();
            }
        }

        /// <summary>
        /// Fires whenever the bound Enabled value or the selection toggle changes the box's state.
        /// Disabling clears any name error so it does not remain on a control the user cannot edit.
        /// </summary>
        private void zoneNameTextBox_EnabledChanged(object sender, EventArgs e)
        {
            // Enabling or disabling during map selection comes from the lock above, not from the
            // user, so focus and errors are left alone.
            if (_isZoneSelectionState)
                return; 
            if (zoneNameTextBox.Enabled)
            {
                // Puts the cursor in the name box so the user can type a name straight away.
                zoneNameTextBox.Focus();
            }
            else
            {
                errorProvider.Clear();
            }
        }

        /// <summary>
        /// Only clears the error once the trimmed text is non-empty and never sets it. Setting the
        /// error is left to Validating, so typing "a" removes the icon but deleting back to "" does
        /// not restore it until validation runs.
        /// </summary>
        private void zoneNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_isZoneSelectionState)
                return; 
            String zoneName = zoneNameTextBox.Text.Trim();
            if (zoneName.Length > 0)
            {
                errorProvider.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Flips the flag on the bound item rather than on the controls, so every control bound to
        /// "Enabled" follows. This includes the name controls unless map selection has frozen their
        /// bindings.
        /// </summary>
        private void enableButton_Click(object sender, EventArgs e)
        {
            // Current must be a GeoMessageView. The toggle goes through the bound item, and the
            // "Enabled" bindings then update the controls.
            GeoMessageView geo = (_zoneBindingSource.Current as GeoMessageView);
            if (geo.Enabled)
            {
                geo.Enabled = false;
            }
            else
            {
                geo.Enabled = true;
            }
        }

        private void saveSettingsButton_Click(object sender, EventArgs e)
        {

            // Read before any dialog opens. The slot number later picks which SplashSendForm
            // argument carries the messages.
            int activeConfigurationNumber = ConfigManager.Instance.ActiveConfigurationNum;
            // Both messages come from the active configuration, so the save sends the geofence
            // settings of every zone in it, not only the zone shown in this panel.
            ConfigMessages configuration = ConfigManager.Instance.ActiveConfiguration.FindByType(ConfigMessageType.GeoFenceParameters);
            ConfigMessages zonesSettings = ConfigManager.Instance.ActiveConfiguration.FindByType(ConfigMessageType.GeoFenceZones);
            ConfigMessages geoMessages = new ConfigMessages();
            geoMessages.Add(configuration);
            geoMessages.Add(zonesSettings);
            // Keeps only the messages that have changed. If neither the parameters nor the zones
            // changed, the count is zero and nothing is sent.
            geoMessages = geoMessages.ChangedMessages;

            // Reports that nothing changed and sends nothing, even when a tracker or modem is
            // available.
            if (geoMessages.Count == 0)
            {
                RtlAwareMessageBox.Show(MainForm.Default,
                                 Resources.GeoSettingsNotChanged,
                                 String.Empty,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
            }
            else if (!GpsSerialPort.Instance.IsConnected && !SMS.Default.IsValidGsmModem)
            {
                // Reached only when there are changes but neither a cable connection nor a valid
                // modem exists.
                RtlAwareMessageBox.Show(MainForm.Default,
                                        Resources.NoModemNoHandheldTracker,
                                        Resources.ErrorTitle,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
            }
            else if (GpsSerialPort.Instance.IsConnected
                && RtlAwareMessageBox.Show(MainForm.Default,
                                 Resources.WriteGeoFenceSettings,
                                 String.Empty,
                                 MessageBoxButtons.YesNo,
                                 MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // When the cable is connected and the user answers No, this branch is skipped and
                // the SMS branch below is tested next. With a valid modem, the user is then asked
                // whether to send by SMS.
                SplashSendForm splashSend = null;
                // The argument position of the messages picks the tracker configuration slot 1, 2
                // or 3. Any other number builds no form and nothing is written.
                switch (activeConfigurationNumber)
                {
                    case 1:
                        splashSend = new SplashSendForm(null, geoMessages, null, null);
                        break;
                    case 2:
                        splashSend = new SplashSendForm(null, null, geoMessages, null);
                        break;
                    case 3:
                        splashSend = new SplashSendForm(null, null, null, geoMessages);
                        break;
                }
                if (splashSend != null)
                {
                    // Disposes the form once its modal dialog closes and its Error has been read,
                    // on both the success and the failure path.
                    using (splashSend)
                    {
                        splashSend.ShowDialog(MainForm.Default);
                        // A non-null Error after the dialog closes is treated as no device
                        // answering, whatever the underlying error was.
                        if (splashSend.Error != null)
                        {
                            RtlAwareMessageBox.Show(MainForm.Default,
                                                    Resources.DeviceNotFoundDetails,
                                                    Resources.DeviceNotFoundTitle,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Error);
                            // A failed write drops the cable connection, so later actions do not
                            // use a tracker that did not answer.
                            TrackerConnHandler.Disconnect();
                        }
                        else
                        {
                            // Marks the written messages as unchanged, so the next save reports no
                            // changes until something is edited again; unwritten ones stay changed.
                            geoMessages.ClearChanges();
                        }
                    }
                }
            }
            else if (SMS.Default.IsValidGsmModem
                && RtlAwareMessageBox.Show(MainForm.Default,
                                 Resources.SendGeoFenceSettings,
                                 String.Empty,
                                 MessageBoxButtons.YesNo,
                                 MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // For SMS a failure is shown next to the save button rather than in a dialog, and
                // it is cleared after the next successful send.
                using (SplashSendSMSForm splashSend = new SplashSendSMSForm(geoMessages))
                {
                    // Runs the SMS send as a modal dialog with the same filtered message set used
                    // for the cable path.
                    splashSend.ShowDialog(MainForm.Default);
                    // A failure leaves the messages marked as changed, so pressing save again
                    // resends the same set.
                    if (splashSend.Error != null)
                        smsErrorProvider.SetError(this.saveSettingsButton, splashSend.Error.Message);
                    else
                    {
                        smsErrorProvider.Clear();
                        geoMessages.ClearChanges();
                    }
                }
            }
        }

    }
}
