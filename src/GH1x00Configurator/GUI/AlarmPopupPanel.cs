/*
 * Shows one alarm SMS response at a time in a popup panel, and offers to stop the alarm by SMS or
 * show its location on the map. SetBindingSource hooks the panel to a BindingSource, and every
 * CurrentChanged event re-runs RefreshData on whatever item is current. Across refreshes the panel
 * keeps two lists: responses it has already handled, matched by reference, and phone numbers whose
 * alarm has ended. A response changes the stopped-number list only on its first visit. The same
 * file also holds a BindingSource over the stored profile table and a splash form whose progress
 * bar is set from a fraction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.DataStorage;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using Jalterex.Windows.Forms;


namespace GH1x00Configurator.GUI
{
    public class AlarmPopupPanel : UserControl, IPopupPanel
    {
        private Jalterex.Logging.ILog _logger;
        private BindingSource _bindingSource;        
        
        /// <summary>
        /// Phone numbers whose alarm-off message has been handled. A later, newly seen alarm from
        /// the same number removes the entry, so its stop button can be enabled again.
        /// </summary>
        private List<string> _stoppedPhoneNumbers = new List<string>();
        /// <summary>
        /// Responses already handled, matched by reference. Only a response missing from this list
        /// updates _stoppedPhoneNumbers; later refreshes of it only read that list.
        /// </summary>
        private List<ISmsResponse> _cachedResponses = new List<ISmsResponse>();

        /// <summary>
        /// Stop command sent to the device; the stop click may put "PSW:&lt;password&gt;;" in front
        /// of it.
        /// </summary>
        private const string ALARM_STOP = "ALARM:OFF";
        /// <summary>
        /// An incoming message whose text starts with this marks the end of the alarm.
        /// </summary>
        private const string ALARM_OFF_PREFIX = "ALARM OFF!";
        private TableLayoutPanel tableLayoutPanel1;
        private Button stopAlarmButton;
        private Label alarmLabel;
        private TextBox emergencyBriefsTextBox;
        private GroupBox groupBox1;
        private Button showOnMapButton;

        private IContainer components = null;

        public AlarmPopupPanel()
        {
            InitializeComponent();
            _logger = Jalterex.Logging.LogManager.GetLogger(GetType());
        }

        public void RefreshData()
        {
            // Items that are not alarm responses are ignored, so the panel keeps showing whatever
            // it showed before. The panel must sit on a form, because the title is written to
            // ParentForm.
            ISmsResponse smsResponse = _bindingSource.Current as ISmsResponse;
            if (smsResponse != null && smsResponse.SmsResponseType == SmsResponseType.Alarm)
            {
                string phoneNumber = smsResponse.Message.Address;
                bool alarmEnd = smsResponse.Message.MessageText.StartsWith(ALARM_OFF_PREFIX);

                IFormatProvider formatProvider = System.Globalization.CultureInfo.CurrentCulture;
                var titleBuilder = new StringBuilder();
                titleBuilder.AppendFormat(formatProvider, Properties.Resources.AlarmFromFormat, phoneNumber);
                if (!String.IsNullOrEmpty(smsResponse.Time))
                {
                    // The time is added only when present, giving a title such as the phone-number
                    // text followed by the ", time" suffix.
                    titleBuilder.AppendFormat(formatProvider, Properties.Resources.CommaSpaceTimeFormat, smsResponse.Time);
                }
                ParentForm.Text = titleBuilder.ToString();

                // The IMEI lookup picks the label text: the profile name if a profile matches,
                // otherwise the bare phone number.
                Profile profile = Profiles.Instance.FindByImei(smsResponse.Imei);
                if (profile != null)
                {
                    alarmLabel.Text = string.Format(formatProvider, Properties.Resources.AlarmReceivedFromFormat, profile.Name);
                    if (!alarmEnd && profile.AlarmEventHandlingInfo != null)
                    {
                        emergencyBriefsTextBox.Text = profile.AlarmEventHandlingInfo.EmergencyBriefs;
                        // An empty selection at index 0 plus ScrollToCaret shows the top of a long
                        // briefing instead of its end.
                        emergencyBriefsTextBox.Select(0, 0);
                        emergencyBriefsTextBox.ScrollToCaret();
                    }
                    else
                    {
                        emergencyBriefsTextBox.Text = string.Empty;
                    }
                }
                else
                {
                    alarmLabel.Text = string.Format(formatProvider, Properties.Resources.AlarmReceivedFromFormat, phoneNumber);
                    emergencyBriefsTextBox.Text = string.Empty;
                }
                // For an alarm-off message, this text replaces whatever the profile branches above
                // put in the box.
                if (alarmEnd)
                {
                    emergencyBriefsTextBox.Text = Properties.Resources.AlarmIsTurnedOff;
                    emergencyBriefsTextBox.Select(0, 0);
                    emergencyBriefsTextBox.ScrollToCaret();
                }

                // Without a usable modem, the stop command cannot be sent. The lists are also left
                // alone, so this response is handled as new on a later refresh once the modem is
                // valid.
                if (!SMS.Default.IsValidGsmModem)
                {
                    stopAlarmButton.Enabled = false;
                }
                else
                {
                    // Example: alarm A from number N is seen first, so N is not stopped and the
                    // button is enabled. Alarm-off B from N then adds N to the list and disables
                    // the button. Going back to A finds it cached and N stopped, so the button
                    // stays disabled.
                    if (_cachedResponses.Exists(smsResponseArg => ReferenceEquals(smsResponse, smsResponseArg)))
                    {
                        if (alarmEnd)
                        {
                            stopAlarmButton.Enabled = false; // alarm already turned off
                        }
                        else
                        {
                            if (_stoppedPhoneNumbers.Contains(phoneNumber))
                            {
                                stopAlarmButton.Enabled = false; // alarm already turned off
                            }
                            else
                            {
                                stopAlarmButton.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        _cachedResponses.Add(smsResponse);
                        if (alarmEnd)
                        {
                            _stoppedPhoneNumbers.Add(phoneNumber);
                            stopAlarmButton.Enabled = false; // alarm already turned off
                        }
                        else
                        {
                            if (_stoppedPhoneNumbers.Contains(phoneNumber))
                            {
                                _stoppedPhoneNumbers.Remove(phoneNumber);
                            }
                            stopAlarmButton.Enabled = true;
                        }
                    }
                }

                // Both conditions are needed: the response must carry the Location flag bit, and a
                // map must be available.
                if ((smsResponse.SmsResponseDataType & SmsResponseDataType.Location) == SmsResponseDataType.Location &&
                     MapPanel.Default.MapAvailable)
                {
                    showOnMapButton.Visible = true;
                }
                else
                {
                    showOnMapButton.Visible = false;
                }
            }
        }
        
        /// <summary>
        /// Must be called before the panel is refreshed or either button is clicked, because those
        /// read _bindingSource.Current. It does not refresh right away; the first display comes
        /// with the next CurrentChanged.
        /// </summary>
        public void SetBindingSource(BindingSource bindingSource)
        {
            _bindingSource = bindingSource;
            _bindingSource.CurrentChanged += BindingSource_CurrentChanged;
        }

        private void BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            RefreshData();
        }

        public Control Control
        {
            get { return this; }
        }

        private void stopAlarmButton_Click(object sender, EventArgs e)
        {
            ISmsResponse smsResponse = _bindingSource.Current as ISmsResponse;
            if (smsResponse != null)
            {
                string phoneNumber = smsResponse.Message.Address;
                try
                {
                    string smsCommand = ALARM_STOP;
                    // No is the default button. If the user answers Yes and confirms the password
                    // dialog, the command becomes "PSW:<password>;ALARM:OFF". If the dialog is
                    // cancelled, the command is sent without a password.
                    if (RtlAwareMessageBox.Show(this,
                                                Properties.Resources.PasswordQuestion,
                                                Properties.Resources.Security,
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        using (GHPasswordForm ghPasswordForm = new GHPasswordForm())
                        {
                            if (ghPasswordForm.ShowDialog(this) == DialogResult.OK)
                                smsCommand = string.Format("PSW:{0};", ghPasswordForm.Password) + smsCommand;
                        }
                    }

                    // This disabling is not recorded in _stoppedPhoneNumbers, so it lasts only
                    // until the next RefreshData works out the button state again.
                    stopAlarmButton.Enabled = false;
                    SMS.Default.SendSMSAsync(phoneNumber, smsCommand);                    
                }
                catch (Exception except)
                {
                    // If an exception is thrown while asking or sending, it is logged, the button
                    // is re-enabled so the user can retry, and the exception is rethrown to the
                    // caller.
                    _logger.Error("On sending alarm stop SMS", except);
                    stopAlarmButton.Enabled = true;
                    throw;
                }
            }
        }

        private void showOnMapButton_Click(object sender, EventArgs e)
        {
            // The main window is brought back first, from the tray or from a minimized state, so
            // the map is visible before anything is plotted.
            if (MainForm.Default.IsMinimizedToTray)
            {
                MainForm.Default.RestoreFromTray();
            }
            else
            {
                if (MainForm.Default.WindowState == FormWindowState.Minimized)
                {
                    MainForm.Default.Restore();
                }
            }
            
            ISmsResponse smsResponse = _bindingSource.Current as ISmsResponse;
            if (smsResponse != null)
            {
                // The map manager is cleared before the maps are shown and the current response is
                // plotted.
                MapManager.Default.Clear();
                MainForm.Default.ShowMaps();
                smsResponse.ShowOnMap();
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmPopupPanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.emergencyBriefsTextBox = new System.Windows.Forms.TextBox();
            this.stopAlarmButton = new System.Windows.Forms.Button();
            this.alarmLabel = new System.Windows.Forms.Label();
            this.showOnMapButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleDescription = null;
            this.tableLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.BackgroundImage = null;
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.stopAlarmButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.alarmLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.showOnMapButton, 1, 2);
            this.tableLayoutPanel1.Font = null;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 3);
            this.groupBox1.Controls.Add(this.emergencyBriefsTextBox);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // emergencyBriefsTextBox
            // 
            this.emergencyBriefsTextBox.AccessibleDescription = null;
            this.emergencyBriefsTextBox.AccessibleName = null;
            resources.ApplyResources(this.emergencyBriefsTextBox, "emergencyBriefsTextBox");
            this.emergencyBriefsTextBox.BackColor = System.Drawing.Color.White;
            this.emergencyBriefsTextBox.BackgroundImage = null;
            this.emergencyBriefsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.emergencyBriefsTextBox.Name = "emergencyBriefsTextBox";
            this.emergencyBriefsTextBox.ReadOnly = true;
            // 
            // stopAlarmButton
            // 
            this.stopAlarmButton.AccessibleDescription = null;
            this.stopAlarmButton.AccessibleName = null;
            resources.ApplyResources(this.stopAlarmButton, "stopAlarmButton");
            this.stopAlarmButton.BackgroundImage = null;
            this.stopAlarmButton.Name = "stopAlarmButton";
            this.stopAlarmButton.UseVisualStyleBackColor = true;
            this.stopAlarmButton.Click += new System.EventHandler(this.stopAlarmButton_Click);
            // 
            // alarmLabel
            // 
            this.alarmLabel.AccessibleDescription = null;
            this.alarmLabel.AccessibleName = null;
            resources.ApplyResources(this.alarmLabel, "alarmLabel");
            this.alarmLabel.BackColor = System.Drawing.Color.White;
            this.alarmLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.alarmLabel, 4);
            this.alarmLabel.ForeColor = System.Drawing.Color.Crimson;
            this.alarmLabel.Image = Properties.Resources.alarm_32x32;
            this.alarmLabel.Name = "alarmLabel";
            // 
            // showOnMapButton
            // 
            this.showOnMapButton.AccessibleDescription = null;
            this.showOnMapButton.AccessibleName = null;
            resources.ApplyResources(this.showOnMapButton, "showOnMapButton");
            this.showOnMapButton.BackgroundImage = null;
            this.showOnMapButton.Font = null;
            this.showOnMapButton.Name = "showOnMapButton";
            this.showOnMapButton.UseVisualStyleBackColor = true;
            this.showOnMapButton.Click += new System.EventHandler(this.showOnMapButton_Click);
            // 
            // AlarmPopupPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = null;
            this.Name = "AlarmPopupPanel";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// A BindingSource over the stored profile list; it loads the list as soon as it is
    /// constructed.
    /// </summary>
    public class ProfileBindingSource : BindingSource
    {
        protected DataTable _DataTable;
        protected IProfileStorage _ProfileStorage;

        public ProfileBindingSource()
        {
            _ProfileStorage = StorageAccess.GetProfileStorage();
            RefreshList();
        }

        public void RefreshList()
        {
            // Each refresh reads a new table from storage, applies the constraints to it and only
            // then binds it.
            DataTable result = _ProfileStorage.ReadProfileList();
            ApplyConstraints(ref result);
            _DataTable = result;
            // DataMember is cleared before the new DataSource is set, so the source binds to the
            // table as a whole.
            DataMember = string.Empty; // Reset data member id
            this.DataSource = _DataTable;
        }

        protected virtual void ApplyConstraints(ref DataTable data)
        {
            // Makes ProfileId the primary key, so the table needs that column with unique values.
            // Subclasses can override this method to add further constraints.
            data.PrimaryKey = new DataColumn[] { data.Columns["ProfileId"] };
        }
    }

	/// <summary>
	/// Splash log update form
	/// </summary>
	public class SplashUpdateLogForm : AsyncOpSplashForm
	{
		public SplashUpdateLogForm()
		{
			InitializeComponent();
		}

		private IContainer components = null;

        #region Set progress bar
        /// <summary>
        /// Set progressbar
        /// </summary>
        public void SetProgressBar(double counter)
        {
            // Repaints the label right away, before the progress bar value changes.
            this.Label.Update();
            // The counter is a fraction that is multiplied by 100 and truncated: 0.37 gives 37 and
            // 0.999 gives 99. The result must lie within the bar's Minimum..Maximum range.
            this.ProgressBar.Value = (Int32)(counter * 100);
        }
        #endregion Set progress bar

        #region Dispose
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashUpdateLogForm));
            this.SuspendLayout();
            // 
            // Label
            // 
            resources.ApplyResources(this.Label, "Label");
            // 
            // ProgressBar
            // 
            resources.ApplyResources(this.ProgressBar, "ProgressBar");
            // 
            // SplashApdateLogForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SplashApdateLogForm";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
