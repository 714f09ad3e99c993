using log4net.Core;

namespace Jalterex.Logging
{
    /// <summary>
    /// The <see cref="ILog"/> handed out by <see cref="LogManager"/>: log4net's own logger
    /// implementation.
    /// </summary>
    internal sealed class Log : LogImpl, ILog
    {
        public Log(ILogger logger)
            : base(logger)
        {
        }
    }
}
