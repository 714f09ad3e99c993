using System;

namespace Jalterex.Gps
{
    /// <summary>
    /// Great-circle calculations on a spherical earth. Longitudes and latitudes are in degrees,
    /// distances in kilometres.
    /// </summary>
    public static class GpsUtil
    {
        /// <summary>
        /// Mean earth radius in kilometres.
        /// </summary>
        public const double EarthRadius = 6371.0;

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        private static double ToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>
        /// Distance in kilometres between two points (haversine formula).
        /// </summary>
        public static double Distance(double lon1, double lat1, double lon2, double lat2)
        {
            double dLat = ToRadians(lat2 - lat1);
            double dLon = ToRadians(lon2 - lon1);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(ToRadians(lat1)) * Math.Cos(ToRadians(lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return EarthRadius * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>
        /// The point reached from (lon, lat) after distance kilometres on the given bearing
        /// (degrees clockwise from north).
        /// </summary>
        public static void DestinationPoint(double lon, double lat, double bearing, double distance,
            out double lon2, out double lat2)
        {
            double angular = distance / EarthRadius;
            double brng = ToRadians(bearing);
            double lat1 = ToRadians(lat);
            double lon1 = ToRadians(lon);
            double latR = Math.Asin(Math.Sin(lat1) * Math.Cos(angular) +
                Math.Cos(lat1) * Math.Sin(angular) * Math.Cos(brng));
            double lonR = lon1 + Math.Atan2(Math.Sin(brng) * Math.Sin(angular) * Math.Cos(lat1),
                Math.Cos(angular) - Math.Sin(lat1) * Math.Sin(latR));
            lat2 = ToDegrees(latR);
            lon2 = (ToDegrees(lonR) + 540.0) % 360.0 - 180.0;
        }
    }
}
