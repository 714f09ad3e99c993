/*
 * Wraps another track reader and adds a map-ready result to what it returns. After the inner
 * reader returns, each DataTable in the DataSet becomes a PushpinCollection, with each row's date
 * shifted by the configured time offset. A single table gives one collection in Result, and
 * several tables give a List of collections in table order. A missing or empty DataSet leaves
 * Result as the inner reader set it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Common.TrackLog;
using GH1x00Configurator.Common.Config;
using System.Globalization;

namespace GH1x00Configurator
{
    /// <summary>
    /// Converts data read from storage into pushpin collection
    /// </summary>
    public class WToPushpinTrackStorageReader : WTrackStorageReader
    {
        #region constructors

        public WToPushpinTrackStorageReader(ITrackStorageReader trackStorageReader)
            : base(trackStorageReader)
        {
        }

        #endregion

        #region WTrackStorageReader members
        public override TrackData ReadFromStorage()
        {
             TrackData trackData = base.ReadFromStorage();

             if (trackData.DataSet != null && trackData.DataSet.Tables.Count > 0)
             {
                 // convert dataset infromation to pushpin collection

                 if (trackData.DataSet.Tables.Count > 1)
                 {
                     List<PushpinCollection> pushpinCollections = new List<PushpinCollection>();

                     foreach (DataTable t in trackData.DataSet.Tables)
                     {
                         pushpinCollections.Add(ToPushpinCollection(t));
                     }

                     trackData.Result = pushpinCollections;
                 }
                 else
                 {
                     trackData.Result = ToPushpinCollection(trackData.DataSet.Tables[0]);
                 }
             }

             // The local copy is returned because TrackData is a struct, and the Result set here
             // exists only on that copy.
             return trackData;
        }
        #endregion

        #region WToPushpinTrackStorageReader members

        private PushpinCollection ToPushpinCollection(DataTable data)
        {
            PushpinCollection pushpinCollection = new PushpinCollection();

            // The loop runs over a copy of the table, so writing the shifted Date leaves the
            // stored table unchanged. For example, with TimeOffset 2 a 12:00 row becomes a 14:00
            // pushpin, while the DataSet keeps 12:00.
            foreach (DataRow row in data.Copy().Rows)
            {
                var rowDate = Convert.ToDateTime(row["Date"], DateTimeFormatInfo.InvariantInfo);
                row["Date"] = rowDate.AddHours(CommonConfig.Instance.TimeOffset);
                Pushpin pin = TrackLogConverter.DataRowToPushpin(row);
                pushpinCollection.Add(pin);
            }

            return pushpinCollection;
        }

        #endregion
    }
}
