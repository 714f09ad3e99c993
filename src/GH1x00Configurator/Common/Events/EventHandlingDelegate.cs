namespace GH1x00Configurator.Common.Events
{
    /// <summary>
    /// Handles an event; userState carries its data (for SMS events, the parsed ISmsResponse).
    /// </summary>
    public delegate void EventHandlingDelegate(object userState);
}
