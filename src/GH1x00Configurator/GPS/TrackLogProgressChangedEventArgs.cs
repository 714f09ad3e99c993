using System.ComponentModel;

namespace GH1x00Configurator.GPS
{
    /// <summary>
    /// Progress of a track-log read: the points received so far.
    /// </summary>
    public class TrackLogProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public TrackLogProgressChangedEventArgs(int gpsEntryCount, int progressPercentage, object userState)
            : base(progressPercentage, userState)
        {
            GPSEntryCount = gpsEntryCount;
        }

        public int GPSEntryCount { get; private set; }
    }
}
