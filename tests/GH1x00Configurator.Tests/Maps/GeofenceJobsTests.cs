using System;
using System.Linq;
using System.Windows.Forms;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.Common.MessageMapping;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using GH1x00Configurator.Tests.Gps;
using GH1x00Configurator.Tests.Gsm;
using GH1x00Configurator.Tests.Shared;
using Xunit;

namespace GH1x00Configurator.Tests.Maps
{
    /// <summary>
    /// The geofence window as the main window's Geofencing button opens it: zones of alternative
    /// configuration 1 of a current profile.
    /// </summary>
    [Collection("MainWindow")]
    public sealed class GeofenceJobsTests : IDisposable, IClassFixture<MainFormFixture>
    {
        private readonly MainFormFixture main;
        private readonly Profile profile;
        /// <summary>
        /// The window is a shared instance; Dispose only hides it.
        /// </summary>
        private readonly GeofenceForm form = GeofenceForm.Instance;

        public GeofenceJobsTests(MainFormFixture main)
        {
            this.main = main;
            MainFormFixture.UseUiContext();
            // Clearing the map first lets shape counts start from zero in every test.
            MapManager.Default.Clear();
            // The suffix runs from 1000 to 9998, so the number is always 15 digits and clashes
            // with profiles of earlier runs are unlikely.
            profile = ConfigManager.Instance.CreateProfile("geo-" + Guid.NewGuid().ToString("N"), "35284802100" + new Random().Next(1000, 9999), "1.5", "+37060000002", "");
            ConfigManager.Instance.SetProfileByName(profile.Name);
            // Must come before the zone edits below, since Zone and Parameters read whichever
            // configuration is active.
            ConfigManager.Instance.ActiveConfigurationNum = 1;
            // Params 2 and 3 hold a zone's latitude and longitude, 1 its name, 0 its enabled flag
            // and 4 its radius, as the tests below assert.
            Zone(0).Params[2].Value = "54.68";
            Zone(0).Params[3].Value = "25.28";
            Zone(1).Params[1].Value = "Office";
        }

        public void Dispose()
        {
            form.Hide();
            // Reset so later tests start on configuration 0; the profile is released before it is
            // removed.
            ConfigManager.Instance.ActiveConfigurationNum = 0;
            ConfigManager.Instance.ReleaseCurrentProfile();
            ConfigManager.Instance.RemoveProfile(profile);
        }

        private static ConfigMessage Zone(int number)
        {
            // Zone numbers start at 0, while the window shows zone 0 as "1 / 5".
            return ConfigManager.Instance.ActiveConfiguration.FindFirstByTypeAndNumber(ConfigMessageType.GeoFence, number);
        }

        private static ConfigMessage Parameters
        {
            get { return ConfigManager.Instance.ActiveConfiguration.FindFirstByType(ConfigMessageType.GeoFenceParameters); }
        }

        private object ItemsPanel
        {
            get { return MainFormFixture.Get(form, "_geoItemsPanel"); }
        }

        private Button PanelButton(string name)
        {
            return (Button)MainFormFixture.Get(ItemsPanel, name);
        }

        /// <summary>
        /// Geofencing on, the window shown on the first zone.
        /// </summary>
        private void Open()
        {
            // Params[0] of the parameters message switches geofencing as a whole; at "1" the
            // window opens on the items panel, not the start panel.
            Parameters.Params[0].Value = "1";
            form.Show();
            // The condition is never true, so this only pumps messages for the whole timeout while
            // the window lays itself out.
            MainWindow.WaitFor(() => false, 50);
        }

        [Fact]
        public void WithGeofencingOffTheStartPanelTurnsItOn()
        {
            Parameters.Params[0].Value = "0";
            form.Show();
            object startPanel = MainFormFixture.Get(form, "_geoStartPanel");
            Assert.Contains(startPanel, form.Controls.Cast<object>());

            // Invokes the link's private handler by reflection, doing what a click does; the items
            // panel must then have replaced the start panel.
            MainFormFixture.Call(startPanel, "enableGeofencingLinkLabel_LinkClicked", null, null);
            Assert.Contains(ItemsPanel, form.Controls.Cast<object>());
            Assert.Equal("1", Parameters.Params[0].Value);
            Assert.True(Parameters.Changed);
        }

