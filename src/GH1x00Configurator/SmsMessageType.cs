/*
 * Marks an SMS as received or sent; None means neither of the two.
 */
namespace GH1x00Configurator
{
    public enum SmsMessageType
    {
        None,
        Received,
        Sent
    }
}
