// Stand-in for Ascend.Windows.Forms.GradientPanel (Ascend.NET controls, not served by any
// registry): a panel whose background is a two-colour linear gradient.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ascend.Windows.Forms
{
    /// <summary>
    /// A panel painted with a gradient from <see cref="GradientHighColor"/> to
    /// <see cref="GradientLowColor"/>.
    /// </summary>
    public class GradientPanel : Panel
    {
        private Color _highColor = SystemColors.ControlLightLight;
        private Color _lowColor = SystemColors.Control;
        private LinearGradientMode _mode = LinearGradientMode.Vertical;

        public GradientPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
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

        [DefaultValue(LinearGradientMode.Vertical)]
        public LinearGradientMode GradientMode
        {
            get { return _mode; }
            set { _mode = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            GradientPainter.Fill(e.Graphics, ClientRectangle, _highColor, _lowColor, _mode);
        }
    }
}
