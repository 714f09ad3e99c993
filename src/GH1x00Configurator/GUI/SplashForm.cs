/*
 * Builds a borderless, always-on-top window with the splash image stretched across it. The product
 * name and a formatted version line sit on it as transparent labels.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// The borderless window shown in the middle of the screen while the main window starts.
    /// </summary>
    public class SplashForm : Form
    {
        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(420, 260);
            BackColor = SystemColors.Window;
            BackgroundImage = Properties.Resources.splash;
            BackgroundImageLayout = ImageLayout.Stretch;

            Label title = new Label();
            title.Text = Application.ProductName;
            // The title keeps the form's own font family at 18 points bold, so it follows the
            // form's default font.
            title.Font = new Font(Font.FontFamily, 18f, FontStyle.Bold);
            title.BackColor = Color.Transparent;
            title.TextAlign = ContentAlignment.MiddleCenter;
            // The label spans the whole 420-pixel client width, so MiddleCenter alignment centres
            // the text horizontally. The version line sits just below, at y 125.
            title.SetBounds(0, 80, ClientSize.Width, 40);

            Label version = new Label();
            version.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                Properties.Resources.ProgramVersionFormat, Application.ProductVersion);
            version.BackColor = Color.Transparent;
            version.TextAlign = ContentAlignment.MiddleCenter;
            version.SetBounds(0, 125, ClientSize.Width, 24);

            Controls.Add(title);
            Controls.Add(version);
        }
    }
}
