using System;
using System.IO;
using System.Xml;
using GH1x00Configurator.Common.Messages;

namespace GH1x00Configurator.Common.DB
{
    /// <summary>
    /// The current profile and the configuration being worked on, and the changes to the profile
    /// list. While no profile is current, the program works on four configurations of its own that
    /// start as the default configuration and are not saved.
    /// </summary>
    public class ConfigManager
    {
        private static ConfigManager instance;
        private static readonly object instanceLock = new object();
        private static ConfigMessages defaultConfiguration;

        private readonly ConfigMessages[] unboundConfigurations;
        private Profile currentProfile;
        private int activeConfigurationNum;

        private ConfigManager()
        {
            unboundConfigurations = NewConfigurations();
        }

        public static ConfigManager Instance
        {
            get { return GetInstance(); }
        }

        public static ConfigManager GetInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new ConfigManager();
                }
                return instance;
            }
        }

        public event EventHandler<ProfileChangedEventArgs> ProfileCreated;
        public event EventHandler<ProfileChangedEventArgs> ProfileRemoved;
        /// <summary>
        /// Params is object[] { the profile before the change, the profile now }.
        /// </summary>
        public event EventHandler<ProfileChangedEventArgs> ProfileChanged;
        /// <summary>
        /// Raised after ProfileChanged when the name changed; Params as there.
        /// </summary>
        public event EventHandler<ProfileChangedEventArgs> ProfileRenamed;
        public event EventHandler CurrentProfileChanged;
        public event EventHandler ActiveConfigurationNumberChanged;
        /// <summary>
        /// Raised when another configuration becomes active or the active one gets new values
        /// (read from the tracker, loaded from a file, reset).
        /// </summary>
        public event EventHandler ActiveConfigurationChanged;
        // Declared for the main form; the track-log store saves, removes and renames on its own.
        public event EventHandler<TrackLogChangeEventArgs> TrackLogSaved;
        public event EventHandler<TrackLogChangeEventArgs> TrackLogRemoved;
        public event EventHandler<TrackLogChangeEventArgs> TrackLogRenamed;

        /// <summary>
        /// The configuration a new profile starts with, as a new copy each time. It is read once from
        /// data/DefaultConfiguration.xml beside the program.
        /// </summary>
        public static ConfigMessages DefaultConfiguration
        {
            get
            {
                lock (instanceLock)
                {
                    if (defaultConfiguration == null)
                    {
                        XmlDocument document = new XmlDocument();
                        document.Load(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"),
                            "DefaultConfiguration.xml"));
                        defaultConfiguration = ConfigMessages.FromXml(document.DocumentElement);
                    }
                    return defaultConfiguration.Clone();
                }
            }
        }

        public Profile CurrentProfile
        {
            get { return currentProfile; }
        }

        /// <summary>
        /// 0 = the main configuration, 1-3 = the alternative ones.
        /// </summary>
        public int ActiveConfigurationNum
        {
            get { return activeConfigurationNum; }
            set
            {
                if (value != activeConfigurationNum)
                {
                    activeConfigurationNum = value;
                    Raise(ActiveConfigurationNumberChanged);
                    Raise(ActiveConfigurationChanged);
                }
            }
        }

        public ConfigMessages ActiveConfiguration
        {
            get { return GetConfiguration(activeConfigurationNum); }
        }

        /// <summary>
        /// The four configurations of the current profile (or the program's own without one).
        /// </summary>
        public ConfigMessages[] Configurations
        {
            get { return currentProfile != null ? currentProfile.Configurations : unboundConfigurations; }
        }

        /// <summary>
        /// Configuration 0-3 of the current profile; a negative number gives the active one.
        /// </summary>
        public ConfigMessages GetConfiguration(int number)
        {
            return Configurations[number < 0 ? activeConfigurationNum : number];
        }

        /// <summary>
        /// Copies values into configuration 0-3 (see ConfigMessages.SetValues).
        /// </summary>
        public void SetConfigurationValues(int number, ConfigMessages values, bool markChanged)
        {
            GetConfiguration(number).SetValues(values, markChanged);
            if (number == activeConfigurationNum)
            {
                Raise(ActiveConfigurationChanged);
            }
        }

        /// <summary>
        /// Makes the profile of this name current; no such profile leaves none current.
        /// </summary>
        public void SetProfileByName(string name)
        {
            SetCurrentProfile(Profiles.Instance.FindByName(name));
        }

        /// <summary>
        /// Makes the profile of the tracker with this IMEI current; none leaves none current.
        /// </summary>
        public void SetProfileByDevice(string imei)
        {
            SetCurrentProfile(Profiles.Instance.FindByImei(imei));
        }

        public void ReleaseCurrentProfile()
        {
            SetCurrentProfile(null);
        }

        private void SetCurrentProfile(Profile profile)
        {
            if (!Equals(profile, currentProfile))
            {
                currentProfile = profile;
                Raise(CurrentProfileChanged);
            }
        }

        /// <summary>
        /// Adds a profile whose four configurations are the default one, and saves the list.
        /// </summary>
        public Profile CreateProfile(string name, string imei, string version, string phone, string emergencyBriefs)
        {
            Profile profile = new Profile(Profiles.Instance.NextId, NewConfigurations());
            SetFields(profile, imei, version, name, phone, emergencyBriefs);
            Profiles.Instance.Add(profile);
            Profiles.Instance.Save();
            Raise(ProfileCreated, new ProfileChangedEventArgs(profile, null));
            return profile;
        }

        /// <summary>
        /// Changes the stored profile with the id of the given one (which may be a copy), saves the
        /// list and returns the stored profile.
        /// </summary>
        public Profile ChangeProfile(Profile profile, string imei, string version, string name, string phone, string emergencyBriefs)
        {
            Profile stored = Profiles.Instance.FindById(profile.Id);
            Profile old = (Profile)stored.Clone();
            SetFields(stored, imei, version, name, phone, emergencyBriefs);
            Profiles.Instance.Save();
            ProfileChangedEventArgs e = new ProfileChangedEventArgs(stored, new object[] { old, stored });
            Raise(ProfileChanged, e);
            if (old.Name != name)
            {
                Raise(ProfileRenamed, e);
            }
            return stored;
        }

        /// <summary>
        /// Removes the stored profile with the id of the given one and saves the list; a current
        /// profile is released first.
        /// </summary>
        public void RemoveProfile(Profile profile)
        {
            Profile stored = Profiles.Instance.FindById(profile.Id);
            Profiles.Instance.Remove(stored);
            Profiles.Instance.Save();
            if (stored.Equals(currentProfile))
            {
                ReleaseCurrentProfile();
            }
            Raise(ProfileRemoved, new ProfileChangedEventArgs(stored, null));
        }

        /// <summary>
        /// Saves the profiles with their configurations.
        /// </summary>
        public void SaveAll()
        {
            Profiles.Instance.Save();
        }

        private static void SetFields(Profile profile, string imei, string version, string name, string phone, string emergencyBriefs)
        {
            profile.Imei = imei;
            profile.Version = version;
            profile.Name = name;
            profile.Phone = phone;
            profile.AlarmEventHandlingInfo.EmergencyBriefs = emergencyBriefs;
        }

        private static ConfigMessages[] NewConfigurations()
        {
            return new ConfigMessages[] { DefaultConfiguration, DefaultConfiguration, DefaultConfiguration, DefaultConfiguration };
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void Raise(EventHandler<ProfileChangedEventArgs> handler, ProfileChangedEventArgs e)
        {
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
