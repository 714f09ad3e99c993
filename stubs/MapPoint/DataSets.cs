using System.Collections;

// Stand-in for MapPoint.DataSets of the MapPoint ActiveX control. It enumerates a copy, so a set
// may be deleted while the sets are enumerated.
namespace MapPoint
{
    public class DataSets : IEnumerable
    {
        private readonly DataSet[] sets;

        internal DataSets(DataSet[] sets)
        {
            this.sets = sets;
        }

        public int Count
        {
            get { return sets.Length; }
        }

        public IEnumerator GetEnumerator()
        {
            return sets.GetEnumerator();
        }
    }
}
