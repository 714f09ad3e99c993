namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Represents the method that will be executed when
    /// time is recalculated. It receives the selected time zone value, taken from the combo box's
    /// UTCOffset column.
    /// </summary>
    /// <param name="timeOffset">Time offset from UTC in hours</param>
    public delegate void SaveTime(double timeOffset);
}
