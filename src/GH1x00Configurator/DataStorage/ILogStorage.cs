using System;
using System.ComponentModel;
using System.Data;

namespace GH1x00Configurator.DataStorage
{
    /// <summary>
    /// Stored track logs. Every read returns new tables that the caller may change freely.
    /// </summary>
    public interface ILogStorage
    {
        /// <summary>
        /// Progress of SaveLog in percent; the last report is 100.
        /// </summary>
        event ProgressChangedEventHandler LogEntrySaved;

        /// <summary>
        /// All stored logs: LogId, ProfileId, Name, Created (UTC) and Locations.
        /// </summary>
        DataTable ReadLogList();

        /// <summary>
        /// Stores the points of a track-log table as a new log and returns its id (from 1), or -1.
        /// </summary>
        int SaveLog(string name, int profileId, DataTable data, DateTime created);

        /// <summary>
        /// True when the log's name was changed; false when there is no such log or it already
        /// has that name.
        /// </summary>
        bool RenameLog(int logId, string name);

        /// <summary>
        /// Deletes the log and its points.
        /// </summary>
        bool DeleteLog(int logId);

        /// <summary>
        /// One log: table "Log" with its row and table "TrackLog" with its points.
        /// </summary>
        DataSet ReadLogEntryList(int logId);

        /// <summary>
        /// The profile's logs in table "Log" and, for each log with points between the two UTC
        /// dates, one table of those points.
        /// </summary>
        DataSet ReadLogEntryList(int profileId, DateTime fromUtc, DateTime toUtc);
    }
}
