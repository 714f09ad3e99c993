using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Help ▸ About: the program's name, version, description and copyright.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Text = String.Format(CultureInfo.CurrentCulture, Properties.Resources.AboutProgramFormat, Application.ProductName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(440, 230);

            PictureBox logo = new PictureBox();
            logo.Image = Properties.Resources.about_logo;
            logo.SizeMode = PictureBoxSizeMode.Zoom;
            logo.SetBounds(12, 12, 128, 128);

            TextBox details = new TextBox();
            details.Multiline = true;
            details.ReadOnly = true;
            details.BorderStyle = BorderStyle.None;
            details.BackColor = SystemColors.Control;
            details.TabStop = false;
            details.SetBounds(152, 12, 276, 160);
            details.Text = String.Join(Environment.NewLine, new string[]
            {
                Application.ProductName,
                String.Format(CultureInfo.CurrentCulture, Properties.Resources.ProgramVersionFormat, Application.ProductVersion),
                Application.CompanyName,
                Attribute<AssemblyCopyrightAttribute>().Copyright,
                string.Empty,
                Properties.Resources.ProgramDescription,
            });

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(353, 195, 75, 23);

            Controls.Add(logo);
            Controls.Add(details);
            Controls.Add(okButton);
            // OK is both the accept and the cancel button, so Enter and Esc both close the dialog
            // with DialogResult.OK.
            AcceptButton = okButton;
            CancelButton = okButton;
        }

        /// <summary>
        /// Looks up an attribute of type T on the executing assembly through
        /// System.Attribute.GetCustomAttribute, which returns null when the assembly carries none.
        /// </summary>
        private static T Attribute<T>() where T : Attribute
        {
            return (T)System.Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(T));
        }
    }
}
