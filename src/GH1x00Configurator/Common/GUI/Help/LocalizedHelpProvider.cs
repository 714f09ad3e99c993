using System.ComponentModel;
using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI.Help
{
    /// <summary>
    /// A help provider whose help file is looked up in the user interface language (see
    /// <see cref="LocalizedHelp.LocateHelpFile"/>). While the file is not installed, F1 opens
    /// nothing.
    /// </summary>
    public class LocalizedHelpProvider : HelpProvider
    {
        private string helpFile;

        /// <summary>
        /// The help file's name, e.g. "EN_help.chm".
        /// </summary>
        [DefaultValue(null)]
        public string HelpFile
        {
            get { return helpFile; }
            set
            {
                helpFile = value;
                HelpNamespace = LocalizedHelp.LocateHelpFile(value);
            }
        }
    }
}
