using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.TrackLog;
using GH1x00Configurator.DataStorage;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using GH1x00Configurator.Tests.Shared;
using Xunit;

namespace GH1x00Configurator.Tests.Maps
{
    /// <summary>
    /// The map jobs of the main window, on the MapPoint stand-in.
    /// </summary>
    [Collection("MainWindow")]
    public sealed class MapJobsTests : IDisposable, IClassFixture<MainFormFixture>
    {
        private readonly MainFormFixture main;
        /// <summary>
        /// Set only by StoreTrack; null means there is nothing to clean up.
        /// </summary>
        private Profile profile;
        /// <summary>
        /// Id of the stored log, deleted before the profile that owns it.
        /// </summary>
        private int log;

        public MapJobsTests(MainFormFixture main)
        {
            this.main = main;
            MainFormFixture.UseUiContext();
            MapManager.Default.Clear();
        }

        public void Dispose()
        {
            if (profile != null)
            {
                StorageAccess.GetLogStorage().DeleteLog(log);
                ConfigManager.Instance.ReleaseCurrentProfile();
                ConfigManager.Instance.RemoveProfile(profile);
            }
        }

        /// <summary>
        /// A current profile with one stored track of three points at noon today.
        /// </summary>
        private void StoreTrack()
        {
            // The suffix runs from 1000 to 9998, giving a 15-digit number that rarely repeats
            // between runs.
            profile = ConfigManager.Instance.CreateProfile("maps-" + Guid.NewGuid().ToString("N"), "35284802000" + new Random().Next(1000, 9999), "1.5", "+37060000001", "");
            DataTable points = TrackLogConverter.CreateTrackLogTable();
            for (int i = 0; i < 3; i++)
            {
                DataRow row = points.NewRow();
                // Points one minute apart from noon today, each 0.01 further north and east:
                // 54.68/25.27, 54.69/25.28, 54.70/25.29.
                row["Date"] = DateTime.Today.AddHours(12).AddMinutes(i);
                row["Lat"] = 54.68 + i * 0.01;
                row["Long"] = 25.27 + i * 0.01;
                points.Rows.Add(row);
            }
            // Profile ids are reused, and logs of an earlier profile with this id may be stored.
            ILogStorage logs = StorageAccess.GetLogStorage();
            foreach (DataRow stored in logs.ReadLogList().Select("ProfileId = " + profile.Id))
                logs.DeleteLog(Convert.ToInt32(stored["LogId"]));
            // SaveLog returns the new log's id, kept for Dispose.
            log = logs.SaveLog("track", profile.Id, points, DateTime.UtcNow);
            // The track-log pane, once open, lists only the logs it saved itself.
            if (LogsForm.Instance != null)
                ((LogBindingSource)MainFormFixture.Get(LogsForm.Instance, "_internalLogBindingSource")).RefreshList(profile.Id);
            // The profile becomes current only after the log is stored, and RenewTrackList then
            // rebuilds the main window's track list with it.
            ConfigManager.Instance.SetProfileByName(profile.Name);
            main.Form.RenewTrackList();
        }

        [Fact]
        public void TheMapsPageListsAndShowsTheMapPointMap()
        {
            ListView maps = (ListView)MainFormFixture.Get(main.Form, "mapsListView");
            Assert.Equal("MapPoint", maps.Items[0].Text);
            // The only available map is active, and its control is hosted in the map panel.
            Assert.Equal("MapPoint", MapPanel.Default.ActiveMapId);
            Assert.True(MapPanel.Default.MapAvailable);
            Assert.True(MapPanel.Default.Contains(main.MapControl));

            // Asking for a map that is not available leaves the active map unchanged.
            MapPanel.Default.SetActiveMap("VirtualEarth");
            Assert.Equal("MapPoint", MapPanel.Default.ActiveMapId);
        }

        [Fact]
        public void ShowDrawsTheProfilesTracksOfTheDateRange()
        {
            StoreTrack();
            ((Button)MainFormFixture.Get(MapPanel.Default.MapControlPanel, "showButton")).PerformClick();

            // Three pins are the three stored points, and the Show button being enabled again
            // marks the drawing as done; one shape is drawn with them.
            Assert.True(MainWindow.WaitFor(() => main.Pushpins == 3 && MapPanel.Default.MapControlPanel.ShowButtonEnabled));
            Assert.Equal(1, main.Shapes);
        }

