/*
 * Shows the fields of one ISmsResponse as a column of label-and-value rows, each row its own
 * TableLayoutPanel inside a FlowLayoutPanel. Assigning SmsResponse stores the reply and, when it
 * is not null, has setSmsResponse copy its values into the controls and show or hide each row by
 * the bits of SmsResponseDataType. The latitude and longitude link labels read the stored reply
 * back when clicked and pass it through showOnMap, which asks the reply itself to open the map.
 * PreferredHeight reports the height the visible rows need, so a host reads it after assigning a
 * reply.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace GH1x00Configurator.GUI
{
	/// <summary>
	/// Panel that shows a SMS response.
	/// </summary>
	public class SmsResponsePanel : UserControl
	{
		#region Designer fields

		/// <summary>
		/// Container that owns the tooltip created in InitializeComponent; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Holds fourteen row panels in the order ID, IMEI, time, operator, cell, signal, battery,
		/// geofence, version, profile, live, latitude, longitude, satellites; a hidden row takes no
		/// space, so the rows after it move up.
		/// </summary>
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel idTableLayoutPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox idTextBox;
		private System.Windows.Forms.TableLayoutPanel imeiTableLayoutPanel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox imeiTextBox;
		private System.Windows.Forms.TableLayoutPanel timeTableLayoutPanel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox timeTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel operatorTableLayoutPanel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox operatorTextBox;
		private System.Windows.Forms.TableLayoutPanel cellTableLayoutPanel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox cellTextBox;
		private System.Windows.Forms.TableLayoutPanel signalTableLayoutPanel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TableLayoutPanel batteryTableLayoutPanel;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TableLayoutPanel geofenceTableLayoutPanel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox geofenceTextBox;
		private System.Windows.Forms.TableLayoutPanel versionTableLayoutPanel;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox versionTextBox;
		private System.Windows.Forms.TableLayoutPanel profileTableLayoutPanel;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox profileTextBox;
		private System.Windows.Forms.TableLayoutPanel liveTableLayoutPanel;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox liveTextBox;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox satellitesTextBox;
		/// <summary>
		/// Range is left at the ProgressBar defaults of 0 to 100, so a BatLevel of 75 fills three
		/// quarters of the bar.
		/// </summary>
		private System.Windows.Forms.ProgressBar batteryProgressBar;
		/// <summary>
		/// Minimum stays at the default 0 and Maximum is 32, so a level of 16 fills half the bar.
		/// </summary>
		private System.Windows.Forms.ProgressBar signalProgressBar;
		/// <summary>
		/// Its LinkClicked event is wired in InitializeComponent to latitudeLinkLabel_LinkClicked;
		/// the longitude label is wired the same way to its own handler.
		/// </summary>
		private System.Windows.Forms.LinkLabel latitudeLinkLabel;
		private System.Windows.Forms.LinkLabel longitudeLinkLabel;
		/// <summary>
		/// Carries the hint texts for the latitude and longitude labels, read from the resources in
		/// InitializeComponent.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.TableLayoutPanel latitudeTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel longitudeTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel satellitesTableLayoutPanel;

		#endregion


		#region Private fields

		/// <summary>
		/// Backing field of SmsResponse, read by both click handlers at click time, so they act on
		/// the most recently assigned value, including null.
		/// </summary>
		private ISmsResponse smsResponse;

		#endregion


		#region Class constructor

		/// <summary>
		/// Create a new instance.
		/// </summary>
		public SmsResponsePanel()
		{
			// Must run first: setSmsResponse writes to the controls this creates, and they are
			// null until it returns.
			this.InitializeComponent();
			// Starts with an empty response so the panel has a value to show and the map handlers
			// have an object to use before any reply arrives.
			this.SmsResponse = new SmsResponse();
		}

		#endregion


		#region Public properties

		/// <summary>
		/// The SMS response that is represented.
		/// </summary>
		public ISmsResponse SmsResponse
		{
			// Returns whatever was last assigned, which may be null even while the controls still
			// show an earlier reply.
			get { return this.smsResponse; }
			set
			{
				// The field is stored even when null, but the controls are only refreshed for a
				// non-null value, so assigning null keeps showing the previous response while the
				// map links then act on null.
				this.smsResponse = value;
				
				if (value != null)
				{
					// Each call rewrites every flagged row from this reply, so assigning the same
					// object again after its values change refreshes the panel.
					this.setSmsResponse(value);
				}
			}
		}


		/// <summary>
		/// Preferred height for the panel.
		/// </summary>
		public int PreferredHeight
		{
			// Height the flow panel needs at its current width with unconstrained height, so
			// wrapped rows are counted; hidden rows add nothing, so read this after SmsResponse is
			// set.
			get { return this.flowLayoutPanel.GetPreferredSize(new Size(this.flowLayoutPanel.Width, 0)).Height; }
		}

		#endregion


		#region Private properties

		/// <summary>
		/// Update the controls with an SMS response.
		/// </summary>
		/// <param name="smsResponse"></param>
		private void setSmsResponse(ISmsResponse smsResponse)
		{
			// ID, IMEI and time are always shown and are not gated by any flag.
			this.idTextBox.Text = smsResponse.ID;
			// These strings are copied as they are, with no formatting or culture applied.
			this.imeiTextBox.Text = smsResponse.Imei;
			this.timeTextBox.Text = smsResponse.Time;

			// Each group is shown only when its bit is set in SmsResponseDataType, so rows the
			// reply does not carry are hidden rather than left with stale text from an earlier
			// response.
			if ((smsResponse.SmsResponseDataType & SmsResponseDataType.Location) == SmsResponseDataType.Location)
			{
				// Numbers are formatted with the current culture, so the decimal separator follows
				// the user's locale.
				this.latitudeLinkLabel.Text = smsResponse.Latitude.ToString(CultureInfo.CurrentCulture);
				this.latitudeTableLayoutPanel.Visible = true;

				this.longitudeLinkLabel.Text = smsResponse.Longitude.ToString(CultureInfo.CurrentCulture);
				this.longitudeTableLayoutPanel.Visible = true;

				this.satellitesTextBox.Text = smsResponse.Satellites.ToString(CultureInfo.CurrentCulture);
				this.satellitesTableLayoutPanel.Visible = true;
			}
			else
			{
				// Latitude, longitude and satellites share one flag and are hidden together; their
				// old text stays in the controls but is not visible.
				this.latitudeTableLayoutPanel.Visible = false;
				this.longitudeTableLayoutPanel.Visible = false;
				this.satellitesTableLayoutPanel.Visible = false;
			}

			// The test is true only when every bit of the flag is present; a reply whose type
			// holds Location and Operator shows both of those groups and hides the rest.
			if ((smsResponse.SmsResponseDataType & SmsResponseDataType.Operator) == SmsResponseDataType.Operator)
			{
				this.operatorTextBox.Text = smsResponse.Operator.ToString(CultureInfo.CurrentCulture);
				this.operatorTableLayoutPanel.Visible = true;
			}
			else
			{
				this.operatorTableLayoutPanel.Visible = false;
			}

			if ((smsResponse.SmsResponseDataType & SmsResponseDataType.SignalLevel) == SmsResponseDataType.SignalLevel)
			{
				// The designer sets Maximum to 32 here. A level outside Minimum..Maximum, such as
				// 99 for a signal that cannot be detected, shows as an empty bar.
				this.signalProgressBar.Value = smsResponse.SignalLevel >= this.signalProgressBar.Minimum && smsResponse.SignalLevel <= this.signalProgressBar.Maximum ? smsResponse.SignalLevel : this.signalProgressBar.Minimum;
				// Traced: a level of 20 gives a bar at 20 of 32; a level of 99 fails the range
				// test, so the bar is set to 0 while the row stays visible.
				this.signalTableLayoutPanel.Visible = true;
			}
			else
			{
				this.signalTableLayoutPanel.Visible = false;
			}

			if ((smsResponse.SmsResponseDataType & SmsResponseDataType.Cell) == SmsResponseDataType.Cell)
			{
				this.cellTextBox.Text = smsResponse.Cell;
				this.cellTableLayoutPanel.Visible = true;
			}
			else
			{
				this.cellTableLayoutPanel.Visible = false;
			}

			if ((smsResponse.SmsResponseDataType & SmsResponseDataType.Version) == SmsResponseDataType.Version)
			{
				this.versionTextBox.Text = smsResponse.Version;
				this.versionTableLayoutPanel.Visible = true;
			}
			else
			{
				this.versionTableLayoutPanel.Visible = false;
			}

			if ((smsResponse.SmsResponseDataType & SmsResponseDataType.Profile) == SmsResponseDataType.Profile)
			{
				this.profileTextBox.Text = smsResponse.ActiveProfile.ToString(CultureInfo.CurrentCulture);
				this.profileTableLayoutPanel.Visible = true;
			}
			else
			{
				this.profileTableLayoutPanel.Visible = false;
			}

			if ((smsResponse.SmsResponseDataType & SmsResponseDataType.BatteryLevel) == SmsResponseDataType.BatteryLevel)
			{
				// Battery bar keeps the designer's default range, so BatLevel must lie in that
				// range or this assignment throws and the remaining rows are not updated.
				this.batteryProgressBar.Value = smsResponse.BatLevel;
				// The row is made visible only after the value is accepted, so a throw leaves its
				// earlier visibility unchanged.
				this.batteryTableLayoutPanel.Visible = true;
			}
			else
			{
				this.batteryTableLayoutPanel.Visible = false;
			}

			if ((smsResponse.SmsResponseDataType & SmsResponseDataType.Geofence) == SmsResponseDataType.Geofence)
			{
				this.geofenceTextBox.Text = smsResponse.Geofence;
				this.geofenceTableLayoutPanel.Visible = true;
			}
			else
			{
				this.geofenceTableLayoutPanel.Visible = false;
			}

			if ((smsResponse.SmsResponseDataType & SmsResponseDataType.Live) == SmsResponseDataType.Live)
			{
				this.liveTextBox.Text = smsResponse.Live.ToString(CultureInfo.CurrentCulture);
				this.liveTableLayoutPanel.Visible = true;
			}
			else
			{
				this.liveTableLayoutPanel.Visible = false;
			}
		}

		#endregion


		#region private methods

		/// <summary>
		/// Handle clicks on the latitude and longitude labels.
		/// </summary>
		/// <param name="smsLocation"></param>
		/// <returns></returns>
		private bool showOnMap(ISmsResponse smsLocation)
		{
			// Checked again here because a click can come from a label whose row was visible for
			// an earlier response.
			if ((smsLocation.SmsResponseDataType & SmsResponseDataType.Location) == SmsResponseDataType.Location)
			{
				// What opening the map involves belongs to the reply object; this method only
				// decides whether to ask.
				smsLocation.ShowOnMap();
				// True reports that a map was requested; false means the reply carries no location
				// and nothing was done.
				return true;
			}
			else
				return false;
		}

		#endregion


		#region Eventhandlers

		/// <summary>
		/// The longitude label has been clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void longitudeLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Both labels open the same position, since the response holds latitude and longitude
			// together.
			this.showOnMap(this.smsResponse);
		}


		/// <summary>
		/// The latitude label has been clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void latitudeLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Uses the stored field rather than sender, so the position comes from the reply and
			// not from the label text.
			this.showOnMap(this.smsResponse);
		}


		#endregion


		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Components holds the tooltip, so it is released with the panel.
			if (disposing && (this.components != null))
			{
				// Skipped when disposing is false, since managed components must not be touched
				// from a finalizer.
				this.components.Dispose();
			}
			// Called whether or not disposing is true, so the base control still runs its own
			// cleanup, which with disposing true also disposes the child controls.
			base.Dispose(disposing);
		}


		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmsResponsePanel));
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.idTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.idTextBox = new System.Windows.Forms.TextBox();
			this.imeiTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label2 = new System.Windows.Forms.Label();
			this.imeiTextBox = new System.Windows.Forms.TextBox();
			this.timeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label3 = new System.Windows.Forms.Label();
			this.timeTextBox = new System.Windows.Forms.TextBox();
			this.operatorTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label5 = new System.Windows.Forms.Label();
			this.operatorTextBox = new System.Windows.Forms.TextBox();
			this.cellTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label6 = new System.Windows.Forms.Label();
			this.cellTextBox = new System.Windows.Forms.TextBox();
			this.signalTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label7 = new System.Windows.Forms.Label();
			this.signalProgressBar = new System.Windows.Forms.ProgressBar();
			this.batteryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label8 = new System.Windows.Forms.Label();
			this.batteryProgressBar = new System.Windows.Forms.ProgressBar();
			this.geofenceTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label9 = new System.Windows.Forms.Label();
			this.geofenceTextBox = new System.Windows.Forms.TextBox();
			this.versionTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label10 = new System.Windows.Forms.Label();
			this.versionTextBox = new System.Windows.Forms.TextBox();
			this.profileTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label11 = new System.Windows.Forms.Label();
			this.profileTextBox = new System.Windows.Forms.TextBox();
			this.liveTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label12 = new System.Windows.Forms.Label();
			this.liveTextBox = new System.Windows.Forms.TextBox();
			this.latitudeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label4 = new System.Windows.Forms.Label();
			this.latitudeLinkLabel = new System.Windows.Forms.LinkLabel();
			this.longitudeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label13 = new System.Windows.Forms.Label();
			this.longitudeLinkLabel = new System.Windows.Forms.LinkLabel();
			this.satellitesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.satellitesTextBox = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.flowLayoutPanel.SuspendLayout();
			this.idTableLayoutPanel.SuspendLayout();
			this.imeiTableLayoutPanel.SuspendLayout();
			this.timeTableLayoutPanel.SuspendLayout();
			this.operatorTableLayoutPanel.SuspendLayout();
			this.cellTableLayoutPanel.SuspendLayout();
			this.signalTableLayoutPanel.SuspendLayout();
			this.batteryTableLayoutPanel.SuspendLayout();
			this.geofenceTableLayoutPanel.SuspendLayout();
			this.versionTableLayoutPanel.SuspendLayout();
			this.profileTableLayoutPanel.SuspendLayout();
			this.liveTableLayoutPanel.SuspendLayout();
			this.latitudeTableLayoutPanel.SuspendLayout();
			this.longitudeTableLayoutPanel.SuspendLayout();
			this.satellitesTableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.Controls.Add(this.idTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.imeiTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.timeTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.operatorTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.cellTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.signalTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.batteryTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.geofenceTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.versionTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.profileTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.liveTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.latitudeTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.longitudeTableLayoutPanel);
			this.flowLayoutPanel.Controls.Add(this.satellitesTableLayoutPanel);
			resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			// 
			// idTableLayoutPanel
			// 
			resources.ApplyResources(this.idTableLayoutPanel, "idTableLayoutPanel");
			this.idTableLayoutPanel.Controls.Add(this.label1, 0, 0);
			this.idTableLayoutPanel.Controls.Add(this.idTextBox, 1, 0);
			this.idTableLayoutPanel.Name = "idTableLayoutPanel";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// idTextBox
			// 
			resources.ApplyResources(this.idTextBox, "idTextBox");
			this.idTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.idTextBox.Name = "idTextBox";
			this.idTextBox.ReadOnly = true;
			// 
			// imeiTableLayoutPanel
			// 
			resources.ApplyResources(this.imeiTableLayoutPanel, "imeiTableLayoutPanel");
			this.imeiTableLayoutPanel.Controls.Add(this.label2, 0, 0);
			this.imeiTableLayoutPanel.Controls.Add(this.imeiTextBox, 1, 0);
			this.imeiTableLayoutPanel.Name = "imeiTableLayoutPanel";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// imeiTextBox
			// 
			resources.ApplyResources(this.imeiTextBox, "imeiTextBox");
			this.imeiTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.imeiTextBox.Name = "imeiTextBox";
			this.imeiTextBox.ReadOnly = true;
			// 
			// timeTableLayoutPanel
			// 
			resources.ApplyResources(this.timeTableLayoutPanel, "timeTableLayoutPanel");
			this.timeTableLayoutPanel.Controls.Add(this.label3, 0, 0);
			this.timeTableLayoutPanel.Controls.Add(this.timeTextBox, 1, 0);
			this.timeTableLayoutPanel.Name = "timeTableLayoutPanel";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// timeTextBox
			// 
			resources.ApplyResources(this.timeTextBox, "timeTextBox");
			this.timeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.timeTextBox.Name = "timeTextBox";
			this.timeTextBox.ReadOnly = true;
			// 
			// operatorTableLayoutPanel
			// 
			resources.ApplyResources(this.operatorTableLayoutPanel, "operatorTableLayoutPanel");
			this.operatorTableLayoutPanel.Controls.Add(this.label5, 0, 0);
			this.operatorTableLayoutPanel.Controls.Add(this.operatorTextBox, 1, 0);
			this.operatorTableLayoutPanel.Name = "operatorTableLayoutPanel";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// operatorTextBox
			// 
			resources.ApplyResources(this.operatorTextBox, "operatorTextBox");
			this.operatorTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.operatorTextBox.Name = "operatorTextBox";
			this.operatorTextBox.ReadOnly = true;
			// 
			// cellTableLayoutPanel
			// 
			resources.ApplyResources(this.cellTableLayoutPanel, "cellTableLayoutPanel");
			this.cellTableLayoutPanel.Controls.Add(this.label6, 0, 0);
			this.cellTableLayoutPanel.Controls.Add(this.cellTextBox, 1, 0);
			this.cellTableLayoutPanel.Name = "cellTableLayoutPanel";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// cellTextBox
			// 
			resources.ApplyResources(this.cellTextBox, "cellTextBox");
			this.cellTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.cellTextBox.Name = "cellTextBox";
			this.cellTextBox.ReadOnly = true;
			// 
			// signalTableLayoutPanel
			// 
			resources.ApplyResources(this.signalTableLayoutPanel, "signalTableLayoutPanel");
			this.signalTableLayoutPanel.Controls.Add(this.label7, 0, 0);
			this.signalTableLayoutPanel.Controls.Add(this.signalProgressBar, 1, 0);
			this.signalTableLayoutPanel.Name = "signalTableLayoutPanel";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// signalProgressBar
			// 
			resources.ApplyResources(this.signalProgressBar, "signalProgressBar");
			this.signalProgressBar.Maximum = 32;
			this.signalProgressBar.Name = "signalProgressBar";
			// 
			// batteryTableLayoutPanel
			// 
			resources.ApplyResources(this.batteryTableLayoutPanel, "batteryTableLayoutPanel");
			this.batteryTableLayoutPanel.Controls.Add(this.label8, 0, 0);
			this.batteryTableLayoutPanel.Controls.Add(this.batteryProgressBar, 1, 0);
			this.batteryTableLayoutPanel.Name = "batteryTableLayoutPanel";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// batteryProgressBar
			// 
			resources.ApplyResources(this.batteryProgressBar, "batteryProgressBar");
			this.batteryProgressBar.Name = "batteryProgressBar";
			// 
			// geofenceTableLayoutPanel
			// 
			resources.ApplyResources(this.geofenceTableLayoutPanel, "geofenceTableLayoutPanel");
			this.geofenceTableLayoutPanel.Controls.Add(this.label9, 0, 0);
			this.geofenceTableLayoutPanel.Controls.Add(this.geofenceTextBox, 1, 0);
			this.geofenceTableLayoutPanel.Name = "geofenceTableLayoutPanel";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// geofenceTextBox
			// 
			resources.ApplyResources(this.geofenceTextBox, "geofenceTextBox");
			this.geofenceTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.geofenceTextBox.Name = "geofenceTextBox";
			this.geofenceTextBox.ReadOnly = true;
			// 
			// versionTableLayoutPanel
			// 
			resources.ApplyResources(this.versionTableLayoutPanel, "versionTableLayoutPanel");
			this.versionTableLayoutPanel.Controls.Add(this.label10, 0, 0);
			this.versionTableLayoutPanel.Controls.Add(this.versionTextBox, 1, 0);
			this.versionTableLayoutPanel.Name = "versionTableLayoutPanel";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// versionTextBox
			// 
			resources.ApplyResources(this.versionTextBox, "versionTextBox");
			this.versionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.versionTextBox.Name = "versionTextBox";
			this.versionTextBox.ReadOnly = true;
			// 
			// profileTableLayoutPanel
			// 
			resources.ApplyResources(this.profileTableLayoutPanel, "profileTableLayoutPanel");
			this.profileTableLayoutPanel.Controls.Add(this.label11, 0, 0);
			this.profileTableLayoutPanel.Controls.Add(this.profileTextBox, 1, 0);
			this.profileTableLayoutPanel.Name = "profileTableLayoutPanel";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// profileTextBox
			// 
			resources.ApplyResources(this.profileTextBox, "profileTextBox");
			this.profileTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.profileTextBox.Name = "profileTextBox";
			this.profileTextBox.ReadOnly = true;
			// 
			// liveTableLayoutPanel
			// 
			resources.ApplyResources(this.liveTableLayoutPanel, "liveTableLayoutPanel");
			this.liveTableLayoutPanel.Controls.Add(this.label12, 0, 0);
			this.liveTableLayoutPanel.Controls.Add(this.liveTextBox, 1, 0);
			this.liveTableLayoutPanel.Name = "liveTableLayoutPanel";
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// liveTextBox
			// 
			resources.ApplyResources(this.liveTextBox, "liveTextBox");
			this.liveTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.liveTextBox.Name = "liveTextBox";
			this.liveTextBox.ReadOnly = true;
			// 
			// latitudeTableLayoutPanel
			// 
			resources.ApplyResources(this.latitudeTableLayoutPanel, "latitudeTableLayoutPanel");
			this.latitudeTableLayoutPanel.Controls.Add(this.label4, 0, 0);
			this.latitudeTableLayoutPanel.Controls.Add(this.latitudeLinkLabel, 1, 0);
			this.latitudeTableLayoutPanel.Name = "latitudeTableLayoutPanel";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// latitudeLinkLabel
			// 
			resources.ApplyResources(this.latitudeLinkLabel, "latitudeLinkLabel");
			this.latitudeLinkLabel.Name = "latitudeLinkLabel";
			this.toolTip.SetToolTip(this.latitudeLinkLabel, resources.GetString("latitudeLinkLabel.ToolTip"));
			this.latitudeLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.latitudeLinkLabel_LinkClicked);
			// 
			// longitudeTableLayoutPanel
			// 
			resources.ApplyResources(this.longitudeTableLayoutPanel, "longitudeTableLayoutPanel");
			this.longitudeTableLayoutPanel.Controls.Add(this.label13, 0, 0);
			this.longitudeTableLayoutPanel.Controls.Add(this.longitudeLinkLabel, 1, 0);
			this.longitudeTableLayoutPanel.Name = "longitudeTableLayoutPanel";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// longitudeLinkLabel
			// 
			resources.ApplyResources(this.longitudeLinkLabel, "longitudeLinkLabel");
			this.longitudeLinkLabel.Name = "longitudeLinkLabel";
			this.toolTip.SetToolTip(this.longitudeLinkLabel, resources.GetString("longitudeLinkLabel.ToolTip"));
			this.longitudeLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.longitudeLinkLabel_LinkClicked);
			// 
			// satellitesTableLayoutPanel
			// 
			resources.ApplyResources(this.satellitesTableLayoutPanel, "satellitesTableLayoutPanel");
			this.satellitesTableLayoutPanel.Controls.Add(this.satellitesTextBox, 1, 0);
			this.satellitesTableLayoutPanel.Controls.Add(this.label14, 0, 0);
			this.satellitesTableLayoutPanel.Name = "satellitesTableLayoutPanel";
			// 
			// satellitesTextBox
			// 
			resources.ApplyResources(this.satellitesTextBox, "satellitesTextBox");
			this.satellitesTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.satellitesTextBox.Name = "satellitesTextBox";
			this.satellitesTextBox.ReadOnly = true;
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// SmsResponsePanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanel);
			this.Name = "SmsResponsePanel";
			this.flowLayoutPanel.ResumeLayout(false);
			this.idTableLayoutPanel.ResumeLayout(false);
			this.idTableLayoutPanel.PerformLayout();
			this.imeiTableLayoutPanel.ResumeLayout(false);
			this.imeiTableLayoutPanel.PerformLayout();
			this.timeTableLayoutPanel.ResumeLayout(false);
			this.timeTableLayoutPanel.PerformLayout();
			this.operatorTableLayoutPanel.ResumeLayout(false);
			this.operatorTableLayoutPanel.PerformLayout();
			this.cellTableLayoutPanel.ResumeLayout(false);
			this.cellTableLayoutPanel.PerformLayout();
			this.signalTableLayoutPanel.ResumeLayout(false);
			this.signalTableLayoutPanel.PerformLayout();
			this.batteryTableLayoutPanel.ResumeLayout(false);
			this.batteryTableLayoutPanel.PerformLayout();
			this.geofenceTableLayoutPanel.ResumeLayout(false);
			this.geofenceTableLayoutPanel.PerformLayout();
			this.versionTableLayoutPanel.ResumeLayout(false);
			this.versionTableLayoutPanel.PerformLayout();
			this.profileTableLayoutPanel.ResumeLayout(false);
			this.profileTableLayoutPanel.PerformLayout();
			this.liveTableLayoutPanel.ResumeLayout(false);
			this.liveTableLayoutPanel.PerformLayout();
			this.latitudeTableLayoutPanel.ResumeLayout(false);
			this.latitudeTableLayoutPanel.PerformLayout();
			this.longitudeTableLayoutPanel.ResumeLayout(false);
			this.longitudeTableLayoutPanel.PerformLayout();
			this.satellitesTableLayoutPanel.ResumeLayout(false);
			this.satellitesTableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
