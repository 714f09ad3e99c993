using System;

namespace GH1x00Configurator.Mapping.GUI
{
    /// <summary>
    /// The date range picked on the map control panel, as shown on screen (local time).
    /// </summary>
    public class ShowMapEventArgs : EventArgs
    {
        public ShowMapEventArgs(DateTime fromDateTime, DateTime toDateTime)
        {
            FromDateTime = fromDateTime;
            ToDateTime = toDateTime;
        }

        public DateTime FromDateTime { get; private set; }

        public DateTime ToDateTime { get; private set; }
    }
}
