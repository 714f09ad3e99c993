/*
 * Shows and edits the geofence zones of the active configuration in one shared form. A
 * BindingSource over a list of GeoMessageView items drives the display. Each added item becomes an
 * entry in the zone drop-down menu. Each change of the current item updates the navigation
 * buttons, the position label, the enable button's text and the zone's circle on the map. Showing
 * the form reads the configuration once per connection and rebuilds the zone list. Picking a
 * circle on the map writes the centre, radius and thickness back into the current zone. Saving
 * sends the changed zone and GPS messages over the serial port or by SMS.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.Common.MessageMapping;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.Configuration;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Properties;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using Jalterex.Windows.Forms;

#endregion

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// The form is used through Instance and hidden rather than closed, so the same object, its
    /// event subscriptions and its zone list last for the life of the process.
    /// </summary>
    public class GeofenceForm : Form
    {
        #region Static Fields

        /// <summary>
        /// Built by the static field initializer, so the constructor's subscriptions to the
        /// connection and configuration singletons are made once, when the type is first used.
        /// </summary>
        private static GeofenceForm _instance = new GeofenceForm();

        #endregion

        #region Fields

        private GeofenceStartPanel _geoStartPanel;
        private GeofenceItemsPanel _geoItemsPanel;
        private StatusStrip statusStrip;
        private StatusStripButton prevZoneStatusStripButton;
        private StatusStripButton nextZoneStatusStripButton;
        private ToolStripDropDownButton zoneListToolStripDropDownButton;
        private ToolStripStatusLabel positionToolStripStatusLabel;
        /// <summary>
        /// Backing list for _zoneBindingSource; zones are added through the binding source, so its
        /// ListChanged events build the drop-down menu.
        /// </summary>
        private List<GeoMessageView> _geoMessageViewList = new List<GeoMessageView>();
        /// <summary>
        /// Holds the current zone, and is shared with the items panel through its constructor. Its
        /// Position is what the previous and next buttons, the menu entries and the map handlers
        /// act on.
        /// </summary>
        private BindingSource _zoneBindingSource = new BindingSource();
        private IContainer components = null;

        #endregion

        #region Constructors and Destructors

        public GeofenceForm()
        {
            this.InitializeComponent();

            // A disconnect resets configurationReceived, so the next time the form is shown the
            // configuration is read again from the newly connected device.
            GpsSerialPort.Instance.Disconnected += new EventHandler(this.Instance_Disconnected);

            ConfigManager.Instance.ActiveConfigurationChanged += new EventHandler(this.ConfigManager_ActiveConfigurationChanged);
            ConfigManager.Instance.CurrentProfileChanged += new EventHandler(this.ConfigManager_CurrentProfileChanged);
            // A fresh drop-down is assigned so ZoneBindingSource_ListChanged has an item
            // collection to add zone entries to.
            this.zoneListToolStripDropDownButton.DropDown = new ToolStripDropDown();

            this._zoneBindingSource.DataSource = this._geoMessageViewList;
            this._zoneBindingSource.CurrentChanged += new EventHandler(this.ZoneBindingSource_CurrentChanged);
            this._zoneBindingSource.ListChanged += new ListChangedEventHandler(this.ZoneBindingSource_ListChanged);

            // The start panel is created here but only added to Controls by RefreshZoneList, when
            // geofencing is turned off in the GPS view.
            this._geoStartPanel = new GeofenceStartPanel();
            this._geoStartPanel.Dock = DockStyle.Fill;
            this._geoStartPanel.EnableGeofencingClick += new EventHandler(this.GeoStartPanel_EnableGeofencingClick);

            this._geoItemsPanel = new GeofenceItemsPanel(this._zoneBindingSource);
            this._geoItemsPanel.Dock = DockStyle.Top;
            this._geoItemsPanel.SelectOnMapClick += new EventHandler(this.GeoItemsPanel_SelectOnMapClick);
            this.Controls.Add(this._geoItemsPanel);
        }

        #endregion

        #region Public Properties

        public static GeofenceForm Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if(disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on the serial port's Disconnected event.
        /// </summary>
        private void Instance_Disconnected(object sender, EventArgs e)
        {
            this.configurationReceived = false;
        }

        /// <summary>
        /// Replaces whatever panel is shown with the status strip and the zone items panel. It then
        /// loads every geofence view into the binding source and subscribes to each zone's
        /// PropertyChanged event.
        /// </summary>
        private void ShowGeofenceZoneItemsPanel()
        {
            if(this.Controls.Count > 0)
            {
                this.Controls.Clear();
            }

            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this._geoItemsPanel);

            IList<GeoMessageView> geoMessageViews = MessageViewFactory.GeofenceViewList;

            if(geoMessageViews != null && geoMessageViews.Count > 0)
            {
                foreach(GeoMessageView zone in geoMessageViews)
                {
                    zone.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.GeoMessageView_PropertyChanged);
                    this._zoneBindingSource.Add(zone);
                }

                // MoveFirst selects the first zone. The handler is then called directly, so the
                // buttons, label, menu and map are updated even if the binding source raised no
                // CurrentChanged event because the position did not move.
                this._zoneBindingSource.MoveFirst();
                this._zoneBindingSource.ResetCurrentItem();
                this.ZoneBindingSource_CurrentChanged(this._zoneBindingSource, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Recolours every menu entry by its zone's Enabled flag, black or gray, not only the entry
        /// for the given zone. It then sets the enable button's text and either draws the zone's
        /// circle (zooming to it) or removes it from the map.
        /// </summary>
        private void GeoZoneEnabledChanged(GeoMessageView geoMessageView)
        {
            // Загальна видимість зони
            for(int i = 0; i < zoneListToolStripDropDownButton.DropDown.Items.Count; i++)
            {
                ToolStripItem subItem = zoneListToolStripDropDownButton.DropDown.Items[i];
                GeoMessageView item = subItem.Tag as GeoMessageView;
                if(item.Enabled)
                    subItem.ForeColor = Color.Black;
                else
                    subItem.ForeColor = Color.Gray;
            }

            // Видимість кола зони на мапі
            if(geoMessageView.Enabled)
            {
                // Enabled zones get a tracked circle drawn with zoom true, so the map moves to the
                // zone that was just selected or enabled.
                this._geoItemsPanel.EnableDisableButton.Text = Resources.DisableThisZone;
                Map.DrawGeoCircle(geoMessageView, true);
            }
            else
            {
                this._geoItemsPanel.EnableDisableButton.Text = Resources.EnableThisZone;
                Map.ClearGeoCircle(geoMessageView);
            }
        }

        /// <summary>
        /// The drop-down button shows the bare name, while the menu entry keeps its number. For
        /// example, Number 2 named "Depot" gives "Depot" on the button and "3. Depot" in the menu.
        /// </summary>
        private void GeoZoneNameChanged(GeoMessageView geoMessageView)
        {
            this.zoneListToolStripDropDownButton.Text = GetZoneName(geoMessageView);
            // Entries are found by the Name given them in ZoneBindingSource_ListChanged. The text
            // is changed only when exactly one entry matches.
            ToolStripItem[] subItems = this.zoneListToolStripDropDownButton.DropDown.Items.Find(GetToolStripDropDownKey(geoMessageView), false);
            if(subItems.Length == 1)
            {
                subItems[0].Text = GetNumberedZoneName(geoMessageView);
            }
        }

        /// <summary>
        /// Clears the binding source, which raises a Reset and empties the menu. If a GPS view
        /// exists and geofencing is off, the start panel is shown. Otherwise, including when there
        /// is no GPS view, the zone items are loaded again.
        /// </summary>
        private void RefreshZoneList()
        {
            this._zoneBindingSource.Clear();

            GpsMessageView gpsView = MessageViewFactory.GpsView;
            if(gpsView != null && !gpsView.EnableGeofencing)
            {
                if(this.Controls.Count > 0)
                {
                    this.Controls.Clear();
                }

                this.Controls.Add(this._geoStartPanel);
            }
            else
            {
                this.ShowGeofenceZoneItemsPanel();
            }
        }

        /// <summary>
        /// Key shared by the menu entry's Name and the lookup in GeoZoneNameChanged; Number 4 gives
        /// "ToolStripButton_4".
        /// </summary>
        private static string GetToolStripDropDownKey(GeoMessageView geoMessageView)
        {
            return String.Format(NumberFormatInfo.InvariantInfo, "ToolStripButton_{0}", geoMessageView.Number);
        }

        private static string GetZoneName(GeoMessageView geoMessageView)
        {
            return String.IsNullOrEmpty(geoMessageView.ZoneName) ? Resources.UnnamedZone : geoMessageView.ZoneName;
        }

        /// <summary>
        /// Numbers shown to the user start at 1. Number 0 with an empty ZoneName gives "1. "
        /// followed by the UnnamedZone resource text.
        /// </summary>
        private static string GetNumberedZoneName(GeoMessageView geoMessageView)
        {
            return String.Format(NumberFormatInfo.InvariantInfo, "{0}. {1}", geoMessageView.Number + 1, GetZoneName(geoMessageView));
        }

        /// <summary>
        /// Both configuration handlers do work only while the form is visible. A hidden form is
        /// rebuilt by GeofenceForm_VisibleChanged when it is shown again.
        /// </summary>
        private void ConfigManager_CurrentProfileChanged(object sender, EventArgs e)
        {
            if(this.Visible)
            {
                Map.ClearAllGeoCircles();
                this.RefreshZoneList();
            }
        }

        private void ConfigManager_ActiveConfigurationChanged(object sender, EventArgs e)
        {
            if(this.Visible)
            {
                Map.ClearAllGeoCircles();
                this.RefreshZoneList();
            }
        }

        /// <summary>
        /// True once ReadConfiguration has succeeded for the current connection, and reset by
        /// Instance_Disconnected.
        /// </summary>
        private bool configurationReceived = false;

        /// <summary>
        /// On show, the configuration is read from the device only if it has not been received yet
        /// and the serial port is connected. A false result from ReadConfiguration leaves the flag
        /// unset, so the read is tried again on the next show. The zone list is rebuilt every time.
        /// </summary>
        private void GeofenceForm_VisibleChanged(object sender, EventArgs e)
        {
            if(this.Visible)
            {
                if(!this.configurationReceived)
                {
                    if(GpsSerialPort.Instance.IsConnected)
                        this.configurationReceived = MainForm.Default.ConfigurationControl.ReadConfiguration();
                }
                this.RefreshZoneList();
            }
            else
            {
                // Hiding removes the tracked circles. Static circles in
                // MapManager.Default.StaticCircles are left in place.
                Map.ClearAllGeoCircles();
            }
        }

        /// <summary>
        /// Does nothing when there is no current zone, which is the case after Clear empties the
        /// list.
        /// </summary>
        private void ZoneBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            GeoMessageView geoMessageView = this._zoneBindingSource.Current as GeoMessageView;
            if(geoMessageView != null)
            {
                // Previous is disabled on the first zone and next on the last, so a list with one
                // zone disables both.
                if(this._zoneBindingSource.Position == 0)
                    this.prevZoneStatusStripButton.Enabled = false;
                else
                    this.prevZoneStatusStripButton.Enabled = true;
                if(this._zoneBindingSource.Position == this._zoneBindingSource.Count - 1)
                    this.nextZoneStatusStripButton.Enabled = false;
                else
                    this.nextZoneStatusStripButton.Enabled = true;
                // Position 2 of 5 zones shows "3 / 5".
                this.positionToolStripStatusLabel.Text = String.Format(NumberFormatInfo.InvariantInfo, "{0} / {1}", this._zoneBindingSource.Position + 1, this._zoneBindingSource.Count);
                this.GeoZoneEnabledChanged(geoMessageView);
                this.GeoZoneNameChanged(geoMessageView);
            }
        }

        /// <summary>
        /// Zone views keep radius and thickness in values 1000 times those used by the map:
        /// Map.DrawCircle divides by this and Map_CircleSelected multiplies by it.
        /// </summary>
        private const int _1K_METERS = 1000;
        /// <summary>
        /// Fixed width for menu entries, which have AutoSize turned off.
        /// </summary>
        private const int _PREFERRED_MENU_ITEM_WIDTH = 100;

        /// <summary>
        /// Only Reset and ItemAdded are handled. Reset empties the menu and each added zone gets
        /// one entry, so the menu follows the order in which zones are added.
        /// </summary>
        private void ZoneBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch(e.ListChangedType)
            {
                case ListChangedType.Reset:
                    this.zoneListToolStripDropDownButton.DropDown.Items.Clear();
                    break;
                case ListChangedType.ItemAdded:
                    GeoMessageView geoMessageView = this._zoneBindingSource[e.NewIndex] as GeoMessageView;
                    if(geoMessageView != null)
                    {
                        ToolStripButton subItem       = new ToolStripButton();
                        subItem.TextAlign             = ContentAlignment.MiddleLeft;
                        subItem.Text                  = GetNumberedZoneName(geoMessageView);
                        subItem.Name                  = GetToolStripDropDownKey(geoMessageView);
                        subItem.Tag                   = geoMessageView;
                        // AutoSize is off so the fixed width applies; the height keeps the
                        // button's default.
                        subItem.AutoSize              = false;
                        subItem.Size                  = new Size(_PREFERRED_MENU_ITEM_WIDTH, subItem.Height);

                        if(geoMessageView.Enabled)
                        {
                            subItem.ForeColor = Color.Black;
                        }
                        else
                        {
                            subItem.ForeColor = Color.Gray;
                        }

                        // The entry finds its zone through Tag, so a click still works after the
                        // binding source is cleared; a zone no longer in the list gives -1 and is
                        // ignored. Setting Position raises CurrentChanged, which updates the rest
                        // of the form.
                        subItem.Click += (sender2, e2) =>
                        {
                            int index = this._zoneBindingSource.IndexOf(((ToolStripButton)sender2).Tag as GeoMessageView);

                            if(index != -1)
                            {
                                this._zoneBindingSource.Position = index;
                            }
                        };

                        this.zoneListToolStripDropDownButton.DropDown.Items.Add(subItem);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the zone panel directly, without changing the GPS view's EnableGeofencing value
        /// here.
        /// </summary>
        private void GeoStartPanel_EnableGeofencingClick(object sender, EventArgs e)
        {
            this.ShowGeofenceZoneItemsPanel();
        }

        private void GeoMessageView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            GeoMessageView geoMessageView = sender as GeoMessageView;

            // Mono's data binding does not follow PropertyChanged of the bound item, so the items
            // panel reads the shown zone's values again. The name is left out: only its box sets it.
            if(e.PropertyName != "ZoneName" && geoMessageView == this._zoneBindingSource.Current)
            {
                ReadBindings(this._geoItemsPanel);
            }

            switch(e.PropertyName)
            {
                case "Enabled":
                    this.GeoZoneEnabledChanged(geoMessageView);
                    break;
                case "ZoneName":
                    this.GeoZoneNameChanged(geoMessageView);
                    break;
            }
        }

        /// <summary>
        /// Reads the bound values again into the control and its children, except bindings that
        /// are set not to update their control.
        /// </summary>
        private static void ReadBindings(Control control)
        {
            foreach(Binding binding in control.DataBindings)
            {
                if(binding.ControlUpdateMode != ControlUpdateMode.Never)
                {
                    binding.ReadValue();
                }
            }
            foreach(Control child in control.Controls)
            {
                ReadBindings(child);
            }
        }

        /// <summary>
        /// A close by the user is always cancelled, and the form is hidden instead. While the items
        /// panel is in zone selection state, the form is neither closed nor hidden. Other close
        /// reasons, such as shutdown, are allowed.
        /// </summary>
        private void GeofenceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;

                if(!this._geoItemsPanel.IsZoneSelectionState)
                {
                    this.Hide();
                }
            }
        }

        private void prevZoneStatusStripButton_Click(object sender, EventArgs e)
        {
            this._zoneBindingSource.MovePrevious();
        }

        private void nextZoneStatusStripButton_Click(object sender, EventArgs e)
        {
            this._zoneBindingSource.MoveNext();
        }

        private void onOffZoneStatusStripButton_Click(object sender, EventArgs e)
        {
            GeoMessageView geoMessageView = this._zoneBindingSource.Current as GeoMessageView;
            if(geoMessageView.Enabled)
            {
                geoMessageView.Enabled = false;
            }
            else
            {
                geoMessageView.Enabled = true;
            }
        }

        /// <summary>
        /// Collects the changed messages from the active configuration's geofence zone and GPS
        /// parameters, then checks in order: nothing changed, no device and no modem, serial write,
        /// and SMS send. When the port is connected but the user declines the write, the SMS prompt
        /// follows if a valid modem is present.
        /// </summary>
        private void saveStatusStripButton_Click(object sender, EventArgs e)
        {
            int activeConfigurationNum = ConfigManager.Instance.ActiveConfigurationNum;
            
            ConfigMessages activeConfigurationMessages = ConfigManager.Instance.ActiveConfiguration.FindByType(ConfigMessageType.GH3000_GEO_ZONE_PARAMS);
            ConfigMessages activeConfigurationMessagesGps = ConfigManager.Instance.ActiveConfiguration.FindByType(ConfigMessageType.GH3000_GPS_PARAMS);
            ConfigMessages changedMessages = new ConfigMessages();

            changedMessages.Add(activeConfigurationMessages);
            changedMessages.Add(activeConfigurationMessagesGps);
            // Only messages whose values differ are kept. Clearing them after a successful send
            // removes them from the next save.
            changedMessages = changedMessages.ChangedMessages;

            if(changedMessages.Count == 0)
            {
                RtlAwareMessageBox.Show(MainForm.Default, Resources.GeoSettingsNotChanged, String.Empty,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if(!GpsSerialPort.Instance.IsConnected && !SMS.Default.IsValidGsmModem)
            {
                RtlAwareMessageBox.Show(MainForm.Default, Resources.NoModemNoHandheldTracker, Resources.ErrorTitle,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if(GpsSerialPort.Instance.IsConnected &&
               RtlAwareMessageBox.Show(MainForm.Default, Resources.WriteGeoFenceSettings, String.Empty,
                                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The serial path runs only with a connected port and a Yes answer to the write
                // prompt.
                SplashSendForm splashSendForm  = null;
                // Configuration numbers 1 to 3 pick the slot passed to SplashSendForm. Any other
                // value sends nothing, and the changes are kept.
                switch(activeConfigurationNum)
                {
                    case 1:
                        splashSendForm = new SplashSendForm(null, changedMessages, null, null);
                        break;
                    case 2:
                        splashSendForm = new SplashSendForm(null, null, changedMessages, null);
                        break;
                    case 3:
                        splashSendForm = new SplashSendForm(null, null, null, changedMessages);
                        break;
                }
                if(splashSendForm != null)
                {
                    using(splashSendForm)
                    {
                        splashSendForm.ShowDialog(MainForm.Default);
                        if(splashSendForm.Error != null)
                        {
                            RtlAwareMessageBox.Show(MainForm.Default, Resources.DeviceNotFoundDetails, Resources.DeviceNotFoundTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // On a send error the tracker connection is closed. That raises
                            // Disconnected, so the configuration is read again the next time the
                            // form is shown.
                            ConnHandler.TrackerConnHandler.Disconnect();
                        }
                        else
                        {
                            // Changes are cleared only once they are written.
                            changedMessages.ClearChanges();
                        }
                    }
                }
            }
            else if(SMS.Default.IsValidGsmModem &&
                    RtlAwareMessageBox.Show(MainForm.Default, Resources.SendGeoFenceSettings, String.Empty,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Sent by SMS only with a valid modem and a Yes answer.
                using(SplashSendSMSForm splashSendSmsForm = new SplashSendSMSForm(changedMessages))
                {
                    splashSendSmsForm.ShowDialog(this);
                    if(splashSendSmsForm.Error == null)
                        changedMessages.ClearChanges();
                }
            }
        }

        /// <summary>
        /// Toggles map circle selection for the current zone. The branch is picked by the panel's
        /// IsZoneSelectionState after its click, so leaving and entering selection alternate.
        /// </summary>
        private void GeoItemsPanel_SelectOnMapClick(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            GeoMessageView geoMessageView = this._zoneBindingSource.Current as GeoMessageView;

            if(!this._geoItemsPanel.IsZoneSelectionState)
            {
                // Leaving selection unsubscribes from the map events first, so later circle picks
                // no longer overwrite the current zone. The default map panel is restored and the
                // zone is drawn again without zooming.
                MapManager.Default.CircleSelected -= this.Map_CircleSelected;
                MapPanel.Default.DonePanel.EnableOperationChanged -= this.DonePanel_EnableOperationChanged;
                MapPanel.Default.DonePanel.DoneButtonVisible = true;
                MapPanel.Default.ActiveControlPanelType = ControlPanelType.Default;


                MapManager.Default.ExitCircleSelectionMode();
                // With ShowGeoFenceZones on, the zone goes back to being a static circle keyed by
                // its number. Otherwise it stays a tracked circle in Map.
                if(MapConfig.Default.ShowGeoFenceZones)
                {
                    Map.DrawStaticGeoCircle(geoMessageView, false);
                }
                else
                {
                    Map.DrawGeoCircle(geoMessageView, false);
                }
                // The status strip is disabled during selection, which keeps the current zone from
                // changing while map picks are written into it.
                this.statusStrip.Enabled = true;
            }
            else
            {
                // Entering selection removes the zone's static circle and draws a tracked one.
                // That circle's id is passed to EnterCircleSelectionMode, so the map edits this
                // circle.
                MapManager.Default.CircleSelected += this.Map_CircleSelected;
                // Radius and thickness limits are set on the map manager before selection mode
                // starts.
                MapManager.Default.MaxCircleRadius = 655.35;
                MapManager.Default.MinCircleRadius = 0.01;
                MapManager.Default.MaxCircleThickness = 99.99;
                MapManager.Default.MinCircleThickness = 0.01;


                Map.ClearStaticGeoCircle(geoMessageView);
                int geoCircle = Map.DrawGeoCircle(geoMessageView, false);
                MapManager.Default.EnterCircleSelectionMode(geoCircle);
                // The done panel's EnableOperation switch turns selection mode on and off through
                // DonePanel_EnableOperationChanged.
                DonePanel donePanel = MapPanel.Default.SetDonePanel();
                donePanel.DoneButtonVisible = false;
                donePanel.EnableOperation = true;
                donePanel.EnableOperationChanged += this.DonePanel_EnableOperationChanged;
                this.statusStrip.Enabled = false;
            }

            this.Cursor = Cursors.Default;
        }

        private void DonePanel_EnableOperationChanged(object sender, EnabledChangedEventArgs e)
        {
            if(e.Enabled)
            {
                MapManager.Default.EnterCircleSelectionMode();
            }
            else
            {
                MapManager.Default.ExitCircleSelectionMode();
            }
        }

        /// <summary>
        /// Writes a picked circle into the current zone. Scaling by _1K_METERS turns a map radius
        /// of 0.25 into 250 on the view. Setting these properties can raise PropertyChanged, which
        /// refreshes the items panel's bindings.
        /// </summary>
        private void Map_CircleSelected(object sender, CircleSelectedEventArgs e)
        {
            GeoMessageView geoMessageView = this._zoneBindingSource.Current as GeoMessageView;
            geoMessageView.CentreLatitude        = e.Latitude;
            geoMessageView.CentreLongitude       = e.Longitude;
            geoMessageView.Radius          = e.Radius     * _1K_METERS;
            geoMessageView.FenceThickness  = e.Thickness  * _1K_METERS;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GeofenceForm));
            this.statusStrip = new StatusStrip();
            this.prevZoneStatusStripButton = new StatusStripButton();
            this.positionToolStripStatusLabel = new ToolStripStatusLabel();
            this.zoneListToolStripDropDownButton = new ToolStripDropDownButton();
            this.nextZoneStatusStripButton = new StatusStripButton();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[]
                                            {
                                                this.prevZoneStatusStripButton,
                                                this.positionToolStripStatusLabel,
                                                this.zoneListToolStripDropDownButton,
                                                this.nextZoneStatusStripButton
                                            });
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.SizingGrip = false;
            // 
            // prevZoneStatusStripButton
            // 
            this.prevZoneStatusStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.prevZoneStatusStripButton, "prevZoneStatusStripButton");
            this.prevZoneStatusStripButton.Name = "prevZoneStatusStripButton";
            this.prevZoneStatusStripButton.Click += new EventHandler(this.prevZoneStatusStripButton_Click);
            // 
            // positionToolStripStatusLabel
            // 
            resources.ApplyResources(this.positionToolStripStatusLabel, "positionToolStripStatusLabel");
            this.positionToolStripStatusLabel.Name = "positionToolStripStatusLabel";
            // 
            // zoneListToolStripDropDownButton
            // 
            resources.ApplyResources(this.zoneListToolStripDropDownButton, "zoneListToolStripDropDownButton");
            this.zoneListToolStripDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.zoneListToolStripDropDownButton.Name = "zoneListToolStripDropDownButton";
            // 
            // nextZoneStatusStripButton
            // 
            this.nextZoneStatusStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.nextZoneStatusStripButton, "nextZoneStatusStripButton");
            this.nextZoneStatusStripButton.Name = "nextZoneStatusStripButton";
            this.nextZoneStatusStripButton.Click += new EventHandler(this.nextZoneStatusStripButton_Click);
            // 
            // GeofenceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeofenceForm";
            this.ShowInTaskbar = false;
            this.VisibleChanged += new EventHandler(this.GeofenceForm_VisibleChanged);
            this.FormClosing += new FormClosingEventHandler(this.GeofenceForm_FormClosing);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Nested Classes

        /// <summary>
        /// Tracks the circle id drawn for each zone view, so a zone is redrawn by replacing its
        /// circle rather than adding another.
        /// </summary>
        private static class Map
        {
            #region Static Fields

            /// <summary>
            /// Keyed by the view object, while MapManager.Default.StaticCircles is keyed by the
            /// zone's Number.
            /// </summary>
            private static Dictionary<GeoMessageView, int> _circles;

            #endregion

            #region Constructors and Destructors

            static Map()
            {
                _circles = new Dictionary<GeoMessageView, int>();
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// Removes any earlier circle for the zone before drawing, and records the new id. When
            /// the zone has no centre, the recorded id is -1.
            /// </summary>
            public static int DrawGeoCircle(GeoMessageView geoMessageView, bool zoom)
            {
                ClearGeoCircle(geoMessageView);
                int circle = DrawCircle(geoMessageView, zoom);
                _circles[geoMessageView] = circle;
                
                return circle;
            }

            /// <summary>
            /// Returns false when no circle was recorded for the zone; otherwise deletes it on the
            /// map and drops the record.
            /// </summary>
            public static bool ClearGeoCircle(GeoMessageView geoMessageView)
            {
                if(_circles.ContainsKey(geoMessageView))
                {
                    MapManager.Default.DeleteCircle(_circles[geoMessageView]);
                    return _circles.Remove(geoMessageView);
                }
                return false;
            }

            /// <summary>
            /// Circles are deleted while the keys are enumerated, and the dictionary is cleared
            /// only after the loop, because removing entries during enumeration would throw.
            /// </summary>
            public static void ClearAllGeoCircles()
            {
                foreach(GeoMessageView geoMessageView in _circles.Keys)
                {
                    MapManager.Default.DeleteCircle(_circles[geoMessageView]);
                }
                _circles.Clear();
            }

            /// <summary>
            /// Same replace-then-draw order as DrawGeoCircle, but the id is kept in the map
            /// manager's static circles under the zone number.
            /// </summary>
            public static int DrawStaticGeoCircle(GeoMessageView geoMessageView, bool zoom)
            {
                ClearStaticGeoCircle(geoMessageView);
                int circle = DrawCircle(geoMessageView, zoom);
                MapManager.Default.StaticCircles[geoMessageView.Number] = circle;

                return circle;
            }

            public static bool ClearStaticGeoCircle(GeoMessageView geoMessageView)
            {
                int number = geoMessageView.Number;
                if(MapManager.Default.StaticCircles.ContainsKey(number))
                {
                    MapManager.Default.DeleteCircle(MapManager.Default.StaticCircles[number]);
                    return MapManager.Default.StaticCircles.Remove(number);
                }
                return false;
            }

            #endregion

            #region Methods

            /// <summary>
            /// A centre of latitude 0 and longitude 0 is treated as unset: nothing is drawn and -1
            /// is returned. Radius and thickness are divided by _1K_METERS for the map, so 250 is
            /// drawn as 0.25.
            /// </summary>
            private static int DrawCircle(GeoMessageView geoMessageView, bool zoom)
            {
                if(geoMessageView.CentreLatitude != 0 || geoMessageView.CentreLongitude != 0)
                {
                    int circle = MapManager.Default.DrawCircle(geoMessageView.CentreLatitude, geoMessageView.CentreLongitude, 
                                                geoMessageView.Radius/_1K_METERS,
                                                geoMessageView.FenceThickness/_1K_METERS, zoom);
                    return circle;
                }
                return -1;
            }

            #endregion
        }

        #endregion

        #endregion
    }
}
