/*
 * Shows an options dialog for map, time zone, language, SMS and miscellaneous settings. The
 * constructor copies values from the shared config singletons (MapConfig.Default,
 * AppConfig.Default, CommonConfig.Instance) into the controls. Nothing is written back until OK is
 * clicked. okButton_Click saves both serial-port user controls, then runs each save* method in
 * turn, and may offer a restart when the language changed. The time zone uses a one-way data
 * binding that only saveTimeConfig pushes, after which SaveTime_OK is raised with the chosen
 * offset. The static Instance points at the most recently constructed form.
 */
using System;
using System.Windows;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Media;
using System.Configuration;
using System.IO;
using Microsoft.Win32;
using Com.Windows.Forms;

using Jalterex.Windows.Forms;
using Jalterex.Logging;
using Jalterex.Localization;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.Config;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Common.GUI;

namespace GH1x00Configurator.GUI
{
    public partial class OptionsForm : Form
    {
        #region Fields
        /// <summary>
        /// Used only by playSmsAlarmSoundFile_Click, to log playback errors together with the
        /// localized message.
        /// </summary>
        private ILog _logger; 
        /// <summary>
        /// A single player is created in the constructor and reused for every preview, so each Play
        /// call replaces the previous SoundLocation.
        /// </summary>
        private SoundPlayer _soundPlayer;
        /// <summary>
        /// Set to true by saveLanguageConfig when the chosen culture differs from the stored one;
        /// okButton_Click reads it to decide whether to offer a restart.
        /// </summary>
        private bool willTakeEffectAfterRestart;        
        /// <summary>
        /// Holds the offset captured when the time zone box gains focus; it stays NaN until the box
        /// has been entered once.
        /// </summary>
        private double previousTimeOffset = Double.NaN;
        /// <summary>
        /// Raised by OnSaveTime with the selected UTC offset as a double, after saveTimeConfig has
        /// written it to CommonConfig.
        /// </summary>
        public event SaveTime SaveTime_OK;        
        /// <summary>
        /// Assigned as the constructor's last step, so Instance only ever refers to a form whose
        /// Initialize* methods have all run.
        /// </summary>
        private static OptionsForm instance;
        #endregion

        #region Ctor
        /// <summary>
        /// InitializeComponent must run first because every Initialize* method reads or writes
        /// controls it creates.
        /// </summary>
        public OptionsForm()
        {
            InitializeComponent();
            // Set after InitializeComponent so it overrides any Visible value applied from the
            // form's resources.
            advancedCFGGroupBox.Visible = true;
            _logger = LogManager.GetLogger(GetType());
            _soundPlayer = new SoundPlayer();

            InitializeUI();
            InitializeMapOptions();
            InitializeTimeOptions();
            InitializeLangugeOptions();
            InitializeSmsOptions();
            InitializeMiscOptions();
            instance = this;
        }
        #endregion

        /// <summary>
        /// Returns null before any OptionsForm has been built; each later construction replaces the
        /// reference.
        /// </summary>
        public static OptionsForm Instance    
        {
            get { return instance; }
        }

        #region Private methods
        private void InitializeUI()
        {
            // So that the tab color would be the same as panel's.
            // Panel (OptionsForm) have different color on XP or VISTA depending on OS theme (black or blue).           
            for (int i = 0; i < tabControl.TabCount; i++)
            {
                tabControl.TabPages[i].UseVisualStyleBackColor = false;
            }
        }

        /// <summary>
        /// Loads the values that saveMiscConfig writes back; the warning flag comes from
        /// CommonConfig, the other two from AppConfig.
        /// </summary>
        private void InitializeMiscOptions()
        {
            warnOnCFGChoiseCheckBox.Checked = CommonConfig.Instance.ShowAdvancedConfigurationWarning;
            autoConnectModemCheckBox.Checked = AppConfig.Default.AutoConnectModem;
            minimizeToTrayCheckBox.Checked = AppConfig.Default.MinimizeToTrayAfterStart;
        }

