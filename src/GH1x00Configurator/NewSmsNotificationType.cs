namespace GH1x00Configurator
{
    /// <summary>
    /// Special enumeration which defines, when alert messages
    /// should be shown about recieved SMSs from the device
    /// </summary>
    public enum NewSmsNotificationType
    {
        /// <summary>
        /// Never notify that the message arrived
        /// </summary>
        None,

        /// <summary>
        /// Allways notify on responses
        /// </summary>
        Allways,

        /// <summary>
        /// Notify only if GPS tab is not active
        /// </summary>
        OnlyWhenNotActive
    }
}
