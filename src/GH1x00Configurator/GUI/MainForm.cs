/*
 * Declares the Win32 device-change constants and native functions, the controls, and the shared
 * state of the application's main window, and releases its components on disposal. The window is a
 * DeviceAwareForm. The WM_DEVICECHANGE and DBT_ values describe the message Windows sends when
 * hardware is plugged in or removed. RegisterDeviceNotification, UnregisterDeviceNotification,
 * DuplicateHandle and GetCurrentProcess are imported so the window can subscribe to those
 * notifications and work with native handles. The fields hold the navigation pane, menus, tool
 * strips and status strip, along with per-window map and SMS views. Several fields are static and
 * are therefore shared by every MainForm object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Media;
using System.Threading;
using System.Runtime.InteropServices;

using log4net;
using Ascend.Windows.Forms;
using Jalterex.Windows.Forms;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.Common.GUI.Help;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using GH1x00Configurator.Configuration;
using WeifenLuo.WinFormsUI.Docking;
using GH1x00Configurator.Common.DeviceUtils;

namespace GH1x00Configurator.GUI
{
/// <summary>
/// Represents the main form of the application which is the starting form
/// of the application.
/// </summary>
	public partial class MainForm : GH1x00Configurator.Common.DeviceUtils.DeviceAwareForm
    {
        #region Winapi consts
        // Device change events (WM_DEVICECHANGE wParam)
        private const int WM_DEVICECHANGE = 0x0219;
        /// <summary>
        /// Values that arrive in wParam of WM_DEVICECHANGE. DBT_DEVNODES_CHANGED is sent when the
        /// device tree changes and carries no header in lParam.
        /// </summary>
        private const int DBT_DEVNODES_CHANGED = 0x0007;
        /// <summary>
        /// For arrival and removal events, lParam points to a DEV_BROADCAST_HDR whose device-type
        /// field is compared against the DBT_DEVTYP_ values below.
        /// </summary>
        private const int DBT_DEVICEARRIVAL = 0x8000;
        /// <summary>
        /// A query-remove asks the window whether a device may be removed. Such a query goes only
        /// to windows registered for that device.
        /// </summary>
        private const int DBT_DEVICEQUERYREMOVE = 0x8001;
        private const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002;
        private const int DBT_DEVICEREMOVEPENDING = 0x8003;
        /// <summary>
        /// Sent once a device has actually gone. Any handle kept open on that device is no longer
        /// usable after this.
        /// </summary>
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVICETYPESPECIFIC = 0x8005;

        // Device types
        private const uint DBT_DEVTYP_OEM = 0x00000000; // oem-defined device type
        /// <summary>
        /// Only volume and port broadcasts are sent to every top-level window without registration.
        /// Device-interface and handle broadcasts need RegisterDeviceNotification first.
        /// </summary>
        private const uint DBT_DEVTYP_DEVNODE  = 0x00000001; // devnode number
        private const uint DBT_DEVTYP_VOLUME = 0x00000002; // logical volume
        /// <summary>
        /// Port broadcasts carry the port name, for example a serial COM port, after the header.
        /// </summary>
        private const uint DBT_DEVTYP_PORT = 0x00000003; // serial, parallel
        private const uint DBT_DEVTYP_NET = 0x00000004; // network resource
        private const uint DBT_DEVTYP_DEVICEINTERFACE = 0x00000005; // device interface class
        private const uint DBT_DEVTYP_HANDLE = 0x00000006; // file system handle

        // Volume event flags
        private const ushort DBTF_MEDIA = 0x0001; // media comings and goings
        /// <summary>
        /// Bits in the volume broadcast's flags field. With DBTF_MEDIA set, the change concerns
        /// media in a drive and not the drive itself.
        /// </summary>
        private const ushort DBTF_NET = 0x0002; // network volume

        // Flags for RegisterDeviceNotification
        private const uint DEVICE_NOTIFY_WINDOW_HANDLE = 0x00000000;
        /// <summary>
        /// Values for the flags argument of RegisterDeviceNotification. DEVICE_NOTIFY_WINDOW_HANDLE
        /// (0) says the recipient is a window handle, so messages come through WndProc.
        /// DEVICE_NOTIFY_ALL_INTERFACE_CLASSES makes Windows ignore the class GUID in a
        /// device-interface filter and report every interface class.
        /// </summary>
        private const uint DEVICE_NOTIFY_SERVICE_HANDLE = 0x00000001;
        private const uint DEVICE_NOTIFY_ALL_INTERFACE_CLASSES = 0x00000004;

        // http://search.msdn.microsoft.com/search/Default.aspx?query=WM_DEVICECHANGE
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr notificationFilter, uint flags);
        /// <summary>
        /// Each non-zero handle returned by RegisterDeviceNotification must be passed here to stop
        /// notifications. Both calls return zero or false on failure, and SetLastError lets
        /// Marshal.GetLastWin32Error read the reason.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool UnregisterDeviceNotification(IntPtr Handle);
        /// <summary>
        /// DuplicateHandle copies a handle from one process into another, or into the same one. The
        /// copy must be closed separately from the source handle.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        private extern static bool DuplicateHandle(IntPtr hSourceProcessHandle, IntPtr hSourceHandle, IntPtr hTargetProcessHandle, out IntPtr lpTargetHandle, uint dwDesiredAccess, bool bInheritHandle, DuplicateOptions Options);
        /// <summary>
        /// Returns a pseudo-handle for the calling process. It does not need closing, and it can be
        /// passed as both source and target process to DuplicateHandle.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        private extern static IntPtr GetCurrentProcess();
        #endregion

        #region Components and variables
        /// <summary>
        /// Three navigation pane pages are declared: maps, SMS and configuration. Each page has its
        /// own gradient panel or list view and a matching menu item and tool strip button further
        /// down.
        /// </summary>
        private Ascend.Windows.Forms.NavigationPane navigationPane;
        private Ascend.Windows.Forms.NavigationPanePage mapsNavigationPanePage;
        private Ascend.Windows.Forms.NavigationPanePage smsNavigationPanePage;
        private Ascend.Windows.Forms.NavigationPanePage configurationNavigationPanePage;
        private Ascend.Windows.Forms.GradientPanel configurationGradientPanel;
        private Ascend.Windows.Forms.GradientPanel smsGradientPanel;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.StatusStrip mainStatusStrip;
        private System.Windows.Forms.ListView mapsListView;
        private Ascend.Windows.Forms.GradientCaption userProfilesGradientCaption;
        private Ascend.Windows.Forms.GradientPanel gradientPanel111;
        private System.Windows.Forms.SplitContainer navigationSplitContainer;
        private System.Windows.Forms.ToolStrip navigationToolStrip;
        private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private System.Windows.Forms.LinkLabel sendConfigLinkLabel;
        private System.Windows.Forms.LinkLabel readConfigLinkLabel;
        private System.Windows.Forms.LinkLabel saveConfigLinkLabel;
        private System.Windows.Forms.LinkLabel loadConfigLinkLabel;
        private System.Windows.Forms.LinkLabel sendChangesConfigLinkLabel;
        private System.Windows.Forms.ListView profilesListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.SplitContainer userProfilesSplitContainer;
        private System.Windows.Forms.LinkLabel resetDefaultsLinkLabel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem editProfilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem mapsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton hidePanelToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem trackLogToolStripMenuItem;
        private System.Windows.Forms.SplitContainer mapsSplitContainer;
        private System.Windows.Forms.DataGridView logGrid;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ToolStripButton trackLogToolStripButton;
        private Ascend.Windows.Forms.GradientPanel trackListViewGradientPanel;
        private System.Windows.Forms.Button showTrackFromListViewButton;
        private System.Windows.Forms.ToolStripButton profilesToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem gSMModemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gsmModemConnectToolStripMenuItem;
        private System.Windows.Forms.ListView smsListView;
        private System.Windows.Forms.ToolStrip smsToolStrip;
        private System.Windows.Forms.ToolStripButton smsRefreshToolStripButton;
        private System.Windows.Forms.ToolStripButton smsDeleteToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem gPSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem readConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendConfigurationToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem sendChangesToolStripMenuItem2;
        private System.Windows.Forms.ToolStrip configToolStrip;
        private System.Windows.Forms.ToolStripButton readToolStripButton;
        private System.Windows.Forms.ToolStripButton sendAllToolStripButton;
        private System.Windows.Forms.ToolStripButton sendChangesToolStripButton;
        private System.Windows.Forms.ToolStripButton configurationStripButton;
        private System.Windows.Forms.ToolStripButton mapsToolStripButton;
        private System.Windows.Forms.ToolStripButton smsToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem timeToolStripMenuItem;
        private System.Windows.Forms.ToolStrip mapToolStrip;
        private System.Windows.Forms.ToolStripButton mapClearToolStripButton;
        private System.Windows.Forms.ToolStripButton smsShowAllOnMapToolStripButton;
        private System.Windows.Forms.ImageList smsImageList;
        private System.Windows.Forms.ImageList navigationImageList;
        private System.Windows.Forms.ImageList profilesImageList;
        private System.Windows.Forms.ToolStripMenuItem showLocationOnMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton wizardToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem wizardToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private GH1x00Configurator.Common.GUI.Help.LocalizedHelpProvider localizedHelpProvider1;
        private System.Windows.Forms.ToolStripMenuItem printMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem monitoringToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem viewLocationOnMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem advancedConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripButton geofencingToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem resetConfigurationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripMenuItem deviceInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton connectToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripButton connectModemToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem autoConnectModemToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon trayNotifyIcon;
        private System.Windows.Forms.ToolStripMenuItem openAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator actionsToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.Panel mainButtonsPanel;
        private System.Windows.Forms.Button deviceInfoButton;

        /// <summary>
        /// Obtained through GetInstance while the field initializers run, so the same ConfigManager
        /// object is held from before the constructor body executes.
        /// </summary>
        private ConfigManager configManager = ConfigManager.GetInstance();

        
        /// <summary>
        /// Holds the previously active page which is needed when the mouse leaves the navigation page
        /// so that the prevuiously opened page stays in view.
        /// </summary>
        private NavigationPanePage prevNavigationPanePage = null;

        /// <summary>
        /// Static, so one reference is shared by all MainForm objects and is reachable from static
        /// members without an instance.
        /// </summary>
        private static MainForm instance;
        /// <summary>
        /// Per-window views for the map and for SMS commands, inbox and sent items. All four are
        /// null until assigned.
        /// </summary>
        private MapPanel mapPanel;
        private SmsCommands smsCommands;
        private string activeSmsPanelKey;
        private SmsInbox smsInbox;
        private SmsSentItems smsSentItems;

        #region Properties
        /// <summary>
        /// Status strip items for general information, the current profile, GPS state, GSM modem
        /// state and progress. Despite the region name, these are plain fields.
        /// </summary>
        private ToolStripStatusLabel infoToolStripStatusLabel;
        private ToolStripStatusLabel profileToolStripStatusLabel;
        private ToolStripStatusLabel gpsToolStripStatusLabel;
        private ToolStripStatusLabel gsmModemToolStripStatusLabel;
        private ToolStripProgressBar toolStripProgressBar;
        /// <summary>
        /// Error provider built for tool strip items. Unlike the standard ErrorProvider, it works
        /// with ToolStripItems, which are not controls.
        /// </summary>
        private GH1x00Configurator.Common.GUI.ToolStripErrorProvider toolStripErrorProvider;
        private ToolStripStatusLabel spacingToolStripStatusLabel;
        private PopupForm popupForm;
        /// <summary>
        /// SoundPlayer holds a stream or file reference until it is disposed.
        /// </summary>
        private SoundPlayer soundPlayer;
        /// <summary>
        /// Static, like instance, so a single splash form reference is shared across the class and
        /// usable from static code.
        /// </summary>
        private static SplashForm splash;
        private SplitContainer mapAndTrackLogContainer;
        /// <summary>
        /// DataGridView columns for the track log grid: name, creation time and location count.
        /// </summary>
        private DataGridViewTextBoxColumn LogName;
        private DataGridViewTextBoxColumn LogCreated;
        private DataGridViewTextBoxColumn LogLocations;
        private DockPanel trackLogDockPanel;
        /// <summary>
        /// Starts at 0 until assigned. It is an int, so it holds whole pixels.
        /// </summary>
        private int navigationPaneHeight;
        #endregion
 
        #endregion

        /// <summary>
        /// Standard Form dispose pattern. It is called with true from Dispose() and with false from
        /// the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is touched only on an explicit dispose, because during
            // finalization the managed objects it holds may already be finalized. The null check
            // covers a form whose container was never created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, even when components is null, so the base Form can destroy its window
            // handle and dispose its child controls.
            base.Dispose(disposing);
        }
        /// <summary>
        /// WaitCallback is the delegate type ThreadPool.QueueUserWorkItem accepts; it takes a
        /// single object state argument. Being static, it is shared by every MainForm object.
        /// </summary>
        private static WaitCallback waitCallback;
    }
}
