namespace GH1x00Configurator.GSM
{
    /// <summary>
    /// The state of a message in a modem storage (3GPP 27.005 &lt;stat&gt;). Unknown is the state of a
    /// message that is not on the modem (e.g. one stored on the computer).
    /// </summary>
    public enum MessageStatus
    {
        Unknown,
        /// <summary>
        /// REC UNREAD (0).
        /// </summary>
        Unread,
        /// <summary>
        /// REC READ (1).
        /// </summary>
        Read,
        /// <summary>
        /// STO SENT (3).
        /// </summary>
        Received,
        /// <summary>
        /// STO UNSENT (2).
        /// </summary>
        UnreadStored
    }
}
