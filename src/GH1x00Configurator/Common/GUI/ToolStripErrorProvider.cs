using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// A tool-strip item that shows an <see cref="System.Windows.Forms.ErrorProvider"/> icon,
    /// with the error text as its tool tip, in the space in front of a tiny hosted control.
    /// </summary>
    public class ToolStripErrorProvider : ToolStripControlHost
    {
        private const int IconSpace = 20;
        private readonly ErrorProvider errorProvider = new ErrorProvider();

        public ToolStripErrorProvider()
            : base(new Control())
        {
            Control.Size = new System.Drawing.Size(1, 16);
            AutoSize = false;
            Size = Control.Size;
            Margin = new Padding(IconSpace, 0, 0, 0);
            errorProvider.SetIconAlignment(Control, ErrorIconAlignment.MiddleLeft);
            errorProvider.SetIconPadding(Control, 2);
        }

        /// <summary>
        /// The provider whose icon and blinking are shown.
        /// </summary>
        public ErrorProvider ErrorProvider
        {
            get { return errorProvider; }
        }

        /// <summary>
        /// Shows the icon with the text as its tool tip; an empty text hides the icon.
        /// </summary>
        public void SetError(string text)
        {
            errorProvider.SetError(Control, text ?? string.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                errorProvider.Dispose();
            base.Dispose(disposing);
        }
    }
}
