namespace GH1x00Configurator.Mapping.GUI
{
    /// <summary>
    /// The panel MapPanel shows above the map.
    /// </summary>
    public enum ControlPanelType
    {
        /// <summary>
        /// The date range, Show button and geofence check box (MapControlPanel).
        /// </summary>
        Default,
        /// <summary>
        /// The circle-selection instructions with a Done button (DonePanel).
        /// </summary>
        DonePanel
    }
}
