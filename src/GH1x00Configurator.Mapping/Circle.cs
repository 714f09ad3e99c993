namespace GH1x00Configurator.Mapping
{
    /// <summary>
    /// Class that holds basic circle functionality.
    /// </summary>
    public class Circle
    {
        /// <summary>
        /// Shared counter for all circles; it is not thread-safe, and ids restart at 0 in each run.
        /// </summary>
        private static int _circleId = 0;
        private Circle()
        {
            // Every public constructor chains here, so each circle gets the next id in creation
            // order.
            this._id = _circleId++;
        }

        /// <summary>
        /// Circle constructor
        /// </summary>
        /// <param name="centerLatitude">The center latitude.</param>
        /// <param name="centerLongitude">The center longitude.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="thickness">The thickness.</param>
        public Circle( double centerLatitude, double centerLongitude, double radius, double thickness)
            : this()
        {
            // Goes through the virtual setter, so a derived class override runs before its own
            // constructor body.
            SetCenter(centerLatitude, centerLongitude);

            this._radius = radius;
            this._thickness = thickness;
        }

        /// <summary>
        /// Circle constructor
        /// </summary>
        /// <param name="center">The center.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="thickness">The thickness.</param>
        public Circle( Point center, double radius, double thickness)
            :this()
        {
            // The point is stored by reference, so later changes to that Point object move this
            // circle.
            this.SetCenter(center);
            this._radius = radius;
            this._thickness = thickness;
        }



        private int _id;

        /// <summary>
        /// Gets the circle id.
        /// </summary>
        public int ID
        {
            get { return _id; }
        }

        private Point _center;

        /// <summary>
        /// Gets the circle center.
        /// </summary>
        /// <returns>Point with latitude and longitude values</returns>
        public virtual Point GetCenter()
        {
            return this._center;
        }

        /// <summary>
        /// Sets the circle center.
        /// </summary>
        /// <param name="center">Point with latitude and longitude values</param>
        public virtual void SetCenter(Point center)
        {
            this._center = center;
        }

        /// <summary>
        /// Sets the circle center.
        /// </summary>
        /// <param name="centerLatitude">The center latitude.</param>
        /// <param name="centerLongitude">The center longitude.</param>
        public virtual void SetCenter(double centerLatitude, double centerLongitude)
        {
            SetCenter(new Point(centerLatitude, centerLongitude));
        }

        private double _radius;

        /// <summary>
        /// Gets or sets the circle radius in meters.
        /// </summary>
        /// <value>The circle radius in meters.</value>
        public virtual double Radius
        {
            get { return this._radius; }
            set { this._radius = value; }
        }


        private double _thickness;

        /// <summary>
        /// Gets or sets the circle thickness in meters.
        /// </summary>
        /// <value>The circle thickness in meters.</value>
        public virtual double Thickness
        {
            get { return this._thickness; }
            set { this._thickness = value; }
        }
    }
}
