using System.Drawing;
using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// A numeric up-down box on a tool strip.
    /// </summary>
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        /// <summary>
        /// Mono gives a NumericUpDown a 20-pixel preferred width, too narrow to show a value, so
        /// the item asks for this width and the box follows the item.
        /// </summary>
        private const int WIDTH = 60;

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

        public override Size GetPreferredSize(Size constrainingSize)
        {
            return new Size(WIDTH, base.GetPreferredSize(constrainingSize).Height);
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            NumericUpDownControl.Width = Width;
        }
    }
}