        /// <summary>
        /// Opacities are stored as fractions and shown on a tenth scale; for example, 0.57 becomes
        /// 5.7 and truncates to 5, and saveMapConfig writes it back as 0.5. TrackBar and
        /// NumericUpDown throw ArgumentOutOfRangeException for stored values outside their
        /// resource-defined ranges.
        /// </summary>
        private void InitializeMapOptions()
        {
            connectPushpinsCheckBox.Checked = MapConfig.Default.ConnectPushpins;
            trackLineWidthNumericUpDown.Value = MapConfig.Default.MapLineWidth;
            trackLineColorPicker.Value = MapConfig.Default.MapLineColor;
            trackLineOpacityTrackBar.Value = (int)(MapConfig.Default.MapLineOpacity * 10f);
            geofencingZoneLineWidthNumericUpDown.Value = MapConfig.Default.SelectionShapeLineWidth;
            geofencingZoneLineColorPicker.Value = MapConfig.Default.SelectionShapeLineColor;
            geoFenceLineOpacityTrackBar.Value = (int)(MapConfig.Default.SelectionShapeLineOpacity * 10f);
            showGeoFenceThicknessCheckBox.Checked = MapConfig.Default.ShowGeoFenceThickness;
            // Called explicitly because CheckedChanged does not fire when the stored value equals
            // the checkbox's current state, which would leave the track line controls with the
            // wrong Enabled state.
            checkIfConnectPushpinsEnabled();
        }

        private void InitializeTimeOptions()
        {
            // saveTimeConfig writes back through DataBindings[0], so this must stay the first
            // binding on the combo box. Only that write (on OK) changes the setting; leaving the
            // box does not, so Cancel keeps the old time zone.
            timeZoneComboBox.DataBindings.Add("SelectedValue", CommonConfig.Instance, "TimeOffset", false, DataSourceUpdateMode.Never);
        }

        /// <summary>
        /// Picks the initial language by trying, in order, the stored UICulture, its parent, the
        /// current UI culture, then that culture's parent. For example, a stored "de-AT" that is
        /// not in the list but whose parent "de" is selects "de". If nothing matches, the box keeps
        /// whatever item setting DataSource selected.
        /// </summary>
        private void InitializeLangugeOptions()
        {
            // Builds the list of selectable cultures from the executing assembly; the box shows
            // NativeName and uses Name as its value.
            LocalizedCultureCollection cultures = new LocalizedCultureCollection(System.Reflection.Assembly.GetExecutingAssembly());
            languageComboBox.DataSource = cultures;
            languageComboBox.DisplayMember = "NativeName";
            languageComboBox.ValueMember = "Name";
            System.Globalization.CultureInfo currentCulture = new System.Globalization.CultureInfo(AppConfig.Default.UICulture);
            if (cultures.Contains(currentCulture))
            {
                languageComboBox.SelectedValue = currentCulture.Name;
            }
            else if (currentCulture.Parent != null && cultures.Contains(currentCulture.Parent))
            {
                languageComboBox.SelectedValue = currentCulture.Parent.Name;
            }
            else if (cultures.Contains(System.Globalization.CultureInfo.CurrentUICulture))
            {
                languageComboBox.SelectedValue = System.Globalization.CultureInfo.CurrentUICulture.Name;
            }
            else if (System.Globalization.CultureInfo.CurrentUICulture.Parent != null && cultures.Contains(System.Globalization.CultureInfo.CurrentUICulture.Parent))
            {
                languageComboBox.SelectedValue = System.Globalization.CultureInfo.CurrentUICulture.Parent.Name;
            }            
        }

        /// <summary>
        /// Maps the two stored enums onto a checkbox plus a pair of radios. When a feature is off,
        /// both radios are disabled and the first option is pre-checked, so that re-enabling the
        /// checkbox shows a defined choice. For example, MoveSmsToComputerType.None leaves the
        /// checkbox unchecked and the Ask radio selected but disabled.
        /// </summary>
        private void InitializeSmsOptions()
        {
            moveSmsToComputerCheckBox.Checked = AppConfig.Default.MoveSmsToComputerType != MoveSmsToComputerType.None;
            moveSmsAskRadioButton.Checked = AppConfig.Default.MoveSmsToComputerType == MoveSmsToComputerType.Ask;
            moveSmsAllRadioButton.Checked = AppConfig.Default.MoveSmsToComputerType == MoveSmsToComputerType.All;

            // Set here as well as in the CheckedChanged handler, which does not run when Checked
            // was already false.
            moveSmsAskRadioButton.Enabled = moveSmsToComputerCheckBox.Checked;
            moveSmsAllRadioButton.Enabled = moveSmsToComputerCheckBox.Checked;

            if (!moveSmsToComputerCheckBox.Checked)
            {
                moveSmsAskRadioButton.Checked = true;
            }

            smsNotificationCheckBox.Checked = AppConfig.Default.NewSmsNotificationType != NewSmsNotificationType.None;
            smsNotificationAllwaysRadioButton.Checked = AppConfig.Default.NewSmsNotificationType == NewSmsNotificationType.Allways;
            smsNotificationNotActiveRadioButton.Checked = AppConfig.Default.NewSmsNotificationType == NewSmsNotificationType.OnlyWhenNotActive;

            smsNotificationAllwaysRadioButton.Enabled = smsNotificationCheckBox.Checked;
            smsNotificationNotActiveRadioButton.Enabled = smsNotificationCheckBox.Checked;

            if (!smsNotificationCheckBox.Checked)
            {
                smsNotificationNotActiveRadioButton.Checked = true;
            }

            // Tests only the Alarm bit of the flags value; saveSmsConfig writes back either Alarm
            // or None, so other bits do not survive a save.
            smsPopupOnAlarmCheckbox.Checked = (AppConfig.Default.AutomaticallyPopupSmsEvents & SmsEventType.Alarm) == SmsEventType.Alarm;
            smsPlaySoundCheckbox.Checked = AppConfig.Default.PlaySoundOnSmsEvent;
            // Assigning the path raises TextChanged, which enables Play for a non-empty path; the
            // next line then resets Play from the stored PlaySoundOnSmsEvent flag.
            smsAlarmSoundFileTextBox.Text = AppConfig.Default.SmsEventSoundFilePath;
            playSmsAlarmSoundFile.Enabled = AppConfig.Default.PlaySoundOnSmsEvent;
        }
                        
