using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI.Conn;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GUI;
using GH1x00Configurator.Properties;
using Jalterex.Windows.Forms;

namespace GH1x00Configurator.Configuration
{
    /// <summary>
    /// The configuration page: a choice of the configuration to work on (main or alternative 1-3)
    /// and one group of editable parameters per message of it. Edits reach the messages through
    /// GetConfigurationFromGroups. It also reads the configurations from the tracker, sends them,
    /// resets them and keeps them in files (.tfg one configuration, .afg all four).
    /// </summary>
    public class ConfigurationUserControl : UserControl
    {
        private const string SingleFileFilter = "Tracker configuration (*.tfg)|*.tfg";
        private const string AllFileFilter = "All tracker configurations (*.afg)|*.afg";

        private ComboBox configurationComboBox;
        private FlowLayoutPanel groupsPanel;
        // The messages the groups were built for.
        private ConfigMessages shownConfiguration;

        public ConfigurationUserControl()
        {
            Default = this;

            groupsPanel = new FlowLayoutPanel();
            groupsPanel.Dock = DockStyle.Fill;
            groupsPanel.AutoScroll = true;
            groupsPanel.FlowDirection = FlowDirection.TopDown;
            groupsPanel.WrapContents = false;

            Panel topPanel = new Panel();
            topPanel.Dock = DockStyle.Top;
            topPanel.Height = 34;
            Label label = new Label();
            label.Text = "Configuration:";
            label.SetBounds(8, 10, 90, 20);
            configurationComboBox = new ComboBox();
            configurationComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            configurationComboBox.Items.AddRange(new object[] { "Main configuration",
                "Alternative configuration 1", "Alternative configuration 2", "Alternative configuration 3" });
            configurationComboBox.SetBounds(100, 6, 220, 22);
            configurationComboBox.SelectedIndexChanged += new EventHandler(configurationComboBox_SelectedIndexChanged);
            topPanel.Controls.Add(label);
            topPanel.Controls.Add(configurationComboBox);

            // The filling panel is added first so that it is docked last, below the top panel.
            Controls.Add(groupsPanel);
            Controls.Add(topPanel);
        }

        /// <summary>
        /// The page the main form shows (the last one created).
        /// </summary>
        public static ConfigurationUserControl Default { get; private set; }

        /// <summary>
        /// Builds one group per message of the active configuration and shows its values.
        /// </summary>
        public void BuildConfigControls()
        {
            ConfigMessages configuration = ConfigManager.Instance.ActiveConfiguration;
            groupsPanel.SuspendLayout();
            while (groupsPanel.Controls.Count > 0)
            {
                groupsPanel.Controls[0].Dispose();
            }
            foreach (ConfigMessage message in configuration)
            {
                GroupBox group = new GroupBox();
                group.Text = String.IsNullOrEmpty(message.Name) ? message.FormatedCode : message.Name;
                group.Tag = message;
                group.Size = new Size(480, 28 + 26 * message.Params.Count);
                for (int i = 0; i < message.Params.Count; i++)
                {
                    Label label = new Label();
                    label.Text = message.Params[i].Name;
                    label.SetBounds(10, 23 + 26 * i, 230, 20);
                    TextBox textBox = new TextBox();
                    textBox.Name = i.ToString(CultureInfo.InvariantCulture);
                    textBox.SetBounds(245, 20 + 26 * i, 225, 22);
                    group.Controls.Add(label);
                    group.Controls.Add(textBox);
                }
                groupsPanel.Controls.Add(group);
            }
            shownConfiguration = configuration;
            groupsPanel.ResumeLayout();
            InitializeGroups();
        }

