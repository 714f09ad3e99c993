/*
 * Carries the fixed facts of a track log, set once by a constructor, along with a Source that
 * callers may change afterwards. The four-argument constructor records zero locations.
 */
using System;

namespace GH1x00Configurator.Common.TrackLog.Data
{
    /// <summary>
    /// Describes a track log: the tracker's IMEI, when the log was made, the time span of its
    /// points and their number.
    /// </summary>
    public class TrackLogHeader
    {
        private string _imei;
        private DateTime _created;
        private DateTime _dateFrom;
        private DateTime _dateTo;
        private int _locations;
        /// <summary>
        /// Every header starts out marked as coming from a log file; only this property can change
        /// after construction.
        /// </summary>
        private TrackLogSource _source = TrackLogSource.LogFile;

        /// <summary>
        /// Locations is 0 here; use the other constructor when the number of points is known.
        /// </summary>
        public TrackLogHeader(string imei, DateTime created, DateTime dateFrom, DateTime dateTo)
            : this(imei, created, dateFrom, dateTo, 0)
        {
        }

        public TrackLogHeader(string imei, DateTime created, DateTime dateFrom, DateTime dateTo, int locations)
        {
            _imei = imei;
            _created = created;
            _dateFrom = dateFrom;
            _dateTo = dateTo;
            _locations = locations;
        }

        public string Imei
        {
            get { return _imei; }
        }

        public DateTime Created
        {
            get { return _created; }
        }

        public DateTime DateFrom
        {
            get { return _dateFrom; }
        }

        public DateTime DateTo
        {
            get { return _dateTo; }
        }

        public int Locations
        {
            get { return _locations; }
        }

        public TrackLogSource Source
        {
            get { return _source; }
            set { _source = value; }
        }
    }
}
