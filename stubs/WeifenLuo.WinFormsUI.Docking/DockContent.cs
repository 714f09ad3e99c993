// Stand-in for WeifenLuo.WinFormsUI.Docking.DockContent (DockPanelSuite; the served 3.1.1 cannot
// show content without a theme package that no registry serves): a form that can be shown inside
// a DockPanel.
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// A form that <see cref="Show(DockPanel, DockState)"/> places inside a <see cref="DockPanel"/>
    /// as a borderless child filling it.
    /// </summary>
    public class DockContent : Form
    {
        public DockState ShowHint { get; set; }

        /// <summary>
        /// The panel the content was last shown in, or null.
        /// </summary>
        public DockPanel DockPanel { get; private set; }

        public DockState DockState { get; private set; }

        public void Show(DockPanel dockPanel)
        {
            Show(dockPanel, ShowHint == DockState.Unknown ? DockState.Document : ShowHint);
        }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (DockPanel != dockPanel)
            {
                TopLevel = false;
                FormBorderStyle = FormBorderStyle.None;
                Dock = DockStyle.Fill;
                dockPanel.Controls.Add(this);
                DockPanel = dockPanel;
            }
            DockState = dockState;
            Show();
            BringToFront();
        }
    }
}
