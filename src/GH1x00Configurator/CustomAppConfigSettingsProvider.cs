namespace GH1x00Configurator
{
    /// <summary>
    /// Keeps the application settings (<see cref="AppConfig"/>) in their own file beside the
    /// other settings, in the same way as <see cref="CustomSettingsProvider"/>.
    /// </summary>
    public class CustomAppConfigSettingsProvider : CustomSettingsProvider
    {
        protected override string FileName
        {
            get { return ApplicationName + " application.config"; }
        }
    }
}
