/*
 * Collects a SIM PIN and returns it through Pin without checking it against anything. Key presses
 * are filtered so that only digits and control keys are typed into the box. OK stays enabled only
 * while the text has at least MinPINCodeLength characters. A caller can relabel the prompt through
 * PinCodeLabel before showing the dialog. OK and Cancel carry their own DialogResult, so either
 * one closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Entering of a SIM PIN code (the PUK has EnterPukForm).
    /// </summary>
    public class EnterPinForm : Form
    {
        /// <summary>
        /// A PIN has 4 to 8 digits.
        /// </summary>
        private const int MinPINCodeLength = 4;

        private Label pinCodeLabel;
        private TextBox pinTextBox;
        private Button okButton;
        private Button cancelButton;
        private Label labelIncorrect;

        public EnterPinForm()
        {
            pinCodeLabel = new Label { Text = "SIM PIN", AutoSize = true, Location = new Point(12, 15) };
            // MaxLength 8 is the upper bound that goes with MinPINCodeLength.
            pinTextBox = new TextBox { Location = new Point(110, 12), Size = new Size(120, 20), MaxLength = 8, UseSystemPasswordChar = true };
            labelIncorrect = new Label { Text = "Only digits", AutoSize = true, ForeColor = Color.Red, Location = new Point(110, 38), Visible = false };
            // OK starts disabled because the box starts empty.
            okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(74, 60), Size = new Size(75, 23), Enabled = false };
            cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(155, 60), Size = new Size(75, 23) };
            pinTextBox.KeyPress += new KeyPressEventHandler(pinTextBox_KeyPress);
            // This runs on every text change, including one made through the Pin setter. For
            // example, "123" keeps OK off and "1234" turns it on.
            pinTextBox.TextChanged += delegate { okButton.Enabled = pinTextBox.Text.Length >= MinPINCodeLength; };

            Text = "PIN code";
            ClientSize = new Size(244, 95);
            Controls.AddRange(new Control[] { pinCodeLabel, pinTextBox, labelIncorrect, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Pin title(text)
        /// </summary>
        public string PinCodeLabel
        {
            get { return pinCodeLabel.Text; }
            set { pinCodeLabel.Text = value; }
        }

        public string Pin
        {
            get { return pinTextBox.Text; }
            set { pinTextBox.Text = value; }
        }

        private void pinTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and editing keys only; anything else is dropped and the hint shown.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
            // Backspace counts as a control character, so it is accepted. The hint stays visible
            // until the next accepted key hides it again.
            labelIncorrect.Visible = e.Handled;
        }
    }
}
