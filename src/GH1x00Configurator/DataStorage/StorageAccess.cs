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
        /// One store serves all three interfaces. It loads its file on first use, so the Get
        /// methods also work before Initialize (static field initialisers call them).
        /// </summary>
        private static readonly XmlDataStorage _storage = new XmlDataStorage();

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
        /// Creates the data folder and the store when they are missing. Called twice at start;
        /// once the store is loaded, later calls do nothing. A store file that cannot be read
        /// raises DataStorageException with ErrorType.DbCorrupted.
        /// </summary>
        public static void Initialize()
        {
            Directory.CreateDirectory(DataDirectory);
            _storage.Initialize();
        }

        /// <summary>
        /// Deletes the store file; the next use starts an empty store.
        /// </summary>
        public static void DeleteStorage()
        {
            _storage.Delete();
        }

        public static ILogStorage GetLogStorage()
        {
            return _storage;
        }

        public static ISmsStorage GetSmsStorage()
        {
            return _storage;
        }

        public static IProfileStorage GetProfileStorage()
        {
            return _storage;
        }
    }
}
