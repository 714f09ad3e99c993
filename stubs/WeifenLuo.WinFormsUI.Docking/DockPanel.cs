// Stand-in for WeifenLuo.WinFormsUI.Docking.DockPanel (DockPanelSuite; the served 3.1.1 cannot
// show content without a theme package that no registry serves): the area that docked content
// fills.
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// A panel that shows the <see cref="DockContent"/> shown in it, filling the panel.
    /// </summary>
    public class DockPanel : Panel
    {
        public DocumentStyle DocumentStyle { get; set; }
    }
}
