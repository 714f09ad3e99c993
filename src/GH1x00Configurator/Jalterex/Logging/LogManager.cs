using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Jalterex.Logging
{
    /// <summary>
    /// Hands out loggers that write through log4net's configured appenders. It lives in its own
    /// namespace so that it never hides log4net.LogManager in files that import log4net.
    /// </summary>
    public static class LogManager
    {
        public static ILog GetLogger(string name)
        {
            return new Log(log4net.LogManager.GetLogger(typeof(LogManager).Assembly, name).Logger);
        }

        public static ILog GetLogger(Type type)
        {
            return GetLogger(type.FullName);
        }

        /// <summary>
        /// Gets the logger named after the class of the calling method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILog GetLogger()
        {
            return GetLogger(new StackFrame(1, false).GetMethod().DeclaringType);
        }
    }
}
