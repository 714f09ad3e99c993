/*
 * Keeps track logs, their points and stored SMS in one DataSet that is loaded from the XML file on
 * first use and rewritten in full after each change. Changing methods edit the DataSet under
 * _sync, call Save, then AcceptChanges; the adding methods roll back with RejectChanges when this
 * fails. Points belong to their Log row through LogId. Profile ids come from Profiles.Instance.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.TrackLog;

namespace GH1x00Configurator.DataStorage
{
    /// <summary>
    /// The local store: one DataSet (tables Log, Point and Sms) kept in memory and written whole,
    /// with its schema, to an XML file in the data folder after every change. All access is
    /// serialised on one lock, and every read hands out new tables, so worker threads may read
    /// while the UI thread writes. The profile list is not stored here: it is built from the
    /// profiles the configuration keeps, so the ids agree.
    /// </summary>
    internal sealed class XmlDataStorage : ILogStorage, ISmsStorage, IProfileStorage
    {
        private const string FILE_NAME = "Storage.xml";
        private const string LOG_TABLE = "Log";
        private const string POINT_TABLE = "Point";
        private const string SMS_TABLE = "Sms";

        /// <summary>
        /// Guards _dataSet and the file. Everything except ReadProfileList and the copying part of
        /// SaveLog takes it.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Null until EnsureLoaded fills it and again after Delete, so the next access loads the
        /// file or starts empty.
        /// </summary>
        private DataSet _dataSet;

        /// <summary>
        /// Raised from SaveLog on the caller's thread with values 0-99 while points are copied,
        /// then always once with 100 at the end, even when the save failed.
        /// </summary>
        public event ProgressChangedEventHandler LogEntrySaved;

        private static string FileName
        {
            get { return Path.Combine(StorageAccess.DataDirectory, FILE_NAME); }
        }

        #region Store file

        /// <summary>
        /// Loads the store, and writes an empty one when there is no file yet.
        /// </summary>
        public void Initialize()
        {
            lock (_sync)
            {
                // A first run writes an empty store with its schema, so the file exists from then
                // on. EnsureLoaded then finds _dataSet already set and returns.
                if (!File.Exists(FileName))
                {
                    _dataSet = CreateDataSet();
                    Save();
                }
                EnsureLoaded();
            }
        }

        public void Delete()
        {
            lock (_sync)
            {
                // With the DataSet dropped and the file gone, the next access starts from an empty
                // store.
                _dataSet = null;
                if (File.Exists(FileName))
                    File.Delete(FileName);
            }
        }

        private void EnsureLoaded()
        {
            if (_dataSet != null)
                return;

            DataSet dataSet = CreateDataSet();
            // A missing file gives an empty store in memory; nothing is written until the next
            // change.
            if (File.Exists(FileName))
            {
                try
                {
                    // The schema comes from the code; the one inside the file is only for readers
                    // of the file.
                    dataSet.ReadXml(FileName, XmlReadMode.IgnoreSchema);
                    // Marks the loaded rows Unchanged, so a later RejectChanges cannot remove
                    // them.
                    dataSet.AcceptChanges();
                }
                catch (Exception e)
                {
                    // File-access errors pass through unchanged. Any other failure, such as
                    // malformed XML or a value that does not fit its column, becomes DbCorrupted,
                    // with the original as the inner exception.
                    if (e is IOException || e is UnauthorizedAccessException)
                        throw;
                    throw new DataStorageException(ErrorType.DbCorrupted, "The data store file cannot be read: " + FileName, e);
                }
            }
            // _dataSet is assigned only after a full read, so a failed load leaves it null and the
            // next call tries again.
            _dataSet = dataSet;
        }

        private void Save()
        {
            // Creates the data folder if it is missing; WriteXml then replaces the whole file.
            Directory.CreateDirectory(StorageAccess.DataDirectory);
            _dataSet.WriteXml(FileName, XmlWriteMode.WriteSchema);
        }

        private static DataSet CreateDataSet()
        {
            DataSet dataSet = new DataSet("Storage");

            DataTable log = dataSet.Tables.Add(LOG_TABLE);
            log.Columns.Add("LogId", typeof(Int32));
            log.Columns.Add("ProfileId", typeof(Int32));
            log.Columns.Add("Name", typeof(String));
            // Unspecified stores the time exactly as given, so no time-zone shift occurs on
            // writing or reading the XML.
            log.Columns.Add("Created", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
            log.Columns.Add("Locations", typeof(Int32));
            log.PrimaryKey = new DataColumn[] { log.Columns["LogId"] };

            DataTable points = TrackLogConverter.CreateTrackLogTable();
            points.TableName = POINT_TABLE;
            // The stored point table is the track-log layout plus LogId as its first column, which
            // links each point to its Log row.
            points.Columns.Add("LogId", typeof(Int32)).SetOrdinal(0);
            dataSet.Tables.Add(points);

            DataTable sms = dataSet.Tables.Add(SMS_TABLE);
            sms.Columns.Add("SmsMessageId", typeof(Int64));
            sms.Columns.Add("MessageType", typeof(Byte));
            sms.Columns.Add("TimeStamp", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
            sms.Columns.Add("PDU", typeof(String));
            sms.PrimaryKey = new DataColumn[] { sms.Columns["SmsMessageId"] };

            return dataSet;
        }

        /// <summary>
        /// Ids start at 1 and follow the highest id in use.
        /// </summary>
        private static long NextId(DataTable table, string column)
        {
            // Scans every row, so an empty table gives 1. Ids 1, 2 and 5 give 6, and once 6 is
            // deleted the next new id is 6 again.
            long max = 0;
            foreach (DataRow row in table.Rows)
                max = Math.Max(max, Convert.ToInt64(row[column]));
            return max + 1;
        }

        private DataRow[] PointsOf(int logId)
        {
            // The id is an int, so the Select filter is a plain number comparison.
            return _dataSet.Tables[POINT_TABLE].Select("LogId = " + logId);
        }

        #endregion

        #region ILogStorage Members

        public DataTable ReadLogList()
        {
            lock (_sync)
            {
                EnsureLoaded();
                // Returns a copy, so callers may bind and edit it without holding the lock or
                // changing the store.
                return _dataSet.Tables[LOG_TABLE].Copy();
            }
        }

        public int SaveLog(string name, int profileId, DataTable data, DateTime created)
        {
            try
            {
                // The points are copied outside the lock, reporting progress; the callers' extra
                // columns (Included, LocalDate) are left behind because only the point columns are
                // copied.
                DataTable points = TrackLogConverter.CreateTrackLogTable();
                // With no rows, the loop never runs and no division happens; the log is stored
                // with zero points.
                int count = data.Rows.Count;
                int lastPercent = -1;
                for (int i = 0; i < count; i++)
                {
                    DataRow source = data.Rows[i];
                    DataRow row = points.NewRow();
                    foreach (DataColumn column in points.Columns)
                    {
                        // A column the caller lacks, or a DBNull value, leaves the new row's
                        // default in place.
                        if (data.Columns.Contains(column.ColumnName) && source[column.ColumnName] != DBNull.Value)
                            row[column] = source[column.ColumnName];
                    }
                    points.Rows.Add(row);

                    // With 200 rows the first step reports 0 (1*99/200) and the last 99. The value
                    // 100 is kept for the finally block, which runs once the store is written or
                    // the save has failed.
                    int percent = (i + 1) * 99 / count;
                    if (percent != lastPercent)
                    {
                        lastPercent = percent;
                        OnLogEntrySaved(percent);
                    }
                }

                lock (_sync)
                {
                    EnsureLoaded();
                    DataTable log = _dataSet.Tables[LOG_TABLE];
                    DataTable storedPoints = _dataSet.Tables[POINT_TABLE];
                    // The id is taken under the lock, so two concurrent saves cannot get the same
                    // one.
                    int logId = (int)NextId(log, "LogId");
                    try
                    {
                        // Values follow the Log column order: LogId, ProfileId, Name, Created,
                        // Locations. Locations is the number of rows copied.
                        log.Rows.Add(logId, profileId, name, created, count);
                        foreach (DataRow point in points.Rows)
                        {
                            DataRow row = storedPoints.NewRow();
                            foreach (DataColumn column in points.Columns)
                                row[column.ColumnName] = point[column];
                            row["LogId"] = logId;
                            storedPoints.Rows.Add(row);
                        }
                        // Save runs before AcceptChanges, so if writing fails the new rows are
                        // still Added and the catch's RejectChanges takes them out of memory.
                        Save();
                        _dataSet.AcceptChanges();
                    }
                    catch
                    {
                        _dataSet.RejectChanges();
                        throw;
                    }
                    return logId;
                }
            }
            catch (Exception)
            {
                // Any failure, whether in copying or in writing, gives -1 instead of an id.
                return -1;
            }
            finally
            {
                OnLogEntrySaved(100);
            }
        }

        public bool RenameLog(int logId, string name)
        {
            lock (_sync)
            {
                EnsureLoaded();
                // False when nothing changes: under Mono the log list's AcceptChanges after a
                // rename raises its ColumnChanged again with the same name, and only a false
                // result ends that round (LogBindingSource renames again on every true).
                DataRow row = _dataSet.Tables[LOG_TABLE].Rows.Find(logId);
                // An unknown logId also returns false, and nothing is written.
                if (row == null || name == Convert.ToString(row["Name"]))
                    return false;
                row["Name"] = name;
                Save();
                _dataSet.AcceptChanges();
                return true;
            }
        }

        public bool DeleteLog(int logId)
        {
            lock (_sync)
            {
                EnsureLoaded();
                DataRow row = _dataSet.Tables[LOG_TABLE].Rows.Find(logId);
                if (row == null)
                    return false;
                DataTable points = _dataSet.Tables[POINT_TABLE];
                // PointsOf returns an array, so removing rows while looping over it does not
                // disturb the loop.
                foreach (DataRow point in PointsOf(logId))
                    points.Rows.Remove(point);
                _dataSet.Tables[LOG_TABLE].Rows.Remove(row);
                Save();
                _dataSet.AcceptChanges();
                return true;
            }
        }

        public DataSet ReadLogEntryList(int logId)
        {
            lock (_sync)
            {
                EnsureLoaded();
                DataSet result = new DataSet();
                // Clone copies the schema only. The result holds at most one Log row and a
                // TrackLog table with all of that log's points, or both tables empty for an
                // unknown id.
                DataTable log = _dataSet.Tables[LOG_TABLE].Clone();
                DataRow logRow = _dataSet.Tables[LOG_TABLE].Rows.Find(logId);
                if (logRow != null)
                    log.ImportRow(logRow);
                result.Tables.Add(log);
                result.Tables.Add(CopyPoints(PointsOf(logId), "TrackLog", DateTime.MinValue, DateTime.MaxValue));
                return result;
            }
        }

        public DataSet ReadLogEntryList(int profileId, DateTime fromUtc, DateTime toUtc)
        {
            lock (_sync)
            {
                EnsureLoaded();
                DataSet result = new DataSet();
                DataTable log = _dataSet.Tables[LOG_TABLE].Clone();
                result.Tables.Add(log);
                // Every Log row of the profile is included. A points table named TrackLog plus the
                // log id is added only when at least one of its points falls within
                // fromUtc..toUtc.
                foreach (DataRow logRow in _dataSet.Tables[LOG_TABLE].Rows)
                {
                    if ((int)logRow["ProfileId"] != profileId)
                        continue;
                    log.ImportRow(logRow);
                    int logId = (int)logRow["LogId"];
                    DataTable points = CopyPoints(PointsOf(logId), "TrackLog" + logId, fromUtc, toUtc);
                    if (points.Rows.Count > 0)
                        result.Tables.Add(points);
                }
                return result;
            }
        }

        private static DataTable CopyPoints(DataRow[] rows, string tableName, DateTime fromUtc, DateTime toUtc)
        {
            DataTable table = TrackLogConverter.CreateTrackLogTable();
            table.TableName = tableName;
            foreach (DataRow row in rows)
            {
                DateTime date = (DateTime)row["Date"];
                // Both bounds are inclusive. ImportRow matches columns by name, so the stored
                // LogId column is dropped from the copy.
                if (date >= fromUtc && date <= toUtc)
                    table.ImportRow(row);
            }
            return table;
        }

        private void OnLogEntrySaved(int percent)
        {
            ProgressChangedEventHandler handler = LogEntrySaved;
            if (handler != null)
                handler(this, new ProgressChangedEventArgs(percent, null));
        }

        #endregion

        #region ISmsStorage Members

        public DataTable ReadSms(byte messageType)
        {
            lock (_sync)
            {
                EnsureLoaded();
                DataTable sms = _dataSet.Tables[SMS_TABLE];
                // Clone gives the schema; matching rows are imported, so callers get a table that
                // is detached from the store.
                DataTable result = sms.Clone();
                foreach (DataRow row in sms.Rows)
                {
                    if ((byte)row["MessageType"] == messageType)
                        result.ImportRow(row);
                }
                return result;
            }
        }

        /// <summary>
        /// Gives an empty table with the Sms columns, in a different order and without a key, for
        /// callers to fill and pass to SaveSms, which reads values by name.
        /// </summary>
        public DataTable NewDataTable
        {
            get
            {
                DataTable table = new DataTable(SMS_TABLE);
                table.Columns.Add("MessageType", typeof(Byte));
                table.Columns.Add("TimeStamp", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
                table.Columns.Add("PDU", typeof(String));
                table.Columns.Add("SmsMessageId", typeof(Int64));
                return table;
            }
        }

        public bool SaveSms(DataTable data)
        {
            lock (_sync)
            {
                EnsureLoaded();
                DataTable sms = _dataSet.Tables[SMS_TABLE];
                // The first free id is found once per batch and then counted up per row: with
                // stored ids 3 and 7, two new rows get 8 and 9.
                long id = NextId(sms, "SmsMessageId");
                try
                {
                    foreach (DataRow row in data.Rows)
                    {
                        // The assigned id is also written back into the caller's row, so the
                        // caller learns it.
                        row["SmsMessageId"] = id;
                        sms.Rows.Add(id++, row["MessageType"], row["TimeStamp"], row["PDU"]);
                    }
                    // If writing fails, the added rows are rejected and the exception rethrown;
                    // the ids already written into the caller's rows stay.
                    Save();
                    _dataSet.AcceptChanges();
                }
                catch
                {
                    _dataSet.RejectChanges();
                    throw;
                }
                return true;
            }
        }

        public bool DeleteSms(long smsMessageId)
        {
            lock (_sync)
            {
                EnsureLoaded();
                // Find looks the id up by primary key. An unknown id returns false without
                // writing.
                DataRow row = _dataSet.Tables[SMS_TABLE].Rows.Find(smsMessageId);
                if (row == null)
                    return false;
                _dataSet.Tables[SMS_TABLE].Rows.Remove(row);
                Save();
                _dataSet.AcceptChanges();
                return true;
            }
        }

        #endregion

        #region IProfileStorage Members

        public DataTable ReadProfileList()
        {
            // Builds a fresh table from Profiles.Instance on every call, without the lock or the
            // store file; AcceptChanges leaves its rows Unchanged.
            DataTable table = new DataTable("Profile");
            table.Columns.Add("ProfileId", typeof(Int32));
            table.Columns.Add("Name", typeof(String));
            table.Columns.Add("Imei", typeof(String));
            foreach (Profile profile in Profiles.Instance)
                table.Rows.Add(profile.Id, profile.Name, profile.Imei);
            table.AcceptChanges();
            return table;
        }

        #endregion
    }
}
