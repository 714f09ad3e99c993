namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Message type
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Sent messages
        /// </summary>
        Sent,

        /// <summary>
        /// Received messages
        /// </summary>
        Received
    }
}
