using System;
using System.Configuration;
using System.Xml;
using System.IO;
using GH1x00Configurator.DataStorage;
using System.Windows.Forms;

/// <summary>
/// Provider that handles configuration settings saving and loading for mapping project.
/// </summary>
public class CustomMappingSettingsProvider : SettingsProvider
{

    private const string SETTINGSROOT = "Settings";


    /// <summary>
    /// Settings live in the machine-wide common application data folder, shared by all users of the
    /// computer.
    /// </summary>
    private string settingsPath = Path.Combine(Path.Combine(System.Environment.GetFolderPath(
        Environment.SpecialFolder.CommonApplicationData), "Jalterex"), "GPS Assistant Configurator Files");

    /// <summary>
    /// Overriden method to work with program name from Application class
    /// </summary>
    /// <param name="name"></param>
    /// <param name="col"></param>
    public override void Initialize(string name,
        System.Collections.Specialized.NameValueCollection col)
    {
        // The name passed by the settings system is replaced by the product name.
        base.Initialize(Application.ProductName, col);
    }

    /// <summary>
    /// Overriden method to work with program name from Application class
    /// </summary>
    public override string ApplicationName
    {
        get
        {
            // An empty or blank product name falls back to the executable name without extension,
            // e.g. Tool.exe gives Tool.
            if (Application.ProductName.Trim().Length > 0)
            {
                return Application.ProductName;
            }
            else
            {
                FileInfo fi = new FileInfo(Application.ExecutablePath);
                return fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
            }
        }
        // Assignments are ignored; the name is always computed.
        set { }
    }


    /// <summary>
    /// Gets the settings path.
    /// </summary>
    /// <returns></returns>
    public string GetAppSettingsPath()
    {
        return this.settingsPath;
    }

    /// <summary>
    /// Gets the settings filename.
    /// </summary>
    /// <returns></returns>
    public string GetAppSettingsFilename()
    {
        // E.g. product Configurator gives the file name "Configurator mapping.config".
        return string.Format("{0} mapping.config", ApplicationName);
    }

    /// <summary>
    /// Overriden method to store configuration attributes into file
    /// </summary>
    /// <param name="context"></param>
    /// <param name="propvals"></param>
    public override void SetPropertyValues(SettingsContext context,
        SettingsPropertyValueCollection propvals)
    {
        foreach (SettingsPropertyValue propval in propvals)
        {
            // All values are written into the in-memory document first, then the whole file is
            // saved once.
            SetValue(propval);
        }
        try
        {
            // A failed save leaves the changes only in memory; they are lost when the application
            // exits.
            SettingsXML.Save(Path.Combine(GetAppSettingsPath(), GetAppSettingsFilename()));
        }
        catch (Exception)
        {
            //Ignore if cant save, due to permision for example
        }
    }

    /// <summary>
    /// Overriden method to get configuration attributes from file
    /// </summary>
    /// <param name="context"></param>
    /// <param name="props"></param>
    /// <returns></returns>
    public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context,
        SettingsPropertyCollection props)
    {
        //create new collection of settings property values
        SettingsPropertyValueCollection values =
                    new SettingsPropertyValueCollection();

        //loop through the list of settings that the application has requested and add them
        //to our collection of settings property values
        foreach (SettingsProperty setting in props)
        {
            SettingsPropertyValue value =
                new SettingsPropertyValue(setting);
            value.IsDirty = false;
            // The stored text is the serialized value; the settings base class converts it to the
            // property type.
            value.SerializedValue = GetValue(setting);
            values.Add(value);
        }
        return values;
    }

    XmlDocument SettingsXML
    {
        get
        {
            if (m_SettingsXML == null)
            {
                m_SettingsXML = new XmlDocument();
                // Disables external entity and DTD resolution while loading the file.
                m_SettingsXML.XmlResolver = null;
                try
                {
                    // Loaded once per provider instance; later file changes made by other programs
                    // are not seen.
                    m_SettingsXML.Load(Path.Combine(GetAppSettingsPath(), GetAppSettingsFilename()));
                }
                catch (Exception)
                {
                    // A missing or unreadable file is replaced by a new document holding only the
                    // Settings root, which overwrites the old file.
                    XmlDeclaration dec =
                        m_SettingsXML.CreateXmlDeclaration("1.0", "utf-8", String.Empty);
                    m_SettingsXML.AppendChild(dec);

                    XmlNode oRoot = m_SettingsXML.CreateNode(XmlNodeType.Element, CustomMappingSettingsProvider.SETTINGSROOT, "");
                    m_SettingsXML.AppendChild(oRoot);
                    // This save is not guarded, so a missing folder or no write access throws out
                    // of the getter.
                    m_SettingsXML.Save(Path.Combine(GetAppSettingsPath(), GetAppSettingsFilename()));
                    FilePermisionsGranter.GrantPermisions(Path.Combine(GetAppSettingsPath(), GetAppSettingsFilename()));
                }
            }
            return m_SettingsXML;
        }
    }

    private XmlDocument m_SettingsXML = null;

    /// <summary>
    /// A helper function that reads a value for a specified setting from 
    /// the application's configuration file.
    /// </summary>
    private string GetValue(SettingsProperty setting)
    {
        String ret = "";
        try
        {
            // A missing node makes SelectSingleNode return null and InnerText throw, which selects
            // the default.
            ret = SettingsXML.SelectSingleNode(string.Format("{0}/{1}", SETTINGSROOT, setting.Name)).InnerText;
        }
        catch (Exception)
        {
            // With no default the value is the empty string.
            if (setting.DefaultValue != null)
            {
                ret = setting.DefaultValue.ToString();
            }
        }
        return ret;
    }

    /// <summary>
    /// A helper function that setst value for a specified setting
    /// </summary>
    /// <param name="propVal"></param>
    private void SetValue(SettingsPropertyValue propVal)
    {
        XmlElement SettingNode = null;
        try
        {
            //Define the full path of the element we are looking for for easy reference later.
            string settingXmlPath = string.Format("{0}/{1}", SETTINGSROOT, propVal.Name);
            // A node with this name that is not an element makes the cast throw and leads to
            // creating a new element.
            SettingNode = (XmlElement)SettingsXML.SelectSingleNode(settingXmlPath);
        }
        catch (Exception)
        {
            // if we are here then the XML path does not exist, so create it.
            // we create it below.
            SettingNode = null;
        }

        if (SettingNode != null)
        {
            // A null serialized value throws here.
            SettingNode.InnerText = propVal.SerializedValue.ToString();
        }
        else
        {
            SettingNode = SettingsXML.CreateElement(propVal.Name);
            SettingNode.InnerText = propVal.SerializedValue.ToString();
            // Relies on the Settings root created when the document was made.
            SettingsXML.SelectSingleNode(SETTINGSROOT).AppendChild(SettingNode);
        }

    }
}
