using System;

namespace GH1x00Configurator.Common.TrackLog.Data
{
    /// <summary>
    /// One point of a track log, as the file writers take it. The members follow the columns of
    /// the point table (TrackLogConverter.CreateTrackLogTable); NaN marks a missing value.
    /// </summary>
    public class LogEntry
    {
        public DateTime Date;
        public double Latitude = double.NaN;
        public double Longitude = double.NaN;
        public int Altitude;
        public int Speed;
        public int Satellites;
        public int Angle;
        public string CellId = string.Empty;
        public int SignalQuality;
        public string OperatorCode = string.Empty;
        public double HDOP = double.NaN;
        public double VDOP = double.NaN;
        public double PDOP = double.NaN;
        public int Battery;
        public bool USB;
        public int Live;
        public string ExtraData = string.Empty;
    }
}
