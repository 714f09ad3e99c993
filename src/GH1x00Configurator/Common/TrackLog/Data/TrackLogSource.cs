namespace GH1x00Configurator.Common.TrackLog.Data
{
    /// <summary>
    /// Where a shown track log came from.
    /// </summary>
    public enum TrackLogSource
    {
        /// <summary>
        /// A track-log file or the local store.
        /// </summary>
        LogFile,

        /// <summary>
        /// Read from the tracker.
        /// </summary>
        RealTime
    }
}
