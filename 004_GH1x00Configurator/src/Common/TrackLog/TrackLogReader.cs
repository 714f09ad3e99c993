using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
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
            AsyncOperation operation = AsyncOperationManager.CreateOperation(taskId);
            lock (_tasks)
            {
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
                        operation.Post(delegate { OnProgressChanged(new ProgressChangedEventArgs(percent, taskId)); }, null);
                        return !IsCancelled(taskId);
                    });
                    cancelled = data == null;
                }
                catch (Exception e)
                {
                    error = e;
                }
                lock (_tasks)
                {
                    _tasks.Remove(taskId);
                }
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
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                if (reader.ReadLine() != TrackLogWriter.FILE_SIGNATURE)
                    throw new FormatException("Not a track-log file: " + fileName);
                string imei = HeaderValue(reader, "Imei");
                DateTime created = ParseDate(HeaderValue(reader, "Created"));
                DateTime from = ParseDate(HeaderValue(reader, "From"));
                DateTime to = ParseDate(HeaderValue(reader, "To"));
                int locations = int.Parse(HeaderValue(reader, "Locations"), CultureInfo.InvariantCulture);
                string[] columns = (reader.ReadLine() ?? string.Empty).Split('\t');

                DataTable table = TrackLogConverter.CreateTrackLogTable();
                int lastPercent = -1;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0)
                        continue;
                    string[] values = line.Split('\t');
                    DataRow row = table.NewRow();
                    for (int i = 0; i < columns.Length && i < values.Length; i++)
                    {
                        if (!table.Columns.Contains(columns[i]))
                            continue;
                        DataColumn column = table.Columns[columns[i]];
                        if (column.DataType == typeof(DateTime))
                            row[column] = ParseDate(values[i]);
                        else
                            row[column] = Convert.ChangeType(values[i], column.DataType, CultureInfo.InvariantCulture);
                    }
                    table.Rows.Add(row);

                    int percent = stream.Length == 0 ? 100 : (int)(stream.Position * 100 / stream.Length);
                    if (percent != lastPercent)
                    {
                        lastPercent = percent;
                        if (!progress(percent))
                            return null;
                    }
                }
                table.AcceptChanges();
                header = new TrackLogHeader(imei, created, from, to, locations);
                header.Source = TrackLogSource.LogFile;
                return table;
            }
        }

        private static string HeaderValue(StreamReader reader, string key)
        {
            string line = reader.ReadLine();
            if (line == null || !line.StartsWith(key + "\t", StringComparison.Ordinal))
                throw new FormatException("Track-log file header line " + key + " is missing.");
            return line.Substring(key.Length + 1);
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
