namespace GH1x00Configurator.Mapping.MapPoint {
    public partial class MapPointManager {
        /// <summary>
        /// Shows or hides one of the map control's toolbars by its index. The control in use here
        /// (the stand-in in stubs/MapPoint) has no toolbars, so nothing is done.
        /// </summary>
        private void SetToolbars(int index, bool visible) {
        }
    }
}
