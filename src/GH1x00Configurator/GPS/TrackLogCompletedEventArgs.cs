using System;
using System.ComponentModel;
using System.Data;
using GH1x00Configurator.Common.TrackLog;
using GH1x00Configurator.Common.TrackLog.Data;

namespace GH1x00Configurator.GPS
{
    /// <summary>
    /// The end of a track-log read from the tracker: the header and the point table, or the error.
    /// </summary>
    public class TrackLogCompletedEventArgs : AsyncCompletedEventArgs
    {
        public TrackLogCompletedEventArgs(TrackLogHeader header, DataTable data, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            Header = header;
            Data = data;
        }

        public TrackLogHeader Header { get; private set; }

        public DataTable Data { get; private set; }
    }
}
