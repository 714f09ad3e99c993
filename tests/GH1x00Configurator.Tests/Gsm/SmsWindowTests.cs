/*
 * Drives the SMS features of the shared main window with a ModemStandIn connected the way the
 * program connects a modem. Each test changes global state (the popup setting, the current
 * profile, the filter or the modem connection) and puts it back in a finally block or in Dispose.
 * This matters because every test in the MainWindow collection shares the one form. Private
 * controls and handlers are reached through MainFormFixture.Get and Call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.GSM;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Tests.Maps;
using GH1x00Configurator.Tests.Shared;
using Xunit;

namespace GH1x00Configurator.Tests.Gsm
{
    /// <summary>
    /// The SMS jobs of the run's main window with the modem stand-in connected as the program
    /// connects it.
    /// </summary>
    [Collection("MainWindow")]
    public sealed class SmsWindowTests : IClassFixture<MainFormFixture>, IDisposable
    {
        private readonly MainForm form;
        /// <summary>
        /// Read before any test changes it, so Dispose can restore the popup setting.
        /// </summary>
        private readonly SmsEventType popups = AppConfig.Default.AutomaticallyPopupSmsEvents;

        public SmsWindowTests(MainFormFixture main)
        {
            form = main.Form;
            MainFormFixture.UseUiContext();
        }

        public void Dispose()
        {
            AppConfig.Default.AutomaticallyPopupSmsEvents = popups;
            // Hidden so that a popup left open by one test is not seen by the next.
            form.PopupForm.Hide();
            // The SMS page opens on its commands again, and the map shows.
            form.ShowSms("SMS.Commands");
            ((ToolStripButton)MainFormFixture.Get(form, "mapsToolStripButton")).PerformClick();
        }

        [Fact]
        public void ArrivalsAreListedOnceAndAnAlarmPopsUpWithItsDetails()
        {
            // Only alarms pop up, so the plain text that arrives first must not open the popup.
            AppConfig.Default.AutomaticallyPopupSmsEvents = SmsEventType.Alarm;
            // The inbox last read without a modem; the messages arrive while the map shows.
            form.ShowSms("SMS.Inbox");
            ((ToolStripButton)MainFormFixture.Get(form, "mapsToolStripButton")).PerformClick();
            using (ModemStandIn modem = new ModemStandIn())
            {
                Assert.True(MainFormFixture.ConnectModem(modem));
                try
                {
                    // A fresh text, so the count below finds only this run's message among what
                    // the inbox already holds.
                    string hello = "Hello " + Guid.NewGuid().ToString("N");
                    modem.Receive("+37061234567", hello);
                    modem.Receive("+37061234567", "ALARM! Id:GH1201 Imei:356895031234567 Time:2012/01/05 10:00:00 Fix:54.687157,25.279652 Sat:7 Bat_Lvl:80");
                    Assert.True(MainWindow.WaitFor(() => form.PopupForm.Visible));
                    // Waits out the full second so that any repeated handling of the arrivals
                    // lands before the inbox is counted.
                    MainWindow.WaitFor(() => false, 1000);

                    form.ShowSms("SMS.Inbox");
                    DataGridView grid = (DataGridView)MainFormFixture.Get(form.SmsInbox, "dataGridView");
                    // Exactly one row shows the text: the arrival is not listed twice.
                    Assert.Equal(1, grid.Rows.Cast<DataGridViewRow>().Count(row => hello.Equals(row.Cells["messageTextColumn"].Value)));
                    Panel shown = (Panel)MainFormFixture.Get(form.PopupForm, "panel");
                    // The popup holds a single panel, for the alarm; the plain text added none.
                    Assert.IsType<AlarmPopupPanel>(Assert.Single(shown.Controls.Cast<Control>()));

                    // With a later alarm queued, marking all but the shown (first) one keeps that one.
                    BindingSource alarms = (BindingSource)MainFormFixture.Get(form.PopupForm, "_bindingSource");
                    object first = alarms[0];
                    form.PopupForm.AddResponse(SmsResponseParser.ParseResponse(new SmsMessage(SmsPduTests.DeliverPdu("+37061234567",
                        "ALARM! Id:GH1201 Imei:356895031234567 Time:2012/01/05 10:05:00 Bat_Lvl:79"))));
                    // Makes the first alarm current before the link is clicked.
                    alarms.MoveFirst();
                    MainFormFixture.Call(form.PopupForm, "markAllButThisLinkLabel_LinkClicked", null, null);
                    Assert.Same(first, Assert.Single(alarms.Cast<object>()));
                }
                finally
                {
                    // Disconnects even when an assertion fails, so later tests do not find a modem
                    // connected.
                    ConnHandler.ModemConnHandler.Disconnect();
                }
            }
        }

        [Fact]
        public void AResponseOfAKnownTrackerWithNoCurrentProfileShowsAllTrackers()
        {
            ConfigManager manager = ConfigManager.Instance;
            // A 15-digit IMEI: eight fixed digits plus a random seven-digit number, so it does not
            // match a profile from another run.
            string imei = "35689503" + new Random().Next(1000000, 9999999);
            Profile profile = manager.CreateProfile("sms-" + Guid.NewGuid().ToString("N"), imei, "1.5", "+37060000005", "");
            object commands = MainFormFixture.Get(form, "smsCommands");
            ComboBox filter = (ComboBox)MainFormFixture.Get(commands, "filterComboBox");
            try
            {
                // With no current profile and the filter on index 1, the received fix of a known
                // tracker must switch the filter back to index 0.
                manager.ReleaseCurrentProfile();
                filter.SelectedIndex = 1;
                SmsMessage fix = new SmsMessage(SmsPduTests.DeliverPdu("+37060000005", "FIX! Id:GH1201 Imei:" + imei + " Time:2012/01/05 10:00:00 Fix:54.68,25.28 Sat:7"));
                MainFormFixture.Call(commands, "interpreteReceivedSms", fix, true);
                Assert.Equal(0, filter.SelectedIndex);
            }
            finally
            {
                // Restores the filter and removes the profile even when the assertion fails.
                filter.SelectedIndex = 0;
                manager.RemoveProfile(profile);
            }
        }

        [Fact]
        public void TheRecipientIsTheCurrentProfilesPhoneAlsoAfterAnEdit()
        {
            ConfigManager manager = ConfigManager.Instance;
            Profile profile = manager.CreateProfile("sms-" + Guid.NewGuid().ToString("N"), "", "1.5", "+37060000003", "");
            try
            {
                manager.SetProfileByName(profile.Name);
                TextBox recipient = (TextBox)MainFormFixture.Get(MainFormFixture.Get(MainFormFixture.Get(form, "smsCommands"), "sendSmsPanel"), "recipientTextBox");
                // Choosing the profile fills the recipient box with its phone number.
                Assert.Equal("+37060000003", recipient.Text);

                // Only the phone number changes, and the box follows it without the profile being
                // chosen again.
                manager.ChangeProfile(profile, profile.Imei, profile.Version, profile.Name, "+37060000004", "");
                Assert.Equal("+37060000004", recipient.Text);
            }
            finally
            {
                // Leaves no current profile behind before removing it.
                manager.ReleaseCurrentProfile();
                manager.RemoveProfile(profile);
            }
        }
    }
}
