using System;
using System.Threading;
using log4net;
using System.Reflection;

namespace GH1x00Configurator
{
	/// <summary>
	/// Singleton class to run program in a single instance mode.
	/// </summary>
    public class SingleInstanceRunner : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static SingleInstanceRunner instance;

        private Mutex oneInstanceMutex = null;

        private bool acquired = false;

        private SingleInstanceRunner()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static SingleInstanceRunner Instance
        {
            get
            {
                // The instance is created lazily on first access.
                if (instance == null) instance = new SingleInstanceRunner();
                return instance;
            }
        }

        /// <summary>
        /// Acquires this instance.
        /// </summary>
        public void Acquire()
        {
            var createdNew = false;

            // The Global\ prefix makes the mutex visible across all sessions on the machine. The
            // thread owns it when createdNew is true; otherwise only if no other copy holds it.
            oneInstanceMutex = new Mutex(true, "Global\\GH_Monitoring_Configurator", out createdNew);
            // Ownership is taken once, here, so the one ReleaseMutex in Release frees it.
            acquired = createdNew || oneInstanceMutex.WaitOne(0, false);
            log.InfoFormat("Starting Tracker Monitoring, createdNew={0}", createdNew);
        }

        /// <summary>
        /// Releases this instance.
        /// </summary>
        public void Release()
        {
            // This must run on the thread that owns the mutex, after Acquire; ReleaseMutex throws
            // otherwise.
            oneInstanceMutex.ReleaseMutex();
            oneInstanceMutex.Close();
        }

        /// <summary>
        /// Gets a value indicating whether this instance is acquired.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is acquired; otherwise, <c>false</c>.
        /// </value>
        public bool IsAcquired { get { return acquired; } }

        #region IDisposable
        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (oneInstanceMutex != null)
                {
                    // This closes the handle without releasing ownership.
                    oneInstanceMutex.Close();
                }
            }
        }
        #endregion
    }
}
