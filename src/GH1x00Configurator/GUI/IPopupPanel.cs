using System.Windows.Forms;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// interface for pop up panels
    /// </summary>
    public interface IPopupPanel
    {
        /// <summary>
        /// Gets control
        /// </summary>
        Control Control { get; }

        /// <summary>
        /// Refreshes panel data
        /// </summary>
        void RefreshData();

        /// <summary>
        /// Sets binding source
        /// </summary>
        /// <param name="bindingSource"></param>
        void SetBindingSource(BindingSource bindingSource);
    }
}
