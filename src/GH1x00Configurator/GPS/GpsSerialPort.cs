using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.Common.TrackLog;
using GH1x00Configurator.Common.TrackLog.Data;

namespace GH1x00Configurator.GPS
{
    /// <summary>
    /// The tracker on its serial cable (one per program). Every exchange is one request line and
    /// one reply line, ASCII, ended by "\n". A reply is "OK" with the data after a space, "ERR"
    /// with a reason, or "BUSY" (battery still being measured). Requests:
    /// <code>
    /// IMEI              OK 352848020000001
    /// VER               OK 1.5.2                    firmware version
    /// BAT               OK status level | BUSY      status 0-4, level 0-100
    /// SIM               OK READY|PIN|PUK|NOSIM
    /// LOCK              OK locked(0|1) triesLeft    the tracker's own PIN lock
    /// PIN pin           OK | ERR PIN | ERR BLOCKED
    /// PUK code          OK | ERR PUK                password recovery code; unlocks
    /// CFG n             OK message|message|...      configuration n (0 main, 1-3 alternatives)
    /// SETCFG n messages OK                          stores the messages into configuration n
    /// TIME              OK yyyy-MM-ddTHH:mm:ss      the tracker's clock, UTC
    /// SETTIME utc       OK
    /// LOG t             OK count                    points in log t (0 event, 1 periodical, 2 alarm)
    /// LOG t first n     OK point|point|...          up to n points from index first
    /// DELLOG t          OK
    /// </code>
    /// While the tracker is locked, CFG, SETCFG, TIME, SETTIME, LOG and DELLOG answer "ERR LOCKED".
    /// A message is "Type,Number,Code,value,value,..." with every field percent-encoded (UTF-8); a
    /// point is "yyyyMMddHHmmss,lat,long,alt,speed,angle,satellites,hdop,vdop,pdop,battery,live,
    /// signal,cellId,operatorCode,usb(0|1),extraData" (invariant numbers, an empty DOP = none).
    /// A tracker that does not answer within Timeout, or a port that fails, closes the connection:
    /// Error and Disconnected are raised (on the thread that connected, when it has a
    /// synchronization context) and the exception goes on to the caller.
    /// </summary>
    public sealed class GpsSerialPort
    {
        private const string TimeFormat = "yyyy-MM-ddTHH:mm:ss";
        private const string PointTimeFormat = "yyyyMMddHHmmss";
        private const int LogPageSize = 25;

        private static readonly GpsSerialPort instance = new GpsSerialPort();

        private readonly object exchangeLock = new object();
        private readonly List<object> cancelledReads = new List<object>();
        private SerialPort port;
        private bool connected;
        private SynchronizationContext context;
        private Thread contextThread;

        private GpsSerialPort()
        {
            PortName = "/dev/ttyUSB7";
            BaudRate = 115200;
            Parity = Parity.None;
            DataBits = 8;
            StopBits = StopBits.One;
            Timeout = 2000;
        }

        public static GpsSerialPort Instance
        {
            get { return instance; }
        }

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event EventHandler<GpsErrorEventArgs> Error;

        /// <summary>
        /// The end of ReadTrackLogAsync, raised on the thread that started the read.
        /// </summary>
        public event TrackLogCompletedEventHandler TrackLogReceived;

        public event TrackLogProgressChangedEventHandler TrackLogProgressChanged;

        public string PortName { get; set; }

        public int BaudRate { get; set; }

        public Parity Parity { get; set; }

        public int DataBits { get; set; }

        public StopBits StopBits { get; set; }

        /// <summary>
        /// Milliseconds to wait for each reply.
        /// </summary>
        public int Timeout { get; set; }

        public bool IsConnected
        {
            get { return connected; }
        }

        /// <summary>
        /// Opens PortName and asks the tracker for its IMEI. True (and Connected raised) when it
        /// answers; false when the port cannot be opened or nothing answers.
        /// </summary>
        public bool Connect()
        {
            Disconnect();
            context = SynchronizationContext.Current;
            contextThread = Thread.CurrentThread;
            SerialPort serialPort = new SerialPort(PortName, BaudRate, Parity, DataBits, StopBits);
            serialPort.ReadTimeout = serialPort.WriteTimeout = Timeout;
            serialPort.NewLine = "\n";
            try
            {
                serialPort.Open();
                lock (exchangeLock)
                {
                    port = serialPort;
                }
                GetIMEI();
            }
            catch (Exception ex)
            {
                if (!(IsLinkFailure(ex) || ex is InvalidDataException || ex is UnauthorizedAccessException
                    || ex is ArgumentException))
                    throw;
                lock (exchangeLock)
                {
                    Close();
                }
                serialPort.Dispose();
                return false;
            }
            connected = true;
            RaiseOnConnectingThread(delegate { EventHandler handler = Connected; if (handler != null) handler(this, EventArgs.Empty); });
            return true;
        }

