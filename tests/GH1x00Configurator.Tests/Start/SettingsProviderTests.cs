/*
 * Checks that application settings survive being reloaded through fresh instances, as after a
 * restart, and that a bad file falls back to defaults. Settings and CommonConfig write to one
 * shared file, so each test saves, builds new instances to read back, then saves fixed values
 * again so later runs start from known contents. The last test swaps in a non-XML file and puts
 * the earlier contents back afterwards.
 */
using System.IO;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Properties;
using Xunit;

namespace GH1x00Configurator.Tests.Start
{
    /// <summary>
    /// The settings the main window restores at start come back through a new instance, as after
    /// a restart; unset and null values read as their defaults.
    /// </summary>
    public class SettingsProviderTests
    {
        [Fact]
        public void SettingsSurviveARestartAndClassesSharingTheFileKeepTheirValues()
        {
            Settings settings = new Settings();
            CommonConfig common = new CommonConfig();
            settings.MainSplitterDistance = 321;
            settings.MainFormLocation = new System.Drawing.Point(12, 34);
            settings.Save();
            // A second class saving to the same file, from values read before the first save.
            common.TimeOffset = 5.5;
            common.Save();

            // A fresh instance rereads the file, so these asserts see only what was persisted.
            Settings restarted = new Settings();
            Assert.Equal(321, restarted.MainSplitterDistance);
            Assert.Equal(new System.Drawing.Point(12, 34), restarted.MainFormLocation);
            Assert.Equal(5.5, new CommonConfig().TimeOffset);

            // Overwrites the test's numbers so the shared file is not left holding them.
            settings.MainSplitterDistance = 300;
            settings.MainFormLocation = System.Drawing.Point.Empty;
            settings.Save();
            common.TimeOffset = 0;
            common.Save();
        }

        [Fact]
        public void NullAndXmlValuesSurviveARestart()
        {
            AppConfig config = new AppConfig();
            // A null string must read back as null, not as an empty string.
            config.ActiveProfileName = null;
            // The dictionary entry is written as XML; reading MoveSmsTocomputer back as true shows
            // the second constructor argument survived.
            config.ModemItemConfigs[352000000000001L] = new ModemItemConfig(352000000000001L, true);
            config.Save();

            AppConfig restarted = new AppConfig();
            Assert.Null(restarted.ActiveProfileName);
            Assert.True(restarted.ModemItemConfigs[352000000000001L].MoveSmsTocomputer);

            // Saving a null collection keeps the test entry out of the file for later runs.
            config.ModemItemConfigs = null;
            config.Save();
        }

        [Fact]
        public void AnUnreadableFileGivesTheDefaults()
        {
            CustomSettingsProvider provider = new CustomSettingsProvider();
            // Initialize must run before SettingsFilePath is read.
            provider.Initialize(null, null);
            string path = provider.SettingsFilePath;
            // Null marks that no file existed, so the finally block deletes rather than restores.
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            try
            {
                File.WriteAllText(path, "not xml");
                // Reading "not xml" must not throw; the width then comes back as its default of
                // 800.
                Assert.Equal(800, new Settings().MainFormWidth);
            }
            finally
            {
                if (saved != null)
                    File.WriteAllText(path, saved);
                else
                    File.Delete(path);
            }
        }
    }
}
