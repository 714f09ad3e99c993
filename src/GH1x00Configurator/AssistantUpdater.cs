using System;
using System.Globalization;
using System.Net;
using System.Windows.Forms;
using GH1x00Configurator.Properties;
using Jalterex.Windows.Forms;
using Microsoft.Win32;

namespace GH1x00Configurator
{
    /// <summary>
    /// Registers the installed program for updates and checks for a newer version.
    /// </summary>
    public static class AssistantUpdater
    {
        /// <summary>
        /// The registry key, under the current user, where the program's path and version are
        /// registered for the updater.
        /// </summary>
        public static string RegistryKeyPath
        {
            get { return @"Software\" + Application.CompanyName + @"\" + Application.ProductName; }
        }

        /// <summary>
        /// Records the running program's path and version, when they differ from those recorded.
        /// </summary>
        public static void CheckUpdateRegister()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
            {
                if (key.GetValue("Version") as string != Application.ProductVersion)
                    key.SetValue("Version", Application.ProductVersion);
                if (key.GetValue("Path") as string != Application.ExecutablePath)
                    key.SetValue("Path", Application.ExecutablePath);
            }
        }

        /// <summary>
        /// Asks the update server (AppConfig.UpdateServerUrl) for the latest version and tells the
        /// user the outcome.
        /// </summary>
        public static void AssistantUpdate()
        {
            Version current = new Version(Application.ProductVersion);
            string answer;
            try
            {
                using (WebClient client = new WebClient())
                {
                    answer = client.DownloadString(AppConfig.Default.UpdateServerUrl).Trim();
                }
            }
            catch (WebException ex)
            {
                ShowError(Resources.UpdateServerUnreachableFormat, ex.Message);
                return;
            }
            Version latest;
            if (!Version.TryParse(answer, out latest))
            {
                ShowError(Resources.UpdateNotAVersionFormat, answer);
                return;
            }
            string text = latest > current
                ? String.Format(CultureInfo.CurrentCulture, Resources.UpdateAvailableFormat, Application.ProductName, latest, current)
                : String.Format(CultureInfo.CurrentCulture, Resources.UpdateLatestVersionFormat, Application.ProductName, current);
            RtlAwareMessageBox.Show(Form.ActiveForm, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static void ShowError(string format, string detail)
        {
            RtlAwareMessageBox.Show(Form.ActiveForm, String.Format(CultureInfo.CurrentCulture, format, detail), Resources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
