/*
 * Drives the SMS.Default modem singleton against a ModemStandIn process configured by command-line
 * options. The tests cover opening with PIN and PUK prompts, receiving, listing and deleting
 * messages, sending, refused sends and a silent modem. Events such as NewMessageReceived and
 * MessageStateChanged go through the current SynchronizationContext, so tests that need them poll
 * with ModemStandIn.WaitFor. Dispose closes the singleton after each test so the next one opens
 * the port afresh.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using GH1x00Configurator.GSM;
using Xunit;

namespace GH1x00Configurator.Tests.Gsm
{
    /// <summary>
    /// SMS.Default against the modem stand-in. Events are posted to the thread pool here (the
    /// program posts them to its UI thread).
    /// </summary>
    public sealed class SmsModemTests : IDisposable
    {
        public SmsModemTests()
        {
            // xUnit creates an instance per test on the thread that runs it, so each test starts
            // with a plain context, whose Post queues callbacks to the thread pool.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        }

        public void Dispose()
        {
            // Runs even when a test fails or Open threw, so a port left open cannot block the next
            // test.
            SMS.Default.Close();
        }

        /// <summary>
        /// Runs each post at once on the posting thread.
        /// </summary>
        private sealed class InOrderContext : SynchronizationContext
        {
            /// <summary>
            /// Calling back synchronously keeps state events in the order the sender raised them.
            /// The base class queues them to the pool, where they may run in any order.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state)
            {
                callback(state);
            }
        }

        private static bool open(ModemStandIn standIn)
        {
            // Every test opens at 115200 baud on the port ModemStandIn exposes.
            return SMS.Default.Open(new SerialPort(standIn.Port, 115200));
        }

        [Fact]
        public void PinThenPukAreAskedUntilTheSimIsReady()
        {
            using (ModemStandIn standIn = new ModemStandIn("--pin-state pin"))
            {
                List<string> asked = new List<string>();
                // Answers whichever code the modem asks for. Only for a PUK does it also supply a
                // new PIN; for a PIN prompt NewPin stays null.
                EventHandler<SimPinRequiredEventArgs> handler = delegate(object sender, SimPinRequiredEventArgs e)
                {
                    asked.Add(e.PinCode);
                    e.Pin = e.PinCode == "SIM PIN" ? "0000" : "12345678";
                    e.NewPin = e.PinCode == "SIM PUK" ? "4321" : null;
                };
                SMS.Default.SimPinRequired += handler;
                try
                {
                    Assert.True(open(standIn));
                }
                finally
                {
                    SMS.Default.SimPinRequired -= handler;
                }

                // The same PIN answer is given each time, and the modem asks three times before
                // switching to the PUK, after which Open succeeds.
                Assert.Equal(new[] { "SIM PIN", "SIM PIN", "SIM PIN", "SIM PUK" }, asked);
                Assert.True(SMS.Default.IsValidGsmModem);
                // The IMEI is parsed into a long.
                Assert.Equal(356895031234567L, SMS.Default.Imei);
                Assert.Equal(standIn.Port, SMS.Default.PortName);
            }
        }

        [Fact]
        public void IncomingMessageIsAnnouncedListedAndDeleted()
        {
            using (ModemStandIn standIn = new ModemStandIn())
            {
                Assert.True(open(standIn));
                SmsMessage arrived = null;
                EventHandler<MessageEventArgs> handler = delegate(object sender, MessageEventArgs e) { arrived = e.Message; };
                SMS.Default.NewMessageReceived += handler;
                try
                {
                    // Injects an incoming SMS into the modem. The event arrives later on a pool
                    // thread, hence the wait.
                    standIn.Receive("+37061234567", "ALARM! Id:GH1201 Imei:356895031234567");
                    Assert.True(ModemStandIn.WaitFor(() => arrived != null));
                }
                finally
                {
                    SMS.Default.NewMessageReceived -= handler;
                }

                Assert.Equal("+37061234567", arrived.Address);
                Assert.Equal("ALARM! Id:GH1201 Imei:356895031234567", arrived.MessageText);
                // The message is announced as Unread and stored in SIM storage (SM).
                Assert.Equal(MessageStatus.Unread, arrived.Status);
                Assert.Equal(MemoryStorageName.SM, arrived.MemoryStorage);
                Assert.Contains("SM", SMS.Default.SupportedMessageStorage[MemoryStorageType.Recieve]);

                SMS.Default.SetPreferredMessageStorage(MemoryStorageName.SM);
                // With SIM storage selected, one slot is in use, and by now the modem lists the
                // message as Read, not Unread.
                Assert.Equal(1, SMS.Default.Mem1.Used);
                Assert.Empty(SMS.Default.ListMessages(MessageStatus.Unread));
                Assert.Equal(arrived.Index, Assert.Single(SMS.Default.ListMessages(MessageStatus.Read)).Index);

                SMS.Default.DeleteMessageFromStorage(arrived);
                Assert.Empty(SMS.Default.ListMessages(MessageStatus.Read));
                // Deleting it from storage also resets the message object's Index to 0.
                Assert.Equal(0, arrived.Index);
            }
        }

        [Fact]
        public void SentMessageGoesThroughDialingSendingSent()
        {
            // With --keep-sent the modem keeps a copy of the sent message in storage, which is
            // checked at the end.
            using (ModemStandIn standIn = new ModemStandIn("--keep-sent"))
            {
                Assert.True(open(standIn));
                List<MessageState> states = new List<MessageState>();
                EventHandler<MessageStateChangedEventArgs> handler = delegate(object sender, MessageStateChangedEventArgs e) { states.Add(e.MessageState); };
                SMS.Default.MessageStateChanged += handler;
                try
                {
                    // Pool posts may run together or out of order; the program's UI thread runs
                    // them in turn.
                    SynchronizationContext.SetSynchronizationContext(new InOrderContext());
                    SMS.Default.SendSMSAsync("+37061234567", "PSW:1234;ALARM:OFF");
                    // Dialing, Sending and Sent make three events.
                    Assert.True(ModemStandIn.WaitFor(() => states.Count == 3));
                }
                finally
                {
                    SMS.Default.MessageStateChanged -= handler;
                }

                Assert.Equal("Dialing Sending Sent", string.Join(" ", states));
                // Sent() reports each message the modem transmitted as number, tab, text.
                Assert.Equal(new[] { "+37061234567\tPSW:1234;ALARM:OFF" }, standIn.Sent());
                SMS.Default.SetPreferredMessageStorage(MemoryStorageName.SM);
                // The stored copy is checked by the start of its PDU string.
                Assert.StartsWith("0011000b", Assert.Single(SMS.Default.ListMessages(MessageStatus.Received)).PduString);
            }
        }

        [Fact]
        public void ModemThatDoesNotAnswerIsNotConnected()
        {
            // The modem never answers, so Open returns false instead of throwing.
            using (ModemStandIn standIn = new ModemStandIn(silent: true))
            {
                Assert.False(open(standIn));
                Assert.False(SMS.Default.IsConnected);
            }
        }

        [Fact]
        public void RefusedSendEndsNotSendingWithTheModemError()
        {
            using (ModemStandIn standIn = new ModemStandIn("--send-error 38"))
            {
                Assert.True(open(standIn));
                MessageStateChangedEventArgs failed = null;
                EventHandler<MessageStateChangedEventArgs> handler = delegate(object sender, MessageStateChangedEventArgs e)
                {
                    // Setting ThrowException to false on NotSending stops the send path from
                    // rethrowing the error, while the args still carry it for the assertions.
                    if (e.MessageState == MessageState.NotSending)
                    {
                        e.ThrowException = false;
                        failed = e;
                    }
                };
                SMS.Default.MessageStateChanged += handler;
                try
                {
                    SMS.Default.SendSMSAsync("+37061234567", "ALARM:OFF");
                    Assert.True(ModemStandIn.WaitFor(() => failed != null));
                }
                finally
                {
                    SMS.Default.MessageStateChanged -= handler;
                }

                Assert.IsType<GsmException>(failed.Exception);
                // The modem's own error line is kept in the exception message.
                Assert.Contains("+CMS ERROR: 38", failed.Exception.Message);
                // The refused message was never recorded as sent.
                Assert.Empty(standIn.Sent());
            }
        }

        [Fact]
        public void MissingPinLeavesTheModemClosed()
        {
            using (ModemStandIn standIn = new ModemStandIn("--pin-state pin"))
            {
                // No SimPinRequired handler is attached, so the PIN prompt goes unanswered and
                // Open throws GsmException, leaving the modem closed.
                Assert.Throws<GsmException>(() => open(standIn));
                Assert.False(SMS.Default.IsConnected);
            }
        }
    }
}
