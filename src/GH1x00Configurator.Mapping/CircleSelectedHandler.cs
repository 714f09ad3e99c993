namespace GH1x00Configurator.Mapping
{
    /// <summary>
    /// Event handler for circle selected event
    /// </summary>
    public delegate void CircleSelectedHandler(object sender, CircleSelectedEventArgs e);
}
