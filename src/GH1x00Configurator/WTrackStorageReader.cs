/*
 * Base class for decorators over ITrackStorageReader: ReadFromStorage forwards to the wrapped
 * reader by default, and subclasses override it to process the result.
 */
namespace GH1x00Configurator
{
    public abstract class WTrackStorageReader : ITrackStorageReader
    {
        #region fields

        private ITrackStorageReader _trackStorageReader;

        #endregion

        #region constructors

        public WTrackStorageReader(ITrackStorageReader trackStorageReader)
        {
            _trackStorageReader = trackStorageReader;
        }

        #endregion


        #region ITrackStorageReader Members

        /// <summary>
        /// The wrapped reader is not checked in the constructor, so a null reader only throws when
        /// this is called.
        /// </summary>
        public virtual TrackData ReadFromStorage()
        {
            return _trackStorageReader.ReadFromStorage();
        }
   
        #endregion
    }
}