        [Fact]
        public void SelectingAStoredTrackEnablesShowAndShowDrawsIt()
        {
            StoreTrack();
            DataGridView grid = (DataGridView)MainFormFixture.Get(main.Form, "logGrid");
            Button show = (Button)MainFormFixture.Get(main.Form, "showTrackFromListViewButton");
            // With nothing selected the button is off; selecting the row of the stored log turns
            // it on.
            grid.ClearSelection();
            Assert.False(show.Enabled);

            grid.Rows[0].Selected = true;
            Assert.True(show.Enabled);
            show.PerformClick();
            Assert.True(MainWindow.WaitFor(() => main.Pushpins == 3 && show.Enabled));
        }

        [Fact]
        public void ADrawingCancelledBeforeItRunsEndsCancelledAndItsIdIsFreeAgain()
        {
            PushpinCollection pins = new PushpinCollection();
            pins.Add(new Pushpin("p", new Mapping.Point(54, 25)));
            Guid task = Guid.NewGuid();
            System.Collections.Generic.List<bool> ends = new System.Collections.Generic.List<bool>();
            AddPushpinCollectionCompletedEventHandler done = (sender, e) => ends.Add(e.Cancelled);
            main.Map.AddPushpinCollectionCompleted += done;
            try
            {
                // The worker waits for the map's lock while its task is cancelled, twice.
                lock (main.Map)
                {
                    // Inside the lock, the request is queued and then cancelled twice before its
                    // worker can start.
                    main.Map.AddPushpinCollectionAsync(pins, false, false, task);
                    main.Map.CancelAsync(task);
                    main.Map.CancelAsync(task);
                }
                // The same id is accepted again once the cancelled run has freed it, and this
                // second run completes normally.
                main.Map.AddPushpinCollectionAsync(pins, false, false, task);
                Assert.True(MainWindow.WaitFor(() => ends.Count == 2));
                // Keeps waiting after both ends so that a stray third completion, such as one from
                // the second cancel, would show up in the list.
                MainWindow.WaitFor(() => false, 300);
                // Order matters: the cancelled run reports first, then the rerun reports
                // completed.
                Assert.Equal(new[] { true, false }, ends);
            }
            finally
            {
                // The map is shared with other tests, so the handler must come off even when an
                // assert fails.
                main.Map.AddPushpinCollectionCompleted -= done;
            }
        }

        [Fact]
        public void ClearRemovesPinsAndCirclesButRedrawsShownZones()
        {
            // Enables the first zone and moves it; with ShowGeoFenceZones set, clearing the map
            // redraws it.
            ConfigManager.Instance.ActiveConfiguration.FindFirstByType(Common.Messages.ConfigMessageType.GeoFence).Params[0].Value = "1";
            ConfigManager.Instance.ActiveConfiguration.FindFirstByType(Common.Messages.ConfigMessageType.GeoFence).Params[2].Value = "54.7";
            MapConfig.Default.ShowGeoFenceZones = true;
            main.Map.AddPushpin(new Pushpin("p", new Mapping.Point(54, 25)), false, 0, false, false);
            MapManager.Default.DrawCircle(54, 25, 1, 0, false);

            MainFormFixture.Call(main.Form, "mapClearToolStripButton_Click", null, EventArgs.Empty);
            Assert.Equal(0, main.Pushpins);
            // The pin and the ad-hoc circle are gone; the one shape left is the redrawn zone.
            Assert.Equal(1, main.Shapes);

            MapConfig.Default.ShowGeoFenceZones = false;
            MainFormFixture.Call(main.Form, "mapClearToolStripButton_Click", null, EventArgs.Empty);
            Assert.Equal(0, main.Shapes);
            // Switches the zone off again so later tests see it disabled.
            ConfigManager.Instance.ActiveConfiguration.FindFirstByType(Common.Messages.ConfigMessageType.GeoFence).Params[0].Value = "0";
        }

