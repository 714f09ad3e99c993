using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// Finds where keyboard input goes.
    /// </summary>
    public static class KeyboardInput
    {
        /// <summary>
        /// The control of the program's forms that has the keyboard focus, or null.
        /// </summary>
        public static Control GetFocusedControl()
        {
            // The open forms are searched rather than Form.ActiveForm, which stays null under Mono
            // when no window manager runs.
            foreach (Form form in Application.OpenForms)
            {
                if (form.ContainsFocus)
                    return form.Focused ? form : FindFocused(form);
            }
            return null;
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
