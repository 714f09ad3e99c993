/*
 * Drives a GSM modem over a serial port. Open probes the port, switches to PDU mode, unlocks the
 * SIM, reads the IMEI and the message storages, and turns on +CMTI indications; after that a timer
 * polls for them. Every exchange with the modem holds one lock and goes through command, which
 * writes a line and collects the reply with readResponse and readLine from a shared input buffer.
 * +CMTI lines met inside any reply are queued, and poll reads those messages with AT+CMGR. Sending
 * runs on the thread pool, and its progress is posted through the captured synchronization
 * context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GH1x00Configurator.GSM
{
    /// <summary>
    /// The GSM modem on a serial port, spoken to with 3GPP 27.005/27.007 AT commands in PDU mode.
    /// Commands run one at a time; a timer reads the modem's +CMTI indications of new messages.
    /// NewMessageReceived and MessageStateChanged are raised on the thread that opened the modem or
    /// started the send (the UI thread); ConnectionStateChanged and SimPinRequired on the thread
    /// that opens or closes it.
    /// </summary>
    public class SMS
    {
        /// <summary>
        /// The used and total places of a message storage (AT+CPMS).
        /// </summary>
        public class MemoryStatus
        {
            public MemoryStatus(string name, int used, int total)
            {
                Name = name;
                Used = used;
                Total = total;
            }

            public string Name { get; private set; }

            public int Used { get; private set; }

            public int Total { get; private set; }
        }

        /// <summary>
        /// Timeouts in milliseconds: ProbeTimeout bounds the first AT in Open, CommandTimeout
        /// bounds each ordinary reply and the wait for the send prompt, and SendTimeout bounds the
        /// reply after the PDU is written. PollInterval is the timer's period.
        /// </summary>
        private const int ProbeTimeout = 1500;
        private const int CommandTimeout = 10000;
        private const int SendTimeout = 60000;
        private const int PollInterval = 500;

        /// <summary>
        /// Shared instance built when the type loads; it starts disconnected, with empty storage
        /// info.
        /// </summary>
        private static readonly SMS defaultInstance = new SMS();

        /// <summary>
        /// Guards port, input, indications and Mem1, and every modem exchange holds it. Monitor
        /// locks are reentrant, so selectStorage can call SetPreferredMessageStorage while the lock
        /// is already held.
        /// </summary>
        private readonly object sync = new object();
        /// <summary>
        /// Characters read from the port but not yet returned as lines by readLine; closePort
        /// empties it.
        /// </summary>
        private readonly StringBuilder input = new StringBuilder();
        /// <summary>
        /// +CMTI lines that arrived in the middle of a command's reply, kept until poll reads their
        /// messages.
        /// </summary>
        private readonly Queue<string> indications = new Queue<string>();
        private readonly byte[] readBuffer = new byte[512];
        private SerialPort port;
        private Timer pollTimer;
        /// <summary>
        /// Where events are posted. Until a caller with a current context opens the modem or sends,
        /// this is the base SynchronizationContext, whose Post runs the callback on a thread-pool
        /// thread.
        /// </summary>
        private SynchronizationContext context = new SynchronizationContext();

        public SMS()
        {
            // Starts with empty storage lists and a Mem1 with an empty name, so readers never see
            // null.
            clearStorageInfo();
        }

        public static SMS Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// A message arrived on the modem (+CMTI); it has been read (AT+CMGR).
        /// </summary>
        public event EventHandler<MessageEventArgs> NewMessageReceived;

        public event EventHandler<MessageStateChangedEventArgs> MessageStateChanged;

        public event EventHandler ConnectionStateChanged;

        /// <summary>
        /// Raised before each send; setting Cancel stops it.
        /// </summary>
        public event EventHandler<CancelEventArgs> SendingMessage;

        public event EventHandler<SimPinRequiredEventArgs> SimPinRequired;

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Connected to a device that answered as a GSM modem (it gave its IMEI).
        /// </summary>
        public bool IsValidGsmModem
        {
            // Close does not reset Imei, so IsConnected is checked as well.
            get { return IsConnected && Imei != 0; }
        }

        public long Imei { get; private set; }

        public string PortName { get; private set; }

        /// <summary>
        /// Set by the UI while it switches views.
        /// </summary>
        public bool WaitSend { get; set; }

        /// <summary>
        /// The storages the modem offers for each role (AT+CPMS=?).
        /// </summary>
        public Dictionary<MemoryStorageType, List<string>> SupportedMessageStorage { get; private set; }

        /// <summary>
        /// The storage that messages are listed, read and deleted in (AT+CPMS mem1).
        /// </summary>
        public MemoryStatus Mem1 { get; private set; }

        /// <summary>
        /// Opens the port and sets the modem up. Returns false when nothing there answers as a
        /// modem.
        /// </summary>
        /// <exception cref="GsmException">The modem answered but could not be set up (e.g. no SIM PIN given).</exception>
        public bool Open(SerialPort serialPort)
        {
            // Drops any earlier connection first, which raises ConnectionStateChanged if one was
            // open.
            Close();
            lock (sync)
            {
                serialPort.Open();
                port = serialPort;
                // Captured so that events from the timer and from sends reach this thread.
                if (SynchronizationContext.Current != null)
                {
                    context = SynchronizationContext.Current;
                }
                try
                {
                    // A single AT with the short ProbeTimeout; no OK in time, or an error reply,
                    // means no modem, and the port is closed again.
                    if (!probe())
                    {
                        closePort();
                        return false;
                    }
                    // Order matters: echo goes off first so replies hold no copies of commands,
                    // PDU mode (CMGF=0) is set before anything reads messages, and the SIM is
                    // unlocked before the IMEI and storages are asked for.
                    command("ATE0");
                    command("AT+CMGF=0");
                    unlockSim();
                    // AT+CGSN answers with a bare line, so the empty prefix takes the first line.
                    // Every non-digit is removed before parsing, e.g. "12-34" gives 1234, and a
                    // line without digits throws FormatException.
                    Imei = long.Parse(Regex.Replace(value(command("AT+CGSN"), string.Empty), "[^0-9]", string.Empty), CultureInfo.InvariantCulture);
                    readStorageInfo();
                    // Per 27.005, mt=1 stores each new message and announces it with a +CMTI line,
                    // which poll relies on.
                    command("AT+CNMI=2,1,0,0,0");
                }
                catch
                {
                    // Any failure, including a parse error or a refused PIN, closes the port
                    // before the exception goes on, and nothing is marked connected.
                    closePort();
                    throw;
                }
                // IsConnected and the timer are set only after all setup has succeeded, so poll
                // never runs against a half-initialized modem.
                PortName = serialPort.PortName;
                IsConnected = true;
                pollTimer = new Timer(poll, null, PollInterval, PollInterval);
            }
            // Raised outside the lock so that handlers can call back into this object.
            onConnectionStateChanged();
            return true;
        }

        public void Close()
        {
            bool wasConnected;
            lock (sync)
            {
                // Read and cleared under the lock, so only the first of several concurrent Close
                // calls raises the event.
                wasConnected = IsConnected;
                IsConnected = false;
                if (pollTimer != null)
                {
                    // A tick that enters the lock after it is released finds port null and
                    // returns.
                    pollTimer.Dispose();
                    pollTimer = null;
                }
                closePort();
                clearStorageInfo();
            }
            if (wasConnected)
            {
                onConnectionStateChanged();
            }
        }

        public void SetPreferredMessageStorage(MemoryStorageName storage)
        {
            lock (sync)
            {
                // Setting only mem1 makes the modem answer with used,total pairs for its storages;
                // the first pair belongs to mem1. For example, "+CPMS: 3,30,3,30,3,30" gives 3
                // used of 30.
                string[] counts = value(command("AT+CPMS=\"" + storage + "\""), "+CPMS:").Split(',');
                Mem1 = new MemoryStatus(storage.ToString(), toInt(counts[0]), toInt(counts[1]));
            }
        }

        /// <summary>
        /// Lists the messages of one status in the current storage (Mem1).
        /// </summary>
        public List<SmsMessage> ListMessages(MessageStatus status)
        {
            lock (sync)
            {
                // In PDU mode each message is a header line "+CMGL: index,stat,..." followed by a
                // line holding its PDU.
                List<string> lines = command("AT+CMGL=" + toStat(status));
                List<SmsMessage> messages = new List<SmsMessage>();
                // The i + 1 < Count test keeps a header only when its PDU line follows; ++i then
                // skips that PDU line.
                for (int i = 0; i + 1 < lines.Count; i++)
                {
                    if (lines[i].StartsWith("+CMGL:", StringComparison.Ordinal))
                    {
                        // Substring(6) drops "+CMGL:". For example, " 2,1,,24" gives index 2 and
                        // stat 1.
                        string[] fields = lines[i].Substring(6).Split(',');
                        messages.Add(onModem(lines[++i], toInt(fields[0]), toInt(fields[1]), Mem1.Name));
                    }
                }
                return messages;
            }
        }

        public void DeleteMessageFromStorage(SmsMessage message)
        {
            // Index 0 means the message is not stored on the modem, so there is nothing to delete.
            if (message.Index == 0)
            {
                return;
            }
            lock (sync)
            {
                // AT+CMGD deletes from mem1, so the message's storage is selected first; Mem1
                // stays switched afterwards.
                selectStorage(message.MemoryStorage.ToString());
                command("AT+CMGD=" + message.Index);
                // Cleared so the message no longer counts as being on the modem, and a repeated
                // delete does nothing.
                message.Index = 0;
                message.MemoryStorage = MemoryStorageName.Unknown;
            }
        }

        /// <summary>
        /// Reads the message on the modem, which marks it read there. Messages that are not on the
        /// modem are left alone.
        /// </summary>
        public void SetMessageStateRead(SmsMessage message)
        {
            // When disconnected this returns quietly, unlike DeleteMessageFromStorage, whose
            // command throws GsmException in that case.
            if (!IsConnected || message.Index == 0)
            {
                return;
            }
            lock (sync)
            {
                // An index only has meaning within its own storage, so that storage becomes mem1
                // first.
                selectStorage(message.MemoryStorage.ToString());
                // The reply is discarded; only the read's side effect of marking the message read
                // is wanted.
                command("AT+CMGR=" + message.Index);
            }
        }

        /// <summary>
        /// Sends a text in the background. MessageStateChanged tells how it went: Dialing, then
        /// Sending and Sent, or NotSending with the exception.
        /// </summary>
        public void SendSMSAsync(string number, string text)
        {
            // Handlers run synchronously on the caller's thread, before anything is encoded.
            CancelEventArgs cancel = new CancelEventArgs();
            EventHandler<CancelEventArgs> sending = SendingMessage;
            if (sending != null)
            {
                sending(this, cancel);
            }
            if (cancel.Cancel)
            {
                return;
            }
            if (SynchronizationContext.Current != null)
            {
                context = SynchronizationContext.Current;
            }

            SmsMessage message;
            try
            {
                // A GsmException from encoding, or a closed modem, is reported as NotSending with
                // no message through the posted callback, not thrown; other exceptions reach the
                // caller.
                message = new SmsMessage(SmsMessage.EncodeSubmit(number, text));
                if (!IsConnected)
                {
                    throw new GsmException("The GSM modem is not connected.");
                }
            }
            catch (GsmException ex)
            {
                raiseMessageStateChanged(null, MessageState.NotSending, ex);
                return;
            }

            // Posted before the work is queued, so Dialing always comes ahead of the later states.
            raiseMessageStateChanged(message, MessageState.Dialing, null);
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    // The lock is held from the length line to the final reply, so no command or
                    // poll can write between the prompt and the PDU.
                    lock (sync)
                    {
                        requirePort();
                        // Per 27.005, the length given to AT+CMGS counts the octets of the TPDU,
                        // without the service-centre part of the PDU.
                        write("AT+CMGS=" + SmsMessage.TpduLength(message.PduString) + "\r");
                        // Waits up to CommandTimeout for the ">" prompt; prompt=true makes ">" end
                        // the reply.
                        readResponse("AT+CMGS", CommandTimeout, true);
                        // Ctrl-Z (0x1A) ends the PDU. The modem then transmits and answers, within
                        // SendTimeout, with +CMGS and OK, or with an error.
                        write(message.PduString + "\u001a");
                        readResponse("AT+CMGS", SendTimeout, false);
                    }
                    // Both states are posted after OK, in this order; the modem reports no
                    // separate sending step.
                    raiseMessageStateChanged(message, MessageState.Sending, null);
                    raiseMessageStateChanged(message, MessageState.Sent, null);
                }
                catch (Exception ex)
                {
                    // Any failure, including a lost port, ends as NotSending carrying the
                    // exception; the lock has already been released by then.
                    raiseMessageStateChanged(message, MessageState.NotSending, ex);
                }
            });
        }

        private bool probe()
        {
            try
            {
                // Any GsmException, whether a timeout or an ERROR reply, means false; port
                // exceptions pass on to the catch in Open.
                command("AT", ProbeTimeout);
                return true;
            }
            catch (GsmException)
            {
                return false;
            }
        }

        private void unlockSim()
        {
            while (true)
            {
                // Per 27.007 the state is READY, SIM PIN, SIM PUK and the like. The loop ends only
                // at READY or by throwing.
                string state = value(command("AT+CPIN?"), "+CPIN:");
                if (state == "READY")
                {
                    return;
                }
                // Raised on the thread running Open, while the lock is held.
                SimPinRequiredEventArgs e = new SimPinRequiredEventArgs(state);
                EventHandler<SimPinRequiredEventArgs> handler = SimPinRequired;
                if (handler != null)
                {
                    handler(this, e);
                }
                // With no handler, or no PIN entered, Open stops with a GsmException that names
                // the state.
                if (string.IsNullOrEmpty(e.Pin))
                {
                    throw new GsmException("The GSM modem needs the " + state + ".");
                }
                try
                {
                    // When NewPin is set, the two-argument form is sent, as 27.007 uses for a PUK
                    // followed by a new PIN.
                    command(string.IsNullOrEmpty(e.NewPin) ? "AT+CPIN=\"" + e.Pin + "\"" : "AT+CPIN=\"" + e.Pin + "\",\"" + e.NewPin + "\"");
                }
                catch (GsmException)
                {
                    // A wrong code: the modem's state is asked again (too many make it want the PUK).
                }
            }
        }

        private void readStorageInfo()
        {
            // The =? reply lists each storage role in parentheses, e.g.
            // ("SM","ME"),("SM","ME"),("SM"); the regex captures the inside of each group.
            MatchCollection groups = Regex.Matches(value(command("AT+CPMS=?"), "+CPMS:"), @"\(([^)]*)\)");
            // The first group lists the choices for mem1, and the last lists those for mem3, where
            // received messages are stored.
            SupportedMessageStorage[MemoryStorageType.Preferred] = storageNames(groups[0].Groups[1].Value);
            SupportedMessageStorage[MemoryStorageType.Recieve] = storageNames(groups[groups.Count - 1].Groups[1].Value);
            // The ? reply starts with mem1's quoted name, then its used and total counts; for
            // example, "SM",3,30,... gives Mem1 SM with 3 of 30.
            string[] current = value(command("AT+CPMS?"), "+CPMS:").Split(',');
            Mem1 = new MemoryStatus(current[0].Trim('"'), toInt(current[1]), toInt(current[2]));
        }

        private void clearStorageInfo()
        {
            // The empty Mem1 name never equals a real storage, so the first selectStorage always
            // sends AT+CPMS, and readIndicated uses it to know there is nothing to restore.
            SupportedMessageStorage = new Dictionary<MemoryStorageType, List<string>>();
            SupportedMessageStorage[MemoryStorageType.Preferred] = new List<string>();
            SupportedMessageStorage[MemoryStorageType.Recieve] = new List<string>();
            Mem1 = new MemoryStatus(string.Empty, 0, 0);
        }

        private void selectStorage(string storage)
        {
            // Skips the AT+CPMS round trip when the storage is already mem1; names are compared
            // without regard to case.
            if (!Mem1.Name.Equals(storage, StringComparison.OrdinalIgnoreCase))
            {
                SetPreferredMessageStorage(toStorageName(storage));
            }
        }

        /// <summary>
        /// Runs on the timer: reads what the modem said by itself and the messages it announced.
        /// </summary>
        private void poll(object state)
        {
            // TryEnter instead of lock: while a command runs, even a 60-second send, ticks are
            // skipped rather than piling up behind it, and the next try comes 500 ms later.
            if (!Monitor.TryEnter(sync))
            {
                return;
            }
            List<SmsMessage> arrived = new List<SmsMessage>();
            bool lost = false;
            try
            {
                // Close may have run between the timer firing and this tick getting the lock.
                if (port == null)
                {
                    return;
                }
                // Reads only unsolicited lines. Each line gets 200 ms to complete, and any line
                // other than +CMTI is dropped.
                while (port.BytesToRead > 0)
                {
                    string line = readLine(DateTime.UtcNow.AddMilliseconds(200));
                    if (line == null)
                    {
                        break;
                    }
                    if (line.StartsWith("+CMTI:", StringComparison.Ordinal))
                    {
                        indications.Enqueue(line);
                    }
                }
                // Also drains the indications that readResponse queued during earlier commands.
                while (indications.Count > 0)
                {
                    // Each indication is dequeued before its message is read, so a message that
                    // fails to read is not retried.
                    arrived.Add(readIndicated(indications.Dequeue()));
                }
            }
            catch (GsmException)
            {
                // the announced message could not be read; the next ones are read on the next tick
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
            {
                // A failing port marks the connection as lost; Close runs only after the lock is
                // released.
                lost = true;
            }
            finally
            {
                Monitor.Exit(sync);
            }

            // Posted after the lock is released, and messages read before a failure are still
            // delivered.
            foreach (SmsMessage message in arrived)
            {
                MessageEventArgs e = new MessageEventArgs(message);
                context.Post(delegate
                {
                    EventHandler<MessageEventArgs> handler = NewMessageReceived;
                    if (handler != null)
                    {
                        handler(this, e);
                    }
                }, null);
            }
            if (lost)
            {
                // Runs on the timer thread, which therefore raises ConnectionStateChanged.
                Close();
            }
        }

        /// <summary>
        /// Reads the message of a +CMTI: "SM",3 indication, leaving Mem1 as it was.
        /// </summary>
        private SmsMessage readIndicated(string indication)
        {
            // For +CMTI: "SM",3, Substring(6) drops the tag, which gives storage SM and index 3.
            string[] fields = indication.Substring(6).Split(',');
            string storage = fields[0].Trim().Trim('"');
            // Remembered so that an arriving message does not switch a listing away from the
            // storage Mem1 shows.
            string previous = Mem1.Name;
            selectStorage(storage);
            try
            {
                List<string> lines = command("AT+CMGR=" + toInt(fields[1]));
                // The reply is a "+CMGR: stat,..." header followed by the PDU line.
                int header = lines.FindIndex(line => line.StartsWith("+CMGR:", StringComparison.Ordinal));
                if (header < 0 || header + 1 >= lines.Count)
                {
                    throw new GsmException("No message at " + indication);
                }
                // The stat comes from the header's first field and the index from the indication.
                return onModem(lines[header + 1], toInt(fields[1]), toInt(lines[header].Substring(6).Split(',')[0]), storage);
            }
            finally
            {
                // Runs even when the read fails. An empty name means no storage was known, so
                // nothing is restored.
                if (previous.Length > 0)
                {
                    selectStorage(previous);
                }
            }
        }

        private static SmsMessage onModem(string pdu, int index, int stat, string storage)
        {
            // SmsMessage parses the PDU; this method adds where on the modem the message lies.
            SmsMessage message = new SmsMessage(pdu);
            message.Index = index;
            message.Status = fromStat(stat);
            message.MemoryStorage = toStorageName(storage);
            return message;
        }

        private List<string> command(string text)
        {
            return command(text, CommandTimeout);
        }

        private List<string> command(string text, int timeout)
        {
            requirePort();
            // The command line ends with a carriage return, the V.25ter terminator.
            write(text + "\r");
            return readResponse(text, timeout, false);
        }

        /// <summary>
        /// Collects the lines up to the final OK (or the "&gt;" prompt). +CMTI lines are kept for
        /// the timer; echoes of the command are skipped.
        /// </summary>
        private List<string> readResponse(string text, int timeout, bool prompt)
        {
            // One deadline covers the whole reply, not each line, so a modem that trickles lines
            // cannot extend it.
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeout);
            List<string> lines = new List<string>();
            while (true)
            {
                string line = readLine(deadline);
                if (line == null)
                {
                    throw new GsmException("The GSM modem does not answer " + text + ".");
                }
                // An echo of the command, which appears before ATE0 takes effect (for the probe
                // and for ATE0 itself), is skipped.
                if (line == text)
                {
                    continue;
                }
                // A new-message indication can arrive in the middle of any reply; it is queued for
                // poll and kept out of the result.
                if (line.StartsWith("+CMTI:", StringComparison.Ordinal))
                {
                    indications.Enqueue(line);
                }
                else if (line == "OK" || (prompt && line == ">"))
                {
                    // OK ends every reply. ">" ends it only while waiting for the send prompt;
                    // otherwise it is kept as a line.
                    return lines;
                }
                else if (line == "ERROR" || line.StartsWith("+CMS ERROR", StringComparison.Ordinal) || line.StartsWith("+CME ERROR", StringComparison.Ordinal))
                {
                    // ERROR, +CMS ERROR: n and +CME ERROR: n all fail the command, with the
                    // modem's line in the message.
                    throw new GsmException("The GSM modem answered " + text + " with " + line + ".");
                }
                else
                {
                    // Information lines such as "+CPMS: ..." are returned for value and the
                    // callers to parse.
                    lines.Add(line);
                }
            }
        }

        /// <summary>
        /// The next non-empty line (or the "&gt;" prompt), or null when none comes before the
        /// deadline.
        /// </summary>
        private string readLine(DateTime deadline)
        {
            while (true)
            {
                int start = 0;
                // Skips the terminators left by the previous line, along with any blank lines.
                while (start < input.Length && (input[start] == '\r' || input[start] == '\n'))
                {
                    start++;
                }
                input.Remove(0, start);
                // The send prompt "> " has no line end after it, so it is returned as soon as it
                // is seen, with its space removed.
                if (input.Length > 0 && input[0] == '>')
                {
                    input.Remove(0, input.Length > 1 && input[1] == ' ' ? 2 : 1);
                    return ">";
                }
                string buffered = input.ToString();
                int end = buffered.IndexOfAny(new[] { '\r', '\n' });
                // A line is returned only once its terminator has arrived. The terminator stays in
                // the buffer and is skipped on the next call; for example, CR LF OK CR LF gives OK
                // and leaves CR LF.
                if (end > 0)
                {
                    input.Remove(0, end);
                    return buffered.Substring(0, end);
                }

                // Reads only when no full line is buffered, and checks the remaining time before
                // each read.
                int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                if (left <= 0)
                {
                    return null;
                }
                // Each read waits at most 200 ms, so the deadline is noticed soon after it passes;
                // a read timeout just loops.
                port.ReadTimeout = Math.Min(left, 200);
                try
                {
                    int count = port.Read(readBuffer, 0, readBuffer.Length);
                    // Bytes are decoded as ASCII, so a byte above 127 becomes a question mark.
                    input.Append(Encoding.ASCII.GetString(readBuffer, 0, count));
                }
                catch (TimeoutException)
                {
                }
            }
        }

        private void write(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            port.Write(bytes, 0, bytes.Length);
        }

        private void requirePort()
        {
            // Commands sent after Close or a failed Open fail with GsmException instead of a null
            // reference.
            if (port == null)
            {
                throw new GsmException("The GSM modem is not connected.");
            }
        }

        private void closePort()
        {
            if (port != null)
            {
                try
                {
                    // An IOException on close is ignored, since the port is dropped either way.
                    port.Close();
                }
                catch (IOException)
                {
                }
                port = null;
            }
            // Leftover characters and queued indications belong to the old connection and are
            // discarded.
            input.Length = 0;
            indications.Clear();
        }

        private void onConnectionStateChanged()
        {
            EventHandler handler = ConnectionStateChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises MessageStateChanged on the captured thread; an exception still marked to be
        /// thrown is thrown there after the handlers.
        /// </summary>
        private void raiseMessageStateChanged(SmsMessage message, MessageState state, Exception exception)
        {
            // One args object serves all handlers and the check that follows them.
            MessageStateChangedEventArgs e = new MessageStateChangedEventArgs(message, state, exception);
            context.Post(delegate
            {
                EventHandler<MessageStateChangedEventArgs> handler = MessageStateChanged;
                if (handler != null)
                {
                    handler(this, e);
                }
                // In a posted callback the exception is thrown on the thread that runs the post,
                // not to the caller of SendSMSAsync.
                if (e.Exception != null && e.ThrowException)
                {
                    throw e.Exception;
                }
            }, null);
        }

        /// <summary>
        /// The text after the prefix of the first line that has it.
        /// </summary>
        private static string value(List<string> lines, string prefix)
        {
            // An empty prefix matches the first line.
            foreach (string line in lines)
            {
                if (line.StartsWith(prefix, StringComparison.Ordinal))
                {
                    return line.Substring(prefix.Length).Trim();
                }
            }
            // A reply that lacks the expected line is treated like a modem error.
            throw new GsmException("The GSM modem gave no " + prefix + " answer.");
        }

        private static List<string> storageNames(string list)
        {
            List<string> names = new List<string>();
            foreach (string name in list.Split(','))
            {
                // For example, "SM","ME" becomes SM and ME.
                names.Add(name.Trim().Trim('"'));
            }
            return names;
        }

        private static int toInt(string text)
        {
            // Throws FormatException for an empty or non-numeric field.
            return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static MemoryStorageName toStorageName(string storage)
        {
            if (storage.Equals("ME", StringComparison.OrdinalIgnoreCase))
            {
                return MemoryStorageName.ME;
            }
            // Only ME and SM are recognized; any other storage maps to Unknown.
            return storage.Equals("SM", StringComparison.OrdinalIgnoreCase) ? MemoryStorageName.SM : MemoryStorageName.Unknown;
        }

        private static int toStat(MessageStatus status)
        {
            // The numbers are the PDU-mode stat values of 27.005 AT+CMGL. 4 lists all messages, so
            // any other status lists everything.
            switch (status)
            {
                case MessageStatus.Unread:
                    return 0;
                case MessageStatus.Read:
                    return 1;
                case MessageStatus.UnreadStored:
                    return 2;
                case MessageStatus.Received:
                    return 3;
                default:
                    return 4;
            }
        }

        private static MessageStatus fromStat(int stat)
        {
            // The reverse of toStat for the stat a modem reports; other values give Unknown.
            switch (stat)
            {
                case 0:
                    return MessageStatus.Unread;
                case 1:
                    return MessageStatus.Read;
                case 2:
                    return MessageStatus.UnreadStored;
                case 3:
                    return MessageStatus.Received;
                default:
                    return MessageStatus.Unknown;
            }
        }
    }
}
