namespace GH1x00Configurator.GSM
{
    /// <summary>
    /// The storage roles of AT+CPMS: Preferred is mem1 (read, list, delete), Recieve is mem3 (where
    /// new messages are stored).
    /// </summary>
    public enum MemoryStorageType
    {
        Recieve,
        Preferred
    }
}
