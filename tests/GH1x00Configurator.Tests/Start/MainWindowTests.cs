/*
 * Exercises the one main window shared through MainWindow.Form, reaching its private controls and
 * handlers by reflection. Field reads private fields of MainForm. Shown is the control in the
 * second pane of the main splitter, which is the current page. Tests that change shared state,
 * such as window size or the tray setting, put it back in finally. Dispose restores the
 * synchronization context that this instance found when it was built.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Configuration;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Properties;
using GH1x00Configurator.Tests.Gps;
using GH1x00Configurator.Tests.Maps;
using GH1x00Configurator.Tests.Shared;
using Xunit;

namespace GH1x00Configurator.Tests.Start
{
    /// <summary>
    /// The main window as Program.Main starts it: its pages, its edit commands, its PIN check, what
    /// closing saves and minimising to the tray.
    /// </summary>
    [Collection("MainWindow")]
    public class MainWindowTests : IDisposable
    {
        // Building controls installs a Windows Forms context on the test thread; later tests of
        // background work must not post to it.
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(context);
        }

        private static T Field<T>(string name)
        {
            // Reads a private instance field by name; a wrong name gives a null FieldInfo and so a
            // NullReferenceException.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainWindow.Form);
        }

        private static Control Shown
        {
            get { return Field<SplitContainer>("mainSplitContainer").Panel2.Controls[0]; }
        }

        [Fact]
        public void EachPageShowsItsViewAndEditCommandsReachTheFocusedBox()
        {
            CommonConfig.Instance.ShowAdvancedConfigurationWarning = false;
            Field<ToolStripButton>("smsToolStripButton").PerformClick();
            Assert.IsType<SmsCommands>(Shown);
            Field<ToolStripButton>("configurationStripButton").PerformClick();
            Assert.IsType<ConfigurationUserControl>(Shown);

            TextBox box = new TextBox();
            Shown.Controls.Add(box);
            box.Text = "tracker";
            box.SelectAll();
            // Focus can fail until the window is active, so it is retried until the box really
            // holds it.
            Assert.True(MainWindow.WaitFor(() => box.Focus() && box.Focused));
            Field<ToolStripMenuItem>("cutToolStripMenuItem").PerformClick();
            // Cut moves the selected text to the clipboard and paste puts it back, which shows
            // that both commands reach the focused box.
            Assert.Equal("", box.Text);
            Field<ToolStripMenuItem>("pasteToolStripMenuItem").PerformClick();
            Assert.Equal("tracker", box.Text);
            // The added box is removed so later tests see the page unchanged.
            Shown.Controls.Remove(box);

            Field<ToolStripButton>("mapsToolStripButton").PerformClick();
            // The maps page is the container holding both the map and the track log.
            Assert.Same(Field<SplitContainer>("mapAndTrackLogContainer"), Shown);
        }

        [Fact]
        public void AListedProfileIsEditedAlsoWhenNoneIsCurrent()
        {
            ConfigManager manager = ConfigManager.Instance;
            Profile profile = manager.CreateProfile("edit-" + Guid.NewGuid().ToString("N"), "", "1.0", "", "");
            try
            {
                ListView profiles = Field<ListView>("profilesListView");
                // Only the new profile's item ends up selected, since the double-click handler
                // works on the selection.
                profiles.SelectedItems.Clear();
                profiles.Items.Cast<ListViewItem>().Single(item => item.Text == profile.Name).Selected = true;
                // As after a connected tracker's registration was declined.
                manager.ReleaseCurrentProfile();
                // The double click opens the profile for editing; Cancel answers it.
                using (MainFormFixture.Answer("Cancel"))
                {
                    typeof(MainForm).GetMethod("profilesListView_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(MainWindow.Form, new object[] { profiles, EventArgs.Empty });
                }
                // Editing a listed profile does not make it current.
                Assert.Null(manager.CurrentProfile);
            }
            finally
            {
                manager.RemoveProfile(profile);
            }
        }

        [Fact]
        public void CancellingTheDevicePinOfALockedTrackerEndsThePinCheckAsCancelled()
        {
            using (TrackerStandIn standIn = new TrackerStandIn("--locked --sim pin"))
            using (MainFormFixture.Answer("Cancel"))
            {
                Assert.True(standIn.Connect());
                // The check returns true after the cancel, and the connection survives it.
                Assert.True(MainWindow.Form.CheckPinStatus());
                Assert.True(GH1x00Configurator.GPS.GpsSerialPort.Instance.IsConnected);
            }
        }

        [Fact]
        public void ToolStripsKeepTheirRowAndButtonsInAWideWindow()
        {
            System.Drawing.Size size = MainWindow.Form.Size;
            MainWindow.Form.Width = 1250;
            try
            {
                // The condition never holds, so this just lets layout run for the whole timeout.
                MainWindow.WaitFor(() => false, 200);
                ToolStrip sms = Field<ToolStrip>("smsToolStrip");
                // The top panel must reach at least the navigation strip's bottom edge, so no
                // strip is cut off.
                Assert.True(Field<ToolStripContainer>("toolStripContainer").TopToolStripPanel.Height >= Field<ToolStrip>("navigationToolStrip").Bottom);
                Assert.Contains(Field<ToolStripButton>("smsShowAllOnMapToolStripButton"), sms.Items.Cast<ToolStripItem>());
                // The SMS strip keeps its show-on-map button and at least three buttons' width.
                Assert.True(sms.Width >= 3 * sms.ImageScalingSize.Width);
            }
            finally
            {
                MainWindow.Form.Size = size;
            }
        }

        [Fact]
        public void ClosingSavesTheLayoutTheNextStartReads()
        {
            MainWindow.Form.Size = new System.Drawing.Size(900, 700);
            Field<SplitContainer>("mainSplitContainer").SplitterDistance = 333;
            // Calls the private closing handler directly with a user close, so the layout is saved
            // while the shared window stays open.
            typeof(MainForm).GetMethod("MainForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(MainWindow.Form, new object[] { MainWindow.Form, new FormClosingEventArgs(CloseReason.UserClosing, false) });

            // A new Settings instance reads the stored values, so these checks see what the next
            // start would.
            Settings saved = new Settings();
            Assert.Equal(333, saved.MainSplitterDistance);
            Assert.Equal(900, saved.MainFormWidth);
        }

        [Fact]
        public void MinimisedToTheTrayAndRestored()
        {
            MainForm form = MainWindow.Form;
            AppConfig.Default.MinimizeToTrayAfterStart = true;
            try
            {
                // What the window sends itself at start when MinimizeToTrayAfterStart is set.
                User32Imports.SendMessage(form.Handle, 0x0112, new IntPtr(0xF020), IntPtr.Zero);
                // The minimise arrives as a window message, so the test waits for the tray state
                // rather than checking at once.
                Assert.True(MainWindow.WaitFor(() => form.IsMinimizedToTray));
                Assert.False(form.Visible);
                // Restoring shows the window again and clears the tray state.
                form.RestoreFromTray();
                Assert.True(form.Visible);
                Assert.False(form.IsMinimizedToTray);
            }
            finally
            {
                // Reset in finally so a failing assert does not leave the window minimising at
                // later starts.
                AppConfig.Default.MinimizeToTrayAfterStart = false;
            }
        }
    }
}
