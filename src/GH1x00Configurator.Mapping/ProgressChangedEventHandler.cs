namespace GH1x00Configurator.Mapping
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Progress changed event handler
    /// </summary>
    public delegate void ProgressChangedEventHandler(ProgressChangedEventArgs e);
}
