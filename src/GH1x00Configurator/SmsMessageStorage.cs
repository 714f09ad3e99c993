/*
 * Keeps received and sent SMS messages both in memory and in the database behind ISmsStorage. Each
 * list is loaded from storage the first time its property is read, then cached. Additions append
 * to that cache, insert only the new rows, copy the database ids back onto them and raise the
 * matching changed event. Removals take messages out of the cache by reference and delete them by
 * Id, and the event is raised only if every one was found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using GH1x00Configurator.DataStorage;
using GH1x00Configurator.GSM;

namespace GH1x00Configurator
{
	public class SmsMessageStorage
	{
		public SmsMessageStorage()
		{
		}

		/// <summary>
		/// Returns the shared instance. Caches belong to each instance, so a separately constructed
		/// storage queries the database again.
		/// </summary>
		public static SmsMessageStorage Default
		{
			get { return instance; }
		}

		public List<SmsMessageRowData> ReceivedSmsMessages
		{
			get
			{
				// The first read queries storage for received messages. Later reads return the
				// same list object, and changes callers make to it are not written back.
				if (receivedSmsMessageList == null)
				{
					receivedSmsMessageList = read(SmsMessageType.Received);
				}
				return receivedSmsMessageList.SmsMessages;
			}
		}

		public List<SmsMessageRowData> SentSmsMessages
		{
			get
			{
				if (sentSmsMessageList == null)
				{
					sentSmsMessageList = read(SmsMessageType.Sent);
				}
				return sentSmsMessageList.SmsMessages;
			}
		}

		public void AddReceivedSmsMessages(List<SmsMessage> smsMessageList)
		{
			AddReceivedSmsMessages(RowDataFromSmsMessageList(smsMessageList));
		}

		public void AddReceivedSmsMessages(List<SmsMessageRowData> smsMessageRowDataList)
		{
			// Reading ReceivedSmsMessages first loads the stored rows, so the new rows land after
			// them. write then sets Id on these same objects, which the cache also holds.
			ReceivedSmsMessages.AddRange(smsMessageRowDataList);
			write(SmsMessageType.Received, smsMessageRowDataList);
			OnReceivedSmsMessageListChanged();
		}

		public void AddSentSmsMessages(List<SmsMessage> smsMessageList)
		{
			AddSentSmsMessages(RowDataFromSmsMessageList(smsMessageList));
		}

		public void AddSentSmsMessages(List<SmsMessageRowData> smsMessageRowDataList)
		{
			// Same order as for received messages: the cache is loaded and extended, then the rows
			// are inserted and their ids filled, then the event is raised.
			SentSmsMessages.AddRange(smsMessageRowDataList);
			write(SmsMessageType.Sent, smsMessageRowDataList);
			OnSentSmsMessageListChanged();
		}

		public bool RemoveReceivedSmsMessages(List<SmsMessageRowData> smsMessageRowDataList)
		{
			bool result = true;
			foreach (SmsMessageRowData smsMessage in smsMessageRowDataList)
			{
				// Matches by reference, since SmsMessageRowData does not override Equals. Only row
				// objects taken from this list are found, so a new row carrying the same Id would
				// not match.
				if (ReceivedSmsMessages.Remove(smsMessage))
				{
					remove(smsMessage);
				}
				else
				{
					result = false;
				}
			}
			// If any message was missing, the others are still removed from both the list and the
			// database, but no event is raised and false is returned.
			if (result)
			{
				OnReceivedSmsMessageListChanged();
			}
			return result;
		}

		public bool RemoveSentSmsMessages(List<SmsMessageRowData> smsMessageRowDataList)
		{
			bool result = true;
			foreach (SmsMessageRowData smsMessage in smsMessageRowDataList)
			{
				if (SentSmsMessages.Remove(smsMessage))
				{
					remove(smsMessage);
				}
				else
				{
					result = false;
				}
			}
			if (result)
			{
				OnSentSmsMessageListChanged();
			}
			return result;
		}

		/// <summary>
		/// event handler for ReceivedSmsMessages changed (add, remove events)
		/// </summary>
		public event System.EventHandler ReceivedSmsMessageListChanged;

		protected virtual void OnReceivedSmsMessageListChanged()
		{
			if (ReceivedSmsMessageListChanged != null)
			{
				ReceivedSmsMessageListChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// event handler for SentSmsMessages changed (add, remove events)
		/// </summary>
		public event System.EventHandler SentSmsMessageListChanged;

		protected virtual void OnSentSmsMessageListChanged()
		{
			if (SentSmsMessageListChanged != null)
			{
				SentSmsMessageListChanged(this, EventArgs.Empty);
			}
		}

        public static List<SmsMessageRowData> RowDataFromSmsMessageList(List<SmsMessage> smsMessageList)
		{
            // Allocates capacity for one row per message. An empty input gives an empty list.
            List<SmsMessageRowData> smsMessageRowDataList = new List<SmsMessageRowData>(smsMessageList.Count);
            SmsMessageRowData smsMessageRowData;
            foreach(SmsMessage smsMessage in smsMessageList)
            {
                // Rows built here keep Id 0 until write stores them; rows produced by read carry the
                // database id.
                smsMessageRowData = new SmsMessageRowData(smsMessage.PduString, smsMessage.TimeStamp);
                smsMessageRowDataList.Add(smsMessageRowData);
            }
			return smsMessageRowDataList;
		}

		public static Dictionary<SmsMessage, SmsMessageRowData> RowDataDictionaryFromSmsMessageList(List<SmsMessage> smsMessageList)
		{
			// Maps each SmsMessage to its new row. Assigning through the indexer means a key equal
			// to an earlier one replaces its row instead of throwing.
			Dictionary<SmsMessage, SmsMessageRowData> smsMessageRowDataDictionary = new Dictionary<SmsMessage, SmsMessageRowData>(smsMessageList.Count);
			SmsMessageRowData smsMessageRowData;
			foreach (SmsMessage smsMessage in smsMessageList)
			{
				smsMessageRowData = new SmsMessageRowData(smsMessage.PduString, smsMessage.TimeStamp);
				smsMessageRowDataDictionary[smsMessage] = smsMessageRowData;
			}
			return smsMessageRowDataDictionary;
		}
		/// <summary>
		/// reads sms message list from data base
		/// </summary>
		/// <returns></returns>
		private static SmsMessageList read(SmsMessageType smsMessageType)
		{
			SmsMessageList smsMessageList = new SmsMessageList();
			smsMessageList.SmsMessages = new List<SmsMessageRowData>();
			smsMessageList.Type = smsMessageType;

			// The message type is passed as its byte value, which is the same value write stores
			// in the MessageType column.
			DataTable dataTable = smsStorage.ReadSms((byte)smsMessageType);

			SmsMessageRowData smsMessage;
			foreach (DataRow row in dataTable.Rows)
			{
				// Columns are converted with invariant formats. The database id goes into Id so
				// that remove can later find the row.
				smsMessage = new SmsMessageRowData(Convert.ToInt64(row["SmsMessageId"], NumberFormatInfo.InvariantInfo),
					Convert.ToString(row["PDU"], CultureInfo.InvariantCulture),
					Convert.ToDateTime(row["TimeStamp"], DateTimeFormatInfo.InvariantInfo));

				smsMessageList.SmsMessages.Add(smsMessage);
			}

			return smsMessageList;
		}

		/// <summary>
		/// saves sms message list in data base
		/// </summary>
		/// <param name="smsMessageList"></param>
		private static void write(SmsMessageType smsMessageType, IEnumerable<SmsMessageRowData> smsMessageList)
		{
			// Starts from an empty table with the storage schema. SmsMessageId is filled by SaveSms
			// and copied back to the messages, in the same order.
			DataTable smsTable = smsStorage.NewDataTable;
			DataRow row;
			foreach (SmsMessageRowData sms in smsMessageList)
			{
				row = smsTable.NewRow();

				row["MessageType"] = (byte)smsMessageType;
				row["TimeStamp"] = sms.TimeStamp;
				row["PDU"] = sms.PDU;

				smsTable.Rows.Add(row);
			}
			smsStorage.SaveSms(smsTable);
			// The index advances in step with the second pass. For example, the third message
			// enumerated takes the id from smsTable.Rows[2]. An empty input saves an empty table
			// and assigns nothing.
			int index = 0;
			foreach (SmsMessageRowData sms in smsMessageList)
			{
				sms.Id = Convert.ToInt64(smsTable.Rows[index++]["SmsMessageId"], NumberFormatInfo.InvariantInfo);
			}
		}


		private static void remove(SmsMessageRowData smsMessage)
		{
			// Gets a storage object from StorageAccess on each call instead of using the static
			// smsStorage field.
			ISmsStorage smsStorage = StorageAccess.GetSmsStorage();
			smsStorage.DeleteSms(smsMessage.Id);
		}
		/// <summary>
		/// Static initializers run in textual order, so instance is built before smsStorage is set.
		/// The empty constructor reads no static field, so the order has no effect.
		/// </summary>
		private static SmsMessageStorage instance = new SmsMessageStorage();
		private static ISmsStorage smsStorage = StorageAccess.GetSmsStorage();

		/// <summary>
		/// Null until the matching property is first read. The two lists are loaded independently
		/// of each other.
		/// </summary>
		private SmsMessageList receivedSmsMessageList;
		private SmsMessageList sentSmsMessageList;
	}

	public class SmsMessageList
	{
		private List<SmsMessageRowData> smsMessages;
		private SmsMessageType type;

		public SmsMessageType Type
		{
			get { return type; }
			set { type = value; }
		}
		/// <summary>
		/// When serialized to XML, each row appears as an SMS element inside the SmsMessages
		/// element.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItem("SMS")]
		public List<SmsMessageRowData> SmsMessages
		{
			get { return smsMessages; }
			set { smsMessages = value; }
		}
	}
	public class SmsMessageRowData
	{
		/// <summary>
		/// remove deletes the database row by this value, so it must hold the stored id before the
		/// row is removed.
		/// </summary>
		private long id;
		private string pdu;
		private DateTime timeStamp;

		/// <summary>
		/// Leaves PDU null, TimeStamp at DateTime.MinValue and Id at 0.
		/// </summary>
		public SmsMessageRowData()
		{
		}

		public SmsMessageRowData(string pdu, DateTime timeStamp) : this()
		{
			this.pdu = pdu;
			this.timeStamp = timeStamp;
		}

		public SmsMessageRowData(long id, string pdu, DateTime timeStamp) : this(pdu, timeStamp)
		{
			this.id = id;
		}

		public long Id
		{
			get { return id; }
			set { id = value; }
		}

		public DateTime TimeStamp
		{
			get { return timeStamp; }
			set { timeStamp = value; }
		}

		public string PDU
		{
			get { return pdu; }
			set { pdu = value; }
		}
	}
}
