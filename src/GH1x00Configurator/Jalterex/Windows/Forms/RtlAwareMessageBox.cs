/*
 * Every overload funnels into the six-argument Show, which alone checks the culture. The shorter
 * ones fill in no owner, OK, no icon and the first button as default where these are not given.
 */
using System.Globalization;
using System.Windows.Forms;

namespace Jalterex.Windows.Forms
{
    /// <summary>
    /// A message box that reads right to left when the user interface culture is written right
    /// to left.
    /// </summary>
    public static class RtlAwareMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // Zero means no options, so left-to-right cultures get an ordinary message box.
            MessageBoxOptions options = 0;
            // The check uses CurrentUICulture, the interface language, not CurrentCulture, which
            // governs formats.
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                // RtlReading reverses the reading order, and RightAlign also moves the text to the
                // right edge.
                options = MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign;
            }
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
        }
    }
}
