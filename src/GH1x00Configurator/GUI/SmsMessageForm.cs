/*
 * A read-only window for one SMS. The constructor fills the boxes and labels the address as the
 * sender. It also stores a hash of the address, time stamp and text, which GetHashCode returns, so
 * a caller can match a window to a message by CalculateSmsHash alone.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Shows one message in its own window. Its hash is that of the message (address, time and
    /// text), so the lists can find the window of a message that is already open.
    /// </summary>
    public class SmsMessageForm : Form
    {
        private readonly int hash;
        private Label addressLabel;
        private TextBox addressTextBox;
        private Label timeLabel;
        private TextBox timeTextBox;
        private TextBox messageTextBox;
        private Button closeButton;

        public SmsMessageForm(string address, DateTime timeStamp, string messageText)
        {
            InitializeComponent();
            hash = CalculateSmsHash(address, timeStamp, messageText);
            addressTextBox.Text = address;
            // A time stamp of DateTime.MinValue is shown as an empty box rather than as that date.
            timeTextBox.Text = timeStamp == DateTime.MinValue ? string.Empty : timeStamp.ToString(CultureInfo.CurrentCulture);
            messageTextBox.Text = messageText;
            Text = address;
            // Received is the default, so a caller shows a sent message by setting MessageType
            // after construction.
            MessageType = MessageType.Received;
        }

        /// <summary>
        /// Sent messages show their recipient, received ones their sender.
        /// </summary>
        public MessageType MessageType
        {
            set { addressLabel.Text = value == MessageType.Sent ? Resources.Recipient : Resources.Sender; }
        }

        public static int CalculateSmsHash(string address, DateTime timeStamp, string messageText)
        {
            // Newline separators and invariant tick digits keep the key independent of culture.
            // string.GetHashCode can still collide, so equal hashes do not prove equal messages.
            return (address + "\n" + timeStamp.Ticks.ToString(CultureInfo.InvariantCulture) + "\n" + messageText).GetHashCode();
        }

        public override int GetHashCode()
        {
            return hash;
        }

        private void InitializeComponent()
        {
            addressLabel = new Label();
            addressTextBox = new TextBox();
            timeLabel = new Label();
            timeTextBox = new TextBox();
            messageTextBox = new TextBox();
            closeButton = new Button();
            SuspendLayout();
            addressLabel.AutoSize = true;
            addressLabel.Location = new Point(9, 12);
            addressTextBox.Location = new Point(90, 9);
            addressTextBox.ReadOnly = true;
            addressTextBox.Size = new Size(200, 20);
            timeLabel.AutoSize = true;
            timeLabel.Location = new Point(9, 38);
            timeLabel.Text = "Time:";
            timeTextBox.Location = new Point(90, 35);
            timeTextBox.ReadOnly = true;
            timeTextBox.Size = new Size(200, 20);
            messageTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            messageTextBox.BackColor = SystemColors.Window;
            messageTextBox.Location = new Point(12, 64);
            messageTextBox.Multiline = true;
            messageTextBox.ReadOnly = true;
            messageTextBox.ScrollBars = ScrollBars.Vertical;
            messageTextBox.Size = new Size(376, 120);
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Location = new Point(313, 192);
            closeButton.Size = new Size(75, 23);
            closeButton.Text = "Close";
            closeButton.Click += delegate { Close(); };
            CancelButton = closeButton;
            ClientSize = new Size(400, 226);
            Controls.Add(addressLabel);
            Controls.Add(addressTextBox);
            Controls.Add(timeLabel);
            Controls.Add(timeTextBox);
            Controls.Add(messageTextBox);
            Controls.Add(closeButton);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
