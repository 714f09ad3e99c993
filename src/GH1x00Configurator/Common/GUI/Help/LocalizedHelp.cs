using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Jalterex.Windows.Forms;

namespace GH1x00Configurator.Common.GUI.Help
{
    /// <summary>
    /// Opens the help file in the user interface language, when it is installed beside the
    /// program.
    /// </summary>
    public static class LocalizedHelp
    {
        /// <summary>
        /// The installed help file for the current user interface language: for "EN_help.chm"
        /// and Lithuanian, "LT_help.chm" if present, otherwise "EN_help.chm" itself. Null when
        /// neither is installed.
        /// </summary>
        public static string LocateHelpFile(string helpFile)
        {
            if (string.IsNullOrEmpty(helpFile))
                return null;
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            if (helpFile.StartsWith("EN_", StringComparison.OrdinalIgnoreCase))
            {
                string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant();
                string localized = Path.Combine(directory, language + helpFile.Substring(2));
                if (File.Exists(localized))
                    return localized;
            }
            string path = Path.Combine(directory, helpFile);
            return File.Exists(path) ? path : null;
        }

        /// <summary>
        /// Shows the help file at the keyword; when the file is not installed, tells the user so.
        /// </summary>
        public static void ShowHelp(Control parent, string helpFile, HelpNavigator navigator, string keyword)
        {
            string path = LocateHelpFile(helpFile);
            if (path == null)
            {
                RtlAwareMessageBox.Show(parent, String.Format(CultureInfo.CurrentCulture, "The help file {0} is not installed.", helpFile),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            System.Windows.Forms.Help.ShowHelp(parent, path, navigator, keyword);
        }
    }
}
