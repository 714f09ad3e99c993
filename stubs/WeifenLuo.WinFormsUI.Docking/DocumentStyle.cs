// Stand-in for WeifenLuo.WinFormsUI.Docking.DocumentStyle (DockPanelSuite; the served 3.1.1
// cannot show content without a theme package that no registry serves): how documents are shown.
namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DocumentStyle
    {
        DockingMdi,
        DockingWindow,
        DockingSdi,
        SystemMdi
    }
}
