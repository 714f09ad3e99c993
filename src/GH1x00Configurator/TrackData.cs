/*
 * Value type that bundles a track header, the DataSet holding the track rows and an optional
 * converted result, as the track storage readers return it.
 */
using System;
using System.Data;
using GH1x00Configurator.Common.TrackLog.Data;

namespace GH1x00Configurator
{
    /// <summary>
    /// Represents information about tracks
    /// </summary>   
    public struct TrackData
    {
        #region fields
        private TrackLogHeader _header;
        
        private DataSet _dataSet;
        
        /// <summary>
        /// Untyped: WToPushpinTrackStorageReader stores either one PushpinCollection or a List of
        /// them here, so callers must check the type.
        /// </summary>
        private Object _result;
        #endregion

        #region constructors

        public TrackData(TrackLogHeader header, DataSet dataSet, Object result)
        {
           _header = header;
           _dataSet = dataSet;
           _result = result;
        }

        #endregion

        #region properties

        public TrackLogHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public DataSet DataSet
        {
            get { return _dataSet; }
            set { _dataSet = value; }
        }

        /// <summary>
        /// TrackData is a struct and is copied on assignment, so a change made through this setter
        /// reaches the caller only if that copy is returned.
        /// </summary>
        public Object Result
        {
            get { return _result; }
            set { _result = value; }
        }

        #endregion

    }
}
