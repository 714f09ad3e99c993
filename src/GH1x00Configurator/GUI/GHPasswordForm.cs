/*
 * Takes the tracker's SMS password in a masked box and returns it through Password, unchecked. OK
 * and Cancel close the dialog with their own DialogResult, and Password can preset the text.
 */
using System.Drawing;
using System.Windows.Forms;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Asks for the tracker's SMS password.
    /// </summary>
    public class GHPasswordForm : Form
    {
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Button okButton;
        private Button cancelButton;

        public GHPasswordForm()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return passwordTextBox.Text; }
            set { passwordTextBox.Text = value; }
        }

        private void InitializeComponent()
        {
            passwordLabel = new Label();
            passwordTextBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            passwordLabel.AutoSize = true;
            passwordLabel.Location = new Point(12, 15);
            passwordLabel.Text = "Password:";
            passwordTextBox.Location = new Point(90, 12);
            passwordTextBox.Size = new Size(150, 20);
            passwordTextBox.UseSystemPasswordChar = true;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(84, 44);
            okButton.Size = new Size(75, 23);
            okButton.Text = "OK";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(165, 44);
            cancelButton.Size = new Size(75, 23);
            cancelButton.Text = "Cancel";
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(254, 78);
            Controls.Add(passwordLabel);
            Controls.Add(passwordTextBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Resources.Security;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
