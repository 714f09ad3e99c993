namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// The SMS requests of the commands panel; each value is the number n of its "RQSTn" entry in
    /// the configuration.
    /// </summary>
    public enum SMSRequestType
    {
        SystemInformation = 0,
        Geofence = 2,
        GetFix = 4,
        AlarmStart = 5,
        AlarmStop = 6,
        Spy = 7,
        SendTrack = 8,
        SendTrackOn = 9,
        SendTrackOff = 10,
        RestartDevice = 11,
        CF = 18
    }
}
