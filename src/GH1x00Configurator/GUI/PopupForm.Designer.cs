namespace GH1x00Configurator.GUI
{
	partial class PopupForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupForm));
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.panel = new System.Windows.Forms.Panel();
			this.positionLabel = new System.Windows.Forms.Label();
			this.nextLinkLabel = new System.Windows.Forms.LinkLabel();
			this.markReadLinkLabel = new System.Windows.Forms.LinkLabel();
			this.markAllButThisLinkLabel = new System.Windows.Forms.LinkLabel();
			this.showSmsListLinkLabel = new System.Windows.Forms.LinkLabel();
			this.prevLinkLabel = new System.Windows.Forms.LinkLabel();
			this.firstLinkLabel = new System.Windows.Forms.LinkLabel();
			this.lastLinkLabel = new System.Windows.Forms.LinkLabel();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.panel, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.positionLabel, 2, 1);
			this.tableLayoutPanel.Controls.Add(this.nextLinkLabel, 3, 1);
			this.tableLayoutPanel.Controls.Add(this.markReadLinkLabel, 5, 1);
			this.tableLayoutPanel.Controls.Add(this.markAllButThisLinkLabel, 6, 1);
			this.tableLayoutPanel.Controls.Add(this.showSmsListLinkLabel, 7, 1);
			this.tableLayoutPanel.Controls.Add(this.prevLinkLabel, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.firstLinkLabel, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.lastLinkLabel, 4, 1);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// panel
			// 
			this.tableLayoutPanel.SetColumnSpan(this.panel, 8);
			resources.ApplyResources(this.panel, "panel");
			this.panel.Name = "panel";
			// 
			// positionLabel
			// 
			resources.ApplyResources(this.positionLabel, "positionLabel");
			this.positionLabel.Name = "positionLabel";
			// 
			// nextLinkLabel
			// 
			resources.ApplyResources(this.nextLinkLabel, "nextLinkLabel");
			this.nextLinkLabel.Name = "nextLinkLabel";
			this.nextLinkLabel.TabStop = true;
			this.nextLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.nextLinkLabel_LinkClicked);
			// 
			// markReadLinkLabel
			// 
			resources.ApplyResources(this.markReadLinkLabel, "markReadLinkLabel");
			this.markReadLinkLabel.Name = "markReadLinkLabel";
			this.markReadLinkLabel.TabStop = true;
			this.markReadLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.markReadLinkLabel_LinkClicked);
			// 
			// markAllButThisLinkLabel
			// 
			resources.ApplyResources(this.markAllButThisLinkLabel, "markAllButThisLinkLabel");
			this.markAllButThisLinkLabel.Name = "markAllButThisLinkLabel";
			this.markAllButThisLinkLabel.TabStop = true;
			this.markAllButThisLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.markAllButThisLinkLabel_LinkClicked);
			// 
			// showSmsListLinkLabel
			// 
			resources.ApplyResources(this.showSmsListLinkLabel, "showSmsListLinkLabel");
			this.showSmsListLinkLabel.Name = "showSmsListLinkLabel";
			this.showSmsListLinkLabel.TabStop = true;
			this.showSmsListLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.showSmsListLinkLabel_LinkClicked);
			// 
			// prevLinkLabel
			// 
			resources.ApplyResources(this.prevLinkLabel, "prevLinkLabel");
			this.prevLinkLabel.Name = "prevLinkLabel";
			this.prevLinkLabel.TabStop = true;
			this.prevLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.prevLinkLabel_LinkClicked);
			// 
			// firstLinkLabel
			// 
			resources.ApplyResources(this.firstLinkLabel, "firstLinkLabel");
			this.firstLinkLabel.Name = "firstLinkLabel";
			this.firstLinkLabel.TabStop = true;
			this.firstLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.firstLinkLabel_LinkClicked);
			// 
			// lastLinkLabel
			// 
			resources.ApplyResources(this.lastLinkLabel, "lastLinkLabel");
			this.lastLinkLabel.Name = "lastLinkLabel";
			this.lastLinkLabel.TabStop = true;
			this.lastLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lastLinkLabel_LinkClicked);
			// 
			// PopupForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::GH1x00Configurator.Properties.Settings.Default, "PopupFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Location = global::GH1x00Configurator.Properties.Settings.Default.PopupFormLocation;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PopupForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.VisibleChanged += new System.EventHandler(this.PopupForm_VisibleChanged);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PopupForm_FormClosing);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Label positionLabel;
		private System.Windows.Forms.LinkLabel prevLinkLabel;
		private System.Windows.Forms.LinkLabel nextLinkLabel;
		private System.Windows.Forms.LinkLabel markReadLinkLabel;
		private System.Windows.Forms.LinkLabel markAllButThisLinkLabel;
		private System.Windows.Forms.LinkLabel showSmsListLinkLabel;
		private System.Windows.Forms.LinkLabel firstLinkLabel;
		private System.Windows.Forms.LinkLabel lastLinkLabel;
	}
}
