// Stand-in for Ascend.Windows.Forms.GradientLine (Ascend.NET controls, not served by any
// registry): a thin separator line painted with a horizontal gradient.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ascend.Windows.Forms
{
    /// <summary>
    /// A separator line fading from <see cref="GradientHighColor"/> to <see cref="GradientLowColor"/>.
    /// </summary>
    public class GradientLine : Control
    {
        private Color _highColor = SystemColors.ControlDark;
        private Color _lowColor = SystemColors.Control;

        public GradientLine()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Color GradientHighColor
        {
            get { return _highColor; }
            set { _highColor = value; Invalidate(); }
        }

        public Color GradientLowColor
        {
            get { return _lowColor; }
            set { _lowColor = value; Invalidate(); }
        }

        protected override Size DefaultSize
        {
            get { return new Size(100, 2); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            GradientPainter.Fill(e.Graphics, ClientRectangle, _highColor, _lowColor, LinearGradientMode.Horizontal);
        }
    }
}
