using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel.Design;
using System.Security;
using System.Security.Permissions;
using GH1x00Configurator.GPS;
using GH1x00Configurator.GSM;
using GH1x00Configurator.Common;

namespace GH1x00Configurator.GUI
{
	/// <summary>
	/// Represents a frame that shows popup alarms and other notifications
	/// </summary>
	public partial class PopupForm : Form
	{
		#region -- Private Fields --

		/// <summary>
		/// Queue of pending responses; every panel binds to it, so moving its position changes what
		/// is shown.
		/// </summary>
		private BindingSource  _bindingSource = new BindingSource();

		/// <summary>
		/// Only types listed here are queued by AddResponse, so the lookup in CurrentChanged always
		/// finds a key.
		/// </summary>
		private Dictionary<SmsResponseType, IPopupPanel> _responseTypeToPanelMapping = new Dictionary<SmsResponseType, IPopupPanel>();

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="PopupForm"/> class.
		/// </summary>
		public PopupForm()
		{
			InitializeComponent();

			//--- Create Binding source
			this._bindingSource.DataSource = new List<ISmsResponse>();
			this._bindingSource.CurrentChanged += new EventHandler(this._bindingSource_CurrentChanged);
			this._bindingSource.ListChanged += new ListChangedEventHandler(this._bindingSource_ListChanged);
			//--- Add response type to panel mapping
			this._responseTypeToPanelMapping.Add(	SmsResponseType.Alarm, 			new AlarmPopupPanel()		);

			//--- Set BindingSource to all panels
			foreach(IPopupPanel panel in this._responseTypeToPanelMapping.Values)
			{
				// All panels share one binding source, so a panel's fields follow whichever item
				// is current.
				panel.SetBindingSource(this._bindingSource);
			}
		}

		#region -- Public Methods --

		/// <summary>
		/// Adds the response.
		/// </summary>
		/// <param name="smsResponse">The SMS response.</param>
		public bool AddResponse(ISmsResponse smsResponse)
		{
			if(smsResponse == null) throw new ArgumentNullException("smsResponse");

			//--- If we recognize message type
			if(this._responseTypeToPanelMapping.ContainsKey(smsResponse.SmsResponseType))
			{
				//--- We'll let update controls result from binding source adding
				this._bindingSource.Add(smsResponse);
				// Mono's BindingSource raises no CurrentChanged when the first item arrives.
				if(this._bindingSource.Count == 1) this._bindingSource.ResetBindings(false);
				// Returns false for unmapped types so the caller can handle them some other way.
				return true;
			}

			return false;
		}

		#endregion

		#region -- Private Methods --

		/// <summary>
		/// Shows one-based position over count, e.g. third of five gives "3 / 5"; an empty queue
		/// shows "0 / 0".
		/// </summary>
		private const string POSITION_FORMAT = "{0} / {1}";

		//--- Updates buttons on form
		private void UpdateControls()
		{
			//--- If there's at most one item in collection
			if(this._bindingSource.Count <= 1)
			{
				//--- Disable navigation buttons
				this.firstLinkLabel.Enabled = false;
				this.lastLinkLabel.Enabled = false;
				this.prevLinkLabel.Enabled = false;
				this.nextLinkLabel.Enabled = false;
				// With one item left, neither mark button works, so the last response leaves the
				// queue only when the form is hidden.
				this.markReadLinkLabel.Enabled = false;
				this.markAllButThisLinkLabel.Enabled = false;
			}
			else
			{
				//--- Enable general buttons
				this.markReadLinkLabel.Enabled = true;
				this.markAllButThisLinkLabel.Enabled = true;

				//--- If position is on the first element
				if(this._bindingSource.Position == 0)
				{
					//--- Disable prev buttons
					this.firstLinkLabel.Enabled = false;
					this.prevLinkLabel.Enabled = false;
				}
				else
				{
					//--- Enable prev buttons
					this.firstLinkLabel.Enabled = true;
					this.prevLinkLabel.Enabled = true;
				}

				//--- If position is on the last element
				if(this._bindingSource.Position + 1 == this._bindingSource.Count)
				{
					//--- Disable next buttons
					this.lastLinkLabel.Enabled = false;
					this.nextLinkLabel.Enabled = false;
				}
				else
				{
					//--- Enable next buttons
					this.lastLinkLabel.Enabled = true;
					this.nextLinkLabel.Enabled = true;
				}
			}

			//--- Update Position label
			this.positionLabel.Text = String.Format(	
				CultureInfo.InvariantCulture,
				PopupForm.POSITION_FORMAT,
				this._bindingSource.Position == -1 ? 0 : (this._bindingSource.Position + 1),
				this._bindingSource.Count	);
		}

		#endregion

		#region -- Binding Source Event Handlers --

