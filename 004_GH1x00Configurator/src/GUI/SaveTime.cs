namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Represents the method that will be executed when
    /// time is recalculated.
    /// </summary>
    /// <param name="timeOffset">Time offset in minutes</param>
    public delegate void SaveTime(double timeOffset);
}
