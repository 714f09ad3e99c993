namespace GH1x00Configurator.GSM
{
    /// <summary>
    /// Steps of sending a message: Dialing when the send starts, Sending once the modem has taken
    /// the message, Sent right after it, NotSending when the send failed.
    /// </summary>
    public enum MessageState
    {
        Dialing,
        Sending,
        Sent,
        NotSending
    }
}
