/*
 * Shows sent SMS messages in the shared SMS list view, merging messages read from the phone with
 * those kept in local sent-message storage. RefreshMessages pulls messages from the phone's ME and
 * SM storages. A handler on the MessageStateChanged event of SMS.Default stores and shows each
 * message as soon as it is reported sent. The other overrides point the base list at the
 * sent-message part of SmsMessageStorage.
 */
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using GH1x00Configurator.DataStorage;
using System.Collections.Generic;

namespace GH1x00Configurator.GUI
{
	/// <summary>
	/// Lists SMS sent items.
	/// </summary>
	public class SmsSentItems : SmsListBase
	{
        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Initializes a new instance of the <see cref="SmsSentItems" /> class.
		/// </summary>
		public SmsSentItems()
		{
			InitializeComponent();

			AddressColumn.HeaderText = Resources.HeaderTextTo;
            TimeStampColumn.HeaderText = Resources.HeaderTextSent;

            // SMS.Default holds this handler, and through it this control, until Dispose removes
            // it.
            SMS.Default.MessageStateChanged += new EventHandler<MessageStateChangedEventArgs>(SMS_MessageStateChanged);
		}

        /// <summary>
        /// Starts from the base result and sets it true for each supported storage among ME and SM.
        /// ME is read before SM, and each is made the preferred storage only if Mem1 is not already
        /// it, so after a refresh the preferred storage is SM whenever SM is supported.
        /// </summary>
        public override bool RefreshMessages()
        {
            var retVal = base.RefreshMessages();

            if (SMS.Default.IsConnected == true)
            {
                var smsMessages = new List<SmsMessage>();

                // Get messages from ME
                if (SMS.Default.SupportedMessageStorage[MemoryStorageType.Preferred]
                    .Contains(MemoryStorageName.ME.ToString()) == true)
                {
                    if (SMS.Default.Mem1.Name.Equals(MemoryStorageName.ME.ToString(),
                        StringComparison.OrdinalIgnoreCase) == false)
                    {
                        SMS.Default.SetPreferredMessageStorage(MemoryStorageName.ME);
                    }

                    // Both the Received and UnreadStored lists are collected from the storage just
                    // selected.
                    smsMessages.AddRange(SMS.Default.ListMessages(MessageStatus.Received));
                    smsMessages.AddRange(SMS.Default.ListMessages(MessageStatus.UnreadStored));

                    retVal = true;
                }

                // Get messages from SM
                if (SMS.Default.SupportedMessageStorage[MemoryStorageType.Preferred]
                    .Contains(MemoryStorageName.SM.ToString()) == true)
                {
                    if (SMS.Default.Mem1.Name.Equals(MemoryStorageName.SM.ToString(),
                        StringComparison.OrdinalIgnoreCase) == false)
                    {
                        SMS.Default.SetPreferredMessageStorage(MemoryStorageName.SM);
                    }

                    smsMessages.AddRange(SMS.Default.ListMessages(MessageStatus.Received));
                    smsMessages.AddRange(SMS.Default.ListMessages(MessageStatus.UnreadStored));

                    retVal = true;
                }

                // Runs whenever the phone is connected, even with an empty list when neither
                // storage is supported.
                SetPhoneMessages(smsMessages, true);
            }

            // If nothing was read and phone messages are on show, the old list is cleared.
            if (retVal == false && PhoneMessagesShowing == true)
            {
                ClearPhoneMessages();
            }

            return retVal;
        }

        protected override void MoveMessagesToLocalStorage(List<SmsMessage> messages)
        {
            // Messages are saved locally and shown before DeleteMessagesFromPhone runs, so an
            // exception while storing leaves them on the phone.
            var messagesDictionary = SmsMessageStorage.RowDataDictionaryFromSmsMessageList(messages);

            SmsMessageStorage.Default.AddSentSmsMessages(
                new List<SmsMessageRowData>(messagesDictionary.Values));

            FillMessageTable(messagesDictionary);

            DeleteMessagesFromPhone(messages);
        }

        protected override List<SmsMessageRowData> LoadMessagesFromLocalStorage()
        {
            // For this list, local storage is the sent-message set in SmsMessageStorage.
            return SmsMessageStorage.Default.SentSmsMessages;
        }

        protected override bool DeleteMessagesFromLocalStorage(List<SmsMessageRowData> messages)
        {
            return SmsMessageStorage.Default.RemoveSentSmsMessages(messages);
        }

        protected override void ShowCurrentMessageForm()
        {
            base.ShowCurrentMessageForm();
        }

        protected override MessageType MessageType
        {
            get
            {
                return GUI.MessageType.Sent;
            }
        }

        private void SMS_MessageStateChanged(object sender, MessageStateChangedEventArgs e)
        {
            // Only a change to Sent that carries a message is recorded; other states are ignored.
            if (e.Message != null && e.MessageState == MessageState.Sent)
            {
                var sentMessages = new Dictionary<SmsMessage, SmsMessageRowData>();
                // A message whose timestamp is DateTime.MinValue is stamped with the local time of
                // the event.
                sentMessages[e.Message] = new SmsMessageRowData(e.Message.PduString, e.Message.TimeStamp == DateTime.MinValue ? DateTime.Now : e.Message.TimeStamp);

                SmsMessageStorage.Default.AddSentSmsMessages(
                    new List<SmsMessageRowData>(sentMessages.Values));

                FillMessageTable(sentMessages);
            }
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Unsubscribing from the long-lived SMS.Default lets the control be collected and
            // stops the handler from running after disposal.
            if (disposing)
            {
                SMS.Default.MessageStateChanged -= SMS_MessageStateChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmsSentItems));
            ((System.ComponentModel.ISupportInitialize)(this.messageBindingSource)).BeginInit();
            this.gradientPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gradientLine1
            // 
            this.gradientLine1.AccessibleDescription = null;
            this.gradientLine1.AccessibleName = null;
            resources.ApplyResources(this.gradientLine1, "gradientLine1");
            this.gradientLine1.Name = "gradientLine1";
            // 
            // panel
            // 
            this.panel.AccessibleDescription = null;
            this.panel.AccessibleName = null;
            resources.ApplyResources(this.panel, "panel");
            this.panel.BackgroundImage = null;
            this.panel.Font = null;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.AccessibleDescription = null;
            this.descriptionLabel.AccessibleName = null;
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Font = null;
            // 
            // gradientCaption1
            // 
            this.gradientCaption1.AccessibleDescription = null;
            this.gradientCaption1.AccessibleName = null;
            resources.ApplyResources(this.gradientCaption1, "gradientCaption1");
            this.gradientCaption1.AntiAlias = true;
            this.gradientCaption1.Name = "gradientCaption1";
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.AccessibleDescription = null;
            this.gradientPanel1.AccessibleName = null;
            resources.ApplyResources(this.gradientPanel1, "gradientPanel1");
            this.gradientPanel1.AntiAlias = true;
            this.gradientPanel1.Controls.Add(this.descriptionLabel);
            this.gradientPanel1.Font = null;
            this.gradientPanel1.GradientHighColor = global::System.Drawing.SystemColors.ActiveCaptionText;
            this.gradientPanel1.GradientLowColor = global::System.Drawing.SystemColors.ActiveBorder;
            this.gradientPanel1.Name = "gradientPanel1";
            // 
            // SmsSentItems
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "SmsSentItems";
            ((System.ComponentModel.ISupportInitialize)(this.messageBindingSource)).EndInit();
            this.gradientPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
