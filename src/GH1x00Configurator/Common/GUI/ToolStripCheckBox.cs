/*
 * Hosts a CheckBox on a tool strip and re-raises its CheckedChanged event from the host, so
 * handlers see the strip item as sender. Checked and CheckBoxControl give direct access to the
 * hosted box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// A check box on a tool strip.
    /// </summary>
    public class ToolStripCheckBox : ToolStripControlHost
    {
        public ToolStripCheckBox()
            : base(new CheckBox())
        {
            CheckBoxControl.BackColor = Color.Transparent;
        }

        public event EventHandler CheckedChanged;

        public CheckBox CheckBoxControl
        {
            get { return (CheckBox)Control; }
        }

        public bool Checked
        {
            get { return CheckBoxControl.Checked; }
            set { CheckBoxControl.Checked = value; }
        }

        /// <summary>
        /// ToolStripControlHost calls this pair when it hooks and unhooks the hosted control.
        /// Wiring CheckedChanged here keeps the forwarding tied to the control's lifetime.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            ((CheckBox)control).CheckedChanged += CheckBox_CheckedChanged;
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            ((CheckBox)control).CheckedChanged -= CheckBox_CheckedChanged;
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Copying the event to a local first means a handler removed on another thread cannot
            // leave a null to be invoked.
            EventHandler handler = CheckedChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
