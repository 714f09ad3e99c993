/*
 * Shows the newest parsed SMS response of each kind (position, alarm, system information,
 * geofence) in its own group box, and fills the send panel with command texts taken from the SMS
 * configuration. RefreshMessages clears the panel, may reload the inbox, collects inbox messages
 * from the picked date onward, and findLastSmsResponses keeps the newest response per type before
 * passing each one to interpreteReceivedSms with alerts off. Live messages from SMS.Default go
 * through the same method with alerts on. That can add a status strip entry and a tray balloon
 * whose Tag holds a callback and message for invokeCallback. The resize handlers keep group box
 * widths, group box heights and panel1's height in step with their content.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using GH1x00Configurator.Common;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Common.GUI;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Mapping.GUI;
using Ascend.Windows.Forms;
using log4net;
using SmsMessage=GH1x00Configurator.GSM.SmsMessage;
using System.Globalization;
using System.Text;


#endregion

namespace GH1x00Configurator.GUI
{
    public partial class SmsCommands : BasePanel
    {
        /// <summary>
        /// Class logger, used to record exceptions caught while the panel loads.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Signature used to re-post interpreteReceivedSms onto the UI thread through BeginInvoke
        /// when an SMS event arrives on another thread.
        /// </summary>
        private delegate void interpreteReceivedSmsHandler(SmsMessage message, bool showAlert);

        /// <summary>
        /// Request codes that GetCmd compares with each SMS configuration message's FormatedCode to
        /// find the command text a button sends.
        /// </summary>
        private const string GET_FIX = "RQST4";
        private const string ALARM_START = "RQST5";
        private const string ALARM_STOP = "RQST6";
        private const string TRACK_ON = "RQST9";
        private const string TRACK_OFF = "RQST10";
        private const string CF = "RQST18";
        private const string SPY = "RQST7";
        private const string GET_INF = "RQST0";
        private const string RST = "RQST11";
        private const string TRACK = "RQST8";
        private const string GET_GEO = "RQST2";

        /// <summary>
        /// Number of characters per line when a plain SMS text is wrapped for the tray balloon by
        /// splitToLines.
        /// </summary>
        private const int notifyIconBalloonTipTextWidth = 50;
        /// <summary>
        /// Balloon timeout in milliseconds passed to ShowBalloonTip, both when a message arrives
        /// and when the tray icon is right-clicked.
        /// </summary>
        private const int notifyIconBalloonTipShowTime = 10000;

        /// <summary>
        /// The newest response of each shown type. These back the map callbacks and
        /// SetDateFromDateTimePicker, and clear() resets them to null at the start of each refresh.
        /// </summary>
        private ISmsResponse lastSmsFixture;
        private ISmsResponse lastSmsAlarm;
        private ISmsResponse lastSmsSystemInfo;
        private ISmsResponse lastSmsGeofence;
        private DateTime earliestSmsDate;
        /// <summary>
        /// Newest response per type, rebuilt on every refresh by findLastSmsResponses. The keys are
        /// added up front so that lookups by type find null instead of a missing entry.
        /// </summary>
        private Dictionary<SmsResponseType, ISmsResponse> lastSmsResponses;

        /// <summary>
        /// Height the position group box had after InitializeComponent. getGroupBoxHeight uses it
        /// as the lower bound for every response group box.
        /// </summary>
        private readonly int minGroupBoxHeight;
        /// <summary>
        /// Space below the send panel's bottom edge inside panel1, measured once so
        /// sendSmsPanel_LocationChanged can keep the same margin when the send panel moves.
        /// </summary>
        private readonly int panel1ExtraHeight;

        /// <summary>
        ///   Initializes a new instance of the <see cref = "SmsCommands" /> class.
        /// </summary>
        public SmsCommands()
        {
            // The layout values below read control sizes, so they must be taken after
            // InitializeComponent has applied the resources.
            InitializeComponent();
            minGroupBoxHeight = positionGroupBox.Height;
            // The send panel's bottom edge in panel1 coordinates is the flow panel's Y plus the
            // send panel's Y and height. For example, with panel1 600 high, flow panel at 40, send
            // panel at 400 and 120 high, the margin is 600 - 40 - 400 - 120 = 40.
            panel1ExtraHeight = panel1.Height - flowLayoutPanel.Location.Y - sendSmsPanel.Location.Y - sendSmsPanel.Height;

            // Starts the message window one month back. The picker's ValueChanged handler is
            // already attached here, so this assignment can trigger a refresh.
            dateFromDateTimePicker.Value = DateTime.Now.AddMonths(-1);

            // The call-forward choices 1 to 3. CFButton_Click appends SelectedIndex + 1, which
            // matches the shown number.
            cfComboBox.Items.AddRange(new object[]{1, 2, 3});
            cfComboBox.SelectedIndex = 0;

            // Subscribes to application-wide sources: new and changed SMS messages, profile
            // switches and renames, and main form closing, so the panel updates without being
            // asked.
            SMS.Default.NewMessageReceived += SMS_NewMessageReceived;
            SMS.Default.MessageStateChanged += SMS_MessageStateChanged;
            ConfigManager.Instance.CurrentProfileChanged += ConfigManager_CurrentProfileChanged;
            ConfigManager.Instance.ProfileRenamed += ConfigManager_ProfileRenamed;

            MainForm.Default.FormClosing += MainForm_FormClosing;
        }

        /// <summary>
        /// Refreshes messages.
        /// </summary>
        public void RefreshMessages()
        {
            // SMS and profile events may arrive off the UI thread. BeginInvoke queues the refresh
            // and returns before it runs.
            if(InvokeRequired)
            {
                BeginInvoke((MethodInvoker) RefreshMessages);
            }
            else
            {
                // This parameterless entry point never reloads the inbox, it only rereads what the
                // inbox already holds.
                RefreshMessages(false, false);
            }
        }

        /// <summary>
        /// Refreshs the messages.
        /// </summary>
        /// <param name="refreshInboxIfNeaded">
        /// if set to <c>true</c> [refresh inbox if neaded].
        /// </param>
        /// <param name="forseInboxRefresh">
        /// if set to <c>true</c> [forse inbox refresh].
        /// </param>
        public void RefreshMessages(bool refreshInboxIfNeaded, bool forseInboxRefresh)
        {
            // Filter index 0 means all profiles (null profile). Any other index limits the view to
            // responses whose IMEI belongs to the current profile.
            if (filterComboBox.SelectedIndex == 0)
            {
                RefreshMessages(null, refreshInboxIfNeaded, forseInboxRefresh);
            }
            else
            {
                RefreshMessages(ConfigManager.Instance.CurrentProfile, refreshInboxIfNeaded, forseInboxRefresh);
            }
        }

        /// <summary>
        /// Refreshs the messages.
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <param name="refreshInboxIfNeaded">
        /// if set to <c>true</c> [refresh inbox if neaded].
        /// </param>
        /// <param name="forseInboxRefresh">
        /// if set to <c>true</c> [forse inbox refresh].
        /// </param>
        public void RefreshMessages(Profile profile, bool refreshInboxIfNeaded, bool forseInboxRefresh)
        {
            // Clearing first means any response type that has no match in the new window shows an
            // empty panel instead of stale data.
            clear();

            bool inboxRefreshed = false;
            // The inbox is reloaded when forced, or when asked and what it shows no longer matches
            // the connection state: it shows phone messages while disconnected, or it does not
            // show them while connected.
            if (forseInboxRefresh || (refreshInboxIfNeaded && MainForm.Default.SmsInbox.PhoneMessagesShowing && !SMS.Default.IsConnected) || (refreshInboxIfNeaded && !MainForm.Default.SmsInbox.PhoneMessagesShowing && SMS.Default.IsConnected))
            {
                inboxRefreshed = MainForm.Default.SmsInbox.RefreshMessages();
            }

            List<SmsMessage> messages = new List<SmsMessage>();
            if (MainForm.Default.SmsInbox != null)
            {
                // Uses the date part of the picker, so messages from midnight of the chosen day
                // onward are included, with no upper bound.
                messages.AddRange(MainForm.Default.SmsInbox.GetMessages(dateFromDateTimePicker.Value.Date, DateTime.MaxValue));
            }

            findLastSmsResponses(messages, profile);
        }

        /// <summary>
        /// Runs from the status strip or the tray balloon. It centers the map on the last position
        /// response if it carries a location, and otherwise opens this SMS commands view. After
        /// that it clears the strip entry.
        /// </summary>
        private void newLocationMessageCallBack(object userState)
        {
            if (!showOnMap(lastSmsFixture))
            {
                MainForm.Default.ShowSms("SMS.Commands");
            }
            MainForm.Default.SetInfoToolStrip(string.Empty);
        }

        /// <summary>
        /// Same as the location callback, but for the last alarm response.
        /// </summary>
        private void alarmCallBack(object userState)
        {
            if (!showOnMap(lastSmsAlarm))
            {
                MainForm.Default.ShowSms("SMS.Commands");
            }
            MainForm.Default.SetInfoToolStrip(string.Empty);
        }

        /// <summary>
        /// Information and geofence responses have no map action, so their callbacks only open this
        /// view and clear the strip.
        /// </summary>
        private void systemInformationCallBack(object userState)
        {
            MainForm.Default.ShowSms("SMS.Commands");
            MainForm.Default.SetInfoToolStrip(string.Empty);
        }

        private void geofenceCallBack(object userState)
        {
            MainForm.Default.ShowSms("SMS.Commands");
            MainForm.Default.SetInfoToolStrip(string.Empty);
        }

        /// <summary>
        /// Used for SMS messages that do not parse as a response. It opens the inbox view instead
        /// of this panel.
        /// </summary>
        private void newSmsMessageCallBack(object userState)
        {
            MainForm.Default.ShowSms("SMS.Inbox");
            MainForm.Default.SetInfoToolStrip(string.Empty);
        }

        /// <summary>
        /// Moves the picker back to the earliest timestamp among the four shown responses. If a
        /// response is newer than now or none exists, the date stays at now. The ValueChanged
        /// handler is detached during the change so that setting the date does not start a refresh,
        /// which would rebuild the responses being read here.
        /// </summary>
        public void SetDateFromDateTimePicker()
        {
            earliestSmsDate = DateTime.Now;
            if(lastSmsFixture != null && lastSmsFixture.Message.TimeStamp < earliestSmsDate)
                earliestSmsDate = lastSmsFixture.Message.TimeStamp;
            if (lastSmsAlarm != null && lastSmsAlarm.Message.TimeStamp < earliestSmsDate)
                earliestSmsDate = lastSmsAlarm.Message.TimeStamp;
            if (lastSmsSystemInfo != null && lastSmsSystemInfo.Message.TimeStamp < earliestSmsDate)
                earliestSmsDate = lastSmsSystemInfo.Message.TimeStamp;
            if (lastSmsGeofence != null && lastSmsGeofence.Message.TimeStamp < earliestSmsDate)
                earliestSmsDate = lastSmsGeofence.Message.TimeStamp;

            if (dateFromDateTimePicker.Value != earliestSmsDate)
            {
                dateFromDateTimePicker.ValueChanged -= dateFromDateTimePicker_ValueChanged;
                dateFromDateTimePicker.Value = earliestSmsDate;
                dateFromDateTimePicker.ValueChanged += dateFromDateTimePicker_ValueChanged;
            }
        }

        /// <summary>
        /// Shows one message: parses it, updates the group box for its response type, and, when
        /// showAlert is true, raises the strip entry and maybe a tray balloon. findLastSmsResponses
        /// calls it with showAlert false, so a refresh redraws the panel without alerting again.
        /// </summary>
        private void interpreteReceivedSms(SmsMessage message, bool showAlert)
        {
            if(InvokeRequired)
            {
                // A null message is dropped here, before marshalling, so no empty call is queued.
                if(message != null)
                    BeginInvoke(new interpreteReceivedSmsHandler(interpreteReceivedSms), new object[] {message, showAlert});
                return;
            }

            if(message == null)
                return;
            
            string notifyIconTitle;
            string address = message.Address;
            // A null result means the text is not a recognised response. That case skips the group
            // boxes and is handled as a plain SMS at the end.
            ISmsResponse smsReceived = SmsResponseParser.ParseResponse(message);
            if (smsReceived != null)
            {
                Profile profile = Profiles.Instance.FindByImei(smsReceived.Imei);
                // A live alert for a tracker other than the current profile (or with no current
                // profile) switches the filter to index 0, which the rest of this panel treats as
                // showing all profiles, so the new response is not hidden. The handler is detached
                // around the change, because SelectedIndexChanged would otherwise call
                // RefreshMessages and rebuild the whole panel here.
                if (showAlert && filterComboBox.SelectedIndex != 0 && (profile == null || ConfigManager.Instance.CurrentProfile == null || ConfigManager.Instance.CurrentProfile.Imei != smsReceived.Imei))
                {
                    filterComboBox.SelectedIndexChanged -= filterComboBox_SelectedIndexChanged;
                    filterComboBox.SelectedIndex = 0;
                    filterComboBox.SelectedIndexChanged += filterComboBox_SelectedIndexChanged;
                }
                
                // A known profile's name replaces the IMEI in the balloon title and the sender
                // address in the notification texts.
                if (profile != null)
                {
                    notifyIconTitle = profile.Name;
                }
                else
                {
                    notifyIconTitle = smsReceived.Imei;
                }
                if (profile != null)
                {
                    address = profile.Name;
                }
                // A Cross response matches none of these branches, so for it only the filter and
                // title steps above take effect.
                if (smsReceived.SmsResponseType == SmsResponseType.Fixture)
                {
                    lastSmsFixture = smsReceived;
                    locationSmsResponsePanel.SmsResponse = smsReceived;
                    // The box grows to fit the filled response panel, but never shrinks below
                    // minGroupBoxHeight.
                    positionGroupBox.Height = getGroupBoxHeight(locationSmsResponsePanel.PreferredHeight);

                    if (showAlert)
                    {
                        MainForm.Default.SetInfoToolStrip(Properties.Resources.NewLocationMessageReceived, newLocationMessageCallBack, null, Properties.Resources.Icon_Info, ErrorBlinkStyle.AlwaysBlink);
                        if(showNotifyIcon)
                        {
                            notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                            notifyIcon.BalloonTipText = Properties.Resources.LocationInformationSMSMessage;
                            notifyIcon.BalloonTipTitle = string.Format(CultureInfo.CurrentCulture, Properties.Resources.LocationInformationFromFormat, address);
                            notifyIcon.Icon = Properties.Resources.Icon_SingleMessageBig;
                            notifyIcon.Text = Properties.Resources.NewLocationMessageReceived;
                            notifyIcon.Visible = true;
                            // The Tag holds the callback and its state as a pair. invokeCallback
                            // unpacks it when the balloon is clicked or the icon is
                            // double-clicked.
                            notifyIcon.Tag = new object[] {new MethodWithUserStateInvoker(newLocationMessageCallBack), message};
                            notifyIcon.ShowBalloonTip(notifyIconBalloonTipShowTime);
                        }
                    }
                    // A response whose message still has Received status gets a flag icon on its
                    // group box. Any other status removes the flag.
                    if(smsReceived.Message.Status == MessageStatus.Received)
                    {
                        errorProvider.SetError(positionGroupBox, Properties.Resources.NewLocationMessageReceived);
                        errorProvider.SetIconAlignment(positionGroupBox, ErrorIconAlignment.TopRight);
                        // ErrorProvider has a single Icon for all controls it flags, so the branch
                        // that sets it last decides the icon shown on every flagged group box.
                        errorProvider.Icon = Properties.Resources.Icon_Error;
                    }
                    else
                    {
                        errorProvider.SetError(positionGroupBox, "");
                    }
                }
                else if (smsReceived.SmsResponseType == SmsResponseType.Alarm)
                {
                    lastSmsAlarm = smsReceived;
                    alarmSmsResponsePanel.SmsResponse = smsReceived;
                    alarmGroupBox.Height = getGroupBoxHeight(alarmSmsResponsePanel.PreferredHeight);

                    
                    if (showAlert)
                    {
                        MainForm.Default.SetInfoToolStrip(Properties.Resources.AlarmReceived, alarmCallBack, null, Properties.Resources.Icon_Error, ErrorBlinkStyle.AlwaysBlink);
                        if(showNotifyIcon)
                        {
                            notifyIcon.BalloonTipIcon = ToolTipIcon.Warning;
                            notifyIcon.BalloonTipText = Properties.Resources.AlarmSMSMessage;
                            notifyIcon.BalloonTipTitle = string.Format(CultureInfo.CurrentCulture, Properties.Resources.AlarmFromFormat, address);
                            notifyIcon.Icon = Properties.Resources.Icon_SingleMessageBig;
                            notifyIcon.Text = Properties.Resources.AlarmReceived;
                            notifyIcon.Visible = true;
                            notifyIcon.Tag = new object[] { new MethodWithUserStateInvoker(alarmCallBack), message };
                            notifyIcon.ShowBalloonTip(notifyIconBalloonTipShowTime);
                        }
                    }
                    if(smsReceived.Message.Status == MessageStatus.Received)
                    {
                        errorProvider.SetError(alarmGroupBox, Properties.Resources.AlarmReceived);
                        errorProvider.SetIconAlignment(alarmGroupBox, ErrorIconAlignment.TopRight);
                        errorProvider.Icon = Properties.Resources.Icon_Error;
                    }
                    else
                    {
                        errorProvider.SetError(alarmGroupBox, "");
                    }
        
                }
                else if (smsReceived.SmsResponseType == SmsResponseType.Information)
                {
                    lastSmsSystemInfo = smsReceived;
                    infoSmsResponsePanel.SmsResponse = smsReceived;
                    infoGroupBox.Height = getGroupBoxHeight(infoSmsResponsePanel.PreferredHeight);

                    
                    if (showAlert)
                    {
                        MainForm.Default.SetInfoToolStrip(Properties.Resources.SystemInformationReceived, systemInformationCallBack, null, Properties.Resources.Icon_Info, ErrorBlinkStyle.AlwaysBlink);
                        if(showNotifyIcon)
                        {
                            notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                            notifyIcon.BalloonTipText = Properties.Resources.InformationSMSMessage;
                            notifyIcon.BalloonTipTitle = string.Format(CultureInfo.CurrentCulture, Properties.Resources.InformationFromFormat, address);
                            notifyIcon.Icon = Properties.Resources.Icon_SingleMessageBig;
                            notifyIcon.Text = Properties.Resources.SystemInformationReceived;
                            notifyIcon.Visible = true;
                            notifyIcon.Tag = new object[] { new MethodWithUserStateInvoker(systemInformationCallBack), message };
                            notifyIcon.ShowBalloonTip(notifyIconBalloonTipShowTime);
                        }
                    }
                    if(smsReceived.Message.Status == MessageStatus.Received)
                    {
                        errorProvider.SetError(infoGroupBox, Properties.Resources.SystemInformationReceived);
                        errorProvider.SetIconAlignment(infoGroupBox, ErrorIconAlignment.TopRight);
                        errorProvider.Icon = Properties.Resources.Icon_Info;
                    }
                    else
                    {
                        errorProvider.SetError(infoGroupBox, "");
                    }
                }
                else if (smsReceived.SmsResponseType == SmsResponseType.Geofence)
                {
                    lastSmsGeofence = smsReceived;
                    geofenceSmsResponsePanel.SmsResponse = smsReceived;
                    geofenceGroupBox.Height = getGroupBoxHeight(geofenceSmsResponsePanel.PreferredHeight);

                    
                    if (showAlert)
                    {
                        MainForm.Default.SetInfoToolStrip(Properties.Resources.GeofenceInformationReceived, geofenceCallBack, null, Properties.Resources.Icon_Info, ErrorBlinkStyle.AlwaysBlink);
                        if(showNotifyIcon)
                        {
                            notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                            notifyIcon.BalloonTipText = Properties.Resources.GeofenceInformationSMSMessage;
                            notifyIcon.BalloonTipTitle = string.Format(CultureInfo.CurrentCulture, Properties.Resources.GeofenceInformationFromFormat, address);
                            notifyIcon.Icon = Properties.Resources.Icon_SingleMessageBig;
                            notifyIcon.Text = Properties.Resources.GeofenceInformationReceived;
                            notifyIcon.Visible = true;
                            notifyIcon.Tag = new object[] { new MethodWithUserStateInvoker(geofenceCallBack), message };
                            notifyIcon.ShowBalloonTip(notifyIconBalloonTipShowTime);
                        }
                    }
                    if(smsReceived.Message.Status == MessageStatus.Received)
                    {
                        errorProvider.SetError(geofenceGroupBox, Properties.Resources.GeofenceInformationReceived);
                        errorProvider.SetIconAlignment(geofenceGroupBox, ErrorIconAlignment.TopRight);
                        errorProvider.Icon = Properties.Resources.Icon_Info;
                    }
                    else
                    {
                        errorProvider.SetError(geofenceGroupBox, "");
                    }
                }
                
            }
            else if (showAlert)
            {
                // Here the message itself is the callback state, both for the status strip and in
                // the balloon Tag.
                MainForm.Default.SetInfoToolStrip(Properties.Resources.NewSmsMessageReceived, newSmsMessageCallBack, message, Properties.Resources.Icon_SingleMessage, ErrorBlinkStyle.AlwaysBlink);
                if(showNotifyIcon)
                {
                    notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
                    // Long texts are cut into 50-character lines so the balloon wraps them.
                    notifyIcon.BalloonTipText = splitToLines(message.MessageText, notifyIconBalloonTipTextWidth);
                    notifyIcon.BalloonTipTitle = string.Format(CultureInfo.CurrentCulture, Properties.Resources.NewSMSMessageFromFormat, address);
                    notifyIcon.Icon = Properties.Resources.Icon_SingleMessageBig;
                    notifyIcon.Text = Properties.Resources.NewSmsMessageReceived;
                    notifyIcon.Visible = true;
                    notifyIcon.Tag = new object[] { new MethodWithUserStateInvoker(newSmsMessageCallBack), message };
                    notifyIcon.ShowBalloonTip(notifyIconBalloonTipShowTime);
                }
            }
        }

        /// <summary>
        /// Keeps the newest parsed response per type, then shows each one. With a null profile
        /// every response counts. Otherwise a response counts only when its IMEI maps to a profile
        /// with the same name as the given one.
        /// </summary>
        private void findLastSmsResponses(List<SmsMessage> messages, Profile profile)
        {
            if(messages == null)
                return;
            
            lastSmsResponses = new Dictionary<SmsResponseType, ISmsResponse>();
            lastSmsResponses.Add(SmsResponseType.Fixture, null);
            lastSmsResponses.Add(SmsResponseType.Information, null);
            lastSmsResponses.Add(SmsResponseType.Geofence, null);
            lastSmsResponses.Add(SmsResponseType.Alarm, null);
            lastSmsResponses.Add(SmsResponseType.Cross, null);

            foreach(SmsMessage message in messages)
            {
                if (message == null)
                    continue;

                ISmsResponse smsReceived = SmsResponseParser.ParseResponse(message);
                if (smsReceived != null)
                {
                    Profile imeiProfile = Profiles.Instance.FindByImei(smsReceived.Imei);
                    if (profile == null
                        || (imeiProfile != null && imeiProfile.Name == profile.Name))
                    {
                        ISmsResponse lastResponse = lastSmsResponses[smsReceived.SmsResponseType];
                        // Uses "not earlier" instead of "later", so when two messages share a
                        // timestamp the later one in the list wins. For example, responses at
                        // 10:00, 10:05 and 10:05 keep the third.
                        if (lastResponse == null || !(smsReceived.Message.TimeStamp < lastResponse.Message.TimeStamp))
                        {
                            lastSmsResponses[smsReceived.SmsResponseType] = smsReceived;
                        }
                    }
                }
            }
            
            // Replays the winners with alerts off, which fills the panels, the last-response
            // fields and the Received flags as if they had just arrived.
            foreach (ISmsResponse response in lastSmsResponses.Values)
            {
                if (response != null)
                {
                    interpreteReceivedSms(response.Message, false);
                }    
            }
        }

        private Image transformImage(Image source)
        {
            Image imageResult = source.GetThumbnailImage(14, 14, null, IntPtr.Zero);
            if(imageResult is Bitmap)
            {
                ((Bitmap) imageResult).MakeTransparent();
            }
            return imageResult;
        }

        /// <summary>
        /// Only responses whose data-type flags include Location can be shown on the map. The
        /// return value tells the callbacks whether to fall back to opening the panel.
        /// </summary>
        private bool showOnMap(ISmsResponse smsLocation)
        {
            if (smsLocation != null && (smsLocation.SmsResponseDataType & SmsResponseDataType.Location) == SmsResponseDataType.Location)
            {
                smsLocation.ShowOnMap();
                return true;
            }
            return false;
        }

        private void clear()
        {
            lastSmsFixture = null;
            lastSmsAlarm = null;
            lastSmsSystemInfo = null;
            lastSmsGeofence = null;

            errorProvider.SetError(geofenceGroupBox, "");
            errorProvider.SetError(infoGroupBox, "");
            errorProvider.SetError(alarmGroupBox, "");
            errorProvider.SetError(positionGroupBox, "");

            // The panels get an empty response object instead of null, so they show blank content.
            locationSmsResponsePanel.SmsResponse = new SmsResponse();
            alarmSmsResponsePanel.SmsResponse = new SmsResponse();
            geofenceSmsResponsePanel.SmsResponse = new SmsResponse();
            infoSmsResponsePanel.SmsResponse = new SmsResponse();

            // Also empties text boxes nested in the group boxes, so nothing from the previous view
            // remains.
            clearTextBoxes(Controls);
        }

        private void clearTextBoxes(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                // Walks the control tree depth first. sendSmsPanel is skipped, so a command the
                // user has placed or typed there survives a refresh.
                if(control is TextBox)
                {
                    var textBox = control as TextBox;
                    textBox.Clear();
                }
                else if(control.Controls != null && control != sendSmsPanel)
                {
                    clearTextBoxes(control.Controls);
                }
            }
        }

        /// <summary>
        /// All blocks in the flow panel share one width so they stack in a single column.
        /// </summary>
        private void setGroupBoxWidth(int width)
        {
            positionGroupBox.Width = width;
            alarmGroupBox.Width = width;
            infoGroupBox.Width = width;
            geofenceGroupBox.Width = width;
            miscGroupBox.Width = width;
            sendSmsPanel.Width = width;
        }

        /// <summary>
        /// Text placed before a command when IsPasswordProtected is true. It returns an empty
        /// string, so the command text is the same either way.
        /// </summary>
        private string PasswordPrefix
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Looks up the SMS configuration entry whose number equals the request's enum value and
        /// reads its fifth parameter as the protection flag. With no current profile, or no
        /// matching entry, the answer is false.
        /// </summary>
        private bool IsPasswordProtected(SMSRequestType smsRequest)
        {
            if (ConfigManager.Instance.CurrentProfile == null)
                return false;

            ConfigMessage cfgMsg = ConfigManager.Instance.CurrentProfile.MainConfiguration.FindFirstByTypeAndNumber(ConfigMessageType.SMS,
                                                                                                                    (int)smsRequest);
            return cfgMsg != null && cfgMsg.Params[4].ToBool;
        }

        private void SmsInbox_MessageListChanged(object sender, EventArgs e)
        {
            RefreshMessages();
        }

        #region Buttons

        /// <summary>
        /// Returns the first parameter of the SMS configuration message whose FormatedCode equals
        /// the given request code, or an empty string when no entry matches, which leaves the send
        /// panel's text empty.
        /// </summary>
        private string GetCmd(string rqst)
        {
            ConfigMessages cfg = ConfigManager.Instance.GetConfiguration(-1);

            foreach (ConfigMessage cfgMsg in cfg.FindByType(ConfigMessageType.SMS))
            {
                if (cfgMsg.FormatedCode == rqst)
                    return cfgMsg.Params[0].ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Each command button only fills the send panel's text. Sending is left to that panel.
        /// </summary>
        private void getPositionButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.GetFix) ? PasswordPrefix : string.Empty) + GetCmd (GET_FIX);
        }

        private void startAlarmButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.AlarmStart) ? PasswordPrefix : string.Empty) + GetCmd (ALARM_START);
        }

        private void stopAlarmButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.AlarmStop) ? PasswordPrefix : string.Empty) + GetCmd (ALARM_STOP);
        }

        private void silentCallButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.Spy) ? PasswordPrefix : string.Empty) + GetCmd (SPY);
        }

        private void getSystemInfoButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.SystemInformation) ? PasswordPrefix : string.Empty) + GetCmd (GET_INF);
        }

        private void restartDeviceButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.RestartDevice) ? PasswordPrefix : string.Empty) + GetCmd (RST);
        }

        private void sendTrackButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.SendTrack) ? PasswordPrefix : string.Empty) + GetCmd (TRACK);
        }

        private void trackOnButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.SendTrackOn) ? PasswordPrefix : string.Empty) + GetCmd (TRACK_ON);
        }

        private void trackOffButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.SendTrackOff) ? PasswordPrefix : string.Empty) + GetCmd (TRACK_OFF);
        }

        private void CFButton_Click(object sender, EventArgs e)
        {
            // The combo index is zero-based, so index 1 adds "2" to the command text.
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.CF) ? PasswordPrefix : string.Empty) + GetCmd (CF) + (cfComboBox.SelectedIndex + 1);
        }

        private void geofenceButton_Click(object sender, EventArgs e)
        {
            sendSmsPanel.SmsText = (IsPasswordProtected(SMSRequestType.Geofence) ? PasswordPrefix : string.Empty) + GetCmd (GET_GEO);

        }

        #endregion

        #region Event handlers

        private void ConfigManager_CurrentProfileChanged(object sender, EventArgs e)
        {
            RefreshMessages();
        }

        private void SMS_NewMessageReceived(object sender, MessageEventArgs e)
        {
            interpreteReceivedSms(e.Message, true);
        }

        private void SmsCommands_Load(object sender, EventArgs e)
        {
            try
            {
                // Attached at load rather than in the constructor, so inbox list changes only
                // refresh this panel once it has loaded.
                MainForm.Default.SmsInbox.MessageListChanged += SmsInbox_MessageListChanged;
                if (SMS.Default.IsConnected && !MainForm.Default.SmsInbox.PhoneMessagesShowing)
                {
                    MainForm.Default.SmsInbox.RefreshMessages();
                }
                // Selecting index 0 raises SelectedIndexChanged when the index was different,
                // which runs the first refresh across all profiles.
                filterComboBox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Load failures are logged and the panel stays open with whatever state it had
                // reached.
                log.Error("While loading SmsCommand.", ex);
            }
        }

        #endregion

        private void filterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshMessages();
        }

        private void ConfigManager_ProfileRenamed(object sender, ProfileChangedEventArgs e)
        {
            RefreshMessages();
        }

        private void flowLayoutPanel_Resize(object sender, EventArgs e)
        {
            // The 23 pixels keep the blocks narrower than the flow panel, leaving room at the
            // side.
            setGroupBoxWidth(flowLayoutPanel.Width - 23);
        }

        /// <summary>
        /// Each response box holds its height at the content-based value, so a resize from layout
        /// cannot shrink it below what its panel needs.
        /// </summary>
        private void positionGroupBox_Resize(object sender, EventArgs e)
        {
            positionGroupBox.Height =
                getGroupBoxHeight(locationSmsResponsePanel.PreferredHeight);
        }

        private void alarmGroupBox_Resize(object sender, EventArgs e)
        {
            alarmGroupBox.Height =
                getGroupBoxHeight(alarmSmsResponsePanel.PreferredHeight);
        }

        private void infoGroupBox_Resize(object sender, EventArgs e)
        {
            infoGroupBox.Height =
                getGroupBoxHeight(infoSmsResponsePanel.PreferredHeight);
        }

        private void geofenceGroupBox_Resize(object sender, EventArgs e)
        {
            geofenceGroupBox.Height =
                getGroupBoxHeight(geofenceSmsResponsePanel.PreferredHeight);
        }

        private void miscGroupBox_Resize(object sender, EventArgs e)
        {
            // Below 671 pixels wide, the call-forward button and combo move to a second row and
            // the box doubles to 96. From 671 up they sit on the first row at height 48.
            if(miscGroupBox.Width<671)
            {
                miscGroupBox.Height = 96;
                CFButton.Location = new Point(6, 48);
                cfComboBox.Location = new Point(131, 48);
            }
            else
            {
                miscGroupBox.Height = 48;
                CFButton.Location = new Point(329, 19);
                cfComboBox.Location = new Point(460, 21);
            }
            // The box height changed, so the widths are reapplied and panel1's height is
            // recomputed from the send panel's new position before redrawing.
            flowLayoutPanel_Resize(this, null);
            sendSmsPanel_LocationChanged(this, null);
            panel1.Refresh();
        }

        /// <summary>
        /// Adds 25 pixels for the group box frame and caption. For example, with a minimum of 80,
        /// content 40 gives 65 and is raised to 80, while content 120 gives 145.
        /// </summary>
        private int getGroupBoxHeight(int preferredContentHeight)
        {
            int extraHeight = 25;
            int preferredHeight = preferredContentHeight + extraHeight;
            if (preferredHeight < minGroupBoxHeight)
            {
                return minGroupBoxHeight;
            }
            return preferredHeight;
        }

        private void sendSmsPanel_LocationChanged(object sender, EventArgs e)
        {
            // Keeps the margin measured in the constructor. With a 40 margin, a flow panel at 40
            // and a 120-high send panel moving to 450, panel1 becomes 40 + 450 + 120 + 40 = 650
            // high.
            panel1.Height = flowLayoutPanel.Location.Y + sendSmsPanel.Location.Y + sendSmsPanel.Height + panel1ExtraHeight;
        }

        private void dateFromDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            RefreshMessages();
        }

        private void dateToDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            RefreshMessages();
        }

        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            // Hides the tray icon before running the stored callback, so each notification is
            // acted on from the tray once.
            notifyIcon.Visible = false;
            invokeCallback(notifyIcon.Tag);
        }

        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click shows the last balloon again with the same text and Tag.
            if (e.Button == MouseButtons.Right)
            {
                notifyIcon.ShowBalloonTip(notifyIconBalloonTipShowTime);
            }
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            notifyIcon.Visible = false;
            invokeCallback(notifyIcon.Tag);
        }

        private void SMS_MessageStateChanged(object sender, MessageStateChangedEventArgs e)
        {
            // When the phone starts dialing, the pending new-message indication is removed from
            // the status strip and the tray.
            if(e.MessageState == MessageState.Dialing)
            {
                MainForm.Default.SetInfoToolStrip(string.Empty);
                notifyIcon.Visible = false;
            }
        }

        /// <summary>
        /// Expects the Tag layout set by interpreteReceivedSms: element 0 is the callback and
        /// element 1 its state. A null Tag or a non-callback first element does nothing.
        /// </summary>
        private void invokeCallback(object tag)
        {
            if(tag != null)
            {
                object[] tags = (object[]) tag;
                if(tags != null)
                {
                    MethodWithUserStateInvoker callback = tags[0] as MethodWithUserStateInvoker;
                    object state = tags[1];
                    if(callback != null)
                    {
                        callback(state);
                    }
                }
            }
        }

        /// <summary>
        /// Cuts the text into pieces of lineLength characters joined by new lines, and the last
        /// piece takes whatever is left. For example, 120 characters at width 50 give pieces of 50,
        /// 50 and 20. An empty text gives an empty result.
        /// </summary>
        private string splitToLines(string longLine, int lineLength)
        {
            var result = new StringBuilder();
            for(int i = 0; i < longLine.Length; i+= lineLength)
            {
                if (result.Length > 0)
                {
                    result.Append(Environment.NewLine);
                }
                result.Append(longLine.Substring(i, longLine.Length > i + lineLength ? lineLength : longLine.Length - i));
            }
            return result.ToString();
        }

        /// <summary>
        /// Balloons appear always under the Allways setting, only while the main form does not
        /// contain focus under OnlyWhenNotActive, and never otherwise.
        /// </summary>
        private bool showNotifyIcon
        {
            get
            {
                if(AppConfig.Default.NewSmsNotificationType == NewSmsNotificationType.Allways)
                {
                    return true;
                }
                if(AppConfig.Default.NewSmsNotificationType == NewSmsNotificationType.OnlyWhenNotActive
                   && !MainForm.Default.ContainsFocus)
                {
                    return true;
                }
                return false;
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hiding the icon on close removes it from the notification area when the main form
            // goes away.
            if(notifyIcon != null && notifyIcon.Visible)
            {
                notifyIcon.Visible = false;
            }
        }

    }
}