        [Fact]
        public void TheZonesBoxShowsTheEnabledZonesAndIsRemembered()
        {
            Common.Messages.ConfigMessages zones = ConfigManager.Instance.ActiveConfiguration.FindByType(Common.Messages.ConfigMessageType.GeoFence);
            zones[1].Params[0].Value = "1";
            zones[1].Params[2].Value = "54.7";
            zones[1].Params[3].Value = "25.3";
            CheckBox box = (CheckBox)MainFormFixture.Get(MapPanel.Default.MapControlPanel, "showGeoFencesCheckBox");
            // Unticking first makes the following tick a real change that fires the box's handler.
            box.Checked = false;

            box.Checked = true;
            Assert.True(MapConfig.Default.ShowGeoFenceZones);
            // StaticCircles is keyed by zone number, so only zone 1 appears.
            Assert.Equal(new[] { 1 }, MapManager.Default.StaticCircles.Keys);
            Assert.Equal(1, main.Shapes);

            box.Checked = false;
            Assert.False(MapConfig.Default.ShowGeoFenceZones);
            Assert.Equal(0, main.Shapes);
            zones[1].Params[0].Value = "0";
        }

        [Fact]
        public void PrintWritesTheDrawnMapAndNothingWithoutAMap()
        {
            // The printout lands at this fixed path, so it is deleted first to tell a new print
            // from an old one.
            File.Delete(MapPointPrintFile);
            MainFormFixture.Call(main.Form, "printMapToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.True(File.Exists(MapPointPrintFile));

            File.Delete(MapPointPrintFile);
            object panel = MainFormFixture.Get(main.Form, "mapPanel");
            // Blanks the private active-map id so that no map is active, the state in which
            // printing must write nothing.
            typeof(MapPanel).GetField("activeMapId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(panel, "");
            try
            {
                MainFormFixture.Call(main.Form, "printMapToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.False(File.Exists(MapPointPrintFile));
            }
            finally
            {
                // Restores the map in finally so other tests keep a working map.
                MapPanel.Default.SetActiveMap("MapPoint");
            }
        }

        private static string MapPointPrintFile
        {
            get { return Path.Combine(Path.GetTempPath(), "MapPointPrintOut.png"); }
        }

        [Fact]
        public void ShowLocationPinsTheTypedPlaceAndRefusesAWrongOne()
        {
            ShowLocation window = ShowLocation.Default;
            TextBox latitude = (TextBox)MainFormFixture.Get(window, "latitudeTextBox");
            TextBox longitude = (TextBox)MainFormFixture.Get(window, "longitudeTextBox");
            Button show = (Button)MainFormFixture.Get(window, "showButton");
            ErrorProvider errors = (ErrorProvider)MainFormFixture.Get(window, "errorProvider");
            window.Show(main.Form);
            try
            {
                // 91 is beyond the latitude range, so the entry is refused, with an error on the
                // latitude box and no pin.
                latitude.Text = "91";
                longitude.Text = "25.28";
                show.PerformClick();
                Assert.Equal(0, main.Pushpins);
                Assert.NotEmpty(errors.GetError(latitude));

                // A valid latitude clears the error and places one pin.
                latitude.Text = "54.6872";
                show.PerformClick();
                Assert.Equal(1, main.Pushpins);
                Assert.Empty(errors.GetError(latitude));
            }
            finally
            {
                window.Hide();
            }
            // After the window is hidden, the map view stays centred on the typed place, checked
            // to six decimals.
            object centre = MainFormFixture.Get(main.StandIn, "Location");
            Assert.Equal(54.6872, (double)MainFormFixture.Get(centre, "Latitude"), 6);
            Assert.Equal(25.28, (double)MainFormFixture.Get(centre, "Longitude"), 6);
        }

        [Fact]
        public void TheMapViewIsRestoredAtTheNextStart()
        {
            MapManager.Default.DrawCircle(48.85, 2.35, 5, 0, true);
            // Closing saves the current view, which a new map instance reads when it is built.
            main.Map.Closing();

            // A second instance of the same map type, built with its parameterless constructor,
            // stands for the next start.
            IMap next = (IMap)Activator.CreateInstance(main.Map.GetType());
            object nextMap = MainFormFixture.Get(next.MapControl.Controls[0], "ActiveMap");
            object view = MainFormFixture.Get(main.StandIn, "Location");
            object restored = MainFormFixture.Get(nextMap, "Location");
            // Latitude and longitude need only match to four decimals, altitude to six.
            Assert.Equal((double)MainFormFixture.Get(view, "Latitude"), (double)MainFormFixture.Get(restored, "Latitude"), 4);
            Assert.Equal((double)MainFormFixture.Get(view, "Longitude"), (double)MainFormFixture.Get(restored, "Longitude"), 4);
            Assert.Equal((double)MainFormFixture.Get(main.StandIn, "Altitude"), (double)MainFormFixture.Get(nextMap, "Altitude"), 6);
        }
    }
}
