/*
 * Contract for sources that load stored track data and return it as a TrackData value.
 */
namespace GH1x00Configurator
{
    public interface ITrackStorageReader
    {
        TrackData ReadFromStorage();
    }
}
