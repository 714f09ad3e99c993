using System;
using System.Collections.Generic;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Lists received SMS: those on the modem (unread and read, in the phone and the SIM memory) and
    /// those moved to the computer. Messages arriving while the modem is connected are added at
    /// once.
    /// </summary>
    public class SmsInbox : SmsListBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmsInbox" /> class.
        /// </summary>
        public SmsInbox()
        {
            Name = "SmsInbox";
            Text = Resources.SmsListViewInboxItemText;
            descriptionLabel.Text = "Messages received by the GSM modem, on the modem and on the computer.";
            gradientCaption1.AntiAlias = true;
            gradientPanel1.AntiAlias = true;
            AddressColumn.HeaderText = Resources.HeaderTextFrom;

            SMS.Default.NewMessageReceived += new EventHandler<MessageEventArgs>(SMS_NewMessageReceived);
        }

        public override bool RefreshMessages()
        {
            // As in SmsSentItems: true once a phone storage has been read.
            bool retVal = base.RefreshMessages();

            if (SMS.Default.IsConnected)
            {
                List<SmsMessage> smsMessages = new List<SmsMessage>();
                foreach (MemoryStorageName storage in new[] { MemoryStorageName.ME, MemoryStorageName.SM })
                {
                    if (SMS.Default.SupportedMessageStorage[MemoryStorageType.Preferred].Contains(storage.ToString()))
                    {
                        if (!SMS.Default.Mem1.Name.Equals(storage.ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            SMS.Default.SetPreferredMessageStorage(storage);
                        }
                        smsMessages.AddRange(SMS.Default.ListMessages(MessageStatus.Unread));
                        smsMessages.AddRange(SMS.Default.ListMessages(MessageStatus.Read));
                        retVal = true;
                    }
                }
                SetPhoneMessages(smsMessages, true);
            }

            if (!retVal && PhoneMessagesShowing)
            {
                ClearPhoneMessages();
            }

            return retVal;
        }

        /// <summary>
        /// Saved and shown before they are deleted from the phone, as in SmsSentItems.
        /// </summary>
        protected override void MoveMessagesToLocalStorage(List<SmsMessage> messages)
        {
            var messagesDictionary = SmsMessageStorage.RowDataDictionaryFromSmsMessageList(messages);

            SmsMessageStorage.Default.AddReceivedSmsMessages(new List<SmsMessageRowData>(messagesDictionary.Values));

            FillMessageTable(messagesDictionary);

            DeleteMessagesFromPhone(messages);
        }

        protected override List<SmsMessageRowData> LoadMessagesFromLocalStorage()
        {
            return SmsMessageStorage.Default.ReceivedSmsMessages;
        }

        protected override bool DeleteMessagesFromLocalStorage(List<SmsMessageRowData> messages)
        {
            return SmsMessageStorage.Default.RemoveReceivedSmsMessages(messages);
        }

        protected override MessageType MessageType
        {
            get { return GUI.MessageType.Received; }
        }

        /// <summary>
        /// Raised on the UI thread. The phone's messages are listed again, so the arrival is kept
        /// on the phone or moved to the computer by the same rule as a refresh; arrivals that an
        /// earlier refresh already listed or moved are not taken twice.
        /// </summary>
        private void SMS_NewMessageReceived(object sender, MessageEventArgs e)
        {
            RefreshMessages();
        }
    }
}