        /// <summary>
        /// Shows the active configuration's values in the groups (built anew when another
        /// configuration became active). Edits not yet taken are dropped.
        /// </summary>
        public void InitializeGroups()
        {
            if (shownConfiguration != ConfigManager.Instance.ActiveConfiguration)
            {
                BuildConfigControls();
                return;
            }
            configurationComboBox.SelectedIndex = ConfigManager.Instance.ActiveConfigurationNum;
            foreach (GroupBox group in groupsPanel.Controls)
            {
                ConfigMessage message = (ConfigMessage)group.Tag;
                foreach (Control control in group.Controls)
                {
                    if (control is TextBox)
                    {
                        // The tag keeps the value shown, to tell the user's edits.
                        control.Text = message.Params[int.Parse(control.Name, CultureInfo.InvariantCulture)].Value;
                        control.Tag = control.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the values the user edited into the messages the groups show, and marks those
        /// messages changed.
        /// </summary>
        public void GetConfigurationFromGroups()
        {
            foreach (GroupBox group in groupsPanel.Controls)
            {
                ConfigMessage message = (ConfigMessage)group.Tag;
                foreach (Control control in group.Controls)
                {
                    if (control is TextBox && control.Text != (string)control.Tag)
                    {
                        message.Params[int.Parse(control.Name, CultureInfo.InvariantCulture)].Value = control.Text;
                        message.Changed = true;
                        control.Tag = control.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Shown again, the page shows the messages as they are now (the geofence window may have
        /// changed them).
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                InitializeGroups();
            }
            base.OnVisibleChanged(e);
        }

        private void configurationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (configurationComboBox.SelectedIndex != ConfigManager.Instance.ActiveConfigurationNum)
            {
                GetConfigurationFromGroups();
                ConfigManager.Instance.ActiveConfigurationNum = configurationComboBox.SelectedIndex;
                BuildConfigControls();
            }
        }

        /// <summary>
        /// Reads the four configurations from the connected tracker into the current profile (as
        /// unchanged). Returns false when not connected or a read fails (which is told).
        /// </summary>
        public bool ReadConfiguration()
        {
            if (!GpsSerialPort.Instance.IsConnected)
            {
                return false;
            }
            bool read = true;
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                for (int number = 0; number < 4 && read; number++)
                {
                    ConfigMessages messages = GpsSerialPort.Instance.ReadConfiguration(number);
                    read = messages != null;
                    if (read)
                    {
                        ConfigManager.Instance.SetConfigurationValues(number, messages, false);
                    }
                }
            }
            catch (Exception)
            {
                read = false;
            }
            finally
            {
                Cursor.Current = cursor;
            }
            InitializeGroups();
            if (!read)
            {
                RtlAwareMessageBox.Show(ParentForm, Resources.DeviceNotFoundDetails, Resources.DeviceNotFoundTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return read;
        }

        /// <summary>
        /// Sends all four configurations to the tracker.
        /// </summary>
        public void SendConfigurations()
        {
            GetConfigurationFromGroups();
            Send(ConfigManager.Instance.Configurations, ParentForm);
        }

        /// <summary>
        /// Sends the changed messages of the four configurations to the tracker.
        /// </summary>
        public void SendChanges()
        {
            GetConfigurationFromGroups();
            Send(Array.ConvertAll(ConfigManager.Instance.Configurations, configuration => configuration.ChangedMessages), ParentForm);
        }

        /// <summary>
        /// Sets the four configurations back to the default configuration and, when the tracker is
        /// connected, sends them to it.
        /// </summary>
        public void ResetConfigurations(MainForm mainForm)
        {
            for (int number = 0; number < 4; number++)
            {
                ConfigManager.Instance.SetConfigurationValues(number, ConfigManager.DefaultConfiguration, true);
            }
            InitializeGroups();
            if (GpsSerialPort.Instance.IsConnected)
            {
                Send(ConfigManager.Instance.Configurations, mainForm);
            }
        }

        /// <summary>
        /// Sends the sets (configurations 0-3) through SplashSendForm; sent messages are marked
        /// unchanged. A failure is told and the tracker disconnected.
        /// </summary>
        private void Send(ConfigMessages[] configurations, IWin32Window owner)
        {
            if (Array.TrueForAll(configurations, configuration => configuration.Count == 0))
            {
                return;
            }
            using (SplashSendForm form = new SplashSendForm(configurations[0], configurations[1], configurations[2], configurations[3]))
            {
                form.ShowDialog(owner);
                if (form.Error != null)
                {
                    RtlAwareMessageBox.Show(owner, Resources.DeviceNotFoundDetails, Resources.DeviceNotFoundTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ConnHandler.TrackerConnHandler.Disconnect();
                    return;
                }
            }
            Array.ForEach(configurations, configuration => configuration.ClearChanges());
        }

        /// <summary>
        /// Asks for a .tfg file and loads it into the active configuration.
        /// </summary>
        public void LoadConfiguration()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = SingleFileFilter;
                if (dialog.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    LoadConfiguration(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Loads a .tfg file into the active configuration; messages that get other values are
        /// marked changed.
        /// </summary>
        public void LoadConfiguration(string fileName)
        {
            GetConfigurationFromGroups();
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            ConfigManager.Instance.SetConfigurationValues(ConfigManager.Instance.ActiveConfigurationNum,
                ConfigMessages.FromXml(document.DocumentElement), true);
            InitializeGroups();
        }

        /// <summary>
        /// Asks for a .tfg file and saves the active configuration in it.
        /// </summary>
        public void SaveConfiguration()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = SingleFileFilter;
                dialog.DefaultExt = "tfg";
                if (dialog.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    SaveConfiguration(dialog.FileName);
                }
            }
        }

        public void SaveConfiguration(string fileName)
        {
            GetConfigurationFromGroups();
            XmlDocument document = new XmlDocument();
            document.AppendChild(ConfigManager.Instance.ActiveConfiguration.ToXml(document, "Configuration"));
            document.Save(fileName);
        }

        /// <summary>
        /// Asks for an .afg file and loads it into the four configurations.
        /// </summary>
        public void LoadAllConfigurations()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = AllFileFilter;
                if (dialog.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    LoadAllConfigurations(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Loads an .afg file into the four configurations; messages that get other values are
        /// marked changed.
        /// </summary>
        public void LoadAllConfigurations(string fileName)
        {
            GetConfigurationFromGroups();
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            ConfigMessages[] configurations = Profiles.ReadConfigurations(document.DocumentElement);
            for (int number = 0; number < configurations.Length; number++)
            {
                if (configurations[number] != null)
                {
                    ConfigManager.Instance.SetConfigurationValues(number, configurations[number], true);
                }
            }
            InitializeGroups();
        }

        /// <summary>
        /// Asks for an .afg file and saves the four configurations in it.
        /// </summary>
        public void SaveAllConfigurations()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = AllFileFilter;
                dialog.DefaultExt = "afg";
                if (dialog.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    SaveAllConfigurations(dialog.FileName);
                }
            }
        }

        public void SaveAllConfigurations(string fileName)
        {
            GetConfigurationFromGroups();
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("Configurations");
            document.AppendChild(root);
            Profiles.AppendConfigurations(root, ConfigManager.Instance.Configurations);
            document.Save(fileName);
        }
    }
}
