/*
 * Unlocks the tracker with its PIN by sending each entry to the shared GpsSerialPort.Instance when
 * OK is pressed. The caller passes in the number of tries left. After a refused PIN the form asks
 * the port for a fresh GHStatus and shows the new count. A count of zero disables entry, leaving
 * only recovery and Cancel. Recovery runs EnterGHPukForm modally and closes this form with OK only
 * if that dialog returns OK.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GH1x00Configurator.GPS;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Asks for the tracker's own PIN and tries it on the tracker: a wrong PIN keeps the dialog
    /// open with the tries left. When no tries are left, the password recovery code
    /// (EnterGHPukForm) unlocks the tracker instead; Pin is then empty.
    /// </summary>
    public class EnterGHPinForm : Form
    {
        private Label pinLabel;
        private TextBox pinTextBox;
        private Label retryLabel;
        private Label wrongPinLabel;
        private Button okButton;
        private Button cancelButton;
        private Button recoveryButton;

        /// <summary>
        /// The starting count sets both the retry text and whether OK and the PIN box are usable.
        /// </summary>
        public EnterGHPinForm(int leftRetryCount)
        {
            pinLabel = new Label { Text = "Device PIN", AutoSize = true, Location = new Point(12, 15) };
            pinTextBox = new TextBox { Location = new Point(110, 12), Size = new Size(120, 20), MaxLength = 8, UseSystemPasswordChar = true };
            retryLabel = new Label { AutoSize = true, Location = new Point(12, 42) };
            wrongPinLabel = new Label { Text = "Wrong PIN.", AutoSize = true, ForeColor = Color.Red, Location = new Point(12, 62), Visible = false };
            recoveryButton = new Button { Text = "Recovery code...", Location = new Point(12, 88), Size = new Size(110, 23) };
            okButton = new Button { Text = "OK", Location = new Point(128, 88), Size = new Size(75, 23) };
            cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(209, 88), Size = new Size(75, 23) };
            // OK has no DialogResult of its own, so the form closes only when the click handler
            // sets OK after the tracker accepts the PIN.
            okButton.Click += new EventHandler(okButton_Click);
            recoveryButton.Click += new EventHandler(recoveryButton_Click);
            ShowRetries(leftRetryCount);

            Text = "Device PIN";
            ClientSize = new Size(296, 123);
            Controls.AddRange(new Control[] { pinLabel, pinTextBox, retryLabel, wrongPinLabel, recoveryButton, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// The PIN the tracker took; empty when the recovery code unlocked it.
        /// </summary>
        public string Pin
        {
            get { return pinTextBox.Text; }
        }

        private void ShowRetries(int leftRetryCount)
        {
            retryLabel.Text = string.Format(CultureInfo.CurrentCulture, Resources.PinRetryCountFormat, leftRetryCount);
            // OK and the text box follow the count: 3 enables both, while 0 disables both.
            okButton.Enabled = pinTextBox.Enabled = leftRetryCount > 0;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GpsSerialPort.Instance.SetPin(pinTextBox.Text))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            // A fresh status is fetched only while the port reports a connection. When there is no
            // connection, or no status comes back, the count is taken as 0, which locks PIN entry.
            GHStatus status = GpsSerialPort.Instance.IsConnected ? GpsSerialPort.Instance.GetGHStatus() : null;
            wrongPinLabel.Visible = true;
            // The box is cleared after a refusal, so Pin never holds a PIN the tracker turned
            // down.
            pinTextBox.Text = string.Empty;
            ShowRetries(status != null ? status.LeftRetryCount : 0);
        }

        private void recoveryButton_Click(object sender, EventArgs e)
        {
            // Cancel in the recovery dialog leaves this form open. The using block disposes the
            // child dialog either way.
            using (EnterGHPukForm form = new EnterGHPukForm())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // The last typed attempt is cleared before closing, so callers can't take it
                    // for an accepted PIN.
                    pinTextBox.Text = string.Empty;
                    DialogResult = DialogResult.OK;
                }
            }
        }
    }
}
