namespace Jalterex.Logging
{
    /// <summary>
    /// A named logger; the members are those of log4net's logger, which writes the entries.
    /// </summary>
    public interface ILog : log4net.ILog
    {
    }
}
