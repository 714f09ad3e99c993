// Stand-in for MapPoint.LineFormat of the MapPoint ActiveX control: the line of a shape.
namespace MapPoint
{
    public class LineFormat
    {
        public LineFormat()
        {
            Weight = 1;
        }

        public int Weight { get; set; }

        /// <summary>
        /// OLE colour (as from ColorTranslator.ToOle); 0 is black.
        /// </summary>
        public int ForeColor { get; set; }
    }
}
