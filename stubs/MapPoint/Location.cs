// Stand-in for MapPoint.Location of the MapPoint ActiveX control: a point on the map's sphere,
// with the view altitude it was made with.
namespace MapPoint
{
    public class Location
    {
        private readonly Map map;

        internal Location(Map map, double latitude, double longitude, double altitude)
        {
            this.map = map;
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
        }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        /// <summary>
        /// The view altitude in map units; 0 keeps the map's current altitude on GoTo.
        /// </summary>
        public double Altitude { get; private set; }

        /// <summary>
        /// Centres the map on this location.
        /// </summary>
        public void GoTo()
        {
            map.GoTo(this);
        }

        /// <summary>
        /// Great-circle distance in map units.
        /// </summary>
        public double DistanceTo(Location other)
        {
            return map.Distance(this, other);
        }
    }
}
