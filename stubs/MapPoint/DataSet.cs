using System.Collections.Generic;

// Stand-in for MapPoint.DataSet of the MapPoint ActiveX control: the set that holds the map's
// pushpins.
namespace MapPoint
{
    public class DataSet
    {
        private readonly Map map;
        internal readonly List<Pushpin> Pushpins = new List<Pushpin>();

        internal DataSet(Map map)
        {
            this.map = map;
        }

        public GeoDataMapType DataMapType
        {
            get { return GeoDataMapType.geoDataMapTypePushpin; }
        }

        /// <summary>
        /// Removes the set and its pushpins from the map.
        /// </summary>
        public void Delete()
        {
            map.DeleteDataSet(this);
        }

        /// <summary>
        /// Shows all pushpins of the set.
        /// </summary>
        public void ZoomTo()
        {
            map.ZoomTo(this);
        }
    }
}
