using System;

namespace GH1x00Configurator.GSM
{
    /// <summary>
    /// A step of sending a message. When Exception is set, the exception is thrown after the
    /// handlers ran unless one of them cleared ThrowException.
    /// </summary>
    public class MessageStateChangedEventArgs : EventArgs
    {
        public MessageStateChangedEventArgs(SmsMessage message, MessageState messageState, Exception exception)
        {
            Message = message;
            MessageState = messageState;
            Exception = exception;
            ThrowException = true;
        }

        public SmsMessage Message { get; private set; }

        public MessageState MessageState { get; private set; }

        public Exception Exception { get; private set; }

        public bool ThrowException { get; set; }
    }
}
