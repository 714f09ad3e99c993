/*
 * Writes a KML document in a single pass over the points. Each point with both latitude and
 * longitude gets its own placemark. Its coordinate text is also collected in a StringBuilder,
 * which becomes the closing track placemark. next is consulted per point and can end the pass
 * early.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using GH1x00Configurator.Common.TrackLog.Data;

namespace GH1x00Configurator.Common.TrackLog
{
    /// <summary>
    /// Writes a track log as KML: one placemark per point with a position, then one placemark
    /// with the track line through those points. Points without a position are left out.
    /// </summary>
    public class TrackLog2KMLWriter : TrackLogWriter
    {
        protected override void Write(TextWriter writer, TrackLogHeader header, IList<LogEntry> entries, List<string> columns, Predicate<int> next)
        {
            // Uses the IMEI as the document name, or a fixed text when there is none. The name is
            // escaped because it goes into element content.
            string name = string.IsNullOrEmpty(header.Imei) ? "Track log" : header.Imei;
            writer.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            writer.WriteLine("<kml xmlns=\"http://www.opengis.net/kml/2.2\">");
            writer.WriteLine("<Document>");
            writer.WriteLine("<name>" + SecurityElement.Escape(name) + "</name>");

            StringBuilder line = new StringBuilder();
            for (int i = 0; i < entries.Count; i++)
            {
                // A false from next(i) stops the writing right there.
                if (!next(i))
                    return;
                LogEntry e = entries[i];
                if (double.IsNaN(e.Latitude) || double.IsNaN(e.Longitude))
                    continue;
                // KML takes longitude first, then latitude, then altitude. Altitude is formatted
                // with the invariant culture through string.Format.
                string coordinates = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", FormatDouble(e.Longitude), FormatDouble(e.Latitude), e.Altitude);
                // The same coordinate text feeds the point's placemark and the track line,
                // separated by single spaces.
                if (line.Length > 0)
                    line.Append(' ');
                line.Append(coordinates);

                writer.WriteLine("<Placemark>");
                writer.WriteLine("<name>" + e.Date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "</name>");
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "<description>Speed: {0} km/h, angle: {1}, satellites: {2}</description>", e.Speed, e.Angle, e.Satellites));
                writer.WriteLine("<Point><coordinates>" + coordinates + "</coordinates></Point>");
                writer.WriteLine("</Placemark>");
            }

            writer.WriteLine("<Placemark>");
            writer.WriteLine("<name>Track</name>");
            // If no point had a position, this line's coordinates element is empty.
            writer.WriteLine("<LineString><tessellate>1</tessellate><coordinates>" + line + "</coordinates></LineString>");
            writer.WriteLine("</Placemark>");
            writer.WriteLine("</Document>");
            writer.WriteLine("</kml>");
        }
    }
}
