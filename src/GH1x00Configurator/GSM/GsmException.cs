using System;

namespace GH1x00Configurator.GSM
{
    /// <summary>
    /// The modem did not answer, answered with an error, or a message could not be built.
    /// </summary>
    [Serializable]
    public class GsmException : Exception
    {
        public GsmException(string message) : base(message)
        {
        }

        public GsmException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
