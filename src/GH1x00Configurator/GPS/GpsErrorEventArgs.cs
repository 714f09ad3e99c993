using System;

namespace GH1x00Configurator.GPS
{
    /// <summary>
    /// Tells that talking to the tracker failed; the port has been closed.
    /// </summary>
    public class GpsErrorEventArgs : EventArgs
    {
        public GpsErrorEventArgs(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; private set; }
    }
}
