using System;
using System.Data;
using System.Globalization;
using GH1x00Configurator.Common.TrackLog.Data;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.Common.TrackLog
{
    /// <summary>
    /// The point table shared by the tracker, the track-log files and the store, and conversions of
    /// its rows.
    /// </summary>
    public static class TrackLogConverter
    {
        /// <summary>
        /// An empty point table "TrackLog". Date is UTC; Lat, Long and the DOP values are doubles
        /// with NaN for no value; the other numbers are integers; CellId ("lac cellid" in decimal)
        /// and OperatorCode are strings; ExtraData holds IO pairs "id:value;id:value;". Every
        /// column has a default, so no value is DBNull.
        /// </summary>
        public static DataTable CreateTrackLogTable()
        {
            DataTable table = new DataTable("TrackLog");
            table.Locale = CultureInfo.InvariantCulture;
            table.Columns.Add("Date", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
            AddColumn(table, "Lat", typeof(Double), Double.NaN);
            AddColumn(table, "Long", typeof(Double), Double.NaN);
            AddColumn(table, "Alt", typeof(Int32), 0);
            AddColumn(table, "Speed", typeof(Int32), 0);
            AddColumn(table, "Satellites", typeof(Int32), 0);
            AddColumn(table, "Angle", typeof(Int32), 0);
            AddColumn(table, "CellId", typeof(String), String.Empty);
            AddColumn(table, "SignalQuality", typeof(Int32), 0);
            AddColumn(table, "OperatorCode", typeof(String), String.Empty);
            AddColumn(table, "HDOP", typeof(Double), Double.NaN);
            AddColumn(table, "VDOP", typeof(Double), Double.NaN);
            AddColumn(table, "PDOP", typeof(Double), Double.NaN);
            AddColumn(table, "Battery", typeof(Int32), 0);
            AddColumn(table, "USB", typeof(Boolean), false);
            AddColumn(table, "Live", typeof(Int32), 0);
            AddColumn(table, "ExtraData", typeof(String), String.Empty);
            return table;
        }

        private static void AddColumn(DataTable table, string name, Type type, object defaultValue)
        {
            table.Columns.Add(name, type).DefaultValue = defaultValue;
        }

        public static Pushpin DataRowToPushpin(DataRow row)
        {
            return DataRowToPushpin(row, "Date");
        }

        /// <summary>
        /// A pin at the point, titled with the date from the given column and coloured by speed.
        /// </summary>
        public static Pushpin DataRowToPushpin(DataRow row, string dateColumn)
        {
            LogEntry entry = DataRowToLogEntry(row);
            entry.Date = Convert.ToDateTime(row[dateColumn], DateTimeFormatInfo.InvariantInfo);

            Point location = new Point(entry.Latitude, entry.Longitude);
            location.Altitude = entry.Altitude;
            string title = entry.Date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            Pushpin pushpin = new Pushpin(title, location);
            pushpin.Details = String.Format(CultureInfo.CurrentCulture, "{0}\n{1}\n{2} km/h",
                String.Format(CultureInfo.CurrentCulture, Resources.MapPushpinDetailsTimeFormat, title),
                String.Format(CultureInfo.CurrentCulture, Resources.MapPushpinDetailsSatellitesFormat, entry.Satellites),
                entry.Speed);
            pushpin.Symbol = SpeedSymbol(entry.Speed);
            return pushpin;
        }

        public static LogEntry DataRowToLogEntry(DataRow row)
        {
            LogEntry entry = new LogEntry();
            entry.Date = Convert.ToDateTime(row["Date"], DateTimeFormatInfo.InvariantInfo);
            entry.Latitude = (Double)row["Lat"];
            entry.Longitude = (Double)row["Long"];
            entry.Altitude = Convert.ToInt32(row["Alt"], NumberFormatInfo.InvariantInfo);
            entry.Speed = Convert.ToInt32(row["Speed"], NumberFormatInfo.InvariantInfo);
            entry.Satellites = Convert.ToInt32(row["Satellites"], NumberFormatInfo.InvariantInfo);
            entry.Angle = Convert.ToInt32(row["Angle"], NumberFormatInfo.InvariantInfo);
            entry.CellId = Convert.ToString(row["CellId"], CultureInfo.InvariantCulture);
            entry.SignalQuality = Convert.ToInt32(row["SignalQuality"], NumberFormatInfo.InvariantInfo);
            entry.OperatorCode = Convert.ToString(row["OperatorCode"], CultureInfo.InvariantCulture);
            entry.HDOP = (Double)row["HDOP"];
            entry.VDOP = (Double)row["VDOP"];
            entry.PDOP = (Double)row["PDOP"];
            entry.Battery = Convert.ToInt32(row["Battery"], NumberFormatInfo.InvariantInfo);
            entry.USB = Convert.ToBoolean(row["USB"], CultureInfo.InvariantCulture);
            entry.Live = Convert.ToInt32(row["Live"], NumberFormatInfo.InvariantInfo);
            entry.ExtraData = Convert.ToString(row["ExtraData"], CultureInfo.InvariantCulture);
            return entry;
        }

        /// <summary>
        /// The arrow symbol for a speed in km/h, in bands of 25 km/h: green up to 50, yellow up
        /// to 100, red above; within a colour the first arrow is the lower half of the band.
        /// </summary>
        public static Symbol SpeedSymbol(int speed)
        {
            if (speed <= 25)
                return Symbol.arrow1green;
            if (speed <= 50)
                return Symbol.arrow2green;
            if (speed <= 75)
                return Symbol.arrow1yellow;
            if (speed <= 100)
                return Symbol.arrow2yellow;
            if (speed <= 125)
                return Symbol.arrow1red;
            return Symbol.arrow2red;
        }
    }
}
