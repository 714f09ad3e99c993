/*
 * Writes sample track-log tables through the track-log, CSV and KML writers, then reads the native
 * file back through the reader and checks it against the table. Each writer and the reader finish
 * through a completion event. The Write and Read helpers therefore subscribe first, start the job,
 * and pump Windows Forms messages until the event has stored its arguments. Rows reach the writers
 * as DataRowView items of a BindingSource, and Entry turns each one into a log entry. Every test
 * writes to its own temporary file, which is removed when xUnit disposes the instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using GH1x00Configurator.Common.TrackLog;
using GH1x00Configurator.Common.TrackLog.Data;
using GH1x00Configurator.Tests.Gsm;
using Xunit;

namespace GH1x00Configurator.Tests.Logs
{
    /// <summary>
    /// The track-log file, CSV and KML writers and the file reader, fed the way the track-log window
    /// feeds them (a BindingSource over the shown table and a row converter).
    /// </summary>
    public sealed class TrackLogFileTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance because xUnit builds one instance per test, so tests never
        /// share or inherit a file.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "gh-log-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The header written with every file; the read-back test compares its IMEI and DateTo with
        /// what the reader returns.
        /// </summary>
        private readonly TrackLogHeader header = new TrackLogHeader("352848020000001", new DateTime(2024, 5, 2), new DateTime(2024, 5, 1, 10, 0, 0), new DateTime(2024, 5, 1, 10, 2, 0), 3);

        public void Dispose()
        {
            // File.Delete does not throw when the file is missing, so a test that fails before
            // writing still disposes cleanly.
            File.Delete(file);
        }

        private static LogEntry Entry(object item)
        {
            // Matches the converter the writers take: items of a BindingSource over a DataTable
            // are DataRowView objects, so the cast holds for every item here and the underlying
            // row is converted.
            return TrackLogConverter.DataRowToLogEntry(((DataRowView)item).Row);
        }

        /// <summary>
        /// Starts a write and runs the UI's events until it has completed.
        /// </summary>
        internal static AsyncCompletedEventArgs Write(TrackLogWriter writer, Action start)
        {
            AsyncCompletedEventArgs result = null;
            // Subscribing before start matters: a write that finished before the handler was
            // attached would leave result null, and the wait would fail.
            writer.TrackLogWriten += delegate(object sender, AsyncCompletedEventArgs e) { result = e; };
            start();
            // Each poll pumps messages with Application.DoEvents so a completion delivered through
            // the message loop can run on this thread; if result is still null when WaitFor gives
            // up, the assert fails.
            Assert.True(ModemStandIn.WaitFor(() => { Application.DoEvents(); return result != null; }));
            return result;
        }

        internal static TrackLogReadingCompletedEventArgs Read(string fileName)
        {
            TrackLogReadingCompletedEventArgs result = null;
            TrackLogReader reader = new TrackLogReader();
            reader.Completed += delegate(object sender, TrackLogReadingCompletedEventArgs e) { result = e; };
            // Each read gets a fresh reader and a new task id, so nothing carries over between
            // calls.
            reader.ReadAsync(fileName, Guid.NewGuid());
            Assert.True(ModemStandIn.WaitFor(() => { Application.DoEvents(); return result != null; }));
            return result;
        }

        [Fact]
        public void ATrackLogFileReadsBackAsWritten()
        {
            DataTable points = LogStorageTests.Points(3);
            TrackLogWriter writer = new TrackLogWriter();
            // A null Error means the write completed; the same table is then compared with what
            // the reader rebuilds.
            Assert.Null(Write(writer, () => writer.WriteTrackLogAsync(header, new BindingSource(points, ""), Entry, file, Guid.NewGuid())).Error);

            TrackLogReadingCompletedEventArgs read = Read(file);
            Assert.Null(read.Error);
            Assert.Equal("352848020000001", read.Header.Imei);
            Assert.Equal(header.DateTo, read.Header.DateTo);
            Assert.Equal(TrackLogSource.LogFile, read.Header.Source);
            Assert.Equal(3, read.Data.Rows.Count);
            // Only the middle row is compared, column by column; a value that comes back with
            // another type or content fails Assert.Equal.
            foreach (string column in new[] { "Date", "Lat", "Long", "Speed", "HDOP", "CellId", "USB", "ExtraData" })
            {
                Assert.Equal(points.Rows[1][column], read.Data.Rows[1][column]);
            }
        }

        [Fact]
        public void AFileOfAnotherKindIsReportedAsAnError()
        {
            // A plain CSV with a header row is not a track-log file, so the reader must report an
            // error and return no table.
            File.WriteAllText(file, "Date,Lat\n2024-05-01,54\n");
            TrackLogReadingCompletedEventArgs read = Read(file);
            Assert.NotNull(read.Error);
            Assert.Null(read.Data);
        }

        [Fact]
        public void CsvHasTheGridsColumnsAndOneColumnPerIoId()
        {
            DataTable points = LogStorageTests.Points(2);
            TrackLog2CSVWriter writer = new TrackLog2CSVWriter();
            // The list sets which columns are written and in what order; the expected header shows
            // the ExtraData entries coming out as ID_1 and ID_7, one column per IO id in the rows.
            List<string> columns = new List<string> { "LocalDate", "Lat", "Speed", "CellId", "HDOP", "ExtraData", "ExtraData" };
            Assert.Null(Write(writer, () => writer.WriteTrackLogAsync(header, new BindingSource(points, ""), Entry, file, Guid.NewGuid(), columns)).Error);

            // The first row has no HDOP and no IO values, so its last three cells are empty; the
            // second carries 5 for id 1 and -3 for id 7, with numbers in invariant form such as
            // 54.005.
            Assert.Equal(new[] {
                "LocalDate,Lat,Speed,CellId,HDOP,ID_1,ID_7",
                "2024-05-01 10:00:00,54,0,260 4097,,,",
                "2024-05-01 10:01:00,54.005,30,260 4097,,5,-3" }, File.ReadAllLines(file));
        }

        [Fact]
        public void KmlHasAPlacemarkPerPositionAndTheTrackLine()
        {
            DataTable points = LogStorageTests.Points(3);
            // Blanking the middle position with NaN leaves two usable positions, which the
            // expected line shows as latitude 54 and 54.01 at longitude 25.
            points.Rows[1]["Lat"] = double.NaN;
            points.Rows[1]["Long"] = double.NaN;
            TrackLog2KMLWriter writer = new TrackLog2KMLWriter();
            Assert.Null(Write(writer, () => writer.WriteTrackLogAsync(header, new BindingSource(points, ""), Entry, file, Guid.NewGuid())).Error);

            string kml = File.ReadAllText(file);
            // Three occurrences of the tag split the text into four pieces: one placemark for each
            // of the two valid positions and one for the track line.
            Assert.Equal(4, kml.Split(new[] { "<Placemark>" }, StringSplitOptions.None).Length);
            Assert.Contains("<Point><coordinates>25,54.01,0</coordinates></Point>", kml);
            // The line joins only the valid positions, written longitude first, and skips the NaN
            // row.
            Assert.Contains("<coordinates>25,54,0 25,54.01,0</coordinates></LineString>", kml);
        }
    }
}
