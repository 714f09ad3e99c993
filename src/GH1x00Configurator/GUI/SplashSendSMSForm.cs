/*
 * Sends a queue of configuration messages one at a time. OnShown finds the current profile's phone
 * and sends the first, and each Sent state from SMS.Default triggers the next, so only one message
 * is ever in flight. Setting DialogResult ends a modal ShowDialog: OK once the queue is empty, or
 * Abort with Error set. The handler is attached in OnShown and detached in OnFormClosed, so the
 * shared SMS.Default keeps no reference after closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.GSM;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Sends configuration messages to the current profile's tracker by SMS, one message each
    /// ("CODE:value,value,..."), and closes when all are sent or one fails (Error).
    /// </summary>
    public class SplashSendSMSForm : Form
    {
        private readonly Queue<ConfigMessage> pending;
        /// <summary>
        /// The starting total is kept because the queue shrinks, and both the label and the bar
        /// count against it.
        /// </summary>
        private readonly int count;
        private string phone;
        private Label label;
        private ProgressBar progressBar;

        public SplashSendSMSForm(ConfigMessages messages)
        {
            InitializeComponent();
            pending = new Queue<ConfigMessage>(messages);
            count = pending.Count;
        }

        /// <summary>
        /// Why sending stopped; null when every message was sent.
        /// </summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// The SMS text of a configuration message.
        /// </summary>
        public static string SmsText(ConfigMessage message)
        {
            // Example: FormatedCode "AB" with values 1 and 2 gives "AB:1,2". A message with no
            // parameters gives "AB:".
            List<string> values = message.Params.ConvertAll(param => param.Value);
            return message.FormatedCode + ":" + string.Join(",", values.ToArray());
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Profile profile = ConfigManager.Instance.CurrentProfile;
            phone = profile == null ? null : profile.Phone;
            if (string.IsNullOrEmpty(phone))
            {
                stop(new GsmException("The current profile has no phone number to send to."));
                return;
            }
            SMS.Default.MessageStateChanged += SMS_MessageStateChanged;
            sendNext();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            SMS.Default.MessageStateChanged -= SMS_MessageStateChanged;
            base.OnFormClosed(e);
        }

        private void sendNext()
        {
            if (pending.Count == 0)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            ConfigMessage message = pending.Dequeue();
            // After Dequeue, count - pending.Count is the 1-based position of this message. With 3
            // messages, the first shows "1 of 3".
            label.Text = string.Format(CultureInfo.CurrentCulture, "Sending {0} ({1} of {2})...", message.Name, count - pending.Count, count);
            // The bar shows messages already sent: 0 for the first of 3, then 33, then 66. count
            // cannot be zero here, because a message was just dequeued.
            progressBar.Value = (count - pending.Count - 1) * 100 / count;
            SMS.Default.SendSMSAsync(phone, SmsText(message));
        }

        private void stop(Exception error)
        {
            Error = error;
            DialogResult = DialogResult.Abort;
        }

        private void SMS_MessageStateChanged(object sender, MessageStateChangedEventArgs e)
        {
            if (e.MessageState == MessageState.Sent)
            {
                sendNext();
            }
            else if (e.MessageState == MessageState.NotSending)
            {
                e.ThrowException = false;
                stop(e.Exception ?? new GsmException("The message was not sent."));
            }
        }

        private void InitializeComponent()
        {
            label = new Label();
            progressBar = new ProgressBar();
            SuspendLayout();
            label.Location = new Point(12, 12);
            label.Size = new Size(336, 20);
            progressBar.Location = new Point(12, 38);
            progressBar.Size = new Size(336, 18);
            ClientSize = new Size(360, 68);
            Controls.Add(label);
            Controls.Add(progressBar);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "SMS";
            ResumeLayout(false);
        }
    }
}
