using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.DataStorage;

namespace GH1x00Configurator.Common.DB
{
    /// <summary>
    /// All profiles, kept with their configurations in Profiles.xml in the program's data folder.
    /// The list is read at first use; ConfigManager changes it and saves it.
    /// </summary>
    public class Profiles : IEnumerable<Profile>
    {
        private static Profiles instance;
        private static readonly object instanceLock = new object();

        private readonly List<Profile> profiles = new List<Profile>();

        private Profiles()
        {
        }

        public static Profiles Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        Profiles loaded = new Profiles();
                        loaded.Load();
                        instance = loaded;
                    }
                    return instance;
                }
            }
        }

        public static string FileName
        {
            get { return Path.Combine(StorageAccess.DataDirectory, "Profiles.xml"); }
        }

        public int Count
        {
            get { return profiles.Count; }
        }

        /// <summary>
        /// The profile of the tracker with this IMEI, or null (also for an empty IMEI).
        /// </summary>
        public Profile FindByImei(string imei)
        {
            if (String.IsNullOrEmpty(imei))
            {
                return null;
            }
            return profiles.Find(profile => profile.Imei == imei);
        }

        /// <summary>
        /// The profile of this name, or null (also for a null name).
        /// </summary>
        public Profile FindByName(string name)
        {
            if (name == null)
            {
                return null;
            }
            return profiles.Find(profile => profile.Name == name);
        }

        public Profile FindById(int id)
        {
            return profiles.Find(profile => profile.Id == id);
        }

        /// <summary>
        /// The highest id ever given, kept in the file, so that a removed profile's id (which its
        /// stored track logs carry) is never given again.
        /// </summary>
        private int lastId;

        /// <summary>
        /// The id a new profile gets: one more than the highest ever given, starting at 1.
        /// </summary>
        internal int NextId
        {
            get
            {
                profiles.ForEach(profile => lastId = Math.Max(lastId, profile.Id));
                return ++lastId;
            }
        }

        internal void Add(Profile profile)
        {
            profiles.Add(profile);
        }

        internal void Remove(Profile profile)
        {
            profiles.Remove(profile);
        }

        public IEnumerator<Profile> GetEnumerator()
        {
            return profiles.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Writes all profiles and their configurations to the file.
        /// </summary>
        public void Save()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("Profiles");
            root.SetAttribute("LastId", lastId.ToString(CultureInfo.InvariantCulture));
            document.AppendChild(root);
            foreach (Profile profile in profiles)
            {
                XmlElement element = document.CreateElement("Profile");
                element.SetAttribute("Id", profile.Id.ToString(CultureInfo.InvariantCulture));
                element.SetAttribute("Name", profile.Name);
                element.SetAttribute("Imei", profile.Imei);
                element.SetAttribute("Phone", profile.Phone);
                element.SetAttribute("Version", profile.Version);
                element.SetAttribute("EmergencyBriefs", profile.AlarmEventHandlingInfo.EmergencyBriefs);
                AppendConfigurations(element, profile.Configurations);
                root.AppendChild(element);
            }
            Directory.CreateDirectory(StorageAccess.DataDirectory);
            document.Save(FileName);
        }

        private void Load()
        {
            if (!File.Exists(FileName))
            {
                return;
            }
            XmlDocument document = new XmlDocument();
            document.Load(FileName);
            int.TryParse(document.DocumentElement.GetAttribute("LastId"), NumberStyles.Integer, CultureInfo.InvariantCulture, out lastId);
            foreach (XmlElement element in document.DocumentElement.SelectNodes("Profile"))
            {
                Profile profile = new Profile(int.Parse(element.GetAttribute("Id"), CultureInfo.InvariantCulture),
                    ReadConfigurations(element));
                profile.Name = element.GetAttribute("Name");
                profile.Imei = element.GetAttribute("Imei");
                profile.Phone = element.GetAttribute("Phone");
                profile.Version = element.GetAttribute("Version");
                profile.AlarmEventHandlingInfo.EmergencyBriefs = element.GetAttribute("EmergencyBriefs");
                profiles.Add(profile);
            }
        }

        /// <summary>
        /// Appends one Configuration element (with its Number) per configuration.
        /// </summary>
        internal static void AppendConfigurations(XmlElement parent, ConfigMessages[] configurations)
        {
            for (int number = 0; number < configurations.Length; number++)
            {
                XmlElement configuration = configurations[number].ToXml(parent.OwnerDocument, "Configuration");
                configuration.SetAttribute("Number", number.ToString(CultureInfo.InvariantCulture));
                parent.AppendChild(configuration);
            }
        }

        /// <summary>
        /// The four configurations under the element, by their Number; a missing one is null.
        /// </summary>
        internal static ConfigMessages[] ReadConfigurations(XmlElement parent)
        {
            ConfigMessages[] configurations = new ConfigMessages[4];
            foreach (XmlElement configuration in parent.SelectNodes("Configuration"))
            {
                configurations[int.Parse(configuration.GetAttribute("Number"), CultureInfo.InvariantCulture)] =
                    ConfigMessages.FromXml(configuration);
            }
            return configurations;
        }
    }
}
