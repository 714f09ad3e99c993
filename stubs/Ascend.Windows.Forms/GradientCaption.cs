// Stand-in for Ascend.Windows.Forms.GradientCaption (Ascend.NET controls, not served by any
// registry): a caption bar with a gradient background and its text on the left.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ascend.Windows.Forms
{
    /// <summary>
    /// A caption strip showing <see cref="Control.Text"/> over a gradient.
    /// </summary>
    public class GradientCaption : Control
    {
        private Color _highColor = SystemColors.GradientActiveCaption;
        private Color _lowColor = SystemColors.ActiveCaption;

        public GradientCaption()
        {
            // The designers give it a fully transparent BackColor, which a Control refuses
            // unless this style is set.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            ForeColor = SystemColors.ActiveCaptionText;
            Font = new Font(Control.DefaultFont, FontStyle.Bold);
        }

        [DefaultValue(false)]
        public bool AntiAlias { get; set; }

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
            get { return new Size(150, 20); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            GradientPainter.Fill(e.Graphics, ClientRectangle, _highColor, _lowColor, LinearGradientMode.Vertical);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
