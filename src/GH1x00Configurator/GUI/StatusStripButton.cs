using System.Windows.Forms;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// A button on a status strip (the track-log cancel button, the geofence zone buttons).
    /// </summary>
    public class StatusStripButton : ToolStripButton
    {
    }
}
