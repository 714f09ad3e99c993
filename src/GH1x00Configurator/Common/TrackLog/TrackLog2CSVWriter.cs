/*
 * Turns LogEntry points into CSV: one header line built from the chosen columns, then one line per
 * point. A first pass over all points collects the IO ids in their ExtraData text, so the header
 * can name each ExtraData column. A second pass writes the rows, stopping early when next returns
 * false. WriteTrackLogAsync passes its arguments straight to StartWrite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using GH1x00Configurator.Common.TrackLog.Data;

namespace GH1x00Configurator.Common.TrackLog
{
    /// <summary>
    /// Writes a track log as CSV with the columns the track-log grid shows. The columns are named
    /// by the grid's DataPropertyNames ("Date" or "LocalDate", "Lat", ...). Each "ExtraData" entry
    /// stands for one IO column of the grid: the n-th takes the n-th IO id in the order the ids
    /// first appear in the points, with the header ID_id and that id's value in each row.
    /// Numbers use the invariant culture and a comma separates the fields.
    /// </summary>
    public class TrackLog2CSVWriter : TrackLogWriter
    {
        private const string EXTRA_DATA = "ExtraData";
        /// <summary>
        /// Matches pairs of the form id:value; with an optional sign on the value. For example,
        /// "1:0;21:-3;" yields (1,0) and (21,-3), and text between pairs is skipped.
        /// </summary>
        private static readonly Regex IOPairsRegex = new Regex("(?<ID>\\d+):(?<Value>[+-]?\\d+);", RegexOptions.CultureInvariant);

        public void WriteTrackLogAsync(TrackLogHeader header, IList items, Converter<object, LogEntry> converter, string fileName, object taskId, List<string> columns)
        {
            StartWrite(header, items, converter, fileName, taskId, columns);
        }

        protected override void Write(TextWriter writer, TrackLogHeader header, IList<LogEntry> entries, List<string> columns, Predicate<int> next)
        {
            // With no column list, every column in COLUMNS is written, in that order.
            if (columns == null)
                columns = new List<string>(COLUMNS);

            // Ids keep the order of their first appearance across all points. For example, points
            // "5:1;" and "2:0;5:3;" give 5, then 2.
            List<string> ioIds = new List<string>();
            foreach (LogEntry entry in entries)
            {
                foreach (Match match in IOPairsRegex.Matches(entry.ExtraData ?? string.Empty))
                {
                    if (!ioIds.Contains(match.Groups["ID"].Value))
                        ioIds.Add(match.Groups["ID"].Value);
                }
            }

            List<string> fields = new List<string>();
            int extra = 0;
            foreach (string column in columns)
            {
                if (column == EXTRA_DATA)
                {
                    // With ids 5 and 2 and three ExtraData columns, the headers are ID_5, ID_2 and
                    // ExtraData; the third column then stays empty in every row.
                    fields.Add(extra < ioIds.Count ? "ID_" + ioIds[extra] : EXTRA_DATA);
                    extra++;
                }
                else
                {
                    fields.Add(column);
                }
            }
            writer.WriteLine(string.Join(",", fields.ToArray()));

            for (int i = 0; i < entries.Count; i++)
            {
                // next(i) is asked before each row. A false ends the output after the rows already
                // written.
                if (!next(i))
                    return;
                fields.Clear();
                extra = 0;
                foreach (string column in columns)
                {
                    if (column == EXTRA_DATA)
                    {
                        // Takes that id's value from this point, or leaves the field empty when
                        // the point lacks it. The values are digits with an optional sign, so they
                        // never need quoting.
                        fields.Add(extra < ioIds.Count ? IOValue(entries[i].ExtraData, ioIds[extra]) : string.Empty);
                        extra++;
                    }
                    else
                    {
                        fields.Add(Quote(Value(entries[i], column)));
                    }
                }
                writer.WriteLine(string.Join(",", fields.ToArray()));
            }
        }

        private static string IOValue(string extraData, string id)
        {
            // The first pair with a matching id wins: for id 5, "5:1;5:2;" gives 1.
            foreach (Match match in IOPairsRegex.Matches(extraData ?? string.Empty))
            {
                if (match.Groups["ID"].Value == id)
                    return match.Groups["Value"].Value;
            }
            return string.Empty;
        }

        private static string Value(LogEntry e, string column)
        {
            switch (column)
            {
                case "Date":
                // Both date columns write the entry's Date, in the fixed invariant form
                // year-month-day hours:minutes:seconds.
                case "LocalDate": return e.Date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case "Lat": return CsvDouble(e.Latitude);
                case "Long": return CsvDouble(e.Longitude);
                case "Alt": return FormatInt(e.Altitude);
                case "Speed": return FormatInt(e.Speed);
                case "Satellites": return FormatInt(e.Satellites);
                case "Angle": return FormatInt(e.Angle);
                case "CellId": return e.CellId;
                case "SignalQuality": return FormatInt(e.SignalQuality);
                case "OperatorCode": return e.OperatorCode;
                case "HDOP": return CsvDouble(e.HDOP);
                case "VDOP": return CsvDouble(e.VDOP);
                case "PDOP": return CsvDouble(e.PDOP);
                case "Battery": return FormatInt(e.Battery);
                case "USB": return e.USB ? "1" : "0";
                case "Live": return FormatInt(e.Live);
                // Column names not listed here produce an empty field.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// A missing value is an empty field.
        /// </summary>
        private static string CsvDouble(double value)
        {
            return double.IsNaN(value) ? string.Empty : FormatDouble(value);
        }

        private static string Quote(string value)
        {
            if (value == null)
                return string.Empty;
            // Only values holding a comma, quote or line break are quoted, with inner quotes
            // doubled: a"b,c becomes "a""b,c".
            if (value.IndexOfAny(new char[] { ',', '"', '\n', '\r' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
