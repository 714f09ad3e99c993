/*
 * Carries the outcome of TrackLogReader.ReadAsync to its Completed handlers. Error, Cancelled and
 * the task id come from the base class. Header and Data are set only when the read finished.
 */
using System;
using System.ComponentModel;
using System.Data;
using GH1x00Configurator.Common.TrackLog.Data;

namespace GH1x00Configurator.Common.TrackLog
{
    /// <summary>
    /// Result of TrackLogReader.ReadAsync: the file's header and its point table.
    /// </summary>
    public class TrackLogReadingCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly TrackLogHeader _header;
        private readonly DataTable _data;

        public TrackLogReadingCompletedEventArgs(TrackLogHeader header, DataTable data, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            _header = header;
            // Both are null after a failure or a cancellation.
            _data = data;
        }

        public TrackLogHeader Header
        {
            get { return _header; }
        }

        public DataTable Data
        {
            get { return _data; }
        }
    }
}
