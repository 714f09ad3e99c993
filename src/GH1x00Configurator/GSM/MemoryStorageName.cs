namespace GH1x00Configurator.GSM
{
    /// <summary>
    /// Message storages of a modem: ME the phone memory, SM the SIM card.
    /// </summary>
    public enum MemoryStorageName
    {
        ME,
        SM,
        Unknown
    }
}
