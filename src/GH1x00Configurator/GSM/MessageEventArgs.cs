/*
 * Event data carrying one SmsMessage, which is set in the constructor and has a private setter.
 */
using System;

namespace GH1x00Configurator.GSM
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(SmsMessage message)
        {
            Message = message;
        }

        public SmsMessage Message { get; private set; }
    }
}
