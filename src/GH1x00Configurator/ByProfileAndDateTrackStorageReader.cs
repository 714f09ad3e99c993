/*
 * Loads the log entries of one profile between two dates and returns them as TrackData carrying
 * only the DataSet, so its Header and Result come back null. The Log table is dropped so that only
 * the track tables remain.
 */
using System;
using System.Data;
using GH1x00Configurator.Common.TrackLog.Data;
using GH1x00Configurator.DataStorage;

namespace GH1x00Configurator
{
    /// <summary>
    /// Reads track data from data storage by profile and date
    /// </summary>
    public sealed class ByProfileAndDateTrackStorageReader : ITrackStorageReader
    {
        #region Fields
        int _profileId;
        DateTime _fromDateTime;
        DateTime _toDateTime;
        #endregion

        #region constructors

        public ByProfileAndDateTrackStorageReader(int profileId, DateTime fromDateTime, DateTime toDateTime)
        {
            _profileId = profileId;
            _fromDateTime = fromDateTime;
            _toDateTime = toDateTime;
        }
        #endregion


        #region ITrackStorageReader Members

        public TrackData ReadFromStorage()
        {
            ILogStorage lstorage = StorageAccess.GetLogStorage();

            DataSet dataSet = lstorage.ReadLogEntryList(_profileId, _fromDateTime, _toDateTime);

            // Removing a table by name throws if the storage result has no table called Log.
            dataSet.Tables.Remove("Log");

            // Create header
            TrackLogHeader header = new TrackLogHeader(null, DateTime.Now, DateTime.Now, DateTime.Now);
            header.Source = TrackLogSource.LogFile;

            // When more than one table is left, WToPushpinTrackStorageReader turns each one into
            // its own pushpin collection.
            TrackData trackData = new TrackData(null, dataSet, null);

            return trackData;
        }

        #endregion
    }
}