        /// <summary>
        /// Closes the port; Disconnected is raised if it was connected.
        /// </summary>
        public void Disconnect()
        {
            bool wasConnected;
            lock (exchangeLock)
            {
                wasConnected = Close();
            }
            if (wasConnected)
                RaiseOnConnectingThread(delegate { EventHandler handler = Disconnected; if (handler != null) handler(this, EventArgs.Empty); });
        }

        public string GetIMEI()
        {
            return Expect(Exchange("IMEI"));
        }

        /// <summary>
        /// The firmware version, or null when it cannot be read.
        /// </summary>
        public Version GetVersion()
        {
            try
            {
                return new Version(Expect(Exchange("VER")));
            }
            catch (Exception ex)
            {
                if (IsLinkFailure(ex) || ex is InvalidDataException || ex is FormatException
                    || ex is ArgumentException || ex is OverflowException)
                    return null;
                throw;
            }
        }

        /// <summary>
        /// Battery status code (0 powered, 1 connected but not powered, 2 not connected, 3 power
        /// fault, 4 not responding) and level (0-100). BAT_MEAS_IN_PROGRESS while the tracker is
        /// still measuring.
        /// </summary>
        public OpCompletionStatus GetBatteryStatus(out int status, out int level)
        {
            status = 4;
            level = 0;
            string reply;
            try
            {
                reply = Exchange("BAT");
            }
            catch (Exception ex)
            {
                if (IsLinkFailure(ex))
                    return OpCompletionStatus.Timeout;
                throw;
            }
            if (reply == "BUSY")
                return OpCompletionStatus.BAT_MEAS_IN_PROGRESS;
            string[] values = (Data(reply) ?? string.Empty).Split(' ');
            if (values.Length != 2)
                return OpCompletionStatus.Error;
            status = int.Parse(values[0], CultureInfo.InvariantCulture);
            level = int.Parse(values[1], CultureInfo.InvariantCulture);
            return OpCompletionStatus.COMPLETED_SUCCESS;
        }

        /// <summary>
        /// The SIM card's state, or null when the tracker does not tell it.
        /// </summary>
        public Status GetStatus()
        {
            switch (Data(Exchange("SIM")))
            {
                case "READY": return new Status(SimStatus.Ready);
                case "PIN": return new Status(SimStatus.PINRequired);
                case "PUK": return new Status(SimStatus.PUKRequired);
                case "NOSIM": return new Status(SimStatus.NotInserted);
                default: return null;
            }
        }

