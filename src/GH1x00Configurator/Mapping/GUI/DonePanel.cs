using System;
using System.Windows.Forms;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.Mapping.GUI
{
    /// <summary>
    /// The strip MapPanel shows above the map while a circle is picked on the map: the map's
    /// circle-selection instructions, a box that switches the picking on and off and a Done button.
    /// </summary>
    public class DonePanel : UserControl
    {
        private readonly Label instructionsLabel = new Label();
        private readonly Button doneButton = new Button();
        private readonly CheckBox enableOperationCheckBox = new CheckBox();

        public DonePanel()
        {
            instructionsLabel.Dock = DockStyle.Fill;
            instructionsLabel.AutoEllipsis = true;
            instructionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            doneButton.Text = Resources.Done;
            doneButton.Dock = DockStyle.Right;
            doneButton.Click += new EventHandler(doneButton_Click);

            enableOperationCheckBox.Text = Resources.SelectOnMap;
            enableOperationCheckBox.AutoSize = true;
            enableOperationCheckBox.Dock = DockStyle.Left;
            enableOperationCheckBox.Click += new EventHandler(enableOperationCheckBox_Click);

            Controls.Add(instructionsLabel);
            Controls.Add(doneButton);
            Controls.Add(enableOperationCheckBox);
            Height = 32;
        }

        /// <summary>
        /// Raised by the Done button and by Done().
        /// </summary>
        public event EventHandler DoneEvent;

        /// <summary>
        /// Raised when the user switches the operation with the panel's box; setting
        /// EnableOperation from code does not raise it.
        /// </summary>
        public event EnabledChangedHandler EnableOperationChanged;

        public bool DoneButtonVisible
        {
            get { return doneButton.Visible; }
            set { doneButton.Visible = value; }
        }

        /// <summary>
        /// Whether the operation the panel stands for (picking a circle) is switched on.
        /// </summary>
        public bool EnableOperation
        {
            get { return enableOperationCheckBox.Checked; }
            set { enableOperationCheckBox.Checked = value; }
        }

        public string Instructions
        {
            get { return instructionsLabel.Text; }
            set { instructionsLabel.Text = value; }
        }

        /// <summary>
        /// Ends the operation as the Done button does.
        /// </summary>
        public void Done()
        {
            if (DoneEvent != null)
            {
                DoneEvent(this, EventArgs.Empty);
            }
        }

        private void doneButton_Click(object sender, EventArgs e)
        {
            Done();
        }

        private void enableOperationCheckBox_Click(object sender, EventArgs e)
        {
            if (EnableOperationChanged != null)
            {
                EnableOperationChanged(this, new EnabledChangedEventArgs(enableOperationCheckBox.Checked));
            }
        }
    }
}
