/*
 * A dialog that reads the tracker's clock once through GpsSerialPort.Instance when shown. It then
 * advances that time locally from a stopwatch every half second instead of polling the device. Set
 * writes the picker's value to the tracker, confirms, and reads the clock again so the display
 * restarts from the device. Any failed read or write goes through Fail, which stops the ticking,
 * reports, sets Status to Closing and closes the form.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GH1x00Configurator.GPS;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Shows the tracker's clock and sets it (UTC). When the tracker does not answer, the dialog
    /// closes with Status Closing, and the caller disconnects.
    /// </summary>
    public class TimeForm : Form
    {
        /// <summary>
        /// The same pattern drives the picker and the displayed device time. The display is
        /// formatted with the invariant culture, so it looks the same in every locale.
        /// </summary>
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        private TextBox deviceTimeTextBox;
        private DateTimePicker newTimePicker;
        private Button computerTimeButton;
        private Button setButton;
        private Button closeButton;
        private Timer clockTimer;
        private DateTime deviceTime;
        /// <summary>
        /// Measures the time since the last successful read. The displayed device time is the value
        /// read plus this elapsed time.
        /// </summary>
        private readonly Stopwatch sinceRead = new Stopwatch();

        public TimeForm()
        {
            Label deviceTimeLabel = new Label { Text = "Device time (UTC)", AutoSize = true, Location = new Point(12, 15) };
            deviceTimeTextBox = new TextBox { ReadOnly = true, Location = new Point(140, 12), Size = new Size(150, 20) };
            Label newTimeLabel = new Label { Text = "New time (UTC)", AutoSize = true, Location = new Point(12, 45) };
            newTimePicker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = TimeFormat, ShowUpDown = true, Location = new Point(140, 42), Size = new Size(150, 20) };
            computerTimeButton = new Button { Text = "Computer time", Location = new Point(140, 70), Size = new Size(150, 23) };
            setButton = new Button { Text = "Set", Location = new Point(134, 108), Size = new Size(75, 23) };
            closeButton = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(215, 108), Size = new Size(75, 23) };
            clockTimer = new Timer { Interval = 500 };
            // UtcNow matches the UTC labels, and the picker shows it without any offset.
            computerTimeButton.Click += delegate { newTimePicker.Value = DateTime.UtcNow; };
            setButton.Click += new EventHandler(setButton_Click);
            clockTimer.Tick += delegate { ShowDeviceTime(); };
            // Reading waits until Shown, so a failure's message box is owned by a form already on
            // screen.
            Shown += delegate { ReadDeviceTime(); };
            FormClosed += delegate { clockTimer.Dispose(); };

            Text = "Device time";
            ClientSize = new Size(302, 143);
            Controls.AddRange(new Control[] { deviceTimeLabel, deviceTimeTextBox, newTimeLabel, newTimePicker, computerTimeButton, setButton, closeButton });
            CancelButton = closeButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            newTimePicker.Value = DateTime.UtcNow;
            // Status starts as success, and only Fail changes it.
            Status = OpCompletionStatus.COMPLETED_SUCCESS;
        }

        /// <summary>
        /// Closing when the tracker stopped answering.
        /// </summary>
        public OpCompletionStatus Status { get; private set; }

        private void ReadDeviceTime()
        {
            // Only the listed exception types become the Closing result. Any other exception from
            // GetTime propagates out of the Shown handler.
            try
            {
                deviceTime = GpsSerialPort.Instance.GetTime();
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is IOException || ex is InvalidDataException
                || ex is TimeoutException || ex is FormatException)
            {
                Fail(Resources.ErrorWhileReadingTime, Resources.ErrorTitle);
                return;
            }
            // Restart zeroes the stopwatch when the read returns. For example, a read of 12:00:00
            // is shown as 12:00:03 three seconds later.
            sinceRead.Restart();
            ShowDeviceTime();
            clockTimer.Start();
        }

        private void ShowDeviceTime()
        {
            deviceTimeTextBox.Text = (deviceTime + sinceRead.Elapsed).ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        private void setButton_Click(object sender, EventArgs e)
        {
            if (GpsSerialPort.Instance.SetTime(newTimePicker.Value) != OpCompletionStatus.COMPLETED_SUCCESS)
            {
                Fail(Resources.NotRespondingDetails, Resources.NotRespondingTitle);
                return;
            }
            MessageBox.Show(this, Resources.TimeSetDetails, Resources.TimeSetTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Reading back after the set shows what the tracker now holds, not the picker's value.
            ReadDeviceTime();
        }

        private void Fail(string message, string caption)
        {
            // The timer stops first, so no tick updates the box while the message box is open or
            // after the form closes.
            clockTimer.Stop();
            MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Status = OpCompletionStatus.Closing;
            Close();
        }
    }
}
