/*
 * Lists every profile from Profiles.Instance in a single-select details view. Each row's Tag holds
 * its Profile, and action buttons sit in a column on the right. Changes go through ProfileForm or
 * ConfigManager. Afterwards FillList rebuilds every row from Profiles.Instance and reselects a
 * given profile, so rows are never patched in place. Edit and Delete follow the selection, and a
 * double-click edits the selected row.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH1x00Configurator.Common.DB;
using GH1x00Configurator.Properties;
using Jalterex.Windows.Forms;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// Lists the profiles to create, edit (rename) and delete them.
    /// </summary>
    public class ManageProfilesForm : Form
    {
        private ListView profilesListView;
        private Button editButton;
        private Button deleteButton;

        public ManageProfilesForm()
        {
            Text = "Profiles";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // This chained assignment sets all three properties to false.
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(500, 300);

            profilesListView = new ListView();
            profilesListView.View = View.Details;
            profilesListView.FullRowSelect = true;
            profilesListView.MultiSelect = false;
            profilesListView.HideSelection = false;
            profilesListView.Columns.Add("Name", 140);
            profilesListView.Columns.Add("IMEI", 130);
            profilesListView.Columns.Add("Phone number", 100);
            profilesListView.SetBounds(12, 12, 390, 276);
            profilesListView.SelectedIndexChanged += delegate { EnableButtons(); };
            // Double-click shares the Edit handler, which does nothing when no row is selected.
            profilesListView.DoubleClick += new EventHandler(editButton_Click);

            Button createButton = AddButton(Resources.Create, 12);
            createButton.Click += new EventHandler(createButton_Click);
            editButton = AddButton("Edit...", 43);
            editButton.Click += new EventHandler(editButton_Click);
            deleteButton = AddButton("Delete", 74);
            deleteButton.Click += new EventHandler(deleteButton_Click);
            // Close sits at the bottom of the button column and is the cancel button, so Esc
            // closes the dialog with DialogResult.Cancel.
            Button closeButton = AddButton("Close", 263);
            closeButton.DialogResult = DialogResult.Cancel;
            CancelButton = closeButton;

            Controls.Add(profilesListView);
            // The list starts with no selection, so Edit and Delete start disabled.
            FillList(null);
        }

        /// <summary>
        /// Places a 75×25 button at x 413, just right of the list, at the given top. It adds the
        /// button to the form and returns it so the caller can wire Click.
        /// </summary>
        private Button AddButton(string text, int top)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(413, top, 75, 25);
            Controls.Add(button);
            return button;
        }

        private Profile SelectedProfile
        {
            // MultiSelect is off, so at most one row is selected. This returns null when none is.
            get { return profilesListView.SelectedItems.Count > 0 ? (Profile)profilesListView.SelectedItems[0].Tag : null; }
        }

        private void FillList(Profile selected)
        {
            profilesListView.Items.Clear();
            foreach (Profile profile in Profiles.Instance)
            {
                ListViewItem item = new ListViewItem(new string[] { profile.Name, profile.Imei, profile.Phone });
                item.Tag = profile;
                profilesListView.Items.Add(item);
                // The rows are new items after Clear, so the old selection is restored by matching
                // each profile against the one passed in, using Equals.
                item.Selected = profile.Equals(selected);
            }
            // The rebuild changes the selection, so the buttons are re-evaluated.
            EnableButtons();
        }

        private void EnableButtons()
        {
            editButton.Enabled = deleteButton.Enabled = SelectedProfile != null;
        }

        private void createButton_Click(object sender, EventArgs e)
        {
            // An empty IMEI and a null version open ProfileForm in create mode with an editable
            // IMEI and version "0.0". SelectedProfile is evaluated before FillList clears the
            // rows, so Cancel keeps the current selection.
            using (ProfileForm form = new ProfileForm(String.Empty, null))
            {
                // A new profile is the last in the list.
                FillList(form.ShowDialog(this) == DialogResult.OK ? Profiles.Instance.Last() : SelectedProfile);
            }
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            Profile profile = SelectedProfile;
            if (profile != null)
            {
                using (ProfileForm form = new ProfileForm(profile))
                {
                    // The result is ignored: the list is rebuilt either way, so edited fields show
                    // and the same profile stays selected.
                    form.ShowDialog(this);
                }
                FillList(profile);
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            Profile profile = SelectedProfile;
            // The profile is removed only after the user answers Yes to a confirmation that names
            // it.
            if (profile != null && RtlAwareMessageBox.Show(this, String.Format(Resources.ConfirmDeleteProfile, profile.Name),
                Resources.MessageBoxTitleConfirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ConfigManager.Instance.RemoveProfile(profile);
                // After the removal nothing is selected, so Edit and Delete turn off.
                FillList(null);
            }
        }
    }
}
