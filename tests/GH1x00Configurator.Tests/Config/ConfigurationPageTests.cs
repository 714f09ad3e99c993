/*
 * Each test creates a fresh profile, makes it current with configuration 0 active, and hosts a
 * ConfigurationUserControl on a shown form. Dispose closes the form, resets the active number and
 * removes the profile, since ConfigManager.Instance is shared between tests. Tests that need a
 * device connect a TrackerStandIn and check a round trip: act on the page, clear or alter the
 * profile's value, read back and compare.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.Configuration;
using GH1x00Configurator.GPS;
using GH1x00Configurator.Tests.Gps;
using Xunit;

namespace GH1x00Configurator.Tests.Config
{
    /// <summary>
    /// The Configuration page as the main form drives it (read, send, send changes, reset, files), on a
    /// profile of its own, with the tracker stand-in where the tracker is needed.
    /// </summary>
    public sealed class ConfigurationPageTests : IDisposable
    {
        private readonly ConfigManager manager = ConfigManager.Instance;
        private readonly Profile profile;
        private readonly Form form = new Form();
        private readonly ConfigurationUserControl page = new ConfigurationUserControl();

        public ConfigurationPageTests()
        {
            // The GUID suffix gives each run a profile name of its own.
            profile = manager.CreateProfile("test-" + Guid.NewGuid().ToString("N"), "", "1.0", "", "");
            manager.SetProfileByName(profile.Name);
            manager.ActiveConfigurationNum = 0;
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            form.Show();
            page.BuildConfigControls();
        }

        public void Dispose()
        {
            form.Dispose();
            manager.ActiveConfigurationNum = 0;
            manager.RemoveProfile(profile);
        }

        private ConfigMessage General(int configuration)
        {
            return manager.GetConfiguration(configuration).FindFirstByType(ConfigMessageType.GeneralSettings);
        }

        private ConfigMessage Zone(int configuration, int number)
        {
            return manager.GetConfiguration(configuration).FindFirstByTypeAndNumber(ConfigMessageType.GeoFence, number);
        }

        /// <summary>
        /// The page's box of the message's parameter.
        /// </summary>
        private TextBox Box(ConfigMessage message, int param)
        {
            // The page holds one FlowLayoutPanel of GroupBoxes, each tagged with its
            // ConfigMessage. Within a group, each TextBox is named by its parameter index, for
            // example "4" for Params[4]. Single throws, failing the test, if the layout differs.
            GroupBox group = page.Controls.OfType<FlowLayoutPanel>().Single().Controls.Cast<GroupBox>().Single(g => g.Tag == message);
            return group.Controls.OfType<TextBox>().Single(box => box.Name == param.ToString());
        }

        [Fact]
        public void ReadingShowsTheTrackersConfigurationAsUnchanged()
        {
            using (TrackerStandIn tracker = new TrackerStandIn())
            {
                Assert.True(tracker.Connect());
                // Both the value and the Changed flag are altered first, so the test can see the
                // read overwrite them.
                General(0).Params[4].Value = "0000";
                General(0).Changed = true;

                Assert.True(page.ReadConfiguration());
                Assert.Equal("5678", General(0).Params[4].Value);
                Assert.Equal("5678", Box(General(0), 4).Text);
                // After the read, the values match the tracker, so no configuration may report
                // changes.
                Assert.False(manager.Configurations.Any(configuration => configuration.HasChanges));
            }
            // Once the tracker is disposed, reading must return false rather than throw.
            Assert.False(page.ReadConfiguration());
        }

        [Fact]
        public void TypedValueIsSentWithTheChanges()
        {
            using (TrackerStandIn tracker = new TrackerStandIn())
            {
                Assert.True(tracker.Connect());
                page.ReadConfiguration();
                Box(General(0), 0).Text = "+37060000001";

                // The text was typed only into the box, so SendChanges must take it from there,
                // send it and clear Changed.
                page.SendChanges();
                Assert.False(General(0).Changed);

                // Blanking the profile value proves that the value read next comes from the
                // tracker.
                General(0).Params[0].Value = "";
                page.ReadConfiguration();
                Assert.Equal("+37060000001", General(0).Params[0].Value);
            }
        }

        [Fact]
        public void SendAllSendsUnchangedMessagesToo()
        {
            using (TrackerStandIn tracker = new TrackerStandIn())
            {
                Assert.True(tracker.Connect());
                page.ReadConfiguration();
                // Setting the value in the profile leaves the message unmarked, so it reaches the
                // tracker only if SendConfigurations sends unchanged messages too.
                Zone(3, 2).Params[1].Value = "Garage";

                page.SendConfigurations();

                Zone(3, 2).Params[1].Value = "";
                page.ReadConfiguration();
                Assert.Equal("Garage", Zone(3, 2).Params[1].Value);
            }
        }

        [Fact]
        public void ResetPutsTheDefaultsIntoTheProfileAndTheTracker()
        {
            using (TrackerStandIn tracker = new TrackerStandIn())
            {
                Assert.True(tracker.Connect());
                page.ReadConfiguration();
                Assert.Equal("5678", General(0).Params[4].Value);

                // After the reset, the tracker's 5678 is gone from the profile, and the message is
                // not marked changed.
                page.ResetConfigurations(null);
                Assert.Equal("", General(0).Params[4].Value);
                Assert.False(General(0).Changed);

                // Altering the profile first shows that the empty value read next came from the
                // tracker.
                General(0).Params[4].Value = "x";
                page.ReadConfiguration();
                Assert.Equal("", General(0).Params[4].Value);
            }
        }

        [Fact]
        public void FilesCarryTheActiveOrAllConfigurationsAndLoadAsChanges()
        {
            string single = Path.GetTempFileName();
            string all = Path.GetTempFileName();
            try
            {
                Box(General(0), 0).Text = "+37060000002";
                Zone(3, 4).Params[5].Value = "25";
                page.SaveConfiguration(single);
                page.SaveAllConfigurations(all);
                // Clearing the changes and overwriting both values lets the loads prove they
                // restore the saved values.
                manager.Configurations.ToList().ForEach(configuration => configuration.ClearChanges());
                General(0).Params[0].Value = "";
                Zone(3, 4).Params[5].Value = "10";

                page.LoadConfiguration(single);
                Assert.Equal("+37060000002", Box(General(0), 0).Text);
                // Only the message edited before saving comes back marked as changed in
                // configuration 0.
                Assert.Equal(new[] { General(0) }, manager.GetConfiguration(0).ChangedMessages);

                page.LoadAllConfigurations(all);
                Assert.Equal("25", Zone(3, 4).Params[5].Value);
                Assert.Equal(new[] { Zone(3, 4) }, manager.GetConfiguration(3).ChangedMessages);
            }
            finally
            {
                File.Delete(single);
                File.Delete(all);
            }
        }

        [Fact]
        public void OnlyTypedValuesAreTakenFromThePage()
        {
            // The geofence window changes a zone while the page still shows the old value.
            Zone(0, 1).Params[1].Value = "Office";
            Box(General(0), 2).Text = "120";

            // Only boxes the user edited may be copied, or the page's old zone name would replace
            // the newer one.
            page.GetConfigurationFromGroups();

            Assert.Equal("Office", Zone(0, 1).Params[1].Value);
            Assert.False(Zone(0, 1).Changed);
            Assert.Equal("120", General(0).Params[2].Value);
            Assert.True(General(0).Changed);
        }

        [Fact]
        public void ChoosingAnAlternativeConfigurationKeepsTheEditsAndShowsIt()
        {
            int raised = 0;
            EventHandler counter = delegate { raised++; };
            manager.ActiveConfigurationNumberChanged += counter;
            try
            {
                Box(General(0), 0).Text = "+37060000003";
                // The page's only ComboBox inside a Panel picks the active configuration, and
                // index 2 selects configuration 2.
                page.Controls.OfType<Panel>().SelectMany(panel => panel.Controls.OfType<ComboBox>()).Single().SelectedIndex = 2;
            }
            finally
            {
                manager.ActiveConfigurationNumberChanged -= counter;
            }
            // The switch must raise the event exactly once and keep the phone typed for
            // configuration 0 in the profile.
            Assert.Equal(1, raised);
            Assert.Equal(2, manager.ActiveConfigurationNum);
            Assert.Equal("+37060000003", General(0).Params[0].Value);
            // The boxes now show configuration 2, whose phone is still empty.
            Assert.Equal("", Box(General(2), 0).Text);
        }

        [Fact]
        public void SendingWithoutATrackerEndsWithAnError()
        {
            // Disconnecting first ensures no port is open, whatever earlier tests left connected.
            GpsSerialPort.Instance.Disconnect();
            using (SplashSendForm splash = new SplashSendForm(manager.GetConfiguration(0), null, null, null))
            {
                splash.ShowDialog();
                // Sending without a tracker must end the dialog with Error set.
                Assert.NotNull(splash.Error);
            }
        }
    }
}
