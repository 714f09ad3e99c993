/*
 * Builds a grid of caption and text box pairs in code, one row per profile field. The firmware
 * version row is always read-only. The constructor used sets the mode: an existing Profile is kept
 * in profile and saved with ChangeProfile, while create mode leaves it null and saves with
 * CreateProfile. OK sets DialogResult only after every check passes, so a rejected entry keeps the
 * dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Properties;
using Jalterex.Windows.Forms;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Edits a profile, or creates one (for a newly connected tracker, whose IMEI is then fixed).
    /// OK saves through ConfigManager once the name is given and neither the name nor the IMEI
    /// belongs to another profile.
    /// </summary>
    public class ProfileForm : Form
    {
        /// <summary>
        /// This is null in create mode. The duplicate checks compare against it, so an edited
        /// profile may keep its own name and IMEI.
        /// </summary>
        private readonly Profile profile;
        private TextBox nameTextBox;
        private TextBox imeiTextBox;
        private TextBox phoneTextBox;
        private TextBox versionTextBox;
        private TextBox briefsTextBox;

        /// <summary>
        /// Edits the profile.
        /// </summary>
        public ProfileForm(Profile profile)
        {
            this.profile = profile;
            InitializeComponent();
            Text = Resources.EditProfile;
            nameTextBox.Text = profile.Name;
            imeiTextBox.Text = profile.Imei;
            phoneTextBox.Text = profile.Phone;
            versionTextBox.Text = profile.Version;
            // The emergency briefs come from the profile's AlarmEventHandlingInfo; the other
            // fields map straight across.
            briefsTextBox.Text = profile.AlarmEventHandlingInfo.EmergencyBriefs;
        }

        /// <summary>
        /// Creates a profile for the tracker with this IMEI and firmware version; an empty IMEI may
        /// be typed in, a null version is stored as 0.0.
        /// </summary>
        public ProfileForm(string imei, Version version)
        {
            InitializeComponent();
            Text = Resources.CreateNewProfile;
            imeiTextBox.Text = imei;
            // A known IMEI is locked, while a null or empty one can be typed.
            imeiTextBox.ReadOnly = !String.IsNullOrEmpty(imei);
            // Version.ToString gives, for example, "1.2" for new Version(1, 2).
            versionTextBox.Text = version != null ? version.ToString() : "0.0";
        }

        private void InitializeComponent()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 232);

            nameTextBox = AddRow("Name:", 12);
            imeiTextBox = AddRow("IMEI:", 40);
            phoneTextBox = AddRow("Phone number:", 68);
            versionTextBox = AddRow("Firmware version:", 96);
            versionTextBox.ReadOnly = true;
            briefsTextBox = AddRow("Emergency briefs:", 124);
            briefsTextBox.Multiline = true;
            briefsTextBox.Height = 60;

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.SetBounds(252, 197, 75, 25);
            okButton.Click += new EventHandler(okButton_Click);

            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(333, 197, 75, 25);

            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The caption goes at x 12, 110 wide, and 3 px lower than the box so its text lines up.
        /// The box goes at x 128, 280 wide. Callers space the rows 28 px apart.
        /// </summary>
        private TextBox AddRow(string caption, int top)
        {
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(12, top + 3, 110, 20);
            TextBox textBox = new TextBox();
            textBox.SetBounds(128, top, 280, 22);
            Controls.Add(label);
            Controls.Add(textBox);
            return textBox;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string name = nameTextBox.Text.Trim();
            string imei = imeiTextBox.Text.Trim();
            Profile sameName = Profiles.Instance.FindByName(name);
            Profile sameImei = Profiles.Instance.FindByImei(imei);
            string error = null;
            // Only the first failing check is reported, in order: empty name, then a name used by
            // another profile, then an IMEI used by another profile.
            if (name.Length == 0)
            {
                error = Resources.NameIsEmptyError;
            }
            else if (sameName != null && !sameName.Equals(profile))
            {
                error = Resources.ProfileSameNameError;
            }
            else if (sameImei != null && !sameImei.Equals(profile))
            {
                error = Resources.ProfileErrorSameImei;
            }
            if (error != null)
            {
                RtlAwareMessageBox.Show(this, error, Resources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (profile == null)
            {
                // Name and IMEI are saved trimmed; phone, version and briefs are saved as typed.
                ConfigManager.Instance.CreateProfile(name, imei, versionTextBox.Text, phoneTextBox.Text, briefsTextBox.Text);
            }
            else
            {
                // ChangeProfile takes the IMEI and version before the name, unlike CreateProfile.
                ConfigManager.Instance.ChangeProfile(profile, imei, versionTextBox.Text, name, phoneTextBox.Text, briefsTextBox.Text);
            }
            // This is reached only after saving, and setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
