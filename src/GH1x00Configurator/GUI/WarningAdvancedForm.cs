using System;
using System.Drawing;
using System.Windows.Forms;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Warns before the configuration page opens: wrong values can make the tracker stop working.
    /// OK goes on; the check box asks not to be warned again (the main form reads it).
    /// </summary>
    public class WarningAdvancedForm : Form
    {
        public CheckBox warnOnCFGChoiseCheckBox;

        public WarningAdvancedForm()
        {
            Text = Resources.Warning;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 150);

            Label warningLabel = new Label();
            warningLabel.Text = Resources.WarningBeforeAdvancedConfig;
            warningLabel.SetBounds(12, 12, 396, 70);

            warnOnCFGChoiseCheckBox = new CheckBox();
            warnOnCFGChoiseCheckBox.Text = "Do not show this warning again";
            warnOnCFGChoiseCheckBox.SetBounds(12, 85, 396, 22);

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(252, 115, 75, 25);

            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(333, 115, 75, 25);

            Controls.AddRange(new Control[] { warningLabel, warnOnCFGChoiseCheckBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
