// Stand-in for Com.Windows.Forms.ColorPicker (a colour-picker control that no registry serves):
// a swatch of the chosen colour; clicking it opens the colour dialog.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Com.Windows.Forms
{
    /// <summary>
    /// Shows <see cref="Value"/> as a swatch with its name; a click lets the user pick another
    /// colour unless <see cref="ReadOnly"/> is set.
    /// </summary>
    public class ColorPicker : Control
    {
        private Color _value = Color.White;

        public ColorPicker()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Raised when <see cref="Value"/> changes.
        /// </summary>
        public event EventHandler ValueChanged;

        public Color Value
        {
            get { return _value; }
            set
            {
                if (_value == value)
                    return;
                _value = value;
                Invalidate();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        [DefaultValue(false)]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Any object the owner keeps with the control.
        /// </summary>
        [DefaultValue(null)]
        public object Context { get; set; }

        protected override Size DefaultSize
        {
            get { return new Size(120, 21); }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ReadOnly || !Enabled)
                return;
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = _value;
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    Value = dialog.Color;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            e.Graphics.Clear(Enabled ? BackColor : SystemColors.Control);
            Rectangle swatch = new Rectangle(2, 2, Math.Max(0, bounds.Height * 2 - 4), Math.Max(0, bounds.Height - 5));
            using (SolidBrush brush = new SolidBrush(_value))
                e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
            Rectangle textBounds = new Rectangle(swatch.Right + 4, 0, Math.Max(0, bounds.Width - swatch.Right - 4), bounds.Height);
            TextRenderer.DrawText(e.Graphics, _value.IsNamedColor ? _value.Name : "#" + (_value.ToArgb() & 0xFFFFFF).ToString("X6"), Font, textBounds,
                Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            ControlPaint.DrawBorder(e.Graphics, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
