namespace GH1x00Configurator
{
    /// <summary>
    /// Defines actions for responses over SMS
    /// </summary>
    public enum MoveSmsToComputerType
    {
        /// <summary>
        /// Messages shouldn't be moved (they will be deleted!)
        /// </summary>
        None,

        /// <summary>
        /// Should be asked on each response
        /// </summary>
        Ask,

        /// <summary>
        /// Allways move 
        /// </summary>
        All
    }
}
