// Stand-in for MapPoint.Shapes of the MapPoint ActiveX control: adds polylines and circles to
// the map.
namespace MapPoint
{
    public class Shapes
    {
        private readonly Map map;

        internal Shapes(Map map)
        {
            this.map = map;
        }

        public int Count
        {
            get { return map.ShapeList().Length; }
        }

        public Shape AddPolyline(Location[] vertices)
        {
            return map.AddShape(new Shape(map, (Location[])vertices.Clone(), vertices[0], 0, 0));
        }

        /// <summary>
        /// Adds a circle round centre; width and height are diameters in map units.
        /// </summary>
        public Shape AddShape(GeoAutoShapeType type, Location centre, double width, double height)
        {
            return map.AddShape(new Shape(map, null, centre, width, height));
        }
    }
}
