// Part of the stand-in for Ascend.Windows.Forms: the gradient fill shared by its controls.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ascend.Windows.Forms
{
    internal static class GradientPainter
    {
        /// <summary>
        /// Fills the rectangle with a linear gradient; an empty rectangle paints nothing.
        /// </summary>
        public static void Fill(Graphics graphics, Rectangle bounds, Color high, Color low, LinearGradientMode mode)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, high, low, mode))
            {
                graphics.FillRectangle(brush, bounds);
            }
        }
    }
}
