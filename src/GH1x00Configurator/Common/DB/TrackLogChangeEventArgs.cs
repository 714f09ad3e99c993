using System;

namespace GH1x00Configurator.Common.DB
{
    /// <summary>
    /// Tells which stored track log was saved, removed or renamed.
    /// </summary>
    public class TrackLogChangeEventArgs : EventArgs
    {
        public TrackLogChangeEventArgs(int logId)
        {
            LogId = logId;
        }

        public int LogId { get; private set; }
    }
}
