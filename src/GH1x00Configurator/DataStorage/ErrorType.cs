namespace GH1x00Configurator.DataStorage
{
    /// <summary>
    /// What went wrong with the local store.
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// The store file exists but cannot be read back.
        /// </summary>
        DbCorrupted
    }
}
