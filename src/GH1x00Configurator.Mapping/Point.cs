namespace GH1x00Configurator.Mapping
{
    using System;

    /// <summary>
    /// Class to hold basic map point info
    /// </summary>
    public class Point
    {
        /// <summary>
        /// Point constructor
        /// </summary>
        /// <param name="latitude">The latitude.</param>
        /// <param name="longitude">The longitude.</param>
        public Point(Double latitude, Double longitude)
        {
            // Latitude comes first here, matching Circle and CircleSelectedEventArgs.
            this.Latitude = latitude;
            // No range check is made on either coordinate.
            this.Longitude = longitude;
        }

        /// <summary>
        /// The latitude
        /// </summary>
        public Double Latitude;

        /// <summary>
        /// The longitude
        /// </summary>
        public Double Longitude;

        /// <summary>
        /// The altitude
        /// </summary>
        public int Altitude;
    }
}
