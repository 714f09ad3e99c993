/*
 * Names a track log and picks its profile from a ProfileComboBox bound to a ProfileBindingSource.
 * Each item shows its Name and uses its ProfileId as the value. Callers set LogName, ProfileId and
 * AllowChangeProfile before showing the form, and read LogName and ProfileId after OK. A ProfileId
 * set early is cached in _profileId until OnLoad applies it to the bound list. From then on,
 * ProfileId reads the live selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GH1x00Configurator.Common.GUI;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Asks for the name and the profile of a track log to be stored. OK needs a name.
    /// </summary>
    public class LogsNewForm : Form
    {
        /// <summary>
        /// The name box refuses input beyond 50 characters.
        /// </summary>
        private const int MAX_NAME_LENGTH = 50;

        private readonly TextBox _nameTextBox;
        private readonly ProfileComboBox _profileComboBox;
        private readonly Button _okButton;
        /// <summary>
        /// Holds -1 until a caller sets an id or a selection is read. It is returned as-is while
        /// the combo box has no selected value.
        /// </summary>
        private int _profileId = -1;

        public LogsNewForm()
        {
            Label nameLabel = new Label();
            nameLabel.Text = "Name:";
            nameLabel.Location = new Point(12, 15);
            nameLabel.AutoSize = true;

            _nameTextBox = new TextBox();
            _nameTextBox.Name = "nameTextBox";
            _nameTextBox.MaxLength = MAX_NAME_LENGTH;
            _nameTextBox.Location = new Point(80, 12);
            _nameTextBox.Width = 260;
            // The trimmed length is used, so a name of only spaces keeps OK disabled: "  " gives
            // 0, while " a " gives 1. Setting LogName fires this too.
            _nameTextBox.TextChanged += delegate { _okButton.Enabled = _nameTextBox.Text.Trim().Length > 0; };

            Label profileLabel = new Label();
            profileLabel.Text = "Profile:";
            profileLabel.Location = new Point(12, 45);
            profileLabel.AutoSize = true;

            _profileComboBox = new ProfileComboBox();
            _profileComboBox.Name = "profileComboBox";
            _profileComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            _profileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _profileComboBox.Location = new Point(80, 42);
            _profileComboBox.Width = 260;
            _profileComboBox.DisplayMember = "Name";
            _profileComboBox.ValueMember = "ProfileId";
            _profileComboBox.DataSource = new ProfileBindingSource();

            _okButton = new Button();
            _okButton.Name = "okButton";
            _okButton.Text = "OK";
            _okButton.DialogResult = DialogResult.OK;
            // OK starts disabled because the name box starts empty.
            _okButton.Enabled = false;
            _okButton.Location = new Point(184, 80);

            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(265, 80);

            Text = "Save track log";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(352, 115);
            AcceptButton = _okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { nameLabel, _nameTextBox, profileLabel, _profileComboBox, _okButton, cancelButton });
        }

        /// <summary>
        /// Whether the user may choose another profile.
        /// </summary>
        public bool AllowChangeProfile
        {
            set { _profileComboBox.Enabled = value; }
        }

        public int ProfileId
        {
            get
            {
                // Reading a selected value refreshes the cache, so once bound this returns the
                // user's current choice. Convert.ToInt32 unboxes the value.
                if (_profileComboBox.SelectedValue != null)
                    _profileId = Convert.ToInt32(_profileComboBox.SelectedValue);
                return _profileId;
            }
            set
            {
                _profileId = value;
                // Before the handle exists, only the cache is updated, and OnLoad selects it
                // later.
                if (IsHandleCreated)
                    _profileComboBox.SelectedValue = value;
            }
        }

        public string LogName
        {
            // The returned name is trimmed, like the OK check: " Trip 1 " becomes "Trip 1".
            get { return _nameTextBox.Text.Trim(); }
            set { _nameTextBox.Text = value; }
        }

        /// <summary>
        /// The combo box can select a value only once it is bound, so the profile given before the
        /// form is shown is selected here.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _profileComboBox.SelectedValue = _profileId;
        }
    }
}
