namespace GH1x00Configurator.Mapping
{
    using System.ComponentModel;

    /// <summary>
    /// Event handler for add pushpin collection completed event
    /// </summary>
    public delegate void AddPushpinCollectionCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
