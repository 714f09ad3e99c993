namespace GH1x00Configurator.GPS
{
    /// <summary>
    /// State of the SIM card inside the tracker.
    /// </summary>
    public enum SimStatus
    {
        Ready,
        PINRequired,
        PUKRequired,
        NotInserted
    }
}
