namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Log type
    /// </summary>
    enum LogType
    {
        /// <summary>
        /// Event points
        /// </summary>
        EventPoints,
        
        /// <summary>
        /// Periodical points
        /// </summary>
        PeriodicalPoints,

        /// <summary>
        /// Alarm points
        /// </summary>
        AlarmPoints,

        /// <summary>
        /// All points
        /// </summary>
        AllPoints = -1
    }
}
