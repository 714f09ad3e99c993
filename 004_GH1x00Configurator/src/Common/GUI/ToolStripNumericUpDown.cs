using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// A numeric up-down box on a tool strip.
    /// </summary>
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        public ToolStripNumericUpDown()
            : base(new NumericUpDown())
        {
        }

        public NumericUpDown NumericUpDownControl
        {
            get { return (NumericUpDown)Control; }
        }

        public decimal Value
        {
            get { return NumericUpDownControl.Value; }
            set { NumericUpDownControl.Value = value; }
        }
    }
}
