/*
 * A single tool window is shared through the static Default property and rebuilt only when missing
 * or disposed. A 2×3 TableLayoutPanel holds the labels, the boxes and the Show button, and Enter
 * triggers Show. Show validates both boxes with TryReadCoordinate, each marking its own box
 * through the ErrorProvider. It adds the pin only when both boxes pass and MapPanel.Default
 * reports a map. Because a user close is turned into Hide, the instance and the typed values
 * survive between uses.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using GH1x00Configurator.Mapping;
using GH1x00Configurator.Mapping.GUI;
using GH1x00Configurator.Properties;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// The "show location on map" tool window: the user types a latitude and a longitude in
    /// degrees, and Show puts a selected pushpin there on the active map and centres the map on it.
    /// Closing only hides the window, so Default is reused.
    /// </summary>
    public class ShowLocation : Form
    {
        /// <summary>
        /// This backs Default and holds the one window across the application.
        /// </summary>
        private static ShowLocation defaultForm;

        private readonly TextBox latitudeTextBox = new TextBox();
        private readonly TextBox longitudeTextBox = new TextBox();
        private readonly Button showButton = new Button();
        private readonly ErrorProvider errorProvider = new ErrorProvider();

        public ShowLocation()
        {
            TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.RowCount = 3;
            tableLayoutPanel.Controls.Add(NewLabel("Latitude:"), 0, 0);
            tableLayoutPanel.Controls.Add(latitudeTextBox, 1, 0);
            tableLayoutPanel.Controls.Add(NewLabel("Longitude:"), 0, 1);
            tableLayoutPanel.Controls.Add(longitudeTextBox, 1, 1);
            tableLayoutPanel.Controls.Add(showButton, 1, 2);

            showButton.Text = "Show";
            showButton.Click += new EventHandler(showButton_Click);
            // The ErrorProvider needs this form as its container to show its icons here.
            errorProvider.ContainerControl = this;

            Controls.Add(tableLayoutPanel);
            Text = "Show location on map";
            ClientSize = new System.Drawing.Size(230, 90);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            AcceptButton = showButton;
        }

        public static ShowLocation Default
        {
            get
            {
                // A form closed in any way other than by the user is disposed, and then a new one
                // is built.
                if (defaultForm == null || defaultForm.IsDisposed)
                {
                    defaultForm = new ShowLocation();
                }
                return defaultForm;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only a user close is turned into Hide. Closes for other reasons, such as application
            // exit, go through so the program can shut down.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            return label;
        }

        /// <summary>
        /// Reads a coordinate in the user's or the invariant number format; its size must not
        /// exceed limit. A wrong entry is marked next to its box.
        /// </summary>
        private bool TryReadCoordinate(TextBox textBox, double limit, out double value)
        {
            string text = textBox.Text.Trim();
            string error = string.Empty;
            value = 0;
            if (text.Length == 0)
            {
                error = Resources.NoNumberEntered;
            }
            else if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                error = Resources.EnteredValueIsNotAValidNumber;
            }
            else if (Math.Abs(value) > limit)
            {
                error = Resources.EnteredNumberIsNotAValidCoordinate;
            }
            // This is called on every try, and an empty message clears the box's mark, so a
            // corrected entry loses its old error.
            errorProvider.SetError(textBox, error);
            return error.Length == 0;
        }

        private void showButton_Click(object sender, EventArgs e)
        {
            double latitude, longitude;
            bool valid = TryReadCoordinate(latitudeTextBox, 90, out latitude);
            // A single & evaluates both calls, so the longitude is checked and marked even when
            // the latitude has already failed.
            valid &= TryReadCoordinate(longitudeTextBox, 180, out longitude);
            // With no map available nothing is drawn, but any entry errors are still shown.
            if (valid && MapPanel.Default.MapAvailable)
            {
                Pushpin pushpin = new Pushpin(
                    String.Format(CultureInfo.InvariantCulture, "{0:0.######}, {1:0.######}", latitude, longitude),
                    new Mapping.Point(latitude, longitude));
                pushpin.Symbol = Symbol.Waypoint;
                // The pin goes on the map whose id MapPanel.Default reports as active.
                MapManager.Default.Maps[MapPanel.Default.ActiveMapId].AddPushpin(pushpin, false, 0, true, true);
            }
        }
    }
}
