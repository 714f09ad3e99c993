using System.ComponentModel;

namespace GH1x00Configurator.Common.TrackLog
{
    /// <summary>
    /// Progress of a track-log writer, in percent. Raised on the thread that started the write.
    /// </summary>
    public delegate void TrackLogWriteProgressChangedEventHandler(ProgressChangedEventArgs e);
}
