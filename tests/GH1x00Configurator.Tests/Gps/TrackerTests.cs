/*
 * Exercises the tracker link end to end. GpsSerialPort.Instance and ConnHandler.TrackerConnHandler
 * talk to a TrackerStandIn process whose command-line options set the tracker's state: locks,
 * PINs, battery answers, clock, stored points and silence. Each test connects, runs one job as the
 * main window would, and checks both the returned values and the events raised. Both objects are
 * singletons, so every handler is removed in a finally block and each TrackerStandIn is disposed
 * at the end. Events from background work arrive on other threads, so the lists they fill are
 * locked and waited on with ModemStandIn.WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.Common.TrackLog.Data;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Tests.Gsm;
using Xunit;

namespace GH1x00Configurator.Tests.Gps
{
    /// <summary>
    /// The tracker jobs through GpsSerialPort and ConnHandler as the main window uses them, against
    /// the tracker stand-in.
    /// </summary>
    public class TrackerTests
    {
        /// <summary>
        /// Shorthand for the singleton every test drives; its connection state carries over from
        /// one test to the next.
        /// </summary>
        private static GpsSerialPort Port
        {
            get { return GpsSerialPort.Instance; }
        }

        [Fact]
        public void ConnectReportsThePortAndDisconnectIsRaised()
        {
            using (TrackerStandIn standIn = new TrackerStandIn())
            {
                GpsSerialPortConfig config = new GpsSerialPortConfig { PortName = standIn.Port };
                List<ConnectionStateEventArgs> completed = new List<ConnectionStateEventArgs>();
                int disconnected = 0;
                EventHandler<ConnectionStateEventArgs> onCompleted = (s, e) => completed.Add(e);
                EventHandler onDisconnected = (s, e) => disconnected++;
                ConnHandler.TrackerConnHandler.ConnectionCompleted += onCompleted;
                ConnHandler.TrackerConnHandler.Disconnected += onDisconnected;
                try
                {
                    // Connect returns the outcome and also raises ConnectionCompleted once,
                    // carrying the port it used.
                    Assert.True(ConnHandler.TrackerConnHandler.Connect(config));
                    Assert.True(completed.Single().Estabilished);
                    Assert.Equal(standIn.Port, completed.Single().PortName);
                    // The IMEI and version are read over the live link right after connect.
                    Assert.Equal("352848020000001", Port.GetIMEI());
                    Assert.True(Compatibility.IsCompatibleWith(Port.GetVersion()));

                    ConnHandler.TrackerConnHandler.Disconnect();
                    Assert.False(Port.IsConnected);
                    // An explicit Disconnect raises Disconnected exactly once.
                    Assert.Equal(1, disconnected);

                    // No device on the port: the connect fails and says so.
                    config.PortName = standIn.Port + "-none";
                    Assert.False(ConnHandler.TrackerConnHandler.Connect(config));
                    // A failed connect still raises ConnectionCompleted, with Estabilished false.
                    Assert.False(completed.Last().Estabilished);
                }
                finally
                {
                    ConnHandler.TrackerConnHandler.ConnectionCompleted -= onCompleted;
                    ConnHandler.TrackerConnHandler.Disconnected -= onDisconnected;
                }
            }
        }

        [Fact]
        public void LockedTrackerTakesItsPinThenTheSimPin()
        {
            // The tracker starts locked with device PIN 1234, and its SIM needs PIN 5678.
            using (TrackerStandIn standIn = new TrackerStandIn("--locked --sim pin --lock-pin 1234 --sim-pin 5678"))
            {
                Assert.True(standIn.Connect());
                Assert.Equal(SimStatus.PINRequired, Port.GetStatus().SimStatus);
                // While the tracker is locked, reading the configuration returns null rather than
                // throwing.
                Assert.Null(Port.ReadMainConfiguration());

                Assert.False(Port.SetPin("9999"));
                // One wrong PIN lowers the retry count to 2.
                Assert.Equal(2, Port.GetGHStatus().LeftRetryCount);
                Assert.True(Port.SetPin("1234"));

                ConfigMessages configs = Port.ReadMainConfiguration();
                ConfigMessage general = configs.FindFirstByType(ConfigMessageType.GeneralSettings);
                // Parameter 4 of the general settings carries the SIM PIN. It is marked Changed so
                // it is among the ChangedMessages sent to configuration 0, after which the SIM
                // reports Ready.
                general.Params[4].Value = "5678";
                general.Changed = true;
                Assert.Equal(OpCompletionStatus.COMPLETED_SUCCESS, Port.SendConfiguration(0, configs.ChangedMessages));
                Assert.Equal(SimStatus.Ready, Port.GetStatus().SimStatus);
            }
        }

        [Fact]
        public void DevicePinDialogRefusesAWrongPinAndTheRecoveryCodeUnlocks()
        {
            // With only 1 retry, one wrong PIN uses up the device PIN, and only the recovery code
            // given by --prc unlocks the tracker.
            using (TrackerStandIn standIn = new TrackerStandIn("--locked --retries 1 --prc 87654321"))
            using (EnterGHPinForm form = new EnterGHPinForm(1))
            {
                Assert.True(standIn.Connect());
                form.Show();
                form.Controls.OfType<TextBox>().Single().Text = "0000";
                form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                // After the wrong PIN the dialog stays open (DialogResult None) and disables its
                // PIN box, since no attempts are left.
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.False(form.Controls.OfType<TextBox>().Single().Enabled);

                // A wrong recovery code is refused. The correct one makes the configuration
                // readable again.
                Assert.False(Port.SetPuk("11111111"));
                Assert.True(Port.SetPuk("87654321"));
                Assert.NotNull(Port.ReadMainConfiguration());
            }
        }

        [Fact]
        public void BatteryIsPolledWhileItIsMeasured()
        {
            // The tracker answers "measuring" twice before giving status 1 and level 40. Callers
            // therefore repeat GetBatteryStatus until it stops returning BAT_MEAS_IN_PROGRESS.
            using (TrackerStandIn standIn = new TrackerStandIn("--battery 1,40 --battery-busy 2"))
            {
                Assert.True(standIn.Connect());
                int status, level;
                Assert.Equal(OpCompletionStatus.BAT_MEAS_IN_PROGRESS, Port.GetBatteryStatus(out status, out level));
                Assert.Equal(OpCompletionStatus.BAT_MEAS_IN_PROGRESS, Port.GetBatteryStatus(out status, out level));
                Assert.Equal(OpCompletionStatus.COMPLETED_SUCCESS, Port.GetBatteryStatus(out status, out level));
                Assert.Equal(1, status);
                Assert.Equal(40, level);
            }
        }

        [Fact]
        public void DeviceClockIsSet()
        {
            using (TrackerStandIn standIn = new TrackerStandIn("--clock 2001-02-03T04:05:06"))
            {
                Assert.True(standIn.Connect());
                // The first read shows the year set by --clock, so GetTime reads the device clock
                // and not the host's.
                Assert.Equal(2001, Port.GetTime().Year);
                DateTime time = new DateTime(2022, 7, 8, 9, 10, 11, DateTimeKind.Utc);
                Assert.Equal(OpCompletionStatus.COMPLETED_SUCCESS, Port.SetTime(time));
                // Allows up to 5 seconds between setting and reading, for the clock running on and
                // the round trip.
                Assert.InRange((Port.GetTime() - time).TotalSeconds, 0, 5);
            }
        }

        [Fact]
        public void TrackLogIsReadInPagesAndDeleted()
        {
            // --points gives the tracker 60 stored points to send. The event lets the test block
            // until the asynchronous read finishes.
            using (TrackerStandIn standIn = new TrackerStandIn("--points 3,60,1"))
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                Assert.True(standIn.Connect());
                List<int> progress = new List<int>();
                TrackLogCompletedEventArgs result = null;
                // Progress handlers may run on several pool threads at once, hence the lock.
                TrackLogProgressChangedEventHandler onProgress = (s, e) => { lock (progress) progress.Add(e.GPSEntryCount); };
                TrackLogCompletedEventHandler onReceived = (s, e) => { result = e; done.Set(); };
                Port.TrackLogProgressChanged += onProgress;
                Port.TrackLogReceived += onReceived;
                try
                {
                    Port.ReadTrackLogAsync(1, "task");
                    // Gives up after 10 seconds rather than hanging the run if TrackLogReceived
                    // never comes.
                    Assert.True(done.WaitOne(10000));
                    // Without a UI context the posts run on pool threads: wait for the last one
                    // before the handlers go.
                    Assert.True(ModemStandIn.WaitFor(() => { lock (progress) return progress.Contains(60); }));
                }
                finally
                {
                    Port.TrackLogProgressChanged -= onProgress;
                    Port.TrackLogReceived -= onReceived;
                }

                Assert.Null(result.Error);
                // The user state passed to ReadTrackLogAsync comes back unchanged in the
                // completion args.
                Assert.Equal("task", result.UserState);
                Assert.Equal(60, result.Data.Rows.Count);
                Assert.Equal(60, result.Header.Locations);
                Assert.Equal(TrackLogSource.RealTime, result.Header.Source);
                Assert.Equal(OpCompletionStatus.Done, Port.DeleteTrackLog(1) | Port.DeleteTrackLog(2));
            }
        }

        [Fact]
        public void ConfigurationValuesSurviveTheWire()
        {
            using (TrackerStandIn standIn = new TrackerStandIn())
            {
                Assert.True(standIn.Connect());
                ConfigMessages configs = Port.ReadConfiguration(2);
                ConfigMessage general = configs.FindFirstByType(ConfigMessageType.GeneralSettings);
                // Commas, a pipe, a percent sequence and a non-ASCII letter must all come back
                // exactly, whatever separators or escaping the wire format uses.
                general.Params[0].Value = "a, b | c%20 ä";
                // Only the general message is sent. The count read back shows that the other
                // messages of configuration 2 are still all there.
                Assert.Equal(OpCompletionStatus.COMPLETED_SUCCESS, Port.SendConfiguration(2, new ConfigMessages(new[] { general })));

                ConfigMessages read = Port.ReadConfiguration(2);
                Assert.Equal(configs.Count, read.Count);
                Assert.Equal("a, b | c%20 ä", read.FindFirstByType(ConfigMessageType.GeneralSettings).Params[0].Value);
            }
        }

        [Fact]
        public void TrackerThatStopsAnsweringIsDisconnected()
        {
            // The tracker answers once, enough to connect, and then goes silent.
            using (TrackerStandIn standIn = new TrackerStandIn("--answers 1"))
            {
                List<string> events = new List<string>();
                EventHandler<GpsErrorEventArgs> onError = (s, e) => { lock (events) events.Add("Error " + e.Error.GetType().Name); };
                EventHandler onDisconnected = (s, e) => { lock (events) events.Add("Disconnected"); };
                Port.Error += onError;
                Port.Disconnected += onDisconnected;
                try
                {
                    Assert.True(standIn.Connect(500));
                    // The first unanswered command throws TimeoutException to the caller and drops
                    // the connection.
                    Assert.Throws<TimeoutException>(() => Port.GetIMEI());
                    Assert.False(Port.IsConnected);
                    // Once disconnected, GetVersion returns null instead of throwing.
                    Assert.Null(Port.GetVersion());
                    // Error and Disconnected are raised asynchronously. The test waits until both
                    // are in, then checks their order: the error comes first.
                    Assert.True(ModemStandIn.WaitFor(() => { lock (events) return events.Count == 2; }));
                    Assert.Equal(new[] { "Error TimeoutException", "Disconnected" }, events);
                }
                finally
                {
                    Port.Error -= onError;
                    Port.Disconnected -= onDisconnected;
                }
            }
        }

        [Fact]
        public void PortSettingsAreSharedWithOptionsAndSurviveTheVersionStamp()
        {
            // The options window's view of the tracker port settings, under the same key
            // GpsSerialPortConfig uses. Its port name is saved here and restored in finally, so
            // the machine's real setting survives the test.
            SerialPortConfig options = SerialPortConfig.GetSerialPortConfig(GpsSerialPortConfig.Key);
            string saved = options.PortName;
            try
            {
                // MainForm's first-run block upgrades, stamps the version and saves; the settings
                // it never read must keep their values.
                GpsSerialPortConfig stamped = new GpsSerialPortConfig();
                // Repeats MainForm's first-run sequence: Upgrade, set Version, Save.
                stamped.Upgrade();
                stamped.Version = "0.0";
                stamped.Save();
                GpsSerialPortConfig next = new GpsSerialPortConfig();
                Assert.NotEmpty(next.PortName);
                Assert.Equal(saved, next.PortName);
                // The baud rate still reads 115200 after the stamp.
                Assert.Equal(115200, next.BaudRate);

                options.PortName = "/dev/ttyUSB5";
                options.Save();
                Assert.Equal("/dev/ttyUSB5", new GpsSerialPortConfig().PortName);
                // Saving through the options object changes what a new GpsSerialPortConfig reads,
                // while the GSM port settings stay apart and keep their own value.
                Assert.NotEqual("/dev/ttyUSB5", new GsmSerialPortConfig().PortName);
            }
            finally
            {
                options.PortName = saved;
                options.Save();
            }
        }
    }
}
