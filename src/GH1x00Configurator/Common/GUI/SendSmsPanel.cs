/*
 * Shows the current profile's phone number as the default recipient and sends the typed text to it
 * through SMS.Default. Two ConfigManager events keep that number in step with the profile. They
 * are attached in the constructor and detached in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Properties;
using Jalterex.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// Sends a text message through the GSM modem: the recipient (the current profile's phone, kept
    /// up to date when that profile is edited; it may be changed here), the text and a Send button.
    /// </summary>
    public class SendSmsPanel : UserControl
    {
        private Label recipientLabel;
        private TextBox recipientTextBox;
        private TextBox smsTextBox;
        private Button sendButton;

        public SendSmsPanel()
        {
            InitializeComponent();
            showCurrentProfilePhone();
            // Both events run the same refresh. Switching profiles or editing the current one
            // replaces whatever recipient was typed by hand.
            ConfigManager.Instance.CurrentProfileChanged += ConfigManager_ProfileChanged;
            ConfigManager.Instance.ProfileChanged += ConfigManager_ProfileChanged;
        }

        public string SmsText
        {
            get { return smsTextBox.Text; }
            set { smsTextBox.Text = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // ConfigManager.Instance is static and keeps references to its handlers. Detaching
                // here stops it from holding the panel alive and from calling into a disposed
                // control.
                ConfigManager.Instance.CurrentProfileChanged -= ConfigManager_ProfileChanged;
                ConfigManager.Instance.ProfileChanged -= ConfigManager_ProfileChanged;
            }
            base.Dispose(disposing);
        }

        private void showCurrentProfilePhone()
        {
            Profile profile = ConfigManager.Instance.CurrentProfile;
            // With no current profile, the recipient box is left empty.
            recipientTextBox.Text = profile == null ? string.Empty : profile.Phone;
        }

        private void ConfigManager_ProfileChanged(object sender, EventArgs e)
        {
            showCurrentProfilePhone();
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            // Only the number is trimmed; the message text is sent exactly as typed, up to the
            // box's 160-character limit.
            string number = recipientTextBox.Text.Trim();
            if (number.Length == 0)
            {
                RtlAwareMessageBox.Show(this, Resources.NoNumberEntered, Resources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                recipientTextBox.Focus();
                return;
            }
            // The panel hands off the send and does nothing with its outcome.
            SMS.Default.SendSMSAsync(number, smsTextBox.Text);
        }

        private void InitializeComponent()
        {
            recipientLabel = new Label();
            recipientTextBox = new TextBox();
            smsTextBox = new TextBox();
            sendButton = new Button();
            SuspendLayout();
            // 
            // recipientLabel
            // 
            recipientLabel.AutoSize = true;
            recipientLabel.Location = new Point(3, 6);
            recipientLabel.Name = "recipientLabel";
            recipientLabel.Text = Resources.Recipient;
            // 
            // recipientTextBox
            // 
            recipientTextBox.Location = new Point(90, 3);
            recipientTextBox.Name = "recipientTextBox";
            recipientTextBox.Size = new Size(180, 20);
            recipientTextBox.TabIndex = 0;
            // 
            // smsTextBox
            // 
            smsTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            smsTextBox.Location = new Point(3, 29);
            smsTextBox.MaxLength = 160;
            smsTextBox.Multiline = true;
            smsTextBox.Name = "smsTextBox";
            smsTextBox.Size = new Size(508, 48);
            smsTextBox.TabIndex = 1;
            // 
            // sendButton
            // 
            sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            sendButton.Location = new Point(517, 54);
            sendButton.Name = "sendButton";
            sendButton.Size = new Size(80, 23);
            sendButton.TabIndex = 2;
            sendButton.Text = "Send";
            sendButton.UseVisualStyleBackColor = true;
            sendButton.Click += new EventHandler(sendButton_Click);
            // 
            // SendSmsPanel
            // 
            Controls.Add(recipientLabel);
            Controls.Add(recipientTextBox);
            Controls.Add(smsTextBox);
            Controls.Add(sendButton);
            Name = "SendSmsPanel";
            Size = new Size(600, 80);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
