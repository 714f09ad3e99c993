using System;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Exposes data if log BindingSource has changed
    /// </summary>
    public class LogBindingSourceChangedEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// -1 means no log is selected; the default constructor leaves both ids at this value.
        /// </summary>
        private int _logId = -1;
        private int _profileId = -1;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public LogBindingSourceChangedEventArgs() { }

        /// <summary>
        /// Constructor with the arguments
        /// </summary>
        /// <param name="logId">id of the selected row in the Log table</param>
        /// <param name="profileId">id of the profile, which was used when the log was made</param>
        public LogBindingSourceChangedEventArgs(int logId, int profileId)
        {
            // Both ids are stored without checks.
            _logId = logId;
            _profileId = profileId;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets id of the selected row in the Log table
        /// </summary>
        public int LogId
        {
            get { return _logId; }
        }

        /// <summary>
        /// Gets id of the profile, which was used when the log was made
        /// </summary>
        public int ProfileId
        {
            get { return _profileId; }
        }
        #endregion
    }
}
