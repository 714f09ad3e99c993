/*
 * Drives the profile store through ConfigManager.Instance and the profile forms, the way the main
 * window does, and checks events, lookups, persistence and id allocation. Every profile a test
 * creates gets a random name prefix for that test instance. Dispose removes exactly the profiles
 * carrying it, so runs that share the singleton store and the profile file leave nothing behind.
 * Forms are shown modelessly and driven by filling their text boxes and clicking their buttons.
 * Where a click opens a modal dialog, WhenShown queues the answer on a UI timer before the click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.GUI;
using Xunit;

namespace GH1x00Configurator.Tests.Config
{
    /// <summary>
    /// Profiles as the main form's list, its edit (double-click / Enter) and the Profiles window use them.
    /// Each test removes the profiles it made.
    /// </summary>
    public sealed class ProfileTests : IDisposable
    {
        /// <summary>
        /// A shared singleton, so every event subscription a test makes is removed in a finally
        /// block; otherwise later tests would count events from earlier ones.
        /// </summary>
        private readonly ConfigManager manager = ConfigManager.Instance;
        /// <summary>
        /// "test-" plus the first 8 of the 32 hex digits of a new Guid and a dash, e.g.
        /// "test-1a2b3c4d-". xUnit creates a new instance per test, so each test has its own
        /// prefix.
        /// </summary>
        private readonly string prefix = "test-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "-";

        public void Dispose()
        {
            // Released first so that none of the profiles about to be removed is left as the
            // current one.
            manager.ReleaseCurrentProfile();
            // ToList takes all matches before any removal, so RemoveProfile never changes the
            // sequence being walked.
            foreach (Profile profile in Profiles.Instance.Where(p => p.Name.StartsWith(prefix)).ToList())
            {
                manager.RemoveProfile(profile);
            }
        }

        /// <summary>
        /// Runs the action on the first visible form that matches, from a timer of the UI thread (so it
        /// also runs inside a modal dialog's loop).
        /// </summary>
        internal static void WhenShown(Func<Form, bool> match, Action<Form> action)
        {
            // Polls every 100 ms. A WinForms Timer ticks on the thread that pumps messages, which
            // is why it still fires while ShowDialog runs its own loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    // Disposed before the action, so the action runs only once even if it opens
                    // another dialog and keeps the loop busy.
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
        }

        private static void Fill(Form form, string name, string imei)
        {
            // Relies on control order: the first TextBox takes the name and the second the IMEI.
            TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
            boxes[0].Text = name;
            boxes[1].Text = imei;
            // Clicking OK runs the form's own accept path, which sets DialogResult and applies the
            // values.
            form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
        }

        private static Button Button(Form form, string text)
        {
            // Matches by prefix, so "Create" also finds a label that starts with it. First throws
            // if no button matches.
            return form.Controls.OfType<Button>().First(b => b.Text.StartsWith(text));
        }

        [Fact]
        public void SelectingAProfileMakesItAndItsActiveConfigurationCurrent()
        {
            Profile first = manager.CreateProfile(prefix + "a", "", "1.0", "", "");
            Profile second = manager.CreateProfile(prefix + "b", "", "1.0", "", "");
            manager.SetProfileByName(first.Name);
            int changes = 0;
            EventHandler counter = delegate { changes++; };
            manager.CurrentProfileChanged += counter;
            try
            {
                // Selecting the same profile twice must raise CurrentProfileChanged only once, so
                // the second call changes nothing when the profile is already current.
                manager.SetProfileByName(second.Name);
                manager.SetProfileByName(second.Name);
                Assert.Same(second, manager.CurrentProfile);
                Assert.Equal(1, changes);
                // GetConfiguration(-1) gives the current profile's active configuration, here the
                // entry at ActiveConfigurationNum.
                Assert.Same(second.Configurations[manager.ActiveConfigurationNum], manager.GetConfiguration(-1));

                manager.SetProfileByName(null);
                Assert.Null(manager.CurrentProfile);
                // Without a profile the SMS commands still find their texts.
                Assert.Equal("FIX", manager.GetConfiguration(-1).FindByType(ConfigMessageType.SMS)
                    .Single(m => m.FormatedCode == "RQST4").Params[0].Value);
            }
            finally
            {
                manager.CurrentProfileChanged -= counter;
            }
        }

        [Fact]
        public void EditedProfileIsRenamedAndKeptAcrossARestart()
        {
            Profile profile = manager.CreateProfile(prefix + "old", "352848020000091", "1.0", "", "");
            // Sets a value deep inside configuration 2 so the round trip through the file can be
            // checked after the reload.
            profile.Configurations[2].FindFirstByTypeAndNumber(ConfigMessageType.GeoFence, 1).Params[1].Value = "Home";
            List<ProfileChangedEventArgs> renamed = new List<ProfileChangedEventArgs>();
            EventHandler<ProfileChangedEventArgs> handler = delegate(object sender, ProfileChangedEventArgs e) { renamed.Add(e); };
            manager.ProfileRenamed += handler;
            try
            {
                // The form edits a clone. The assertions below show that the manager applies the
                // result to the stored profile.
                using (ProfileForm form = new ProfileForm((Profile)profile.Clone()))
                {
                    form.Show();
                    // Keeps the IMEI and changes only the name, so the edit is a rename.
                    Fill(form, prefix + "new", profile.Imei);
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
            }
            finally
            {
                manager.ProfileRenamed -= handler;
            }
            // The event's Params is an object array whose first element is a profile still
            // carrying the old name.
            Assert.Equal(prefix + "old", ((Profile)((object[])renamed.Single().Params)[0]).Name);
            Assert.Equal(prefix + "new", profile.Name);

            // A new program run reads the profiles from their file.
            manager.SaveAll();
            // Clearing the private static instance field makes the next Profiles.Instance load
            // from the saved file, as at program start.
            typeof(Profiles).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Profile read = Profiles.Instance.FindByImei("352848020000091");
            Assert.Equal(profile.Id, read.Id);
            Assert.Equal(prefix + "new", read.Name);
            Assert.Equal("Home", read.Configurations[2].FindFirstByTypeAndNumber(ConfigMessageType.GeoFence, 1).Params[1].Value);
        }

        [Fact]
        public void ProfilesWindowCreatesRenamesAndDeletes()
        {
            List<string> events = new List<string>();
            // Records, at the moment of removal, whether a current profile is still set.
            EventHandler<ProfileChangedEventArgs> removed = delegate { events.Add("removed " + (manager.CurrentProfile == null)); };
            manager.ProfileRemoved += removed;
            try
            {
                using (ManageProfilesForm window = new ManageProfilesForm())
                {
                    window.Show();
                    // Queued before the click because the click does not return until the modal
                    // ProfileForm closes. The timer fills and confirms the form from inside that
                    // dialog's loop.
                    WhenShown(f => f is ProfileForm, f => Fill(f, prefix + "made", "352848020000092"));
                    Button(window, "Create").PerformClick();
                    Profile made = Profiles.Instance.FindByImei("352848020000092");
                    Assert.Equal(prefix + "made", made.Name);
                    manager.SetProfileByName(made.Name);

                    // The new profile is selected in the list, so Edit and Delete act on it.
                    WhenShown(f => f is ProfileForm, f => Fill(f, prefix + "renamed", made.Imei));
                    Button(window, "Edit").PerformClick();
                    Assert.Equal(prefix + "renamed", Profiles.Instance.FindById(made.Id).Name);

                    // The delete confirmation is found by its type name and answered Yes by
                    // setting DialogResult, which closes it.
                    WhenShown(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
                    Button(window, "Delete").PerformClick();
                    Assert.Null(Profiles.Instance.FindById(made.Id));
                    // The list view must no longer show any item with this test's prefix.
                    Assert.Equal(0, window.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Count(i => i.Text.StartsWith(prefix)));
                }
            }
            finally
            {
                manager.ProfileRemoved -= removed;
            }
            // The current profile is released before ProfileRemoved, as the main form's list expects.
            Assert.Equal(new[] { "removed True" }, events);
        }

        [Fact]
        public void ProfilesAreFoundByImeiAndNameButNotByNothing()
        {
            Profile profile = manager.CreateProfile(prefix + "x", "352848020000093", "1.0", "", "");
            // This second profile has an empty IMEI, which makes the empty-string lookup
            // meaningful: an empty or null IMEI must match nothing rather than this profile.
            manager.CreateProfile(prefix + "y", "", "1.0", "", "");
            Assert.Same(profile, Profiles.Instance.FindByImei("352848020000093"));
            Assert.Same(profile, Profiles.Instance.FindByName(prefix + "x"));
            Assert.Null(Profiles.Instance.FindByImei(""));
            Assert.Null(Profiles.Instance.FindByImei(null));
            Assert.Null(Profiles.Instance.FindByName(null));
            // A clone compares equal to its source.
            Assert.True(profile.Equals(profile.Clone()));
        }

        [Fact]
        public void ARemovedProfilesIdIsNotGivenAgain()
        {
            Profile removed = manager.CreateProfile(prefix + "old", "", "1.0", "", "");
            manager.RemoveProfile(removed);
            // Its stored track logs still carry the id.
            Assert.NotEqual(removed.Id, manager.CreateProfile(prefix + "new", "", "1.0", "", "").Id);
        }
    }
}
