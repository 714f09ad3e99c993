namespace GH1x00Configurator.Mapping
{
    using System;

    /// <summary>
    /// Event arguments for circle selected event handling
    /// </summary>
    public class CircleSelectedEventArgs:EventArgs
    {
        /// <summary>
        /// All four values are plain fields with setters, so any handler can change what later
        /// handlers see.
        /// </summary>
        private double latitude, longitude, radius, thickness;

        /// <summary>
        /// CircleSelectedEventArgs constructor
        /// </summary>
        /// <param name="latitude">circle center latitude</param>
        /// <param name="longitude">circle center longitude</param>
        /// <param name="radius">circle radius in meters</param>
        /// <param name="thickness">circle thickness in meters</param>
        public CircleSelectedEventArgs(double latitude, double longitude, double radius, double thickness)
        {
            this.latitude = latitude;
            this.longitude = longitude;
            // Radius and thickness are in meters, as in Circle.
            this.radius = radius;
            this.thickness = thickness;
        }

        /// <summary>
        /// The circle thickness in meters
        /// </summary>
        public double Thickness
        {
            get { return this.thickness; }
            set { this.thickness = value; }
        }

        /// <summary>
        /// The circle radius in meters
        /// </summary>
        public double Radius
        {
            get { return this.radius; }
            set { this.radius = value; }
        }

        /// <summary>
        /// The circle center longitude
        /// </summary>
        public double Longitude
        {
            get { return this.longitude; }
            set { this.longitude = value; }
        }

        /// <summary>
        /// The circle center latitude
        /// </summary>
        public double Latitude
        {
            get { return this.latitude; }
            set { this.latitude = value; }
        }
    }
}
