/*
 * Parses a track-log XML file into a header and a DataTable on a thread-pool thread. Each
 * ReadAsync registers its taskId in _tasks. CancelAsync sets that entry's flag, which the worker
 * checks whenever the read percentage changes, and the entry is removed before Completed is
 * posted. Progress and completion go through an AsyncOperation made on the calling thread, so a UI
 * caller gets both events on its own thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using GH1x00Configurator.Common.TrackLog.Data;

namespace GH1x00Configurator.Common.TrackLog
{
    /// <summary>
    /// Reads a track-log file written by TrackLogWriter (format described there) on a worker
    /// thread. ProgressChanged and Completed are raised on the thread that started the read.
    /// </summary>
    public class TrackLogReader
    {
        /// <summary>
        /// Task ids of the running reads; true once a read is to be cancelled.
        /// </summary>
        private readonly Dictionary<object, bool> _tasks = new Dictionary<object, bool>();

        public event EventHandler<TrackLogReadingCompletedEventArgs> Completed;
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public void ReadAsync(string fileName, object taskId)
        {
            // Captures the caller's synchronization context; every later event is posted through
            // this operation.
            AsyncOperation operation = AsyncOperationManager.CreateOperation(taskId);
            lock (_tasks)
            {
                // The task is registered before the work is queued, so a CancelAsync made right
                // after ReadAsync already finds it.
                _tasks[taskId] = false;
            }
            ThreadPool.QueueUserWorkItem(delegate
            {
                TrackLogHeader header = null;
                DataTable data = null;
                Exception error = null;
                bool cancelled = false;
                try
                {
                    data = Read(fileName, out header, delegate(int percent)
                    {
                        // Post does not wait: progress events queue on the starting thread while
                        // reading goes on. The returned value is the cancel check that Read obeys.
                        operation.Post(delegate { OnProgressChanged(new ProgressChangedEventArgs(percent, taskId)); }, null);
                        return !IsCancelled(taskId);
                    });
                    // Read returns null only when stopped by cancellation, so a null table means
                    // the read was cancelled.
                    cancelled = data == null;
                }
                catch (Exception e)
                {
                    // Any failure, such as a bad file, a missing header attribute or an unparsable
                    // value, reaches Completed as Error, with header and data null.
                    error = e;
                }
                lock (_tasks)
                {
                    // The entry is removed before completion is posted, so a CancelAsync arriving
                    // after this point does nothing.
                    _tasks.Remove(taskId);
                }
                // Completion is posted exactly once per ReadAsync, whether the read succeeded,
                // failed or was cancelled.
                operation.PostOperationCompleted(delegate { OnCompleted(new TrackLogReadingCompletedEventArgs(header, data, error, cancelled, taskId)); }, null);
            });
        }

        public void CancelAsync(object taskId)
        {
            lock (_tasks)
            {
                if (_tasks.ContainsKey(taskId))
                    _tasks[taskId] = true;
            }
        }

        /// <summary>
        /// Reads the file; progress(percent) is called as the file is read and returns false to
        /// stop, in which case the result is null.
        /// </summary>
        private static DataTable Read(string fileName, out TrackLogHeader header, Predicate<int> progress)
        {
            header = null;
            using (FileStream stream = File.OpenRead(fileName))
            using (XmlReader xml = XmlReader.Create(stream))
            {
                // Skips to the first root element; a file without one is rejected with a
                // FormatException.
                if (!xml.ReadToFollowing(TrackLogWriter.ROOT))
                    throw new FormatException("Not a track-log file: " + fileName);
                // Dates must match TrackLogWriter.DATE_FORMAT and numbers use the invariant
                // culture. A missing Created, From, To or Locations attribute makes the parse
                // throw, while a missing Imei is kept as null.
                string imei = xml.GetAttribute("Imei");
                DateTime created = ParseDate(xml.GetAttribute("Created"));
                DateTime from = ParseDate(xml.GetAttribute("From"));
                DateTime to = ParseDate(xml.GetAttribute("To"));
                int locations = int.Parse(xml.GetAttribute("Locations"), CultureInfo.InvariantCulture);

                DataTable table = TrackLogConverter.CreateTrackLogTable();
                int lastPercent = -1;
                while (xml.ReadToFollowing(TrackLogWriter.POINT))
                {
                    DataRow row = table.NewRow();
                    foreach (DataColumn column in table.Columns)
                    {
                        // Attributes are matched to columns by name; a column with no matching
                        // attribute is left unset in the row.
                        string value = xml.GetAttribute(column.ColumnName);
                        if (value == null)
                            continue;
                        if (column.DataType == typeof(DateTime))
                            row[column] = ParseDate(value);
                        else
                            row[column] = Convert.ChangeType(value, column.DataType, CultureInfo.InvariantCulture);
                    }
                    table.Rows.Add(row);

                    // Gives the percentage of file bytes consumed, so position 30000 of 120000
                    // gives 25. The zero-length branch avoids dividing by zero.
                    int percent = stream.Length == 0 ? 100 : (int)(stream.Position * 100 / stream.Length);
                    // Progress is reported, and cancellation checked, only when the whole
                    // percentage changes, not for every point.
                    if (percent != lastPercent)
                    {
                        lastPercent = percent;
                        if (!progress(percent))
                            return null;
                    }
                }
                // Marks every row Unchanged, so the table arrives without pending additions.
                table.AcceptChanges();
                // The header's Locations comes from the attribute, not from counting the rows
                // read.
                header = new TrackLogHeader(imei, created, from, to, locations);
                header.Source = TrackLogSource.LogFile;
                return table;
            }
        }

        private static DateTime ParseDate(string value)
        {
            return DateTime.ParseExact(value, TrackLogWriter.DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        private bool IsCancelled(object taskId)
        {
            lock (_tasks)
            {
                return _tasks.ContainsKey(taskId) && _tasks[taskId];
            }
        }

        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            EventHandler<ProgressChangedEventArgs> handler = ProgressChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnCompleted(TrackLogReadingCompletedEventArgs e)
        {
            EventHandler<TrackLogReadingCompletedEventArgs> handler = Completed;
            if (handler != null)
                handler(this, e);
        }
    }
}
