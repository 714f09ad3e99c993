/*
 * Loads one stored log by its id through the log storage and returns it as TrackData with a header
 * and no result object. The log's creation time comes from the first Log row. The earliest and
 * latest TrackLog Date values become the header's time span. The TrackLog table is then moved into
 * a new DataSet of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GH1x00Configurator.DataStorage;
using GH1x00Configurator.Common.TrackLog.Data;
using System.Globalization;

namespace GH1x00Configurator
{
    public sealed class ByLogIdTrackStorageReader:ITrackStorageReader
    {
        #region fields
            private int _logId;
        #endregion

        #region constructors

            public ByLogIdTrackStorageReader(int logId)
            {
                _logId = logId;
            }
        #endregion

        #region ITrackStorageReader Members

            public TrackData ReadFromStorage()
            {
                           
                ILogStorage lstorage = StorageAccess.GetLogStorage();

                DataSet dataSet = lstorage.ReadLogEntryList(_logId);
               
                // Only the first Log row is read, so an empty Log table makes this indexer throw.
                DateTime created = Convert.ToDateTime(dataSet.Tables["Log"].Rows[0]["Created"], DateTimeFormatInfo.InvariantInfo);

                // The bounds start inverted so the first row sets both of them; with no TrackLog
                // rows the header keeps MaxValue as start and MinValue as end.
                DateTime fromDate = DateTime.MaxValue;
                DateTime toDate = DateTime.MinValue;

                foreach (DataRow row in dataSet.Tables["TrackLog"].Rows)
                {
                    DateTime rowDate = Convert.ToDateTime(row["Date"], DateTimeFormatInfo.InvariantInfo);

                    if (rowDate < fromDate)
                        fromDate = rowDate;

                    if (rowDate > toDate)
                        toDate = rowDate;
                }

                TrackLogHeader header = new TrackLogHeader(string.Empty, created, fromDate, toDate, dataSet.Tables["TrackLog"].Rows.Count);
                header.Source = TrackLogSource.LogFile;

                DataSet tracks = new DataSet();

                DataTable dataTable = dataSet.Tables["TrackLog"];
                // The table has to be removed first, because a DataTable that still belongs to one
                // DataSet cannot be added to another.
                dataSet.Tables.Remove(dataTable);
                tracks.Tables.Add(dataTable);
                tracks.AcceptChanges();

                TrackData trackData = new TrackData(header, tracks, null);

                return trackData;
            }

        #endregion
    }
}