        [Fact]
        public void ZonesAreSteppedThroughEnabledAndRenamed()
        {
            Open();
            ToolStripItem position = (ToolStripItem)MainFormFixture.Get(form, "positionToolStripStatusLabel");
            Assert.Equal("1 / 5", position.Text);

            // The enable button toggles Params[0]: the first press sets "1" and draws the zone's
            // circle, and the second takes the circle off while the zone stays marked changed.
            PanelButton("enableButton").PerformClick();
            Assert.Equal("1", Zone(0).Params[0].Value);
            Assert.Equal(1, main.Shapes);
            ((TextBox)MainFormFixture.Get(ItemsPanel, "zoneNameTextBox")).Text = "Home";
            // Typing a name writes straight through to Params[1], with no save or focus change
            // needed.
            Assert.Equal("Home", Zone(0).Params[1].Value);
            PanelButton("enableButton").PerformClick();
            Assert.Equal(0, main.Shapes);
            Assert.True(Zone(0).Changed);

            ((ToolStripItem)MainFormFixture.Get(form, "nextZoneStatusStripButton")).PerformClick();
            // Next moves to zone 1, whose name was set in the constructor, so the box shows it.
            Assert.Equal("2 / 5", position.Text);
            Assert.Equal("Office", ((TextBox)MainFormFixture.Get(ItemsPanel, "zoneNameTextBox")).Text);
        }

        [Fact]
        public void AZonePickedOnTheMapGetsItsCentreAndACappedRadius()
        {
            Zone(0).Params[0].Value = "1";
            Open();
            // Entering map selection swaps the main window's control panel for the Done panel.
            PanelButton("selectOnMapButton").PerformClick();
            Assert.Equal(ControlPanelType.DonePanel, MapPanel.Default.ActiveControlPanelType);

            // A drag from the map's centre sets the zone's centre at the press point and its
            // radius from the distance to the release point, 10 pixels to the right.
            int x = main.MapControl.Width / 2, y = main.MapControl.Height / 2;
            double[] centre = main.LocationAt(x, y);
            double[] edge = main.LocationAt(x + 10, y);
            main.Drag(x, y, x + 10, y);
            // Coordinates are stored as invariant-culture text, so they are parsed the same way
            // and compared to five decimals.
            Assert.Equal(centre[0], double.Parse(Zone(0).Params[2].Value, System.Globalization.CultureInfo.InvariantCulture), 5);
            Assert.Equal(centre[1], double.Parse(Zone(0).Params[3].Value, System.Globalization.CultureInfo.InvariantCulture), 5);
            double radius = Jalterex.Gps.GpsUtil.Distance(centre[1], centre[0], edge[1], edge[0]);
            // The stored radius is the measured distance times 100, rounded: a distance of 0.347
            // is stored as "35".
            Assert.Equal(Math.Round(radius * 100), double.Parse(Zone(0).Params[4].Value), 0);

            MainFormFixture.Call(main.StandIn, "GoTo", MainFormFixture.Call(main.StandIn, "GetLocation", 54.68, 25.28, 3000.0));
            main.Drag(x, y, x + 300, y);
            Assert.Equal("65535", Zone(0).Params[4].Value);

            // A second press of the same button leaves selection mode and brings back the default
            // control panel.
            PanelButton("selectOnMapButton").PerformClick();
            Assert.Equal(ControlPanelType.Default, MapPanel.Default.ActiveControlPanelType);
            Assert.False(MapManager.Default.CircleSelectionMode);
        }

        [Fact]
        public void TheBoxAboveTheMapSwitchesPickingOffAndOn()
        {
            Zone(0).Params[0].Value = "1";
            Open();
            PanelButton("selectOnMapButton").PerformClick();
            CheckBox box = (CheckBox)MainFormFixture.Get(MapPanel.Default.DonePanel, "enableOperationCheckBox");
            try
            {
                // OnClick is protected, so it is called by reflection; the first click unticks the
                // box and stops picking, and the second ticks it and resumes.
                MainFormFixture.Call(box, "OnClick", EventArgs.Empty);
                Assert.False(MapManager.Default.CircleSelectionMode);
                MainFormFixture.Call(box, "OnClick", EventArgs.Empty);
                Assert.True(MapManager.Default.CircleSelectionMode);
            }
            finally
            {
                // The main window stays on the map after a switch until Done.
                MapPanel.Default.DonePanel.Done();
                PanelButton("selectOnMapButton").PerformClick();
            }
        }

        /// <summary>
        /// The window's two saves: the panel's button, and the window's own handler.
        /// </summary>
        private Action[] Saves
        {
            get
            {
                // A new array on every read; both entries must give the same outcome, so the tests
                // run each in turn.
                return new Action[]
                {
                    () => PanelButton("saveSettingsButton").PerformClick(),
                    () => MainFormFixture.Call(form, "saveStatusStripButton_Click", null, EventArgs.Empty)
                };
            }
        }

