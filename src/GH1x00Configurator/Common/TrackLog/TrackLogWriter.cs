using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using GH1x00Configurator.Common.TrackLog.Data;

namespace GH1x00Configurator.Common.TrackLog
{
    /// <summary>
    /// Writes a track log to the program's own track-log file, which TrackLogReader reads back.
    /// The file is UTF-8 XML: a root element TrackLog with the header as attributes (Imei,
    /// Created, From, To, Locations) and one Point element per point whose attributes are the
    /// point columns (Date, Lat, Long, ... ExtraData). Dates are written as
    /// yyyy-MM-dd HH:mm:ss.fff, numbers in the invariant culture, a missing double as NaN. The
    /// CSV and KML writers derive from this class and write their own format.
    /// </summary>
    public class TrackLogWriter
    {
        internal const string ROOT = "TrackLog";
        internal const string POINT = "Point";
        internal const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";
        internal static readonly string[] COLUMNS = { "Date", "Lat", "Long", "Alt", "Speed", "Satellites", "Angle", "CellId", "SignalQuality", "OperatorCode", "HDOP", "VDOP", "PDOP", "Battery", "USB", "Live", "ExtraData" };

        /// <summary>
        /// Task ids of the running writes; true once a write is to be cancelled.
        /// </summary>
        private readonly Dictionary<object, bool> _tasks = new Dictionary<object, bool>();

        public event TrackLogWriteProgressChangedEventHandler ProgressChanged;
        public event TrackLogWriteCompletedEventHandler TrackLogWriten;

        /// <summary>
        /// Converts the items (rows of a BindingSource or a grid's selected rows) with the
        /// converter on the calling thread, then writes the file on a worker thread. ProgressChanged
        /// and TrackLogWriten are raised on the calling thread.
        /// </summary>
        public void WriteTrackLogAsync(TrackLogHeader header, IList items, Converter<object, LogEntry> converter, string fileName, object taskId)
        {
            StartWrite(header, items, converter, fileName, taskId, null);
        }

        public void CancelWriteTrackLogAsync(object taskId)
        {
            lock (_tasks)
            {
                if (_tasks.ContainsKey(taskId))
                    _tasks[taskId] = true;
            }
        }

        protected void StartWrite(TrackLogHeader header, IList items, Converter<object, LogEntry> converter, string fileName, object taskId, List<string> columns)
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(taskId);
            List<LogEntry> entries = new List<LogEntry>(items.Count);
            Exception error = null;
            try
            {
                foreach (object item in items)
                    entries.Add(converter(item));
            }
            catch (Exception e)
            {
                error = e;
            }
            lock (_tasks)
            {
                _tasks[taskId] = false;
            }

            ThreadPool.QueueUserWorkItem(delegate
            {
                bool cancelled = false;
                int lastPercent = -1;
                if (error == null)
                {
                    try
                    {
                        using (StreamWriter writer = new StreamWriter(fileName, false, new UTF8Encoding(false)))
                        {
                            Write(writer, header, entries, columns, delegate(int index)
                            {
                                if (IsCancelled(taskId))
                                {
                                    cancelled = true;
                                    return false;
                                }
                                int percent = (index + 1) * 100 / entries.Count;
                                if (percent != lastPercent)
                                {
                                    lastPercent = percent;
                                    operation.Post(delegate { OnProgressChanged(new ProgressChangedEventArgs(percent, taskId)); }, null);
                                }
                                return true;
                            });
                        }
                        if (cancelled)
                            File.Delete(fileName);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                }
                lock (_tasks)
                {
                    _tasks.Remove(taskId);
                }
                operation.PostOperationCompleted(delegate { OnTrackLogWriten(new AsyncCompletedEventArgs(error, cancelled && error == null, taskId)); }, null);
            });
        }

        /// <summary>
        /// Writes the whole file. Before each entry the writer calls next(index), which reports
        /// progress and returns false when the write was cancelled.
        /// </summary>
        protected virtual void Write(TextWriter writer, TrackLogHeader header, IList<LogEntry> entries, List<string> columns, Predicate<int> next)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter xml = XmlWriter.Create(writer, settings))
            {
                xml.WriteStartElement(ROOT);
                xml.WriteAttributeString("Imei", header.Imei ?? string.Empty);
                xml.WriteAttributeString("Created", FormatDate(header.Created));
                xml.WriteAttributeString("From", FormatDate(header.DateFrom));
                xml.WriteAttributeString("To", FormatDate(header.DateTo));
                xml.WriteAttributeString("Locations", FormatInt(entries.Count));
                for (int i = 0; i < entries.Count; i++)
                {
                    if (!next(i))
                        return;
                    LogEntry e = entries[i];
                    string[] values = {
                        FormatDate(e.Date), FormatDouble(e.Latitude), FormatDouble(e.Longitude), FormatInt(e.Altitude),
                        FormatInt(e.Speed), FormatInt(e.Satellites), FormatInt(e.Angle), e.CellId, FormatInt(e.SignalQuality),
                        e.OperatorCode, FormatDouble(e.HDOP), FormatDouble(e.VDOP), FormatDouble(e.PDOP), FormatInt(e.Battery),
                        e.USB.ToString(CultureInfo.InvariantCulture), FormatInt(e.Live), e.ExtraData };
                    xml.WriteStartElement(POINT);
                    for (int c = 0; c < COLUMNS.Length; c++)
                        xml.WriteAttributeString(COLUMNS[c], values[c] ?? string.Empty);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
        }

        internal static string FormatDate(DateTime date)
        {
            return date.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        internal static string FormatDouble(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        internal static string FormatInt(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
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
            TrackLogWriteProgressChangedEventHandler handler = ProgressChanged;
            if (handler != null)
                handler(e);
        }

        protected virtual void OnTrackLogWriten(AsyncCompletedEventArgs e)
        {
            TrackLogWriteCompletedEventHandler handler = TrackLogWriten;
            if (handler != null)
                handler(this, e);
        }
    }
}