        /// <summary>
        /// The tracker's own PIN lock, or null when the tracker does not tell it.
        /// </summary>
        public GHStatus GetGHStatus()
        {
            string[] values = (Data(Exchange("LOCK")) ?? string.Empty).Split(' ');
            if (values.Length != 2)
                return null;
            return new GHStatus(values[0] == "1", int.Parse(values[1], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Sends the tracker's PIN; true when the tracker took it (and is unlocked).
        /// </summary>
        public bool SetPin(string pin)
        {
            return Command("PIN " + pin);
        }

        /// <summary>
        /// Sends the password recovery code; true when the tracker took it (and is unlocked).
        /// </summary>
        public bool SetPuk(string puk)
        {
            return Command("PUK " + puk);
        }

        public ConfigMessages ReadMainConfiguration()
        {
            return ReadConfiguration(0);
        }

        /// <summary>
        /// Configuration 0 (main) or 1-3 (alternatives); null while the tracker is locked. The
        /// parameters come without names.
        /// </summary>
        public ConfigMessages ReadConfiguration(int configurationNumber)
        {
            string data = Data(Exchange("CFG " + configurationNumber.ToString(CultureInfo.InvariantCulture)));
            if (data == null)
                return null;
            ConfigMessages messages = new ConfigMessages();
            foreach (string text in data.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = Array.ConvertAll(text.Split(','), Uri.UnescapeDataString);
                ConfigMessage message = new ConfigMessage(
                    (ConfigMessageType)Enum.Parse(typeof(ConfigMessageType), fields[0]),
                    int.Parse(fields[1], CultureInfo.InvariantCulture), fields[2], string.Empty);
                for (int i = 3; i < fields.Length; i++)
                    message.Params.Add(new ConfigParam(string.Empty, fields[i]));
                messages.Add(message);
            }
            return messages;
        }

        /// <summary>
        /// Stores the messages into configuration 0 (main) or 1-3 (alternatives).
        /// </summary>
        public OpCompletionStatus SendConfiguration(int configurationNumber, ConfigMessages messages)
        {
            StringBuilder request = new StringBuilder("SETCFG ");
            request.Append(configurationNumber.ToString(CultureInfo.InvariantCulture)).Append(' ');
            for (int i = 0; i < messages.Count; i++)
            {
                ConfigMessage message = messages[i];
                if (i > 0)
                    request.Append('|');
                request.Append(Uri.EscapeDataString(message.Type.ToString())).Append(',')
                    .Append(message.Number.ToString(CultureInfo.InvariantCulture)).Append(',')
                    .Append(Uri.EscapeDataString(message.FormatedCode ?? string.Empty));
                foreach (ConfigParam param in message.Params)
                    request.Append(',').Append(Uri.EscapeDataString(param.Value ?? string.Empty));
            }
            return Send(request.ToString());
        }

        /// <summary>
        /// The tracker's clock (UTC).
        /// </summary>
        public DateTime GetTime()
        {
            return DateTime.ParseExact(Expect(Exchange("TIME")), TimeFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }

        public OpCompletionStatus SetTime(DateTime utcTime)
        {
            return Send("SETTIME " + utcTime.ToString(TimeFormat, CultureInfo.InvariantCulture));
        }

        public OpCompletionStatus DeleteTrackLog(int logType)
        {
            return Send("DELLOG " + logType.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads track log logType (0 event, 1 periodical, 2 alarm points) on a worker thread;
        /// TrackLogProgressChanged and then TrackLogReceived are raised on the calling thread.
        /// </summary>
        public void ReadTrackLogAsync(int logType, object taskId)
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(taskId);
            Thread reader = new Thread(delegate () { ReadTrackLog(logType, operation); });
            reader.IsBackground = true;
            reader.Name = "Track log reader";
            reader.Start();
        }

        /// <summary>
        /// Stops the read of taskId after its current page; it ends as cancelled.
        /// </summary>
        public void CancelTrackLogAsync(object taskId)
        {
            lock (cancelledReads)
            {
                cancelledReads.Add(taskId);
            }
        }

        private void ReadTrackLog(int logType, AsyncOperation operation)
        {
            object taskId = operation.UserSuppliedState;
            string log = logType.ToString(CultureInfo.InvariantCulture);
            TrackLogHeader header = null;
            DataTable table = null;
            Exception error = null;
            bool cancelled = false;
            try
            {
                string imei = GetIMEI();
                DateTime created = DateTime.UtcNow;
                int count = int.Parse(Expect(Exchange("LOG " + log)), CultureInfo.InvariantCulture);
                table = TrackLogConverter.CreateTrackLogTable();
                DateTime from = DateTime.MaxValue, to = DateTime.MinValue;
                while (table.Rows.Count < count && !(cancelled = IsCancelled(taskId)))
                {
                    string data = Expect(Exchange(string.Format(CultureInfo.InvariantCulture, "LOG {0} {1} {2}",
                        log, table.Rows.Count, LogPageSize)));
                    if (data.Length == 0)
                        break;
                    foreach (string point in data.Split('|'))
                    {
                        DateTime date = AddPoint(table, point);
                        if (date < from) from = date;
                        if (date > to) to = date;
                    }
                    operation.Post(delegate (object state)
                    {
                        TrackLogProgressChangedEventHandler handler = TrackLogProgressChanged;
                        if (handler != null) handler(this, (TrackLogProgressChangedEventArgs)state);
                    }, new TrackLogProgressChangedEventArgs(table.Rows.Count, table.Rows.Count * 100 / count, taskId));
                }
                if (table.Rows.Count == 0)
                    from = to = created;
                header = new TrackLogHeader(imei, created, from, to, table.Rows.Count) { Source = TrackLogSource.RealTime };
            }
            catch (Exception ex)
            {
                error = ex;
            }
            lock (cancelledReads)
            {
                cancelledReads.RemoveAll(id => Equals(id, taskId));
            }
            if (error != null || cancelled)
            {
                header = null;
                table = null;
            }
            operation.PostOperationCompleted(delegate (object state)
            {
                TrackLogCompletedEventHandler handler = TrackLogReceived;
                if (handler != null) handler(this, (TrackLogCompletedEventArgs)state);
            }, new TrackLogCompletedEventArgs(header, table, error, cancelled && error == null, taskId));
        }

        private bool IsCancelled(object taskId)
        {
            lock (cancelledReads)
            {
                return cancelledReads.Exists(id => Equals(id, taskId));
            }
        }

        private static DateTime AddPoint(DataTable table, string point)
        {
            string[] f = point.Split(',');
            CultureInfo inv = CultureInfo.InvariantCulture;
            DateTime date = DateTime.SpecifyKind(DateTime.ParseExact(f[0], PointTimeFormat, inv), DateTimeKind.Utc);
            DataRow row = table.NewRow();
            row["Date"] = date;
            row["Lat"] = Real(f[1]);
            row["Long"] = Real(f[2]);
            row["Alt"] = int.Parse(f[3], inv);
            row["Speed"] = int.Parse(f[4], inv);
            row["Angle"] = int.Parse(f[5], inv);
            row["Satellites"] = int.Parse(f[6], inv);
            row["HDOP"] = Real(f[7]);
            row["VDOP"] = Real(f[8]);
            row["PDOP"] = Real(f[9]);
            row["Battery"] = int.Parse(f[10], inv);
            row["Live"] = int.Parse(f[11], inv);
            row["SignalQuality"] = int.Parse(f[12], inv);
            row["CellId"] = f[13];
            row["OperatorCode"] = f[14];
            row["USB"] = f[15] == "1";
            row["ExtraData"] = f[16];
            table.Rows.Add(row);
            return date;
        }

        private static double Real(string text)
        {
            return text.Length == 0 ? double.NaN : double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when the tracker answers the request with OK; false when it refuses or the link fails.
        /// </summary>
        private bool Command(string request)
        {
            return Send(request) == OpCompletionStatus.COMPLETED_SUCCESS;
        }

        private OpCompletionStatus Send(string request)
        {
            try
            {
                return Data(Exchange(request)) != null ? OpCompletionStatus.COMPLETED_SUCCESS : OpCompletionStatus.Error;
            }
            catch (Exception ex)
            {
                if (IsLinkFailure(ex))
                    return OpCompletionStatus.Timeout;
                throw;
            }
        }

        /// <summary>
        /// The data of an OK reply ("" for a bare OK); null for any other reply.
        /// </summary>
        private static string Data(string reply)
        {
            if (reply == "OK")
                return string.Empty;
            return reply.StartsWith("OK ", StringComparison.Ordinal) ? reply.Substring(3) : null;
        }

        private static string Expect(string reply)
        {
            string data = Data(reply);
            if (data == null)
                throw new InvalidDataException("The tracker answered: " + reply);
            return data;
        }

        private static bool IsLinkFailure(Exception ex)
        {
            return ex is IOException || ex is TimeoutException || ex is InvalidOperationException;
        }

        /// <summary>
        /// Sends one request line and returns the reply line. A port that fails or a tracker that
        /// does not answer in time closes the connection (Error and Disconnected) before the
        /// exception goes on.
        /// </summary>
        private string Exchange(string request)
        {
            Exception failure;
            bool wasConnected;
            lock (exchangeLock)
            {
                if (port == null)
                    throw new InvalidOperationException("The tracker is not connected.");
                try
                {
                    port.DiscardInBuffer();
                    port.WriteLine(request);
                    return port.ReadLine().Trim();
                }
                catch (Exception ex)
                {
                    if (!IsLinkFailure(ex))
                        throw;
                    failure = ex;
                }
                wasConnected = Close();
            }
            if (wasConnected)
            {
                RaiseOnConnectingThread(delegate
                {
                    EventHandler<GpsErrorEventArgs> handler = Error;
                    if (handler != null) handler(this, new GpsErrorEventArgs(failure));
                });
                RaiseOnConnectingThread(delegate { EventHandler handler = Disconnected; if (handler != null) handler(this, EventArgs.Empty); });
            }
            ExceptionDispatchInfo.Capture(failure).Throw();
            return null;
        }

        /// <summary>
        /// Closes the port (the caller holds exchangeLock); true if it was connected.
        /// </summary>
        private bool Close()
        {
            bool wasConnected = connected;
            connected = false;
            if (port != null)
            {
                try
                {
                    port.Close();
                }
                catch (IOException)
                {
                }
                port = null;
            }
            return wasConnected;
        }

        private void RaiseOnConnectingThread(SendOrPostCallback raise)
        {
            SynchronizationContext target = context;
            if (target == null || Thread.CurrentThread == contextThread)
                raise(null);
            else
                target.Post(raise, null);
        }
    }
}
