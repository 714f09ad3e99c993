using System.Data;

namespace GH1x00Configurator.DataStorage
{
    /// <summary>
    /// SMS moved to the computer.
    /// </summary>
    public interface ISmsStorage
    {
        /// <summary>
        /// The stored messages of one type: SmsMessageId, MessageType, TimeStamp and PDU.
        /// </summary>
        DataTable ReadSms(byte messageType);

        /// <summary>
        /// An empty table with the columns MessageType, TimeStamp and PDU, to be filled and passed
        /// to SaveSms, and SmsMessageId, which SaveSms fills.
        /// </summary>
        DataTable NewDataTable { get; }

        /// <summary>
        /// Adds the rows of the table; each gets a new SmsMessageId, also written into its row.
        /// </summary>
        bool SaveSms(DataTable data);

        bool DeleteSms(long smsMessageId);
    }
}
