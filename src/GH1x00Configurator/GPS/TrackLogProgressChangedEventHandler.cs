/*
 * Delegate type for handlers that receive a sender and TrackLogProgressChangedEventArgs.
 */
namespace GH1x00Configurator.GPS
{
    public delegate void TrackLogProgressChangedEventHandler(object sender, TrackLogProgressChangedEventArgs e);
}
