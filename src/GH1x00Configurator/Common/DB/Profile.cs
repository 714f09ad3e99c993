using System;
using GH1x00Configurator.Common.Messages;

namespace GH1x00Configurator.Common.DB
{
    /// <summary>
    /// A tracker the user knows: its name, IMEI, SIM phone number, firmware version, alarm notes
    /// and its four configurations (0 main, 1-3 the alternative ones). Two profiles are equal when
    /// their ids are, so a clone finds its original.
    /// </summary>
    [Serializable]
    public class Profile : ICloneable
    {
        private ConfigMessages[] configurations;

        public Profile(int id, ConfigMessages[] configurations)
        {
            Id = id;
            this.configurations = configurations;
            Version = "0.0";
            AlarmEventHandlingInfo = new AlarmEventHandlingInfo();
        }

        public int Id { get; private set; }

        public string Name { get; set; }

        public string Imei { get; set; }

        public string Phone { get; set; }

        /// <summary>
        /// The firmware version as text that System.Version parses.
        /// </summary>
        public string Version { get; set; }

        public AlarmEventHandlingInfo AlarmEventHandlingInfo { get; set; }

        /// <summary>
        /// The four configurations, 0 = main, 1-3 = alternative.
        /// </summary>
        public ConfigMessages[] Configurations
        {
            get { return configurations; }
        }

        public ConfigMessages MainConfiguration
        {
            get { return configurations[0]; }
        }

        /// <summary>
        /// A copy of the profile's fields that shares its configurations.
        /// </summary>
        public object Clone()
        {
            Profile copy = (Profile)MemberwiseClone();
            copy.AlarmEventHandlingInfo = new AlarmEventHandlingInfo { EmergencyBriefs = AlarmEventHandlingInfo.EmergencyBriefs };
            return copy;
        }

        public override bool Equals(object obj)
        {
            Profile other = obj as Profile;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