        #endregion
        #region Public methods
        /// <summary>
        /// Exposes the GPS port settings held by its user control so the caller can read them after
        /// the dialog closes.
        /// </summary>
        public SerialPortConfig GpsSerialPortConfig
        {
            get { return gpsSerialPortOptionsUserControl.Configuration; }
        }

        /// <summary>
        /// Same as GpsSerialPortConfig, for the GSM modem port control.
        /// </summary>
        public SerialPortConfig GsmModemPortConfig
        {
            get { return gsmModemSerialPortOptionsUserControl.Configuration; }
        }
        #endregion
        #region Private categories save methods
        /// <summary>
        /// Inverse of InitializeMapOptions; widths are cast from decimal to int, and a track bar
        /// value of 7 is stored as an opacity of 0.7.
        /// </summary>
        private void saveMapConfig()
        {
            MapConfig.Default.ConnectPushpins = connectPushpinsCheckBox.Checked;
            MapConfig.Default.MapLineWidth = (int)trackLineWidthNumericUpDown.Value;
            MapConfig.Default.MapLineColor = trackLineColorPicker.Value;
            MapConfig.Default.MapLineOpacity = trackLineOpacityTrackBar.Value/ 10f;
            MapConfig.Default.SelectionShapeLineWidth = (int)geofencingZoneLineWidthNumericUpDown.Value;
            MapConfig.Default.SelectionShapeLineColor = geofencingZoneLineColorPicker.Value;
            MapConfig.Default.SelectionShapeLineOpacity = geoFenceLineOpacityTrackBar.Value / 10f;
            MapConfig.Default.ShowGeoFenceThickness = showGeoFenceThicknessCheckBox.Checked;
        }

        /// <summary>
        /// The track line width, color and opacity are editable only while pushpins are connected;
        /// both initialization and the checkbox handler call this.
        /// </summary>
        private void checkIfConnectPushpinsEnabled()
        {
            trackLineWidthNumericUpDown.Enabled = connectPushpinsCheckBox.Checked;
            trackLineColorPicker.Enabled = connectPushpinsCheckBox.Checked;
            trackLineOpacityTrackBar.Enabled = connectPushpinsCheckBox.Checked;

        }
        /// <summary>
        /// Writes the combo's current value into CommonConfig.TimeOffset, then drops the binding so
        /// later changes to the box no longer reach the config. Because the binding is removed,
        /// this can run only once per form, since DataBindings[0] no longer exists afterwards. It
        /// then notifies SaveTime_OK subscribers.
        /// </summary>
        private void saveTimeConfig()
        {                           
            timeZoneComboBox.DataBindings[0].WriteValue(); //to save the current zone value to commonconfig      
            timeZoneComboBox.DataBindings.Clear(); //because, options form is just a view, and the commonconfig is the value depository
            OnSaveTime();		
        }

