/*
 * Delegate type for handlers that receive a sender and TrackLogCompletedEventArgs.
 */
namespace GH1x00Configurator.GPS
{
    public delegate void TrackLogCompletedEventHandler(object sender, TrackLogCompletedEventArgs e);
}
