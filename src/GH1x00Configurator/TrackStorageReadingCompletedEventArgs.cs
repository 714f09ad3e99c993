/*
 * Wraps a TrackData result in the AsyncCompletedEventArgs pattern. Its header, data set and result
 * are exposed as properties read straight from that object.
 */
using System;
using System.ComponentModel;
using System.Data;
using GH1x00Configurator.Common.TrackLog.Data;

namespace GH1x00Configurator
{
    /// <summary>
    /// Result of TrackStorageReaderContext.ReadAsync: the TrackData the reader returned, or the
    /// error it threw.
    /// </summary>
    public class TrackStorageReadingCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly TrackData _trackData;

        public TrackStorageReadingCompletedEventArgs(TrackData trackData, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            _trackData = trackData;
        }

        /// <summary>
        /// Each property reads through _trackData on every access, so the constructor's trackData
        /// must not be null when they are read.
        /// </summary>
        public TrackLogHeader Header
        {
            get { return _trackData.Header; }
        }

        public DataSet Data
        {
            get { return _trackData.DataSet; }
        }

        public object Result
        {
            get { return _trackData.Result; }
        }
    }
}
