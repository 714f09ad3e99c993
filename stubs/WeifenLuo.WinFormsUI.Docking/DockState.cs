// Stand-in for WeifenLuo.WinFormsUI.Docking.DockState (DockPanelSuite; the served 3.1.1 cannot
// show content without a theme package that no registry serves): where content is docked.
namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DockState
    {
        Unknown,
        Float,
        DockTopAutoHide,
        DockLeftAutoHide,
        DockBottomAutoHide,
        DockRightAutoHide,
        Document,
        DockTop,
        DockLeft,
        DockBottom,
        DockRight,
        Hidden
    }
}
