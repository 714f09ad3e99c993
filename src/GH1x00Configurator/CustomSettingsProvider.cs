using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using GH1x00Configurator.DataStorage;

namespace GH1x00Configurator
{
    /// <summary>
    /// Keeps settings in an XML file in the program's data folder, shared by all users, so they
    /// survive a restart. Each settings class (and settings key) has its own group in the file,
    /// and the file is read afresh on every load and save, so classes sharing the file never
    /// overwrite each other. A setting that is not stored reads as its default value; a null
    /// value is stored by removing the setting.
    /// </summary>
    public class CustomSettingsProvider : SettingsProvider
    {
        private const string RootName = "Settings";
        private const string GroupName = "Group";
        private const string SettingName = "Setting";

        public override string ApplicationName
        {
            get { return Application.ProductName; }
            set { }
        }

        /// <summary>
        /// The settings system passes no name, which the base class does not accept.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(string.IsNullOrEmpty(name) ? GetType().Name : name, config);
        }

        /// <summary>
        /// The full path of the settings file.
        /// </summary>
        public string SettingsFilePath
        {
            get { return Path.Combine(StorageAccess.DataDirectory, FileName); }
        }

        /// <summary>
        /// The name of the settings file in the data folder.
        /// </summary>
        protected virtual string FileName
        {
            get { return ApplicationName + " settings.config"; }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            XmlElement group = FindGroup(Load(), context, false);
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in collection)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(property);
                XmlElement setting = FindSetting(group, property.Name);
                if (setting != null)
                {
                    value.SerializedValue = setting.InnerText;
                }
                else if (property.DefaultValue != null)
                {
                    value.SerializedValue = property.DefaultValue;
                }
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            XmlDocument document = Load();
            XmlElement group = FindGroup(document, context, true);
            foreach (SettingsPropertyValue value in collection)
            {
                XmlElement setting = FindSetting(group, value.Name);
                // A null value (Mono serialises a null string as "") is stored as no value, so it
                // reads back as the default.
                object serialized = value.PropertyValue == null ? null : value.SerializedValue;
                if (serialized == null)
                {
                    if (setting != null)
                        group.RemoveChild(setting);
                    continue;
                }
                if (setting == null)
                {
                    setting = document.CreateElement(SettingName);
                    setting.SetAttribute("Name", value.Name);
                    group.AppendChild(setting);
                }
                byte[] bytes = serialized as byte[];
                string text = bytes != null ? Convert.ToBase64String(bytes) : serialized.ToString();
                setting.InnerText = text;
                // Written as <Setting Name="..." />, so no indentation is read back as its value.
                setting.IsEmpty = text.Length == 0;
                value.IsDirty = false;
            }

            bool created = !File.Exists(SettingsFilePath);
            Directory.CreateDirectory(StorageAccess.DataDirectory);
            document.Save(SettingsFilePath);
            if (created)
            {
                FilePermisionsGranter.GrantPermisions(SettingsFilePath);
            }
        }

        /// <summary>
        /// Reads the settings file; a missing or unreadable file gives an empty document.
        /// </summary>
        private XmlDocument Load()
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            if (File.Exists(SettingsFilePath))
            {
                try
                {
                    document.Load(SettingsFilePath);
                }
                catch (XmlException)
                {
                    document = new XmlDocument();
                }
            }
            if (document.DocumentElement == null)
            {
                document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
                document.AppendChild(document.CreateElement(RootName));
            }
            return document;
        }

        private static XmlElement FindGroup(XmlDocument document, SettingsContext context, bool create)
        {
            string name = Convert.ToString(context["GroupName"]);
            string key = Convert.ToString(context["SettingsKey"]);
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                XmlElement group = node as XmlElement;
                if (group != null && group.Name == GroupName
                    && group.GetAttribute("Name") == name && group.GetAttribute("Key") == key)
                {
                    return group;
                }
            }
            if (!create)
                return null;
            XmlElement created = document.CreateElement(GroupName);
            created.SetAttribute("Name", name);
            created.SetAttribute("Key", key);
            document.DocumentElement.AppendChild(created);
            return created;
        }

        private static XmlElement FindSetting(XmlElement group, string name)
        {
            if (group == null)
                return null;
            foreach (XmlNode node in group.ChildNodes)
            {
                XmlElement setting = node as XmlElement;
                if (setting != null && setting.Name == SettingName && setting.GetAttribute("Name") == name)
                    return setting;
            }
            return null;
        }
    }
}
