/*
 * Carries the new enabled state, fixed at construction, to an EnabledChangedHandler.
 */
using System;

namespace GH1x00Configurator.Mapping.GUI
{
    public class EnabledChangedEventArgs : EventArgs
    {
        public EnabledChangedEventArgs(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; private set; }
    }
}
