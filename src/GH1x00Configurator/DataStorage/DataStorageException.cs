/*
 * Reports a local store failure, together with the ErrorType that tells its kind. XmlDataStorage
 * raises it with DbCorrupted when the store file cannot be parsed.
 */
using System;

namespace GH1x00Configurator.DataStorage
{
    /// <summary>
    /// Raised when the local store cannot be used.
    /// </summary>
    [Serializable]
    public class DataStorageException : Exception
    {
        private readonly ErrorType _errorType;

        public DataStorageException(ErrorType errorType, string message, Exception innerException)
            : base(message, innerException)
        {
            _errorType = errorType;
        }

        public ErrorType ErrorType
        {
            get { return _errorType; }
        }
    }
}
