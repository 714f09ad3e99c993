/*
 * Saves a map line width through MapConfig and checks that a fresh MapConfig reads it back, then
 * writes 2 so the stored value does not stay at the test's 7.
 */
using System;
using System.IO;
using GH1x00Configurator.Mapping;
using Xunit;

namespace GH1x00Configurator.Tests
{
    public class MapConfigTests
    {
        [Fact]
        public void MapSettingsSurviveANewInstance()
        {
            CustomMappingSettingsProvider provider = new CustomMappingSettingsProvider();
            provider.Initialize(null, null);
            // The provider is initialised only to learn the settings folder, which is created so
            // Save has somewhere to write.
            Directory.CreateDirectory(provider.GetAppSettingsPath());

            MapConfig config = new MapConfig();
            config.MapLineWidth = 7;
            config.Save();

            Assert.Equal(7, new MapConfig().MapLineWidth);
            config.MapLineWidth = 2;
            config.Save();
        }
    }
}
