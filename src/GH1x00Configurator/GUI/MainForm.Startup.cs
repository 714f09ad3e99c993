/*
 * Builds and wires the main window at startup, and handles SMS alerts and the results of track
 * reads for the rest of the form's life. The constructor shows a splash screen on a pool thread,
 * sets up the designer controls, restores the saved size and splitter positions, and loads or
 * upgrades the saved GPS and modem serial port settings. It then runs the Initialize* steps in a
 * fixed order, hooks up the map, SMS and track-storage events, and starts the SMS event observer.
 * SMS events reach three handlers: one logs every event, one shows alarms in a popup on the UI
 * thread, and one plays an alarm sound. Track reads finish in TrackStorageReader_Completed, which
 * either draws the result on the active map or re-enables the show buttons.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using Jalterex.Windows.Forms;
using GH1x00Configurator.Configuration;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.DeviceUtils;
using GH1x00Configurator.Mapping;
using Point = System.Drawing.Point;
using GH1x00Configurator.Properties;
using System.Drawing;
using System.Drawing.Design;
using System.Media;
using GH1x00Configurator.Common.Config;
using Jalterex.Logging;

namespace GH1x00Configurator.GUI
{
  public partial class MainForm : DeviceAwareForm
  {
    private System.ComponentModel.IContainer components = null;

    #region ConfigurationPanel fields

    /// <summary>
    /// Maps page keys to hosted controls. InitializeControls creates it and adds the configuration
    /// page and the three SMS keys, which match the Tag values set in initializeSmsListView.
    /// InitializeMaps then adds "mapsNavigationPanePage", so InitializeMaps must run after
    /// InitializeControls.
    /// </summary>
    System.Collections.Generic.Dictionary<string, Control> controlCollection;
    bool freezeOnMaps = false;


    #endregion

    #region GPS connection fields

    GH1x00Configurator.GPS.GpsSerialPort _comport;
    GpsSerialPortConfig gpsSerialPortConfig;

    #endregion

    #region GSM modem connection fields

    GsmSerialPortConfig gsmModemSerialPortConfig;

    #endregion

    #region Status strip state info dismis timer fields

    System.Timers.Timer statusInfoDismissTimer;
    ProgressBarStyle toolStripProgressBarStyle = ProgressBarStyle.Continuous;
    /// <summary>
    /// Interval in milliseconds, so 30000 is 30 seconds. The timer is created with AutoReset false,
    /// so each Start fires Elapsed at most once.
    /// </summary>
    int statusInfoDismissTimerInterval = 30000;

    #endregion

    bool _allowSelectProfile = true;
    LogsForm _logsForm = null;
    LogBindingSource _logBindingSource = null;
    TrackStorageReaderContext _trackStorageReader = null;
    Guid _lastMapTaskId = Guid.Empty;

    /// <summary>
    /// These delegates are kept in fields so that the exact instances registered with
    /// SmsEventObserver in the constructor stay reachable from the form.
    /// </summary>
    Common.Events.EventHandlingDelegate _globalSmsEventLoggingHandler = null;
    Common.Events.EventHandlingDelegate _smsEventPopupHandler = null;
    Common.Events.EventHandlingDelegate _smsAlarmEventSoundAlertHandler = null;

    /// <summary>
    /// Device notification handle.
    /// </summary>
    IntPtr deviceNotifyHandle = IntPtr.Zero;
    IntPtr handleNotifyHandle = IntPtr.Zero;

    /// <summary>
    /// Device notification flag. This flag is set whenever device configuration was read.
    /// </summary>
    bool configurationWasReadAfterConnect = false;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:MainForm"/> class.
    /// </summary>
    public MainForm()
    {
      // Set before anything else so that Default returns this form even to code that runs while
      // the constructor is still working.
      instance = this;

      // Starting the Splash Screen ...
      log.Debug("Starting splash screen...");
      // The splash screen runs on a thread-pool thread so it does not wait for the rest of
      // construction. The caller's UI culture is passed as state and applied first, so the splash
      // resources are localized like the form.
      ThreadPool.QueueUserWorkItem(
          state =>
          {
            Thread.CurrentThread.CurrentUICulture = state as System.Globalization.CultureInfo;
            StartSplash();
          }, System.Globalization.CultureInfo.CurrentUICulture);
      log.Debug("Splash screen started.");

      InitializeComponent();

      #region Adjust logGrid

      logGrid.AutoGenerateColumns = false;
      logGrid.RowHeadersVisible = false;

      #endregion

      #region Adjust resolution

      // On a small screen, for example a working area 1024x600, every tool strip uses 16x16 images
      // instead of the designer size.
      if (Screen.PrimaryScreen.WorkingArea.Height <= 600)
      {
        navigationToolStrip.ImageScalingSize =
        mapToolStrip.ImageScalingSize =
        configToolStrip.ImageScalingSize =
        smsToolStrip.ImageScalingSize =
            new System.Drawing.Size(16, 16);
        mapClearToolStripButton.Size = new System.Drawing.Size(16, 16);
      }
      #endregion

      #region Resources

      // NavigationPanel
      toolStripSeparator17.Visible = resetConfigurationsToolStripMenuItem.Visible = true;
      toolStripSeparator14.Visible = false;
      advancedConfigurationToolStripMenuItem.Visible =
      configurationStripButton.Visible =
      readConfigurationToolStripMenuItem.Visible =
      sendConfigurationToolStripMenuItem1.Visible =
      sendChangesToolStripMenuItem2.Visible =
      geofencingToolStripButton.Visible = true;
      toolStripSeparator15.Visible = false;
      openToolStripMenuItem.Visible =
      saveToolStripMenuItem.Visible =
      helpToolStripMenuItem.Visible = true;

      #endregion

      new ListViewColumnSorter(profilesListView);
      initializeSmsListView();

      InitShowHideNavPanel();
      initializeStatusStrip();

      // The saved size and location are applied before the form is maximized, so they act as the
      // restore bounds when the window is un-maximized.
      Size = new System.Drawing.Size(
          Settings.Default.MainFormWidth,
          Settings.Default.MainFormHeight);
      Location = Settings.Default.MainFormLocation;
      WindowState = FormWindowState.Maximized;
      // Splitter distances come from saved settings and are applied after the form size is set.
      mapsSplitContainer.SplitterDistance = Settings.Default.MapsSplitterDistance;
      navigationSplitContainer.SplitterDistance = Settings.Default.NavigationSplitterDistance;
      mainSplitContainer.SplitterDistance = Settings.Default.MainSplitterDistance; 

      checkVisibleToolStrips();
      checkActiveToolBarButtons();
      checkIfShowTrackListViewButtonEnabled();

      autoConnectModemToolStripMenuItem.Checked = AppConfig.Default.AutoConnectModem;

      #region Initialize serial port configurations

      gpsSerialPortConfig = new GpsSerialPortConfig();
      // An empty Version means these user settings have not been saved for this build yet. Upgrade
      // pulls values from a previous version's settings, and stamping the product version makes
      // this block run only once per version.
      if (string.IsNullOrEmpty(gpsSerialPortConfig.Version))
      {
        gpsSerialPortConfig.Upgrade();
        gpsSerialPortConfig.Version = Application.ProductVersion;
        gpsSerialPortConfig.Save();
      }

      gsmModemSerialPortConfig = new GsmSerialPortConfig();
      if (string.IsNullOrEmpty(gsmModemSerialPortConfig.Version))
      {
        // On the first run the modem handshake defaults to RTS/CTS and is saved before Upgrade, so
        // a saved value from an earlier build, if any, replaces this default.
        gsmModemSerialPortConfig.Handshake = System.IO.Ports.Handshake.RequestToSend;
        gsmModemSerialPortConfig.Save();
        gsmModemSerialPortConfig.Upgrade();
        // Stamping the version after Upgrade keeps the RTS/CTS default and the upgrade from
        // running again on later starts.
        gsmModemSerialPortConfig.Version = Application.ProductVersion;
        gsmModemSerialPortConfig.Save();
      }

      #endregion

      statusInfoDismissTimer = new System.Timers.Timer(statusInfoDismissTimerInterval);
      // No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread rather than on
      // the UI thread.
      statusInfoDismissTimer.Elapsed += statusInfoDismissTimer_Elapsed;
      statusInfoDismissTimer.AutoReset = false;

      // The log grid reuses the track list view handlers for selection, double-click and key
      // presses.
      logGrid.SelectionChanged += new EventHandler(trackListView_SelectedIndexChanged);
      logGrid.DoubleClick += new EventHandler(trackListView_DoubleClick);
      logGrid.KeyPress += new KeyPressEventHandler(trackListView_KeyPress);  

      profilesListView.DoubleClick += new EventHandler(profilesListView_DoubleClick);
      profilesListView.KeyPress += new KeyPressEventHandler(profilesListView_KeyPress);

      // Running MapPoint.exe processes are terminated before the maps are initialized. The result
      // is only logged, and startup goes on either way.
      bool success = GH1x00Configurator.Common.ProcessManager.Terminate("MapPoint.exe", true);
      log.Debug(success ? "MapPoint terminated" : "MapPoint not terminated");

      // The Initialize* calls depend on their order: InitializeTrackerHandling reads
      // gpsSerialPortConfig, the modem handler saves into gsmModemSerialPortConfig (both created
      // above), and InitializeMaps adds to the dictionary created by InitializeControls.
      DataStorage.StorageAccess.Initialize();

      ConnHandler.Configure(this);
      InitializeConfigManager();
      InitializeModemHandling();
      InitializeTrackerHandling();
      InitializeControls();
      InitializeMaps();
      InitializeMain();

#warning  Device notification does not work properly. Do not enable.
      // Setting the flag to false here means the block below never runs, whatever the saved value
      // was.
      AppConfig.Default.InitDeviceNotification = false;
      if (AppConfig.Default.InitDeviceNotification)
      {
        bool notificationInitialized = InitializeDeviceNotification();
        log.Debug(notificationInitialized ? "DeviceNotification OK" : "DeviceNotification FAILED");
      }

      trackLogToolStripButton.Text = global::GH1x00Configurator.Properties.Resources.ShowTrackLog;

      _logsForm = new LogsForm(); 

      // The top panel holds the map and the bottom panel holds the track log dock panel. The
      // bottom panel starts collapsed, so only the map shows until the track log is opened.
      mapAndTrackLogContainer = new SplitContainer();
      mapAndTrackLogContainer.Dock = DockStyle.Fill;
      mapAndTrackLogContainer.Orientation = Orientation.Horizontal;
      mapPanel.Dock = DockStyle.Fill;

      mapAndTrackLogContainer.Panel1.Controls.Add(mapPanel);

      trackLogDockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
      trackLogDockPanel.Dock = DockStyle.Fill;
      trackLogDockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;

      mapAndTrackLogContainer.Panel2.Controls.Add(trackLogDockPanel);
      mapAndTrackLogContainer.Panel2Collapsed = true;

      #region Event registration

      // Keeps the device info button centred. For example, in a 300x100 panel a 100x40 button goes
      // to (100, 30).
      mainButtonsPanel.Resize += delegate
      {
        deviceInfoButton.Location = new Point(
              (mainButtonsPanel.Width - deviceInfoButton.Width) / 2,
              (mainButtonsPanel.Height - deviceInfoButton.Height) / 2);
      };

      // Keeps the menu check mark in line with AutoConnectModem when the setting is changed
      // somewhere else.
      AppConfig.Default.PropertyChanged += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
        if (e.PropertyName == "AutoConnectModem")
        {
          autoConnectModemToolStripMenuItem.Checked = AppConfig.Default.AutoConnectModem;
        }
      };

      #endregion

      // The three tool strips are hosted as items inside the navigation tool strip through
      // ToolStripControlHost.
      navigationToolStrip.Items.AddRange(new ToolStripItem[] { new ToolStripControlHost(mapToolStrip), new ToolStripControlHost(smsToolStrip) });
      navigationToolStrip.Items.AddRange(new ToolStripItem[] { new ToolStripControlHost(configToolStrip) });

      // The minimum height is the visible button count times the button height, for example 5 x 32
      // = 160. It is read before the third page is hidden and LessButtons is called, and
      // navigationPaneHeight is read again afterwards.
      navigationSplitContainer.Panel2MinSize = navigationPane.VisibleButtonCount * navigationPane.ButtonHeight;
      navigationPane.NavigationPages[2].Visible = false;
      navigationPane.LessButtons();
      navigationPaneHeight = navigationPane.VisibleButtonCount * navigationPane.ButtonHeight;

      AppConfig.Default.SettingChanging += new System.Configuration.SettingChangingEventHandler(AppConfig_SettingChanging);

      popupForm = new PopupForm();
      soundPlayer = new SoundPlayer();

      _globalSmsEventLoggingHandler = new Common.Events.EventHandlingDelegate(GlobalSmsEventLoggingHandler);
      _smsEventPopupHandler = new Common.Events.EventHandlingDelegate(SmsEventPopupHandler);
      _smsAlarmEventSoundAlertHandler = new Common.Events.EventHandlingDelegate(SmsAlarmSoundAlertEventHandler);

      // The logging handler is registered without a response type, while the popup and sound
      // handlers are registered only for Alarm responses.
      SmsEventObserver.Instance.RegisterEventHandling(_globalSmsEventLoggingHandler);
      // The popup is registered only when the Alarm bit is set in the AutomaticallyPopupSmsEvents
      // flags, regardless of any other bits set.
      if ((AppConfig.Default.AutomaticallyPopupSmsEvents & SmsEventType.Alarm) == SmsEventType.Alarm)
        SmsEventObserver.Instance.RegisterEventHandling(SmsResponseType.Alarm, _smsEventPopupHandler);
      if (AppConfig.Default.PlaySoundOnSmsEvent)
        SmsEventObserver.Instance.RegisterEventHandling(SmsResponseType.Alarm, _smsAlarmEventSoundAlertHandler);

      // Started after every handler is registered, so no handler misses events once the observer
      // starts.
      SmsEventObserver.Instance.Start();

      CheckGeofencingEnabled();

      _trackStorageReader = new TrackStorageReaderContext();
      _trackStorageReader.Completed += new EventHandler<TrackStorageReadingCompletedEventArgs>(TrackStorageReader_Completed);
    }

    void TrackStorageReader_Completed(object sender, TrackStorageReadingCompletedEventArgs e)
    {
      // On error the message is shown and both show buttons are re-enabled. A cancelled read skips
      // both branches and changes neither button. For a pushpin result the map methods take over,
      // and the buttons are re-enabled here only when the result is of an unknown type.
      if (e.Error != null)
      {
        RtlAwareMessageBox.Show(this, e.Error.Message, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        mapPanel.MapControlPanel.ShowButtonEnabled = true;
        showTrackFromListViewButton.Enabled = true;
      }
      else if (!e.Cancelled)
      {
        if (e.Result is PushpinCollection)
        {
          ShowTrackOnMap(e.Result as PushpinCollection, mapPanel.ActiveMapId, true);
        }
        else if (e.Result is List<PushpinCollection>)
        {
          ShowTrackListOnMap(e.Result as List<PushpinCollection>, mapPanel.ActiveMapId, true); 
        }
        else
        {
          mapPanel.MapControlPanel.ShowButtonEnabled = true;
          showTrackFromListViewButton.Enabled = true;
        }
      }
    }

    public PopupForm PopupForm
    {
      get { return popupForm; }
    }

    void GlobalSmsEventLoggingHandler(object userState)
    {
      // Expects userState to be an SmsResponse. Anything else leaves response null, and the
      // property reads below then throw.
      SmsResponse response = userState as SmsResponse;
      LogManager.GetLogger("GH.SMS").InfoFormat(
        "*** SMS ***\nSMS event: {0}, time: {1}\nSender: {2}\nService center address: {3}",
        response.SmsResponseType, response.Time, response.Message.Address, response.Message.ServiceCenterAddress);
    }

    void SmsEventPopupHandler(object userState)
    {
      // Observer events may arrive on a non-UI thread, so the call is re-posted synchronously
      // through Invoke and this instance returns.
      if (InvokeRequired)
      {
        Invoke(new Common.Events.EventHandlingDelegate(SmsEventPopupHandler), userState);
        return;
      }

      // Responses pile up in the single popup, and it is shown only if it is not already visible.
      popupForm.AddResponse(userState as SmsResponse);
      if (!popupForm.Visible)
        popupForm.Show();
    }

    void SmsAlarmSoundAlertEventHandler(object userState)
    {
      string soundFilePath = AppConfig.Default.SmsEventSoundFilePath;
      // With no configured file, or a file that does not exist, a system beep is played instead.
      if (string.IsNullOrEmpty(soundFilePath) || !System.IO.File.Exists(soundFilePath))
      {
        SystemSounds.Beep.Play();
        return;
      }

      Exception exception = null;
      string logMessage = null;

      // Each of the four expected failures picks a localized log text. Any other exception type is
      // not caught here.
      try
      {
        soundPlayer.SoundLocation = soundFilePath;
        soundPlayer.Play();
      }
      catch (TimeoutException e)
      {
        exception = e;
        logMessage = Resources.PlaySoundFile_Timeout;
      }
      catch (InvalidOperationException e)
      {
        exception = e;
        logMessage = Resources.PlaySoundFile_Corrupted;
      }
      catch (System.IO.FileNotFoundException e)
      {
        exception = e;
        logMessage = Resources.PlaySoundFile_FileNotFound;
      }
      catch (System.Security.SecurityException e)
      {
        exception = e;
        logMessage = Resources.PlaySoundFile_PermissionRequired;
      }

      // After a failure the user still hears an alert through the beep, and the error is logged
      // with its cause.
      if (exception != null)
      {
        SystemSounds.Beep.Play();
        log.Error(logMessage, exception);
      }
    }

    #region Default instance

    public static MainForm Default
    {
      get { return instance; }
    }

    #endregion

    #region Default SmsInbox instance

    public SmsInbox SmsInbox
    {
      get{ return smsInbox;}
    }
    #endregion

    #region Default SmsSentItems instance

    public SmsSentItems SmsSentItems
    {
      get { return smsSentItems; }
    }
    #endregion

    #region Default configuration panel instance

    public ConfigurationUserControl ConfigurationControl
    {
      // Throws KeyNotFoundException if read before InitializeControls has filled the dictionary,
      // and InvalidCastException if the entry is not a ConfigurationUserControl.
      get { return (ConfigurationUserControl)controlCollection["configurationNavigationPanePage"]; }
    }

    #endregion

    #region Selected profile

    public Profile SelectedProfile
    {
      get
      {
        // Only the first selected item counts. The result is null when nothing is selected or the
        // item's Tag is not a Profile.
        if (profilesListView.SelectedItems.Count > 0)
          return profilesListView.SelectedItems[0].Tag as Profile;
        return null;
      }
    }
    #endregion

    #region Init methods
    #region Init ConfigManager
    private void InitializeConfigManager ()
    {
      configManager = ConfigManager.Instance;
      // Both unhandled-exception paths, non-UI threads and Windows Forms UI threads, save all
      // configurations before the exception goes on.
      AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e)
      {
        configManager.SaveAll();
      };
      Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
      {
        configManager.SaveAll();
      };
      configManager.ProfileCreated += new EventHandler<ProfileChangedEventArgs>(configManager_ProfileCreated);
      configManager.ProfileRemoved += new EventHandler<ProfileChangedEventArgs>(configManager_ProfileRemoved);
      configManager.ProfileChanged += new EventHandler<ProfileChangedEventArgs>(configManager_ProfileChanged);
      configManager.CurrentProfileChanged += new EventHandler(configManager_CurrentProfileChanged);
      configManager.TrackLogSaved += new EventHandler<TrackLogChangeEventArgs>(configManager_TrackLogSaved);
      configManager.TrackLogRemoved += new EventHandler<TrackLogChangeEventArgs>(configManager_TrackLogRemoved);
      configManager.TrackLogRenamed += new EventHandler<TrackLogChangeEventArgs>(configManager_TrackLogRenamed);
      configManager.ActiveConfigurationNumberChanged += new EventHandler(configManager_ActiveConfigurationNumberChanged);
    } 
    #endregion

    #region Init ModemHandling
    private void InitializeModemHandling()
    {
      GH1x00Configurator.GSM.SMS.Default.ConnectionStateChanged +=
        new EventHandler(SMS_ConnectionStateChanged);
      GH1x00Configurator.GSM.SMS.Default.SendingMessage +=
        new EventHandler<System.ComponentModel.CancelEventArgs>(SMS_SendingMessage);
      GH1x00Configurator.GSM.SMS.Default.MessageStateChanged +=
        new EventHandler<GH1x00Configurator.GSM.MessageStateChangedEventArgs>(SMS_MessageStateChanged);
      GH1x00Configurator.GSM.SMS.Default.SimPinRequired +=
        new EventHandler<GH1x00Configurator.GSM.SimPinRequiredEventArgs>(SMS_SimPinRequired);

      // A successful modem connection saves its port name so the next start uses it. A failed one
      // only shows an information box.
      ConnHandler.ModemConnHandler.ConnectionCompleted +=
        delegate(object sender, ConnectionStateEventArgs e)
        {
          if (e.Estabilished)
          {
            gsmModemSerialPortConfig.PortName = e.PortName;
            gsmModemSerialPortConfig.Save();
          }
          else
            RtlAwareMessageBox.Show(this, Resources.ModemNotFoundDetails, Resources.ModemNotFoundTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        };
    }
    #endregion

    #region Init TrackerHandling
    private void InitializeTrackerHandling ()
    {
      // The shared GPS port takes every serial setting from the saved configuration before any
      // connection is tried.
      _comport = GH1x00Configurator.GPS.GpsSerialPort.Instance;
      _comport.PortName = gpsSerialPortConfig.PortName;
      _comport.BaudRate = gpsSerialPortConfig.BaudRate;
      _comport.Parity = gpsSerialPortConfig.Parity;
      _comport.DataBits = gpsSerialPortConfig.DataBits;
      _comport.StopBits = gpsSerialPortConfig.StopBits;
      _comport.Timeout = gpsSerialPortConfig.Timeout;
      _comport.Error += new EventHandler<GH1x00Configurator.GPS.GpsErrorEventArgs>(_comport_Error);

      ConnHandler.TrackerConnHandler.ConnectionCompleted +=
        delegate(object sender, ConnectionStateEventArgs e)
        {
          // On success the port is saved and the PIN checked. The firmware version is then read:
          // if it is unreadable or incompatible, an error is shown and the port disconnected, and
          // the handler returns without UpdateGUIOnConnected. If the port is not connected after
          // the PIN check, it is handled like a failed connection.
          if (e.Estabilished)
          {
            gpsSerialPortConfig.PortName = e.PortName;
            gpsSerialPortConfig.Save();

            CheckPinStatus();

            if (GH1x00Configurator.GPS.GpsSerialPort.Instance.IsConnected)
            {
              Version firmwareVersion =
                    GH1x00Configurator.GPS.GpsSerialPort.Instance.GetVersion();
              if (firmwareVersion != null)
              {
                if (!Compatibility.IsCompatibleWith(firmwareVersion))
                {
                  RtlAwareMessageBox.Show(this,
                      string.Format(Resources.FirmwareVersionNotCompatible,
                      firmwareVersion, Compatibility.AppVersion.ToString()),
                      Resources.CompatibilityIssue, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  GH1x00Configurator.GPS.GpsSerialPort.Instance.Disconnect();
                  return;
                }
              }
              else
              {
                RtlAwareMessageBox.Show(this,
                    Resources.FirmwareVersionReadError, "Unknown firmware version",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                GH1x00Configurator.GPS.GpsSerialPort.Instance.Disconnect();
                return;
              }

              UpdateGUIOnConnected();
            }
            else
            {
              UpdateGUIOnDisconnected();
              RtlAwareMessageBox.Show(this,
                  Resources.GpsNotFoundDetails, Resources.DeviceNotFoundLabel,
                  MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
          }
          else
          {
            UpdateGUIOnDisconnected();
            RtlAwareMessageBox.Show(this,
                Resources.GpsNotFoundDetails, Resources.DeviceNotFoundLabel,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        };

      ConnHandler.TrackerConnHandler.Disconnected +=
        delegate(object sender, EventArgs e)
        {
          UpdateGUIOnDisconnected();
        };
    }

    /// <summary>
    /// Any port error is handled as a disconnection of the GUI.
    /// </summary>
    private void _comport_Error(object sender, GH1x00Configurator.GPS.GpsErrorEventArgs e)
    {
      UpdateGUIOnDisconnected();
    }
    #endregion

    #region Init Controls
    private void InitializeControls()
    {
      // The profile list view is filled from all stored profiles in their enumeration order.
      foreach (Profile profile in Profiles.Instance)
        AddProfileToListView(profile);

      // The configuration page is registered under the key that the ConfigurationControl property
      // reads.
      ConfigurationUserControl configurationPanel = new ConfigurationUserControl();
      configurationPanel.VisibleChanged += new EventHandler(configurationControl_VisibleChanged);
      controlCollection = new System.Collections.Generic.Dictionary<string, Control>();
      controlCollection.Add("configurationNavigationPanePage", configurationPanel);

      smsCommands = new SmsCommands();
      controlCollection["SMS.Commands"] = smsCommands;
      smsInbox = new SmsInbox();
      smsInbox.SelectedMessageChanged += new EventHandler(smsList_SelectedMessageChanged);
      controlCollection["SMS.Inbox"] = smsInbox;
      smsSentItems = new SmsSentItems();
      smsSentItems.SelectedMessageChanged += new EventHandler(smsList_SelectedMessageChanged);
      controlCollection["SMS.Sent"] = smsSentItems;

      // force creation of sms controls
      smsCommands.CreateControl();
      smsInbox.CreateControl();
      smsSentItems.CreateControl();
    }

    private void configurationControl_VisibleChanged(object sender, EventArgs e)
    {
      // When the configuration panel is hidden, its values are gathered from the groups so that
      // edits are kept after leaving the page.
      if (!((sender as ConfigurationUserControl).Visible)) 
      {
        (sender as ConfigurationUserControl).GetConfigurationFromGroups(); 
      }
    }

    private void InitializeMain()
    {
      // Status labels start empty until a profile is chosen or a GPS connection is made.
      SetStatusProfileName(string.Empty);
      SetGPSConnectionStatus(string.Empty, null);

      #region Modem
      // Sets the modem status once at startup from the current connection state.
      modemConnectionStateChanged();
      #endregion
    }

    private void InitializeMaps()
    {
      mapPanel = new GH1x00Configurator.Mapping.GUI.MapPanel();
      mapPanel.MapControlPanel.ShowMap += new GH1x00Configurator.Mapping.GUI.ShowMapHandler(mapManager_ShowMap);
      mapPanel.MapControlPanel.ShowGeoFencesChanged += new GH1x00Configurator.Mapping.GUI.EnabledChangedHandler(MapControlPanel_ShowGeoFencesChanged);
      mapPanel.ActivateMe += new EventHandler(mapPanel_ActivateMe);
      mapPanel.ActiveMapChanged += new EventHandler(mapPanel_ActiveMapChanged);
      controlCollection.Add("mapsNavigationPanePage", mapPanel);

      // The image lists use the map id as key, so each map's icon is found by item.ImageKey. Maps
      // without an icon get no ImageKey.
      mapsListView.SmallImageList = new ImageList();
      mapsListView.LargeImageList = new ImageList();
      mapsListView.StateImageList = new ImageList();
      // If any step throws, the exception is logged and shown, and maps not yet reached stay out
      // of the list and get no progress or completion handlers.
      try
      {
        GH1x00Configurator.Mapping.MapManager mapManager = GH1x00Configurator.Mapping.MapManager.Default;
        mapManager.MapInitialized += new EventHandler<EventArgs>(mapManager_MapInitialized);
        mapManager.EnteringCircleSelectionMode += new EventHandler(mapManager_EnteringCircleSelectionMode);
        mapManager.ExitingCircleSelectionMode += new EventHandler(mapManager_ExitingCircleSelectionMode);

        foreach (string mapId in mapManager.Maps.Keys)
        {
          string name = mapManager.Maps[mapId].Name;
          ListViewItem item = new ListViewItem(name);
          item.Tag = mapId;
          if (mapManager.Maps[mapId].MapIcon != null)
          {
            mapsListView.SmallImageList.Images.Add(mapId, mapManager.Maps[mapId].MapIcon);
            mapsListView.LargeImageList.Images.Add(mapId, mapManager.Maps[mapId].MapIcon);
            item.ImageKey = mapId;
          }

          mapsListView.Items.Add(item);
          mapManager.Maps[mapId].AddPushpinCollectionCompleted += new GH1x00Configurator.Mapping.AddPushpinCollectionCompletedEventHandler(map_AddPushpinCollectionCompleted);
          mapManager.Maps[mapId].ProgressChanged += new GH1x00Configurator.Mapping.ProgressChangedEventHandler(map_ProgressChanged);
        }
      }
      catch (Exception e)
      {
        Program.LogAndShowException(e, false);
      }
    }
    #endregion

    #region Init StatusStrip
    /// <summary>
    /// Items are added left to right: error provider, spacer, info label (Spring makes it fill the
    /// free width), then profile, GPS and modem labels, each after a separator. Layout is suspended
    /// while adding so it is done only once.
    /// </summary>
    private void initializeStatusStrip()
    {
      mainStatusStrip.SuspendLayout();

      toolStripProgressBar = new ToolStripProgressBar();
      toolStripProgressBar.Size = new Size(200, 16);

      toolStripErrorProvider = new GH1x00Configurator.Common.GUI.ToolStripErrorProvider();
      toolStripErrorProvider.ErrorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;

      mainStatusStrip.Items.Add(toolStripErrorProvider);

      spacingToolStripStatusLabel = new ToolStripStatusLabel();
      mainStatusStrip.Items.Add(spacingToolStripStatusLabel);

      infoToolStripStatusLabel = new ToolStripStatusLabel();
      infoToolStripStatusLabel.Spring = true;
      infoToolStripStatusLabel.TextAlign = ContentAlignment.MiddleLeft;
      infoToolStripStatusLabel.Click += new EventHandler(infoToolStripStatusLabel_Click); 
      mainStatusStrip.Items.Add(infoToolStripStatusLabel);

      #region Separator-1

      ToolStripSeparator separator = new ToolStripSeparator();
      mainStatusStrip.Items.Add(separator);
      #endregion

      #region Current profile

      profileToolStripStatusLabel = new ToolStripStatusLabel();
      mainStatusStrip.Items.Add(profileToolStripStatusLabel);
      #endregion

      #region Separator-2

      separator = new ToolStripSeparator();
      mainStatusStrip.Items.Add(separator);
      #endregion

      gpsToolStripStatusLabel = new ToolStripStatusLabel();
      mainStatusStrip.Items.Add(gpsToolStripStatusLabel);

      #region Separator-3

      separator = new ToolStripSeparator();
      mainStatusStrip.Items.Add(separator);
      #endregion

      #region GSM modem

      gsmModemToolStripStatusLabel = new ToolStripStatusLabel();
      mainStatusStrip.Items.Add(gsmModemToolStripStatusLabel);
      #endregion

      mainStatusStrip.ResumeLayout(false);
      mainStatusStrip.PerformLayout();

    }
    #endregion

    #region Init SmsListView
    /// <summary>
    /// Each Tag matches a controlCollection key set in InitializeControls, which links a selected
    /// item to its control.
    /// </summary>
    void initializeSmsListView()
    {
      ListViewItem item = new ListViewItem(Resources.SmsListViewCommandsItemText);
      item.Tag = "SMS.Commands";
      item.ImageKey = "comands.bmp";
      smsListView.Items.Add(item);
      item = new ListViewItem(Resources.SmsListViewInboxItemText);
      item.Tag = "SMS.Inbox";
      item.ImageKey = "inbox.bmp";
      smsListView.Items.Add(item);
      item = new ListViewItem(Resources.SmsListViewSentItemsItemText);
      item.Tag = "SMS.Sent";
      item.ImageKey = "sms.bmp";
      smsListView.Items.Add(item);
    }
    #endregion
    #endregion

    /// <summary>
    /// Shows message to user on information toolstrip label. Existing message, if 
    /// any is overwritten.
    /// </summary>
    /// <param name="message">Message text</param>
    public void SetInfoToolStrip(string message)
    {
      // Passes null for the remaining arguments and never blinks.
      SetInfoToolStrip(message, null, null, null, ErrorBlinkStyle.NeverBlink);
    }
  }
}
