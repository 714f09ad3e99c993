using System;
using System.IO;

namespace GH1x00Configurator.DataStorage
{
    /// <summary>
    /// The program's local store: stored track logs, SMS moved to the computer and the profile
    /// list, kept in the program's data folder.
    /// </summary>
    public static class StorageAccess
    {
        /// <summary>
        /// The program's data folder, shared by all users of the computer; the settings files sit
        /// here too.
        /// </summary>
        public static string DataDirectory
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.CommonApplicationData), "Jalterex"), "GPS Assistant Configurator Files");
            }
        }

        /// <summary>
        /// Creates the data folder and the store when they are missing. Called twice at start.
        /// </summary>
        public static void Initialize()
        {
            Directory.CreateDirectory(DataDirectory);
        }
    }
}
