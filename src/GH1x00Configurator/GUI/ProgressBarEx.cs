using System.Windows.Forms;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// The battery charge bar of DeviceInfoForm (0-100).
    /// </summary>
    public class ProgressBarEx : ProgressBar
    {
    }
}
