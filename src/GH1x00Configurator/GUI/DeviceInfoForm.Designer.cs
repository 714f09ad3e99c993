namespace GH1x00Configurator.GUI
{
    partial class DeviceInfoForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceInfoForm));
            this.mainGroupBox = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.batteryStatusTextBox = new System.Windows.Forms.TextBox();
            this.versionTextBox = new System.Windows.Forms.TextBox();
            this.imeiTextBox = new System.Windows.Forms.TextBox();
            this.profileTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.mainBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.mainProgressBar = new System.Windows.Forms.ProgressBar();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.batteryChargeBar = new ProgressBarEx();
            this.mainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainGroupBox
            // 
            this.mainGroupBox.Controls.Add(this.batteryChargeBar);
            this.mainGroupBox.Controls.Add(this.label5);
            this.mainGroupBox.Controls.Add(this.batteryStatusTextBox);
            this.mainGroupBox.Controls.Add(this.versionTextBox);
            this.mainGroupBox.Controls.Add(this.imeiTextBox);
            this.mainGroupBox.Controls.Add(this.profileTextBox);
            this.mainGroupBox.Controls.Add(this.label1);
            this.mainGroupBox.Controls.Add(this.label2);
            this.mainGroupBox.Controls.Add(this.label4);
            this.mainGroupBox.Controls.Add(this.label3);
            resources.ApplyResources(this.mainGroupBox, "mainGroupBox");
            this.mainGroupBox.Name = "mainGroupBox";
            this.mainGroupBox.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // batteryStatusTextBox
            // 
            resources.ApplyResources(this.batteryStatusTextBox, "batteryStatusTextBox");
            this.batteryStatusTextBox.Name = "batteryStatusTextBox";
            this.batteryStatusTextBox.ReadOnly = true;
            // 
            // versionTextBox
            // 
            resources.ApplyResources(this.versionTextBox, "versionTextBox");
            this.versionTextBox.Name = "versionTextBox";
            this.versionTextBox.ReadOnly = true;
            // 
            // imeiTextBox
            // 
            resources.ApplyResources(this.imeiTextBox, "imeiTextBox");
            this.imeiTextBox.Name = "imeiTextBox";
            this.imeiTextBox.ReadOnly = true;
            // 
            // profileTextBox
            // 
            resources.ApplyResources(this.profileTextBox, "profileTextBox");
            this.profileTextBox.Name = "profileTextBox";
            this.profileTextBox.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // mainProgressBar
            // 
            resources.ApplyResources(this.mainProgressBar, "mainProgressBar");
            this.mainProgressBar.Name = "mainProgressBar";
            this.mainProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // buttonRefresh
            // 
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // batteryChargeBar
            // 
            resources.ApplyResources(this.batteryChargeBar, "batteryChargeBar");
            this.batteryChargeBar.Name = "batteryChargeBar";
            this.batteryChargeBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // DeviceInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CausesValidation = false;
            this.ControlBox = false;
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.mainProgressBar);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.mainGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.DeviceInfoForm_Shown);
            this.mainGroupBox.ResumeLayout(false);
            this.mainGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox mainGroupBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox profileTextBox;
        private System.Windows.Forms.TextBox batteryStatusTextBox;
        private System.Windows.Forms.TextBox versionTextBox;
        private System.Windows.Forms.TextBox imeiTextBox;
        private System.ComponentModel.BackgroundWorker mainBackgroundWorker;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ProgressBar mainProgressBar;
        private ProgressBarEx batteryChargeBar;
        private System.Windows.Forms.Button buttonRefresh;
    }
}
