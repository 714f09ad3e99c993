using GH1x00Configurator.Mapping;
using Xunit;

namespace GH1x00Configurator.Tests.Maps
{
    /// <summary>
    /// Circle bookkeeping of MapManager and the MapPoint plug-in's own conversions.
    /// </summary>
    [Collection("MainWindow")]
    public sealed class MapRulesTests : IClassFixture<MainFormFixture>
    {
        private readonly MainFormFixture main;

        public MapRulesTests(MainFormFixture main)
        {
            this.main = main;
            MapManager.Default.Clear();
        }

        [Fact]
        public void CirclesAreDeletedOnceAndStaticOnesGoWithClearStaticCircles()
        {
            int zone = MapManager.Default.DrawCircle(54.7, 25.3, 2, 0.5, false);
            // A circle of zero radius still gets an id, later than the first one's, but adds no
            // shape to the map.
            int other = MapManager.Default.DrawCircle(54.8, 25.4, 0, 0, false);
            // Registers the first circle as the static circle of zone 3.
            MapManager.Default.StaticCircles[3] = zone;
            Assert.True(other > zone);
            Assert.Equal(1, main.Shapes);

            // DeleteCircle returns false for an id without a drawn shape and for -1.
            Assert.False(MapManager.Default.DeleteCircle(other));
            Assert.False(MapManager.Default.DeleteCircle(-1));
            // Clearing static circles removes both the registry entries and their shapes, after
            // which the zone's id can no longer be deleted.
            MapManager.Default.ClearStaticCircles();
            Assert.Empty(MapManager.Default.StaticCircles);
            Assert.Equal(0, main.Shapes);
            Assert.False(MapManager.Default.DeleteCircle(zone));
        }

        /// <summary>
        /// The cases include a western longitude, a zero longitude and the equator.
        /// </summary>
        [Theory]
        [InlineData(54.6872, 25.2797)]
        [InlineData(40.71, -74.01)]
        [InlineData(45, 0)]
        [InlineData(0, 90)]
        public void MapLocationsConvertBackToLatitudeAndLongitude(double latitude, double longitude)
        {
            object location = MainFormFixture.Call(main.StandIn, "GetLocation", latitude, longitude, 0.0);
            // Reflection writes the two out parameters back into this array, so it is read after
            // the call.
            object[] arguments = { location, 0.0, 0.0 };
            MainFormFixture.Call(main.Map, "locationToLatLong", arguments);
            Assert.Equal(latitude, (double)arguments[1], 6);
            Assert.Equal(longitude, (double)arguments[2], 6);
        }
    }
}