        private void saveMiscConfig()
        {
            CommonConfig.Instance.ShowAdvancedConfigurationWarning = warnOnCFGChoiseCheckBox.Checked;
            AppConfig.Default.AutoConnectModem = autoConnectModemCheckBox.Checked;
            AppConfig.Default.MinimizeToTrayAfterStart = minimizeToTrayCheckBox.Checked;
        }
        /// <summary>
        /// Changes the setting and flags a restart only when a culture is selected and its name
        /// differs from the stored one. For example, stored "en" with "de" selected sets UICulture
        /// to "de", while reselecting "en" changes nothing.
        /// </summary>
        private void saveLanguageConfig()
        {
            if (languageComboBox.SelectedValue != null &&
                languageComboBox.SelectedValue.ToString() != AppConfig.Default.UICulture)
            {
                willTakeEffectAfterRestart = true;
                AppConfig.Default.UICulture = languageComboBox.SelectedValue.ToString();
            }
        }
        /// <summary>
        /// Unchecked feature checkboxes always save None, whatever radio is selected. Choosing All
        /// or None for moving SMS also clears ModemItemConfigs, while Ask keeps it.
        /// </summary>
        private void saveSmsConfig()
        {
            //save sms move config
            if (moveSmsToComputerCheckBox.Checked && moveSmsAskRadioButton.Checked)
            {
                AppConfig.Default.MoveSmsToComputerType = MoveSmsToComputerType.Ask;
            }
            else if (moveSmsToComputerCheckBox.Checked && moveSmsAllRadioButton.Checked)
            {
                AppConfig.Default.MoveSmsToComputerType = MoveSmsToComputerType.All;
                AppConfig.Default.ModemItemConfigs = null;
            }
            else
            {
                AppConfig.Default.MoveSmsToComputerType = MoveSmsToComputerType.None;
                AppConfig.Default.ModemItemConfigs = null;
            }

            //save new sms notification config
            if (smsNotificationCheckBox.Checked && smsNotificationAllwaysRadioButton.Checked)
            {
                AppConfig.Default.NewSmsNotificationType = NewSmsNotificationType.Allways;
            }
            else if (smsNotificationCheckBox.Checked && smsNotificationNotActiveRadioButton.Checked)
            {
                AppConfig.Default.NewSmsNotificationType = NewSmsNotificationType.OnlyWhenNotActive;
            }
            else
            {
                AppConfig.Default.NewSmsNotificationType = NewSmsNotificationType.None;
            }

            //save popup alarm
            AppConfig.Default.AutomaticallyPopupSmsEvents = smsPopupOnAlarmCheckbox.Checked ? SmsEventType.Alarm : SmsEventType.None;

            //save play sound
            AppConfig.Default.PlaySoundOnSmsEvent = smsPlaySoundCheckbox.Checked;
            AppConfig.Default.SmsEventSoundFilePath = smsAlarmSoundFileTextBox.Text;
        }
       
        #endregion


        /// <summary>
        /// Unboxes SelectedValue straight to double, so the time zone box must hold a selection
        /// whose value is a boxed double when subscribers exist.
        /// </summary>
        protected virtual void OnSaveTime()
        {            
            if (SaveTime_OK != null)
                SaveTime_OK((double)timeZoneComboBox.SelectedValue);
        }

        #region Events
        
        /// <summary>
        /// Both port controls are saved first, then each settings group; time is saved before
        /// language, so SaveTime_OK has already fired before any restart prompt. Declining the
        /// restart still keeps the new values in memory and closes the dialog with OK.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {          
            gpsSerialPortOptionsUserControl.Save();
            gsmModemSerialPortOptionsUserControl.Save();
            saveMapConfig();
            saveTimeConfig();
            saveLanguageConfig();
            saveSmsConfig();
            saveMiscConfig();
            if (willTakeEffectAfterRestart)
            {
                DialogResult result = RtlAwareMessageBox.Show(this, String.Format(System.Globalization.CultureInfo.InvariantCulture, "{1}{0}{2}", Environment.NewLine, Properties.Resources.OptionsChangesAfterRestartInfo, Properties.Resources.OptionsChangesAfterRestartQuestion), Properties.Resources.OptionsChangesAfterRestartTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {                    
                    // Releases the single-instance guard before restarting, so the new process can
                    // claim it.
                    SingleInstanceRunner.Instance.Release();
                    // Persists AppConfig here because the current process is about to end.
                    AppConfig.Default.Save();
                    Application.Restart();
                    // Under Mono, the Exit inside Restart ends only this dialog's message loop, so
                    // the old process is ended here once its forms have closed.
                    if (Application.OpenForms.Count == 0) Environment.Exit(0);
                }
            }

            // Setting DialogResult on a modal form closes it and returns OK to whoever called
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }        

        private void connectPushpinsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            checkIfConnectPushpinsEnabled();
        }

