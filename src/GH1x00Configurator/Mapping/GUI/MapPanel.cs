using System;
using System.Windows.Forms;

namespace GH1x00Configurator.Mapping.GUI
{
    /// <summary>
    /// The maps page: a control panel strip (MapControlPanel, or DonePanel while a circle is
    /// picked) above the active map's control. The instance the main form creates is Default.
    /// </summary>
    public class MapPanel : UserControl
    {
        private static MapPanel defaultPanel;

        private readonly MapControlPanel mapControlPanel = new MapControlPanel();
        private readonly DonePanel donePanel = new DonePanel();
        private readonly Panel mapHostPanel = new Panel();
        private string activeMapId = string.Empty;
        private ControlPanelType activeControlPanelType = ControlPanelType.Default;

        public MapPanel()
        {
            defaultPanel = this;

            mapHostPanel.Dock = DockStyle.Fill;
            mapControlPanel.Dock = DockStyle.Top;
            donePanel.Dock = DockStyle.Top;
            donePanel.Visible = false;

            Controls.Add(mapHostPanel);
            Controls.Add(donePanel);
            Controls.Add(mapControlPanel);
        }

        /// <summary>
        /// The panel created last, i.e. the one of the main form.
        /// </summary>
        public static MapPanel Default
        {
            get { return defaultPanel; }
        }

        /// <summary>
        /// Raised when the panel needs to be shown (when the Done panel is put up).
        /// </summary>
        public event EventHandler ActivateMe;

        public event EventHandler ActiveMapChanged;

        public MapControlPanel MapControlPanel
        {
            get { return mapControlPanel; }
        }

        public DonePanel DonePanel
        {
            get { return donePanel; }
        }

        /// <summary>
        /// The id of the map shown, "" when there is none.
        /// </summary>
        public string ActiveMapId
        {
            get { return activeMapId; }
        }

        public bool MapAvailable
        {
            get { return activeMapId.Length > 0 && MapManager.Default.Maps.ContainsKey(activeMapId); }
        }

        public ControlPanelType ActiveControlPanelType
        {
            get { return activeControlPanelType; }
            set
            {
                activeControlPanelType = value;
                donePanel.Visible = value == ControlPanelType.DonePanel;
                mapControlPanel.Visible = value == ControlPanelType.Default;
            }
        }

        /// <summary>
        /// The control panel shown now.
        /// </summary>
        public Control ControlPanel
        {
            get { return activeControlPanelType == ControlPanelType.DonePanel ? (Control)donePanel : mapControlPanel; }
        }

        /// <summary>
        /// Shows the map with this id (creating its control on first use). Unknown ids are ignored.
        /// </summary>
        public void SetActiveMap(string id)
        {
            IMap map;
            if (id == null || !MapManager.Default.Maps.TryGetValue(id, out map))
            {
                return;
            }

            Control mapControl = map.MapControl;
            if (!mapHostPanel.Controls.Contains(mapControl))
            {
                mapHostPanel.Controls.Clear();
                mapControl.Dock = DockStyle.Fill;
                mapHostPanel.Controls.Add(mapControl);
            }

            if (id != activeMapId)
            {
                activeMapId = id;
                if (ActiveMapChanged != null)
                {
                    ActiveMapChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The hosted map control belongs to its map (MapManager's maps live as long as the
        /// program), so it is given back rather than disposed with the panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mapHostPanel.Controls.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts up the Done panel with the active map's circle-selection instructions.
        /// </summary>
        public DonePanel SetDonePanel()
        {
            donePanel.Instructions = MapAvailable ? MapManager.Default.Maps[activeMapId].CircleSelectionInstructions : string.Empty;
            ActiveControlPanelType = ControlPanelType.DonePanel;
            if (ActivateMe != null)
            {
                ActivateMe(this, EventArgs.Empty);
            }
            return donePanel;
        }
    }
}
