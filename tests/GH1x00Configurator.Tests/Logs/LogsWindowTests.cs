/*
 * Drives the track-log pane of the shared main window against a TrackerStandIn, through the pane's
 * own menu items and buttons. LogsWindow is the class fixture: it makes a profile of its own
 * current, selects it in the main window's profile list, opens the pane and waits until it is
 * visible. It removes the profile afterwards. The tests read private fields and call private
 * methods with Member, press items with Click, and wait for background reads and saves with Pump,
 * which keeps the message loop running so their results can arrive. Tests that break the store
 * file or the tracker connection restore it before they end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.Common.TrackLog;
using GH1x00Configurator.Common.TrackLog.Data;
using GH1x00Configurator.DataStorage;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Tests.Gps;
using GH1x00Configurator.Tests.Gsm;
using GH1x00Configurator.Tests.Maps;
using GH1x00Configurator.Tests.Shared;
using Xunit;

namespace GH1x00Configurator.Tests.Logs
{
    /// <summary>
    /// The run's main window (Shared.MainWindow) with its track-log pane shown, on a profile of its own.
    /// </summary>
    public sealed class LogsWindow : IDisposable
    {
        public LogsWindow()
        {
            // Set before the window is touched, so background work started while the pane opens
            // reports back through the UI's message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Main = MainWindow.Form;
            Profile = ConfigManager.Instance.CreateProfile("logs-" + Guid.NewGuid().ToString("N"), "", "1.0", "", "");
            ConfigManager.Instance.SetProfileByName(Profile.Name);
            ListView profiles = (ListView)LogsWindowTests.Member(Main, "profilesListView");
            // Single fails unless exactly one list item has the new profile's name.
            profiles.Items.Cast<ListViewItem>().Single(item => item.Text == Profile.Name).Selected = true;
            // Invoked with no arguments, as Member always passes a null argument list.
            LogsWindowTests.Member(Main, "EnsureTrackLogFormVisible", true);
            Assert.True(LogsWindowTests.Pump(() => LogsForm.Instance != null && LogsForm.Instance.Visible));
        }

        public MainForm Main { get; private set; }

        public Profile Profile { get; private set; }

        public void Dispose()
        {
            // Removes the fixture's profile once all tests of the class are done.
            ConfigManager.Instance.RemoveProfile(Profile);
        }
    }

    /// <summary>
    /// The jobs of the track-log pane, through its own menu items and buttons (file dialogs left out).
    /// </summary>
    [Collection("MainWindow")]
    public sealed class LogsWindowTests : IClassFixture<LogsWindow>
    {
        /// <summary>
        /// Finds private and public instance members; static members are left out.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly LogsWindow window;

        public LogsWindowTests(LogsWindow window)
        {
            // Background work (AsyncOperation) must come back through the UI's message loop, not
            // through the test runner's context.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            this.window = window;
        }

        private static LogsForm Logs
        {
            get { return LogsForm.Instance; }
        }

        private static DataGridView Grid
        {
            get { return (DataGridView)Member(Logs, "dataGridView"); }
        }

        private static object Lists
        {
            get { return Member(Logs, "_listControler"); }
        }

        /// <summary>
        /// A field's value, or the result of a method when call is set.
        /// </summary>
        internal static object Member(object target, string name, bool call = false)
        {
            Type type = target.GetType();
            // Walks up the base types until one declares the name, because a private member of a
            // base type is not found when searching from the derived type. A name that no type
            // declares ends in an exception once the walk goes past object.
            while (type.GetField(name, Any) == null && type.GetMethod(name, Any) == null && type.GetProperty(name, Any) == null)
                type = type.BaseType;
            if (call)
                return type.GetMethod(name, Any).Invoke(target, null);
            // A field is preferred over a property of the same name.
            return type.GetField(name, Any) != null ? type.GetField(name, Any).GetValue(target) : type.GetProperty(name, Any).GetValue(target, null);
        }

        internal static bool Pump(Func<bool> condition)
        {
            // DoEvents runs before each check, so posts from background work are handled while the
            // test waits. It gives up after 10 seconds and returns whether the condition held.
            return ModemStandIn.WaitFor(() => { Application.DoEvents(); return condition(); }, 10000);
        }

        private static void Click(string item)
        {
            ((ToolStripItem)Member(Logs, item)).PerformClick();
        }

        private static void ReadFromTracker(string item, int points)
        {
            Click(item);
            // The read is done when the grid is bound and no reader task id is left; Guid.Empty
            // means no read is running.
            Assert.True(Pump(() => Grid.DataSource != null && (Guid)Member(Logs, "_serialPortReaderTaskId") == Guid.Empty));
            Assert.Equal(points, Grid.Rows.Count);
        }

        [Fact]
        public void ReadPointsFillTheGridAndTheCsvColumnsFollowTheShownLog()
        {
            using (TrackerStandIn tracker = new TrackerStandIn())
            {
                Assert.True(tracker.Connect());
                ReadFromTracker("eventPointsToolStripMenuItem1", 40);
                // Points read from the tracker mark the lists as a real-time source.
                Assert.Equal(TrackLogSource.RealTime, Member(Lists, "TrackLogSource"));
                List<string> csv = (List<string>)Member(Logs, "headerCsvFile");
                // The event points carry IO ids 1 and 2, the periodical ones none.
                Assert.Equal(2, csv.Count(column => column == "ExtraData"));
                ReadFromTracker("periodicalPointsToolStripMenuItem1", 120);
                // The header is rebuilt for the shown log, so the column does not linger once the
                // event points are replaced.
                Assert.DoesNotContain("ExtraData", (List<string>)Member(Logs, "headerCsvFile"));
            }
        }

        [Fact]
        public void TheCurrentProfileIsRemovedWhileAnotherIsListedBeforeIt()
        {
            // The fixture's profile is listed first, this one after it.
            Profile second = ConfigManager.Instance.CreateProfile("logs-" + Guid.NewGuid().ToString("N"), "", "1.0", "", "");
            try
            {
                // Made current first, so the removal takes the path for removing the current
                // profile.
                ConfigManager.Instance.SetProfileByName(second.Name);
                ConfigManager.Instance.RemoveProfile(second);
                Assert.Null(Profiles.Instance.FindById(second.Id));
                ListView profiles = (ListView)Member(window.Main, "profilesListView");
                Assert.DoesNotContain(profiles.Items.Cast<ListViewItem>(), item => item.Text == second.Name);
            }
            finally
            {
                // The fixture's profile is made current again, as later tests read and save under
                // it.
                ConfigManager.Instance.SetProfileByName(window.Profile.Name);
            }
        }

        [Fact]
        public void AnErrorFromTheTrackerUnlocksTheWindow()
        {
            using (TrackerStandIn tracker = new TrackerStandIn())
            {
                Assert.True(tracker.Connect());
                // The tracker goes away while the program still counts it as connected.
                ((System.Diagnostics.Process)Member(tracker, "socat")).Kill();
                // Gives the process time to end before the read is started.
                Thread.Sleep(200);
                ToolStrip strip = (ToolStrip)Member(Logs, "gridToolStrip");
                using (MainFormFixture.Answer("OK"))
                {
                    Click("alarmPointsToolStripMenuItem1");
                    // The toolbar is locked while the read runs and must be unlocked again after
                    // the error box is answered.
                    Assert.False(strip.Enabled);
                    Assert.True(Pump(() => strip.Enabled));
                }
                // The failed read leaves no data bound and no reader task recorded.
                Assert.Null(Grid.DataSource);
                Assert.Equal(Guid.Empty, Member(Logs, "_serialPortReaderTaskId"));
            }
        }

        [Fact]
        public void ClearingAllPointsEmptiesTheTrackersLogs()
        {
            using (TrackerStandIn tracker = new TrackerStandIn())
            using (MainFormFixture.Answer("Yes", "OK"))
            {
                Assert.True(tracker.Connect());
                Click("clearAllPointsToolStripMenuItem");
                // Reading zero event points after the clear shows the tracker's log is empty.
                ReadFromTracker("eventPointsToolStripMenuItem1", 0);
            }
        }

        [Fact]
        public void SavedPointsAreListedAndDisplayedFromTheStore()
        {
            using (TrackerStandIn tracker = new TrackerStandIn())
            {
                Assert.True(tracker.Connect());
                ReadFromTracker("eventPointsToolStripMenuItem1", 40);
            }
            // The store's file cannot be written: the save fails and can be tried again.
            string file = Path.Combine(StorageAccess.DataDirectory, "Storage.xml");
            // Kept so the file can be put back; null when no store file existed yet.
            byte[] content = File.Exists(file) ? File.ReadAllBytes(file) : null;
            File.Delete(file);
            // A directory with the file's name makes every write to the store file fail.
            Directory.CreateDirectory(file);
            try
            {
                using (MainFormFixture.Answer("OK"))
                {
                    Click("saveToolStripButton1");
                }
            }
            finally
            {
                // The directory is removed before the content is restored; when there was no file
                // before, none is written.
                Directory.Delete(file);
                if (content != null)
                    File.WriteAllBytes(file, content);
            }
            // After the failed save, the grid and the save button are enabled again, so the save
            // can be retried.
            Assert.True(Grid.Enabled);
            Assert.True(((ToolStripItem)Member(Logs, "saveToolStripButton1")).Enabled);

            using (MainFormFixture.Answer("OK"))
            {
                Click("saveToolStripButton1");
            }
            // The second save selected the new log in the pane's list, and its id is read from
            // there.
            int logId = (int)Member(Member(Logs, "_internalLogBindingSource"), "SelectedLogId");
            DataRow stored = StorageAccess.GetLogStorage().ReadLogList().Rows.Find(logId);
            Assert.Equal(window.Profile.Id, Convert.ToInt32(stored["ProfileId"]));
            Assert.Equal(40, Convert.ToInt32(stored["Locations"]));

            // Loads the saved log back from the store; when done, the source switches to LogFile.
            Logs.DisplayLogEntries(logId);
            Assert.True(Pump(() => Grid.DataSource != null && TrackLogSource.LogFile.Equals(Member(Lists, "TrackLogSource"))));
            Assert.Equal(40, Grid.Rows.Count);
        }

        [Fact]
        public void AFailedReadOfAStoredLogHidesTheLoadingPanel()
        {
            ILogStorage storage = StorageAccess.GetLogStorage();
            // A two-point log saved for the fixture's profile, so it appears in the pane's list
            // after the refresh.
            int logId = storage.SaveLog("gone", window.Profile.Id, LogStorageTests.Points(2), DateTime.UtcNow);
            ((LogBindingSource)Member(Logs, "_internalLogBindingSource")).RefreshList(window.Profile.Id);
            // Deleted behind the list's back, so reading it fails.
            storage.DeleteLog(logId);
            Panel loading = (Panel)Member(Logs, "loadPanel");
            using (MainFormFixture.Answer("OK"))
            {
                Logs.DisplayLogEntries(logId);
                // The loading panel shows as soon as the read starts and must be hidden again when
                // the read fails.
                Assert.True(loading.Visible);
                Assert.True(Pump(() => !loading.Visible));
            }
            // The grid is usable again after the failure.
            Assert.True(Grid.Enabled);
        }

        [Fact]
        public void AnOpenedFileIsFilteredByDistanceInLocalTimeAndShownOnTheMap()
        {
            string file = Path.Combine(Path.GetTempPath(), "gh-log-" + Guid.NewGuid().ToString("N") + ".xml");
            TrackLogWriter writer = new TrackLogWriter();
            TrackLogHeader header = new TrackLogHeader("", DateTime.UtcNow, new DateTime(2024, 5, 1, 10, 0, 0), new DateTime(2024, 5, 1, 10, 4, 0), 5);
            // The same five points the store tests use, written through the writer's asynchronous
            // path into a temporary file.
            TrackLogFileTests.Write(writer, () => writer.WriteTrackLogAsync(header, new BindingSource(LogStorageTests.Points(5), ""),
                item => TrackLogConverter.DataRowToLogEntry(((DataRowView)item).Row), file, Guid.NewGuid()));
            try
            {
                ((TrackLogReader)Member(Logs, "_trackFileReader")).ReadAsync(file, Guid.NewGuid());
                // The read runs in the background; the grid fills when its result comes back
                // through the message loop.
                Assert.True(Pump(() => Grid.DataSource != null && Grid.Rows.Count == 5));
            }
            finally
            {
                File.Delete(file);
            }

            ToolStripCheckBox localTime = (ToolStripCheckBox)Member(Logs, "localTimeToolStripCheckBox");
            // Unchecked, the date column binds to the stored UTC Date; checked, it binds to
            // LocalDate.
            localTime.Checked = false;
            Assert.Equal("Date", Grid.Columns["EntryDate"].DataPropertyName);
            localTime.Checked = true;
            Assert.Equal("LocalDate", Grid.Columns["EntryDate"].DataPropertyName);

            // Points are about 556 m apart: a 1 km minimum keeps every other one.
            ((ToolStripNumericUpDown)Member(Logs, "minDistNumericUpDown")).Value = 1000;
            ((ToolStripButton)Member(Logs, "applyFilterToolStripButton")).PerformClick();
            // Points 0, 2 and 4 stay: point 1 lies 556 m after point 0, and point 2 about 1112 m
            // after it, which passes the 1000 m minimum.
            Assert.Equal(3, Grid.Rows.Count);
            ((ToolStripButton)Member(Logs, "resetFilterToolStripButton")).PerformClick();
            // Resetting the filter brings back all five points.
            Assert.Equal(5, Grid.Rows.Count);

            Click("showOnMapToolStripMenuItem");
            // The map is busy right after the click and must become free once the points are
            // drawn.
            Assert.True((bool)Member(Lists, "IsMapBusy"));
            Assert.True(Pump(() => !(bool)Member(Lists, "IsMapBusy")));
        }
    }
}
