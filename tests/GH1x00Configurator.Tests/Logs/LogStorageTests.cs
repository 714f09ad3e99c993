/*
 * Exercises the local store through ILogStorage, ISmsStorage and SmsMessageStorage: saving,
 * reading back, renaming and deleting track logs and SMS rows, and how a damaged store file is
 * reported. Restart copies the store file's bytes, deletes the store and writes the bytes back.
 * Reads after it therefore come from the file, not from what was held in memory. Each instance
 * draws a random profile id, so its logs do not mix with those of other runs in the same store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using GH1x00Configurator.Common.TrackLog;
using GH1x00Configurator.DataStorage;
using GH1x00Configurator.GUI;
using Xunit;

namespace GH1x00Configurator.Tests.Logs
{
    /// <summary>
    /// The local store through its interfaces, as the track-log window, the storage readers and the
    /// SMS lists use it.
    /// </summary>
    public sealed class LogStorageTests
    {
        /// <summary>
        /// The file the store is loaded from; Restart and the damage test read and rewrite it
        /// directly.
        /// </summary>
        private static readonly string StoreFile = Path.Combine(StorageAccess.DataDirectory, "Storage.xml");
        private readonly ILogStorage logs = StorageAccess.GetLogStorage();
        private readonly int profileId = new Random().Next(100000, 900000);

        /// <summary>
        /// A point table of n points one minute apart from 10:00 UTC, 0.005 degrees of latitude
        /// (about 556 m) apart; odd points carry IO values.
        /// </summary>
        internal static DataTable Points(int n)
        {
            DataTable table = TrackLogConverter.CreateTrackLogTable();
            for (int i = 0; i < n; i++)
            {
                DataRow row = table.NewRow();
                // The minute is i, so n must stay at most 60; a larger n makes the DateTime
                // constructor throw.
                row["Date"] = new DateTime(2024, 5, 1, 10, i, 0, DateTimeKind.Utc);
                // 0.005 degrees at about 111.2 km per degree of latitude gives the 556 m that the
                // distance filter tests rely on.
                row["Lat"] = 54.0 + 0.005 * i;
                row["Long"] = 25.0;
                row["Speed"] = 30 * i;
                row["CellId"] = "260 4097";
                // Only odd points carry IO values, so point 1 is the first with ExtraData.
                row["ExtraData"] = i % 2 == 1 ? "1:5;7:-3;" : "";
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Forgets the loaded store and loads it again from its file, as a new start of the program.
        /// </summary>
        private static void Restart()
        {
            StorageAccess.Initialize();
            byte[] content = File.ReadAllBytes(StoreFile);
            // The saved bytes are written back after the store is deleted, so the second
            // Initialize loads exactly what was on disk.
            StorageAccess.DeleteStorage();
            File.WriteAllBytes(StoreFile, content);
            StorageAccess.Initialize();
        }

        [Fact]
        public void ASavedLogComesBackByIdAndByProfileAndDateAfterARestart()
        {
            DataTable shown = Points(3);
            // The window's own columns, which storage leaves behind.
            shown.Columns.Add("Included", typeof(bool));
            shown.Columns.Add("LocalDate", typeof(DateTime));
            int progress = 0;
            // Keeps the last percentage reported; a finished save ends at 100.
            System.ComponentModel.ProgressChangedEventHandler count = delegate(object s, System.ComponentModel.ProgressChangedEventArgs e) { progress = e.ProgressPercentage; };
            logs.LogEntrySaved += count;
            int id = logs.SaveLog("drive", profileId, shown, new DateTime(2024, 5, 2));
            logs.LogEntrySaved -= count;
            Assert.True(id >= 1);
            Assert.Equal(100, progress);

            Restart();

            DataSet one = logs.ReadLogEntryList(id);
            Assert.Equal("drive", one.Tables["Log"].Rows[0]["Name"]);
            Assert.Equal(3, Convert.ToInt32(one.Tables["Log"].Rows[0]["Locations"]));
            DataTable points = one.Tables["TrackLog"];
            Assert.Equal(3, points.Rows.Count);
            Assert.False(points.Columns.Contains("Included"));
            // Points never set an HDOP, and an unset HDOP comes back as NaN rather than DBNull,
            // since the cast to double succeeds.
            Assert.True(double.IsNaN((double)points.Rows[1]["HDOP"]));
            Assert.Equal("1:5;7:-3;", points.Rows[1]["ExtraData"]);
            // DateTime equality ignores Kind, so this compares only the stored time of point 2,
            // 10:02.
            Assert.Equal(new DateTime(2024, 5, 1, 10, 2, 0), points.Rows[2]["Date"]);

            // The range 10:01 to 11:00 takes points 1 and 2 and leaves out point 0 at 10:00. The
            // log is listed once, with a second table holding its points.
            DataSet range = logs.ReadLogEntryList(profileId, new DateTime(2024, 5, 1, 10, 1, 0), new DateTime(2024, 5, 1, 11, 0, 0));
            Assert.Equal(1, range.Tables["Log"].Rows.Count);
            Assert.Equal(2, range.Tables.Count);
            Assert.Equal(2, range.Tables[1].Rows.Count);
            Assert.True(logs.DeleteLog(id));
        }

        [Fact]
        public void RenamingAndDeletingInTheLogListWriteToTheStore()
        {
            int id = logs.SaveLog("before", profileId, Points(2), DateTime.UtcNow);
            // The list of one profile's logs, keyed by log id so Rows.Find works on it.
            LogBindingSource list = new LogBindingSource(profileId);
            DataTable table = (DataTable)list.DataSource;

            // Under Mono the list raises ColumnChanged again from its AcceptChanges; the store ends
            // that round by reporting the unchanged name as no rename.
            table.Rows.Find(id)["Name"] = "after";
            // Changing the Name cell writes the rename to the store at once.
            Assert.Equal("after", logs.ReadLogEntryList(id).Tables["Log"].Rows[0]["Name"]);
            Assert.False(logs.RenameLog(id, "after"));

            table.Rows.Find(id).Delete();
            // Deleting the row removes the log from the list and its points from the store.
            // Reading the deleted id then gives an empty point table rather than an error.
            Assert.Null(logs.ReadLogList().Rows.Find(id));
            Assert.Equal(0, logs.ReadLogEntryList(id).Tables["TrackLog"].Rows.Count);
        }

        [Fact]
        public void AnSmsIsSavedReadBackByTypeAndDeleted()
        {
            ISmsStorage sms = StorageAccess.GetSmsStorage();
            // A unique PDU string that serves as the row's key in the filters below. Its hex
            // digits hold no quote, so the Select filter stays valid.
            string pdu = "07" + Guid.NewGuid().ToString("N");
            DataTable table = sms.NewDataTable;
            table.Rows.Add((byte)SmsMessageType.Sent, new DateTime(2024, 5, 1, 12, 0, 0), pdu);
            sms.SaveSms(table);

            DataRow[] stored = sms.ReadSms((byte)SmsMessageType.Sent).Select("PDU = '" + pdu + "'");
            Assert.Single(stored);
            Assert.Empty(sms.ReadSms((byte)SmsMessageType.Received).Select("PDU = '" + pdu + "'"));
            Assert.True(sms.DeleteSms(Convert.ToInt64(stored[0]["SmsMessageId"])));
            Assert.Empty(sms.ReadSms((byte)SmsMessageType.Sent).Select("PDU = '" + pdu + "'"));

            // Messages moved to the computer in this run are deleted from the store too.
            List<SmsMessageRowData> moved = new List<SmsMessageRowData> { new SmsMessageRowData(Gsm.SmsPduTests.DeliverPdu("+37061234567", pdu), new DateTime(2024, 5, 1, 12, 0, 0)) };
            SmsMessageStorage.Default.AddReceivedSmsMessages(moved);
            Assert.True(SmsMessageStorage.Default.RemoveReceivedSmsMessages(moved));
            Assert.Empty(sms.ReadSms((byte)SmsMessageType.Received).Select("PDU = '" + moved[0].PDU + "'"));
        }

        [Fact]
        public void ADamagedStoreFileRaisesDbCorrupted()
        {
            StorageAccess.Initialize();
            byte[] content = File.ReadAllBytes(StoreFile);
            StorageAccess.DeleteStorage();
            File.WriteAllText(StoreFile, "<Storage><Log><LogId>");
            try
            {
                DataStorageException error = Assert.Throws<DataStorageException>(() => StorageAccess.Initialize());
                Assert.Equal(ErrorType.DbCorrupted, error.ErrorType);
            }
            finally
            {
                // The damaged store is dropped and the saved file restored, so later tests load a
                // working store.
                StorageAccess.DeleteStorage();
                File.WriteAllBytes(StoreFile, content);
                StorageAccess.Initialize();
            }
        }
    }
}
