/*
 * Every field the drawing reads is guarded by sync. Each change to the picture ends in Repaint,
 * which posts an Invalidate only once the control's handle exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

// Stand-in for MapPoint.Map of the MapPoint ActiveX control. It keeps the map's pushpins,
// polylines and circles and draws them on a blank background. The projection is a plain
// latitude/longitude grid centred on the view: the view shows Altitude kilometres from top to
// bottom, and longitudes are narrowed by the cosine of the centre latitude so circles stay round.
// Distances are great-circle distances on a sphere, in the control's units. All members may be
// called from any thread; drawing is posted to the control's thread.
namespace MapPoint
{
    public class Map
    {
        private const double EarthRadiusKm = 6371.0;
        private const double KmPerDegree = EarthRadiusKm * Math.PI / 180.0;
        private const double KmPerMile = 1.609344;
        private static readonly Size DefaultViewSize = new Size(600, 400);

        private readonly AxMapPoint.AxMappointControl control;
        private readonly object sync = new object();
        private readonly List<DataSet> dataSets = new List<DataSet>();
        private readonly List<Shape> shapes = new List<Shape>();
        private double latitude;
        private double longitude;
        private double altitude = 33440;

        internal Map(AxMapPoint.AxMappointControl control)
        {
            this.control = control;
            Shapes = new Shapes(this);
        }

        /// <summary>
        /// Where PrintOut writes the map when it is given no file name.
        /// </summary>
        public static string DefaultPrintFile
        {
            get { return Path.Combine(Path.GetTempPath(), "MapPointPrintOut.png"); }
        }

        public Shapes Shapes { get; private set; }

        public DataSets DataSets
        {
            get { lock (sync) return new DataSets(dataSets.ToArray()); }
        }

        public bool Saved { get; set; }

        public GeoDragBehavior DragBehavior { get; set; }

        /// <summary>
        /// Height of the view in map units.
        /// </summary>
        public double Altitude
        {
            get { lock (sync) return altitude; }
        }

        /// <summary>
        /// The centre of the view; setting it goes there.
        /// </summary>
        public Location Location
        {
            get { lock (sync) return new Location(this, latitude, longitude, altitude); }
            set { GoTo(value); }
        }

        private double KmPerUnit
        {
            get { return control.Units == GeoUnits.geoMiles ? KmPerMile : 1.0; }
        }

        public Location GetLocation(double latitude, double longitude, double altitude)
        {
            return new Location(this, latitude, longitude, altitude);
        }

        public double Distance(Location from, Location to)
        {
            double lat1 = from.Latitude * Math.PI / 180, lat2 = to.Latitude * Math.PI / 180;
            double dLat = lat2 - lat1, dLon = (to.Longitude - from.Longitude) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(Math.Max(0, 1 - a))) / KmPerUnit;
        }

        /// <summary>
        /// The location under pixel (x, y) of the control.
        /// </summary>
        public Location XYToLocation(int x, int y)
        {
            lock (sync)
            {
                Size size = ViewSize();
                double perPixel = DegreesPerPixel(size);
                double lat = latitude - (y - size.Height / 2.0) * perPixel;
                double lon = longitude + (x - size.Width / 2.0) * perPixel / LongitudeScale(latitude);
                return new Location(this, Math.Max(-90, Math.Min(90, lat)), (lon + 540) % 360 - 180, 0);
            }
        }

        /// <summary>
        /// A location whose GoTo shows all the given ones (null entries are skipped).
        /// </summary>
        public Location Union(Location[] locations)
        {
            double minLat = 90, maxLat = -90, minLon = 180, maxLon = -180;
            int count = 0;
            foreach (Location location in locations)
            {
                if (location != null)
                {
                    minLat = Math.Min(minLat, location.Latitude);
                    maxLat = Math.Max(maxLat, location.Latitude);
                    minLon = Math.Min(minLon, location.Longitude);
                    maxLon = Math.Max(maxLon, location.Longitude);
                    count++;
                }
            }
            if (count == 0)
            {
                return Location;
            }
            double lat = (minLat + maxLat) / 2;
            Size size = ViewSize();
            double span = Math.Max(maxLat - minLat,
                (maxLon - minLon) * LongitudeScale(lat) * size.Height / size.Width);
            return new Location(this, lat, (minLon + maxLon) / 2, Math.Max(span * 1.2, 0.05) * KmPerDegree / KmPerUnit);
        }

        public Pushpin AddPushpin(Location location, string name)
        {
            Pushpin pushpin = new Pushpin(location, name);
            lock (sync)
            {
                if (dataSets.Count == 0)
                {
                    dataSets.Add(new DataSet(this));
                }
                dataSets[0].Pushpins.Add(pushpin);
            }
            Repaint();
            return pushpin;
        }

        /// <summary>
        /// "Prints" the map: writes the drawn view as a PNG image to fileName, or to
        /// DefaultPrintFile when fileName is empty. The other arguments are not used.
        /// </summary>
        public void PrintOut(string fileName, string title, int copies, GeoPrintArea area, GeoPrintQuality quality,
            GeoPrintOrientation orientation, bool collate, bool includeLegend, bool includeOverview, bool includeStripMaps)
        {
            Size size = ViewSize();
            using (Bitmap bitmap = new Bitmap(size.Width, size.Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Draw(graphics, size);
                    if (!string.IsNullOrEmpty(title))
                    {
                        graphics.DrawString(title, SystemFonts.DefaultFont, Brushes.Black, 4, 4);
                    }
                }
                // MapPoint's PrintOut prints the map. This stub prints nothing and saves the drawn
                // view as a PNG file instead.
                bitmap.Save(string.IsNullOrEmpty(fileName) ? DefaultPrintFile : fileName, ImageFormat.Png);
            }
        }

        internal void GoTo(Location location)
        {
            lock (sync)
            {
                latitude = location.Latitude;
                longitude = location.Longitude;
                if (location.Altitude > 0)
                {
                    altitude = location.Altitude;
                }
            }
            Repaint();
        }

        internal void ZoomTo(DataSet dataSet)
        {
            List<Location> locations = new List<Location>();
            lock (sync)
            {
                foreach (Pushpin pushpin in dataSet.Pushpins)
                {
                    locations.Add(pushpin.Location);
                }
            }
            Union(locations.ToArray()).GoTo();
        }

        internal void DeleteDataSet(DataSet dataSet)
        {
            lock (sync) dataSets.Remove(dataSet);
            Repaint();
        }

        internal Shape AddShape(Shape shape)
        {
            lock (sync) shapes.Add(shape);
            Repaint();
            return shape;
        }

        internal void DeleteShape(Shape shape)
        {
            lock (sync) shapes.Remove(shape);
            Repaint();
        }

        internal Shape[] ShapeList()
        {
            lock (sync) return shapes.ToArray();
        }

        /// <summary>
        /// Draws the view on a blank background: polylines, then circles, then pushpins (with their
        /// name and note when the balloon is shown).
        /// </summary>
        internal void Draw(Graphics graphics, Size size)
        {
            double lat, lon, perPixel;
            Shape[] shapeList;
            List<Pushpin> pushpins = new List<Pushpin>();
            lock (sync)
            {
                lat = latitude;
                lon = longitude;
                perPixel = DegreesPerPixel(size);
                shapeList = shapes.ToArray();
                foreach (DataSet dataSet in dataSets)
                {
                    pushpins.AddRange(dataSet.Pushpins);
                }
            }
            double scale = LongitudeScale(lat);
            Func<Location, PointF> toPixel = location => new PointF(
                (float)(size.Width / 2.0 + (location.Longitude - lon) * scale / perPixel),
                (float)(size.Height / 2.0 - (location.Latitude - lat) / perPixel));

            graphics.Clear(Color.White);
            foreach (Shape shape in shapeList)
            {
                using (Pen pen = new Pen(ColorTranslator.FromOle(shape.Line.ForeColor), Math.Max(1, shape.Line.Weight)))
                {
                    if (shape.Vertices != null)
                    {
                        graphics.DrawLines(pen, Array.ConvertAll(shape.Vertices, v => toPixel(v)));
                    }
                    else
                    {
                        PointF centre = toPixel(shape.Location);
                        float rx = (float)(shape.Width / 2 * KmPerUnit / KmPerDegree / perPixel);
                        float ry = (float)(shape.Height / 2 * KmPerUnit / KmPerDegree / perPixel);
                        graphics.DrawEllipse(pen, centre.X - rx, centre.Y - ry, 2 * rx, 2 * ry);
                    }
                }
            }
            foreach (Pushpin pushpin in pushpins)
            {
                PointF at = toPixel(pushpin.Location);
                float r = pushpin.Symbol >= 25 ? 5 : 3;
                using (Brush brush = new SolidBrush(SymbolColour(pushpin.Symbol)))
                {
                    graphics.FillEllipse(brush, at.X - r, at.Y - r, 2 * r, 2 * r);
                }
                if (pushpin.Highlight)
                {
                    graphics.DrawEllipse(Pens.Black, at.X - r - 2, at.Y - r - 2, 2 * r + 4, 2 * r + 4);
                }
                if (pushpin.BalloonState == GeoBalloonState.geoDisplayBalloon)
                {
                    string text = pushpin.Name + (string.IsNullOrEmpty(pushpin.Note) ? "" : "\n" + pushpin.Note);
                    SizeF textSize = graphics.MeasureString(text, SystemFonts.DefaultFont);
                    RectangleF box = new RectangleF(at.X + r + 2, at.Y - textSize.Height - r, textSize.Width + 4, textSize.Height + 2);
                    graphics.FillRectangle(Brushes.LightYellow, box);
                    graphics.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                    graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, box.X + 2, box.Y + 1);
                }
            }
        }

        /// <summary>
        /// Colour of a pushpin symbol number: 17/25 red, 18/26 yellow, 22/30 green (small/big
        /// dots); other numbers blue.
        /// </summary>
        private static Color SymbolColour(short symbol)
        {
            switch (symbol)
            {
                case 17: case 25: return Color.Red;
                case 18: case 26: return Color.Gold;
                case 22: case 30: return Color.Green;
                default: return Color.Blue;
            }
        }

        private Size ViewSize()
        {
            Size size = control.ClientSize;
            return size.Width > 0 && size.Height > 0 ? size : DefaultViewSize;
        }

        private double DegreesPerPixel(Size size)
        {
            return altitude * KmPerUnit / KmPerDegree / size.Height;
        }

        private static double LongitudeScale(double latitude)
        {
            return Math.Max(Math.Cos(latitude * Math.PI / 180), 0.01);
        }

        private void Repaint()
        {
            if (control.IsHandleCreated)
            {
                control.BeginInvoke((MethodInvoker)control.Invalidate);
            }
        }
    }
}
