/*
 * Checks the rules of pieces used at start: which UI cultures are offered, file-extension
 * registration, the help file lookup and map setting defaults. Each test builds its own files or
 * registry keys and removes or restores them in a finally block. The culture test loads a copy of
 * the program assembly from a temporary folder so only the satellite folders made there are seen.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using GH1x00Configurator.Common.GUI.Help;
using GH1x00Configurator.Mapping;
using Jalterex.Localization;
using Microsoft.Win32;
using Xunit;

namespace GH1x00Configurator.Tests.Start
{
    /// <summary>
    /// Rules of the parts Program.Main and the main window pass through at start.
    /// </summary>
    public class StartPartsTests
    {
        [Fact]
        public void CulturesAreEnglishPlusThoseWithASatelliteAssembly()
        {
            // A unique folder keeps parallel or repeated runs from sharing culture folders.
            string folder = Path.Combine(Path.GetTempPath(), "gh-cultures-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "lt"));
            Directory.CreateDirectory(Path.Combine(folder, "de"));
            // "de" and "data" get no resources file, so a bare subfolder must not count as a
            // culture.
            Directory.CreateDirectory(Path.Combine(folder, "data"));
            try
            {
                Assembly program = typeof(AppConfig).Assembly;
                string copy = Path.Combine(folder, Path.GetFileName(program.Location));
                File.Copy(program.Location, copy);
                // An empty file is enough; only the presence of a file with the resources name is
                // checked.
                File.WriteAllText(Path.Combine(folder, "lt", program.GetName().Name + ".resources.dll"), "");

                // LoadFile on the copy makes the collection look for satellites beside the copy,
                // not beside the test build.
                LocalizedCultureCollection cultures = new LocalizedCultureCollection(Assembly.LoadFile(copy));

                // English comes first although it has no satellite folder, followed by "lt".
                Assert.Equal(new[] { "en", "lt" }, new[] { cultures[0].Name, cultures[1].Name });
                Assert.Equal(2, cultures.Count);
                Assert.DoesNotContain(new CultureInfo("de"), cultures);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AnExtensionIsAssociatedOnlyOnceRegistered()
        {
            const string extension = "ghtest";
            // The associator is expected to write this ProductName-based type key as well as the
            // extension key, so both are removed below.
            string fileType = System.Windows.Forms.Application.ProductName + "." + extension;
            try
            {
                // The extension must start unregistered for the true result later to mean
                // anything.
                Assert.False(FileAssociator.IsExtensionAssociated(extension));
                // The executable path does not need to exist for the association to be recorded.
                FileAssociator.AddFileExtensionAssociation(extension, "test file", "/opt/gh/GH1x00Configurator.exe");
                Assert.True(FileAssociator.IsExtensionAssociated(extension));
            }
            finally
            {
                // Passing false means a missing key raises no error, so cleanup also works if
                // registration failed.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\." + extension, false);
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\" + fileType, false);
            }
        }

        [Fact]
        public void AMissingHelpFileLeavesF1WithoutAFile()
        {
            LocalizedHelpProvider provider = new LocalizedHelpProvider();
            provider.HelpFile = "EN_help.chm";
            // With no such file present, HelpNamespace stays null, so F1 opens no file.
            Assert.Null(provider.HelpNamespace);
        }

        [Fact]
        public void MapOpacitiesDefaultAndSaveAfterOnlyBeingRead()
        {
            CustomMappingSettingsProvider provider = new CustomMappingSettingsProvider();
            provider.Initialize(null, null);
            string path = Path.Combine(provider.GetAppSettingsPath(), provider.GetAppSettingsFilename());
            Directory.CreateDirectory(provider.GetAppSettingsPath());
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            // Removing the file forces both opacities to come from their defaults.
            File.Delete(path);
            try
            {
                MapConfig config = new MapConfig();
                Assert.Equal(0.5f, config.MapLineOpacity);
                Assert.Equal(0.3f, config.SelectionShapeLineOpacity);
                // Saving after only reading must not throw.
                config.Save();
            }
            finally
            {
                // With no earlier file, the one just saved is left in place.
                if (saved != null)
                    File.WriteAllText(path, saved);
            }
        }
    }
}
