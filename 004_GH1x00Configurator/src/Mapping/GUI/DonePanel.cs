using System;
using System.Windows.Forms;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.Mapping.GUI
{
    /// <summary>
    /// The strip MapPanel shows above the map while a circle is picked on the map: the map's
    /// circle-selection instructions and a Done button.
    /// </summary>
    public class DonePanel : UserControl
    {
        private readonly Label instructionsLabel = new Label();
        private readonly Button doneButton = new Button();
        private bool enableOperation;

        public DonePanel()
        {
            instructionsLabel.Dock = DockStyle.Fill;
            instructionsLabel.AutoEllipsis = true;
            instructionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            doneButton.Text = Resources.Done;
            doneButton.Dock = DockStyle.Right;
            doneButton.Click += new EventHandler(doneButton_Click);

            Controls.Add(instructionsLabel);
            Controls.Add(doneButton);
            Height = 32;
        }

        /// <summary>
        /// Raised by the Done button and by Done().
        /// </summary>
        public event EventHandler DoneEvent;

        /// <summary>
        /// For a switch of the operation made on the panel. Nothing on this panel switches it, and
        /// setting EnableOperation from code does not raise it, so it is not raised.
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
            get { return enableOperation; }
            set { enableOperation = value; }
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
    }
}
