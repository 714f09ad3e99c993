using System;

namespace GH1x00Configurator.GPS
{
    /// <summary>
    /// Result of a tracker operation. Success is 0 under both names, so results can be ORed
    /// together and the sum compared with Done.
    /// </summary>
    [Flags]
    public enum OpCompletionStatus
    {
        COMPLETED_SUCCESS = 0,
        Done = COMPLETED_SUCCESS,
        /// <summary>
        /// The tracker refused the request.
        /// </summary>
        Error = 1,
        /// <summary>
        /// The tracker did not answer, or the port is not open.
        /// </summary>
        Timeout = 2,
        /// <summary>
        /// The battery is still being measured; ask again a little later.
        /// </summary>
        BAT_MEAS_IN_PROGRESS = 4,
        /// <summary>
        /// The dialog gave up on the tracker, which should be disconnected.
        /// </summary>
        Closing = 8
    }
}
