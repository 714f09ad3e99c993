/*
 * Signature of events that pass a ShowMapEventArgs to their handlers.
 */
namespace GH1x00Configurator.Mapping.GUI
{
    public delegate void ShowMapHandler(object sender, ShowMapEventArgs e);
}