        /// <summary>
        /// Only toggles availability; the radios keep their checked state, and saveSmsConfig
        /// ignores them while the checkbox is off.
        /// </summary>
        private void smsNotificationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            smsNotificationAllwaysRadioButton.Enabled = smsNotificationCheckBox.Checked;
            smsNotificationNotActiveRadioButton.Enabled = smsNotificationCheckBox.Checked;
        }

        /// <summary>
        /// Mirror of the notification handler, for the move-to-computer radios.
        /// </summary>
        private void moveSmsToComputerCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            moveSmsAllRadioButton.Enabled = moveSmsToComputerCheckBox.Checked;
            moveSmsAskRadioButton.Enabled = moveSmsToComputerCheckBox.Checked;
        }
        /// <summary>
        /// The path box is read-only, so this dialog is the only way to change it. Choosing a file
        /// triggers TextChanged, which enables the Play button; cancelling leaves the path
        /// unchanged.
        /// </summary>
        private void browseSmsAlarmSoundFileButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = GH1x00Configurator.Properties.Resources.FileFilter_WAV;
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                openFileDialog.RestoreDirectory = false;
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    smsAlarmSoundFileTextBox.Text = openFileDialog.FileName;
                }
            }


        }

        /// <summary>
        /// Does nothing when the file does not exist. Each of the four caught exception types maps
        /// to its own localized message, and an error beeps, is logged and is shown in a message
        /// box. Other exception types are not caught here.
        /// </summary>
        private void playSmsAlarmSoundFile_Click(object sender, EventArgs e)
        {
            if (File.Exists(smsAlarmSoundFileTextBox.Text))
            {
                #region Play soundfile 
                Exception error = null;
                string message = null;
                try
                {
                    _soundPlayer.SoundLocation = smsAlarmSoundFileTextBox.Text;
                    _soundPlayer.Play();
                }
                catch (TimeoutException ex)
                {
                    error = ex;
                    message = GH1x00Configurator.Properties.Resources.PlaySoundFile_Timeout;
                }
                catch (InvalidOperationException ex)
                {
                    error = ex;
                    message = GH1x00Configurator.Properties.Resources.PlaySoundFile_Corrupted;
                }
                catch (FileNotFoundException ex)
                {
                    error = ex;
                    message = GH1x00Configurator.Properties.Resources.PlaySoundFile_FileNotFound;
                }
                catch (System.Security.SecurityException ex)
                {
                    error = ex;
                    message = GH1x00Configurator.Properties.Resources.PlaySoundFile_PermissionRequired;
                }
                if (error != null)
                {
                    SystemSounds.Beep.Play();
                    _logger.Error(message, error);
                    RtlAwareMessageBox.Show(this, message, GH1x00Configurator.Properties.Resources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion
            }
        }

        /// <summary>
        /// Checking the box enables Browse, and enables Play only if a path is already set;
        /// unchecking disables both buttons.
        /// </summary>
        private void smsPlaySoundCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (smsPlaySoundCheckbox.Checked)
            {
                browseSmsAlarmSoundFileButton.Enabled = true;
                if (smsAlarmSoundFileTextBox.Text.Length > 0)
                {
                    playSmsAlarmSoundFile.Enabled = true;
                }
            }
            else
            {
                browseSmsAlarmSoundFileButton.Enabled = false;
                playSmsAlarmSoundFile.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps Play enabled exactly when the path text is non-empty.
        /// </summary>
        private void smsAlarmSoundFileTextBox_TextChanged(object sender, EventArgs e)
        {
            if (smsAlarmSoundFileTextBox.Text.Length > 0)
            {
                playSmsAlarmSoundFile.Enabled = true;
            }
            else
            {
                playSmsAlarmSoundFile.Enabled = false;
            }
        }

        /// <summary>
        /// Reacts only to "Row" changes. It reads that row's TimeZoneCities column, treating each
        /// item as a DataRowView, and shows it as a tooltip at the box's right edge (x = Width, y =
        /// 0). A row of -1 hides the tooltip.
        /// </summary>
        private void timeZoneComboBox_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Row")
            {
                if (timeZoneComboBox.Row != -1)
                {
                    string cities = ((DataRowView)(timeZoneComboBox.Items[timeZoneComboBox.Row]))["TimeZoneCities"].ToString();
                    toolTipTZ.Show(cities, timeZoneComboBox, timeZoneComboBox.Width, 0);
                }
                else
                    toolTipTZ.Hide(timeZoneComboBox);
            } 
        }

        /// <summary>
        /// Records the offset on focus; the unboxing cast requires SelectedValue to be a double at
        /// that moment.
        /// </summary>
        private void timeZoneComboBox_Enter(object sender, EventArgs e)
        {
            previousTimeOffset = (Double)timeZoneComboBox.SelectedValue;
        }
        #endregion

    }
}