        [Fact]
        public void ChangedZonesGoToTheTrackerByCable()
        {
            Open();
            PanelButton("enableButton").PerformClick();
            // A tracker that stops answering: each save fails and keeps the changes.
            foreach (Action save in Saves)
            {
                using (TrackerStandIn gone = new TrackerStandIn())
                {
                    Assert.True(gone.Connect());
                    ((System.Diagnostics.Process)MainFormFixture.Get(gone, "socat")).Kill();
                    // Gives the killed process time to end before the save starts.
                    System.Threading.Thread.Sleep(200);
                    // Supplies Yes and OK as answers to the dialogs the save raises.
                    using (MainFormFixture.Answer("Yes", "OK"))
                    {
                        save();
                    }
                }
                // A failed save must leave the changed messages marked changed so they can be sent
                // again.
                Assert.NotEmpty(ConfigManager.Instance.ActiveConfiguration.ChangedMessages);
            }
            using (TrackerStandIn tracker = new TrackerStandIn())
            {
                Assert.True(tracker.Connect());
                using (MainFormFixture.Answer("Yes", "OK"))
                {
                    // The successful save goes through the panel's button; after it, no message is
                    // left marked changed.
                    PanelButton("saveSettingsButton").PerformClick();
                }

                Assert.Empty(ConfigManager.Instance.ActiveConfiguration.ChangedMessages);
                ConfigMessages onTracker = GpsSerialPort.Instance.ReadConfiguration(1);
                ConfigMessage zone = onTracker.FindFirstByTypeAndNumber(ConfigMessageType.GeoFence, 0);
                // Zone 0 arrives enabled by the button, with no name and the constructor's
                // coordinates.
                Assert.Equal(new[] { "1", "", "54.68", "25.28" }, zone.Params.Take(4).Select(p => p.Value));
            }
        }

        [Fact]
        public void ChangedZonesGoBySmsWhenOnlyTheModemIsConnected()
        {
            // A modem that refuses to send: each save fails and keeps the changes.
            using (ModemStandIn refusing = new ModemStandIn("--send-error 38"))
            {
                // Only the modem is connected, so the save goes by text message to the phone
                // number given to the profile.
                Assert.True(MainFormFixture.ConnectModem(refusing));
                try
                {
                    Open();
                    PanelButton("enableButton").PerformClick();
                    foreach (Action save in Saves)
                    {
                        using (MainFormFixture.Answer("Yes", "OK"))
                        {
                            save();
                        }
                        Assert.NotEmpty(ConfigManager.Instance.ActiveConfiguration.ChangedMessages);
                    }
                }
                finally
                {
                    // Disconnecting in finally keeps a failed assert from leaving the modem
                    // connected for the next block or test.
                    ConnHandler.ModemConnHandler.Disconnect();
                }
            }
            using (ModemStandIn modem = new ModemStandIn())
            {
                Assert.True(MainFormFixture.ConnectModem(modem));
                try
                {
                    using (MainFormFixture.Answer("Yes", "OK"))
                    {
                        PanelButton("saveSettingsButton").PerformClick();
                    }

                    Assert.True(MainWindow.WaitFor(() => modem.Sent().Length == 1));
                    // Zone 0 of the configuration goes out as GEO1, with its enabled flag, empty
                    // name and seeded coordinates at the front of the text.
                    Assert.Contains("+37060000002\tGEO1:1,,54.68,25.28,100,10", modem.Sent());
                    Assert.Empty(ConfigManager.Instance.ActiveConfiguration.ChangedMessages);
                }
                finally
                {
                    ConnHandler.ModemConnHandler.Disconnect();
                }
            }
        }

        [Fact]
        public void ZoneSizesAreMetresInTheWindowTenMetreUnitsInTheMessageAndKilometresOnTheMap()
        {
            // The view of zone 0 converts between metres and the message's ten-metre units.
            GeoMessageView view = MessageViewFactory.GeofenceViewList[0];
            view.Radius = 1234.5;
            view.FenceThickness = 4;
            // 1234.5 m is 123.45 units and is stored as "123"; a 4 m thickness is 0.4 units and is
            // stored as "0".
            Assert.Equal(new[] { "123", "0" }, new[] { Zone(0).Params[4].Value, Zone(0).Params[5].Value });
            // Reading back multiplies the stored units by 10, so 123 gives 1230 m, not the 1234.5
            // that was set.
            Assert.Equal(1230, view.Radius);

            // The static circle (units / 100) and the window's circle (metres / 1000) are one size.
            Zone(0).Params[0].Value = "1";
            // Draws the static circles of enabled zones, here only zone 0; opening the window then
            // adds its own circle for the current zone.
            main.Form.ShowAllGeoFences(false);
            Open();
            object[] circles = (object[])MainFormFixture.Call(main.StandIn, "ShapeList");
            Assert.Equal(2, circles.Length);
            // Both widths equal twice the radius in kilometres: 123 units / 100 = 1.23 and 1230 m
            // / 1000 = 1.23, doubled to 2.46.
            Assert.All(circles, circle => Assert.Equal(2.46, (double)MainFormFixture.Get(circle, "Width"), 6));
        }
    }
}