		//--- For updating buttons when list changed
		private void _bindingSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			// Only adds and deletes refresh the buttons; the reset raised by Clear on hide does
			// not.
			if((e.ListChangedType == ListChangedType.ItemAdded) || (e.ListChangedType == ListChangedType.ItemDeleted))
			{
				this.UpdateControls();
			}
		}

		//--- Change visible panel when current item changed
		private void _bindingSource_CurrentChanged(object sender, EventArgs e)
		{
			//--- If there is something to show
			if(this._bindingSource.Position == -1) return;
			if(this._bindingSource.Current == null) return;

			//--- Get SmsResponse corresponded to current item
			ISmsResponse smsResponse = (ISmsResponse)this._bindingSource.Current;

			//--- Get panel by response type
			IPopupPanel popupPanel = this._responseTypeToPanelMapping[smsResponse.SmsResponseType];

			//--- If we got module
			if(popupPanel == null) return;

			//--- Show panel
			Type type = null;
			if(this.panel.Controls.Count > 0)
			{
				type = this.panel.Controls[0].GetType();
			}

			//--- If we have different panel, refresh it
			if(type == null || (type != null && !type.IsInstanceOfType(popupPanel)))
			{
				// The control is swapped only when the response type changes; same-type items
				// reuse the docked control and refresh through the binding.
				this.panel.Controls.Clear();
				this.panel.Controls.Add(popupPanel.Control);
				popupPanel.Control.Dock = DockStyle.Fill;
			}

			//--- Update buttons
			this.UpdateControls();

			//--- Highlight selected message in SMS list
			try
			{
				// Highlighting in the inbox is best effort; any failure is ignored so paging still
				// works.
				GH1x00Configurator.GUI.MainForm.Default.SmsInbox.SelectMessage(((ISmsResponse)this._bindingSource.Current).Message);
			}
			catch{}
		}

		#endregion

		#region -- GUI Event Handlers --

		private void closeButton_Click(object sender, EventArgs e)
		{
			// Hidden rather than closed so the queue and panels survive between alarms.
			this.Hide();
		}

		private void prevLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			//--- Show previous response
			this._bindingSource.MovePrevious();
		}

		private void nextLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			//--- Show next response
			this._bindingSource.MoveNext();
		}

		private void firstLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			//--- Go back to the first response
			this._bindingSource.MoveFirst();
		}

		private void lastLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			//--- Go to the last response
			this._bindingSource.MoveLast();
		}

		private void markReadLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Removing the current item makes a neighbour current, which raises CurrentChanged and
			// ItemDeleted and refreshes the panel and buttons.
			this._bindingSource.RemoveCurrent();
		}

		private void markAllButThisLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Removes every response except the current one.
			object keep = this._bindingSource.Current;
			for(int i = this._bindingSource.Count - 1; i >= 0; i--)
			{
				if(!Object.ReferenceEquals(this._bindingSource[i], keep))
					this._bindingSource.RemoveAt(i);
			}
		}

		private void PopupForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			//--- Don't close windows, hide
			if(e.CloseReason == CloseReason.UserClosing)
			{
				this.Hide();
				// Only a user close is turned into a hide; closes for other reasons, such as
				// application exit, go through.
				e.Cancel = true;
			}
		}

		private void showSmsListLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			//--- If form is minimized
			if(MainForm.Default.IsMinimizedToTray)
			{
				// The main window must be visible before the inbox is shown and selected.
				MainForm.Default.RestoreFromTray();
			}
			else if(MainForm.Default.WindowState == FormWindowState.Minimized)
			{
				MainForm.Default.Restore();
			}
			
			//--- If there is something to show
			if(this._bindingSource.Position == -1) return;
			if(this._bindingSource.Current == null) return;

			MainForm.Default.ShowSms("SMS.Inbox");

			//--- Highlight selected message in SMS list
			MainForm.Default.SmsInbox.SelectMessage(((ISmsResponse)this._bindingSource.Current).Message);

			//--- Clear info text
			MainForm.Default.SetInfoToolStrip(String.Empty);
		}

		#endregion

		/// <summary>
		/// Showing jumps to the newest response; hiding clears the queue, so hidden responses are
		/// dropped.
		/// </summary>
		private void PopupForm_VisibleChanged(object sender, EventArgs e)
		{
			//--- If we are visible now
			if(this.Visible)
			{
				//--- Go to the last response
				this._bindingSource.MoveLast();

				// Null when the docked control is not itself an IPopupPanel, and then no refresh
				// is done.
				IPopupPanel popupPanel = (this.panel.Controls.Count == 0) ?
					null : 
					this.panel.Controls[0] as IPopupPanel;

				if(popupPanel != null)
				{
					popupPanel.RefreshData();
				}
			}
			else
			{
				//--- Clear lists
				this._bindingSource.Clear();
			}
		}
	}
}
