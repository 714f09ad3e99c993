namespace GH1x00Configurator.GUI
{
    partial class GeofenceStartPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeofenceStartPanel));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.enableGeofencingLinkLabel = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AccessibleDescription = null;
            this.tableLayoutPanel.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.BackgroundImage = null;
            this.tableLayoutPanel.Controls.Add(this.enableGeofencingLinkLabel, 0, 0);
            this.tableLayoutPanel.Font = null;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // enableGeofencingLinkLabel
            // 
            this.enableGeofencingLinkLabel.AccessibleDescription = null;
            this.enableGeofencingLinkLabel.AccessibleName = null;
            resources.ApplyResources(this.enableGeofencingLinkLabel, "enableGeofencingLinkLabel");
            this.enableGeofencingLinkLabel.Font = null;
            this.enableGeofencingLinkLabel.Name = "enableGeofencingLinkLabel";
            this.enableGeofencingLinkLabel.TabStop = true;
            this.enableGeofencingLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.enableGeofencingLinkLabel_LinkClicked);
            // 
            // GeofenceStartPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = null;
            this.Name = "GeofenceStartPanel";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.LinkLabel enableGeofencingLinkLabel;
    }
}
