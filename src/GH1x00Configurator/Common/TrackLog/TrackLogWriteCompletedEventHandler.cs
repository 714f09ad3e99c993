using System.ComponentModel;

namespace GH1x00Configurator.Common.TrackLog
{
    /// <summary>
    /// End of a track-log write (Error, Cancelled, UserState = task id). Raised on the thread that
    /// started the write.
    /// </summary>
    public delegate void TrackLogWriteCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
