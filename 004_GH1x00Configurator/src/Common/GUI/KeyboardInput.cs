using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// Finds where keyboard input goes.
    /// </summary>
    public static class KeyboardInput
    {
        /// <summary>
        /// The control of the active form that has the keyboard focus, or null.
        /// </summary>
        public static Control GetFocusedControl()
        {
            Form form = Form.ActiveForm;
            if (form == null)
                return null;
            return form.Focused ? form : FindFocused(form);
        }

        private static Control FindFocused(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.Focused)
                    return child;
                Control found = FindFocused(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
