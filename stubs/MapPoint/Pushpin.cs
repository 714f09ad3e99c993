// Stand-in for MapPoint.Pushpin of the MapPoint ActiveX control: a marked location with a
// symbol number, a name and a note.
namespace MapPoint
{
    public class Pushpin
    {
        internal Pushpin(Location location, string name)
        {
            Location = location;
            Name = name;
        }

        public Location Location { get; private set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public short Symbol { get; set; }

        public bool Highlight { get; set; }

        public GeoBalloonState BalloonState { get; set; }
    }
}
