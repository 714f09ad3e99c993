using System;
using System.Windows.Forms;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.Mapping.GUI
{
    /// <summary>
    /// The strip above the map: a date range with a Show button for the current profile's stored
    /// tracks, and a check box that shows or hides the geofence zones of the active configuration.
    /// The check box is stored in MapConfig.ShowGeoFenceZones.
    /// </summary>
    public class MapControlPanel : UserControl
    {
        private const string DateTimeFormat = "yyyy-MM-dd HH:mm";

        private readonly DateTimePicker fromDateTimePicker = new DateTimePicker();
        private readonly DateTimePicker toDateTimePicker = new DateTimePicker();
        private readonly Button showButton = new Button();
        private readonly CheckBox showGeoFencesCheckBox = new CheckBox();

        public MapControlPanel()
        {
            FlowLayoutPanel flowLayoutPanel = new FlowLayoutPanel();
            flowLayoutPanel.Dock = DockStyle.Fill;
            flowLayoutPanel.WrapContents = false;

            foreach (DateTimePicker picker in new DateTimePicker[] { fromDateTimePicker, toDateTimePicker })
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = DateTimeFormat;
                picker.Width = 140;
            }
            // The range starts as today, from midnight to the last minute of the day.
            fromDateTimePicker.Value = DateTime.Today;
            toDateTimePicker.Value = DateTime.Today.AddDays(1).AddMinutes(-1);

            showButton.Text = "Show";
            showButton.AutoSize = true;
            showButton.Click += new EventHandler(showButton_Click);

            showGeoFencesCheckBox.Text = "Show geofence zones";
            showGeoFencesCheckBox.AutoSize = true;
            showGeoFencesCheckBox.Checked = MapConfig.Default.ShowGeoFenceZones;
            showGeoFencesCheckBox.CheckedChanged += new EventHandler(showGeoFencesCheckBox_CheckedChanged);

            flowLayoutPanel.Controls.Add(NewLabel(Resources.TrackLog_From));
            flowLayoutPanel.Controls.Add(fromDateTimePicker);
            flowLayoutPanel.Controls.Add(NewLabel(Resources.TrackLog_To));
            flowLayoutPanel.Controls.Add(toDateTimePicker);
            flowLayoutPanel.Controls.Add(showButton);
            flowLayoutPanel.Controls.Add(showGeoFencesCheckBox);
            Controls.Add(flowLayoutPanel);
            Height = 32;
        }

        /// <summary>
        /// Raised by the Show button with the picked range.
        /// </summary>
        public event ShowMapHandler ShowMap;

        /// <summary>
        /// Raised when the "show geofence zones" box changes, after the setting is stored.
        /// </summary>
        public event EnabledChangedHandler ShowGeoFencesChanged;

        public bool ShowButtonEnabled
        {
            get { return showButton.Enabled; }
            set { showButton.Enabled = value; }
        }

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            return label;
        }

        private void showButton_Click(object sender, EventArgs e)
        {
            if (ShowMap != null)
            {
                ShowMap(this, new ShowMapEventArgs(fromDateTimePicker.Value, toDateTimePicker.Value));
            }
        }

        private void showGeoFencesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            MapConfig.Default.ShowGeoFenceZones = showGeoFencesCheckBox.Checked;
            if (ShowGeoFencesChanged != null)
            {
                ShowGeoFencesChanged(this, new EnabledChangedEventArgs(showGeoFencesCheckBox.Checked));
            }
        }
    }
}
