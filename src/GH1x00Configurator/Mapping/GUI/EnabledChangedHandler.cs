/*
 * Signature of events that pass the new state in EnabledChangedEventArgs.
 */
namespace GH1x00Configurator.Mapping.GUI
{
    public delegate void EnabledChangedHandler(object sender, EnabledChangedEventArgs e);
}
