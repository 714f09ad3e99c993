// Stand-in for MapPoint.Shape of the MapPoint ActiveX control: a polyline or a circle (radius
// shape or oval) with its line format.
namespace MapPoint
{
    public class Shape
    {
        private readonly Map map;

        internal Shape(Map map, Location[] vertices, Location centre, double width, double height)
        {
            this.map = map;
            Vertices = vertices;
            Location = centre;
            Width = width;
            Height = height;
            Line = new LineFormat();
        }

        /// <summary>
        /// The points of a polyline; null for a circle.
        /// </summary>
        internal Location[] Vertices { get; private set; }

        /// <summary>
        /// The centre of a circle, or the first point of a polyline.
        /// </summary>
        public Location Location { get; private set; }

        /// <summary>
        /// Width (a circle's diameter) in map units.
        /// </summary>
        public double Width { get; private set; }

        public double Height { get; private set; }

        public LineFormat Line { get; private set; }

        public void Delete()
        {
            map.DeleteShape(this);
        }

        /// <summary>
        /// The stand-in draws shapes in the order they were added, so the order command changes
        /// nothing.
        /// </summary>
        public void ZOrder(GeoZOrderCmd command)
        {
        }
    }
}
