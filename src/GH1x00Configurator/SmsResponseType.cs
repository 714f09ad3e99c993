namespace GH1x00Configurator
{
    /// <summary>
    /// This enum tells what kind of message device had send in a response
    /// (fixture, alarm, geofence or information) which also determines how data
    /// in this message should be handled.
    /// </summary>
    public enum SmsResponseType
    {
        /// <summary>
        /// These values are used as keys for handler registration in SmsEventObserver.
        /// </summary>
        None,
        Fixture,
        Alarm,
        Geofence,
        Information,
        Cross
    }
}
