// The update server this updater asks is outside the program; LatestVersion below is a plain
// stand-in for it that always answers with the running version, i.e. "no newer version".
using System;
using System.Globalization;
using System.Windows.Forms;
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
        /// Asks the update server for the latest version and tells the user the outcome.
        /// </summary>
        public static void AssistantUpdate()
        {
            Version current = new Version(Application.ProductVersion);
            Version latest = LatestVersion();
            string text = latest > current
                ? String.Format(CultureInfo.CurrentCulture, "{0} {1} is available; you have {2}.", Application.ProductName, latest, current)
                : String.Format(CultureInfo.CurrentCulture, "{0} {1} is the latest version.", Application.ProductName, current);
            RtlAwareMessageBox.Show(Form.ActiveForm, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Stand-in for the update server's answer.
        /// </summary>
        private static Version LatestVersion()
        {
            return new Version(Application.ProductVersion);
        }
    }
}
