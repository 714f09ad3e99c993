/*
 * Wraps a MapPoint ActiveX control behind the IMap interface. It creates the map lazily the first
 * time MapControl is read, restores and saves the view centre through MapPointConfig, and draws
 * pushpins, track polylines and circles on it. Pushpin collections are added by a thread-pool
 * worker that locks the instance and reports progress and completion through an AsyncOperation;
 * that operation is kept in userStateToLifetime under its task id, and CancelAsync can end it
 * early. Circle selection hooks the control's mouse events and runs a Radius/Thickness state
 * machine; on release it draws the circle with DrawCircle and raises CircleSelected.
 * locationToLatLong turns a map Location back into latitude and longitude by measuring distances
 * on the map.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using GH1x00Configurator.Mapping.MapPoint.Properties;
using MapPoint;
using log4net;
using System.Reflection;

namespace GH1x00Configurator.Mapping.MapPoint {
    public partial class MapPointManager : IMap {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private delegate void AddPushpinCollectionWorkerEventHandler(PushpinCollection pushpinCollection, bool drawLine, bool zoom, AsyncOperation asyncOp, SendOrPostCallback addPushpinCollectionCompletionMethodDelegate);
        
        /// <summary>
        /// Created on the first read of MapControl and reset to null if initialisation throws, so a
        /// later read tries again.
        /// </summary>
        private MapUserControl mapUserControl;
        private AxMapPoint.AxMappointControl axMPControl = null;
		/// <summary>
		/// Region passed to createMap; it becomes "NorthAmerica" when the Europe map cannot be
		/// created, and that also switches the units to miles.
		/// </summary>
		private string mapType = "Europe";

        private Map map = null;
        /// <summary>
        /// Polylines drawn by finished collection workers; they are changed under lock(this) with
        /// the map and emptied by DeleteAllPushpins.
        /// </summary>
        private List<Shape> trackLines = new List<Shape>(1);
		/// <summary>
		/// Maps a circle id to a pair: index 0 is the radius shape, index 1 the outer thickness
		/// shape or null when none was drawn.
		/// </summary>
		private Dictionary<int, Shape[]> circles = new Dictionary<int, Shape[]>(1);
        
        /// <summary>
        /// Last id handed out; it is incremented before use, so the first circle gets 1 and -1
        /// stays free to mean no circle.
        /// </summary>
        private int lastCircleId = 0;
        /// <summary>
        /// For each track id, every valid location passed to AddPushpin with drawLine, in arrival
        /// order; the polyline in dynamicTracks is rebuilt from this list.
        /// </summary>
        private Dictionary<int, List<Location>> dynamicTracksLocations = new Dictionary<int,List<Location>>();
        private Dictionary<int, Shape> dynamicTracks = new Dictionary<int,Shape>();
        
        private event ProgressChangedEventHandler progressChanged;
        /// <summary>
        /// Maps a task id to its live AsyncOperation. An entry exists from
        /// AddPushpinCollectionAsync until the completion method or CancelAsync removes it, and
        /// every access locks its SyncRoot.
        /// </summary>
        private HybridDictionary userStateToLifetime = new HybridDictionary();
        private event AddPushpinCollectionCompletedEventHandler addPushpinCollectionCompleted;
        /// <summary>
        /// Bound once in InitializeDelegates; the completion method delegate reaches the worker
        /// inside its parameter array.
        /// </summary>
        private SendOrPostCallback onProgressReportDelegate;
        private SendOrPostCallback onAddPushpinCollectionCompletedDelegate;
        private SendOrPostCallback addPushpinCollectionCompletionMethodDelegate;
        
        private event CircleSelectedHandler circleSelected;
        /// <summary>
        /// Pointer and drag behaviour saved by EnterCircleSelectionMode and put back by
        /// ExitCircleSelectionMode.
        /// </summary>
        private GeoPointer lastPointer = GeoPointer.geoPointerDefault;
        private GeoDragBehavior lastDragBehavior = GeoDragBehavior.geoDragBehaviorMarkDisabled;
        /// <summary>
        /// Id of the committed selection circle, or -1 when there is none; it is deleted at the
        /// next press in radius phase and on exit.
        /// </summary>
        private int selectionCircleId = -1;
        private double selectCircleRadius;
        private double selectCircleThickness;
        private Shape selectionCircle;
        private Shape selectionThicknessCircle;
        /// <summary>
        /// Centre set by the press that starts the radius phase, and set to null once a circle is
        /// committed.
        /// </summary>
        private Location selectCircleCenter;
        private CircleSelectionMode circleSelectionMode = CircleSelectionMode.None;

        /// <summary>
        /// Limits applied while dragging. A maximum of 0 or less means no cap, while the minimums
        /// are applied as given.
        /// </summary>
        private double maxCircleRadius;
        private double minCircleRadius;
        private double maxCircleThickness;
        private double minCircleThickness;

        private event EventHandler<EventArgs> mapInitialized;
        
        public MapPointManager() {
            // An empty Version means the settings have not been carried over yet. Upgrade copies
            // values stored for a previous application version, and the version stamp stops this
            // from running again once the settings are saved, which Closing does.
            if (String.IsNullOrEmpty(MapPointConfig.Default.Version)) {
                MapPointConfig.Default.Upgrade();                
                MapPointConfig.Default.Version = Application.ProductVersion;
            }

            InitializeDelegates();
        }

        /// <summary>
        /// Binds the three callbacks once, so Post and PostOperationCompleted get the same delegate
        /// instances on every call.
        /// </summary>
        protected virtual void InitializeDelegates() {
            onProgressReportDelegate = ReportProgress;
            onAddPushpinCollectionCompletedDelegate = AddPushpinCollectionCalculateCompleted;
            addPushpinCollectionCompletionMethodDelegate = AddPushpinCollectionCompletionMethod;
        }

        /// <summary>
        /// Called by MapControl with the user control's ActiveX instance. It builds the map,
        /// falling back from Europe to North America, turns on toolbars, recentres on the saved
        /// view and raises MapInitialized. A null control or a missing map ends in an exception,
        /// which MapControl uses to drop the half-built user control.
        /// </summary>
        private void initialise(AxMapPoint.AxMappointControl axMPControl) {
            if (axMPControl != null) {
                
                this.axMPControl = axMPControl;
                
                if (log.IsInfoEnabled)
                    log.InfoFormat("MaipPoint control version: {0}.", axMPControl.Build);
                
                if (!createMap(mapType)) {
                    // Try to set North America map on failure to set Europe map.
                    mapType = "NorthAmerica";
                    // The result is not checked here; if map is still null after this call, the
                    // test below throws.
                    createMap(mapType);
                }

                if (map != null) {
                    SetToolbars(1, true);
                    SetToolbars(2, true);
                    SetToolbars(4, true);

                    // Centre saved by the last Closing; out-of-range values give null and the map
                    // keeps its default view.
                    Location location = tryGetLocation(
                        MapPointConfig.Default.CenterLatitude,
                        MapPointConfig.Default.CenterLongitude,
                        MapPointConfig.Default.CenterAltitude);
                    
                    if (location != null) {
                        map.Location = location;
                    }

                    OnMapInitialized(EventArgs.Empty);
                } else {
                    throw new ApplicationException("Creating MapPoint map failed.");
                }
            } else {
                throw new Exception("Cannot initialize MapPoint control");
            }
        }

        /// <summary>
        /// Creates MapPoint map.
        /// </summary>
        /// <returns>True if creation succeeded, false if otherwise</returns>
        private bool createMap(string type) {
            try {
                if (log.IsDebugEnabled)
                    log.DebugFormat("Creating MapPoint {0} map.", type);

                // Any type other than "Europe" selects North America. The units follow the region:
                // kilometres for Europe, miles otherwise.
                map = axMPControl.NewMap(type == "Europe"
                    ? GeoMapRegion.geoMapEurope
                    : GeoMapRegion.geoMapNorthAmerica);

                axMPControl.Units = type == "Europe"
                    ? GeoUnits.geoKm
                    : GeoUnits.geoMiles;

                if (map != null) {
                    if (log.IsDebugEnabled)
                        log.DebugFormat("MapPoint {0} map created ok.", type);

                    return true;
                }
            }
            catch (Exception ex) {
                // A failing NewMap leaves map unassigned by this call, and createMap returns false
                // so initialise can try the other region.
                if (log.IsErrorEnabled)
                    log.Error("Cannot create " + type + " map.", ex);
            }

            return false;
        }

        #region Map implementation

        public string ID { get { return MapName.MapPoint.ToString(); } }

        public string Name { get { return MapName.MapPoint.ToString(); } }

        public bool Available {
            get {
                // Mono has no COM registry (GetTypeFromProgID throws there); the interop assembly
                // beside this one, the stand-in of stubs/MapPoint, is then the control.
                if (Type.GetType("Mono.Runtime") != null)
                    return true;

                // True when any one of the listed MapPoint control ProgIDs is registered.
                if ((Type.GetTypeFromProgID("MapPoint.Control.9") != null) ||
                    (Type.GetTypeFromProgID("MapPoint.Control.11") != null) ||
                    (Type.GetTypeFromProgID("MapPoint.Control.13") != null) ||
                    (Type.GetTypeFromProgID("MapPoint.Control")) != null) {
                    return true;
                } else
                    return false;
            }
        }

        public Control MapControl {
            get {
                if (mapUserControl == null) {   // Create map only really when needed.
                    mapUserControl = new MapUserControl();

                    try {
                        initialise(mapUserControl.AxMapPointControl);
                    }
                    catch (Exception) {
                        mapUserControl = null;
                        throw;
                    }
                    
                    // A selection mode requested before the control existed only stored the mode;
                    // the mouse events are hooked here. This goes through the parameterless
                    // overload, so any earlier id becomes -1.
                    if(mapUserControl != null && circleSelectionMode != CircleSelectionMode.None) {
                        EnterCircleSelectionMode();
                    }
                }

                return mapUserControl;
            }
        }

        public Image MapIcon {
            get {
                return Resources.MapPointIcon.ToBitmap();
            }
        }

        public void Shown() {
        }

        public void Refresh() {
        }

        public void Closing() {
            if (map != null) {
                map.Saved = true; // To avoid "Do you want to save changes?" -dialog later.

                // Store current location and zoom level to settings.
                double latitude, longitude;
                // The map exposes only a Location, so latitude and longitude are recovered through
                // locationToLatLong; the altitude is read straight from the map and saved with
                // them.
                locationToLatLong(map.Location, out latitude, out longitude);

                MapPointConfig.Default.CenterLatitude = latitude;
                MapPointConfig.Default.CenterLongitude = longitude;
                MapPointConfig.Default.CenterAltitude = map.Altitude;
                MapPointConfig.Default.Save();
            }
        }

        public event ProgressChangedEventHandler ProgressChanged {
            add { progressChanged += value; }
            remove { progressChanged -= value; }
        }
        
        /// <summary>
        /// Adds one pushpin and can also extend the live track trackId, centre on the point and
        /// open its balloon. Coordinates outside the valid range make tryGetLocation return null,
        /// and then nothing is added, drawn, centred or selected.
        /// </summary>
        public void AddPushpin(Pushpin pushpin, bool drawLine, int trackId, bool center, bool select) {
            Shape trackLine = null;
            global::MapPoint.Pushpin mapPushpin = null;
            Location location = null;

            location = tryGetLocation(pushpin.Location.Latitude, pushpin.Location.Longitude,
                pushpin.Location.Altitude);

            if (location != null) {
                mapPushpin = map.AddPushpin(location, pushpin.Title);
                mapPushpin.Symbol = mapPointSymbolFromSymbol(pushpin.Symbol);
                mapPushpin.Note = pushpin.Details;
            }
            
            if (drawLine && location != null) {
                if (!dynamicTracksLocations.ContainsKey(trackId)) {
                    dynamicTracksLocations[trackId] = new List<Location>();
                }

                // The previous line for the track is deleted and a new one is drawn through the
                // whole list. With one point there is no line; the third call, for example, draws
                // two segments through points 1, 2 and 3.
                if (dynamicTracks.ContainsKey(trackId)) {
                    dynamicTracks[trackId].Delete();
                }
                
                dynamicTracksLocations[trackId].Add(location);
                if (dynamicTracksLocations[trackId].Count > 1) {
                    trackLine = map.Shapes.AddPolyline(dynamicTracksLocations[trackId].ToArray());
                    trackLine.Line.Weight = MapConfig.Default.MapLineWidth;
                    trackLine.Line.ForeColor = ColorTranslator.ToOle(MapConfig.Default.MapLineColor);
                    // Same width, colour and z-order as the lines drawn by the collection worker.
                    trackLine.ZOrder(GeoZOrderCmd.geoSendBehindRoads);
                    dynamicTracks[trackId] = trackLine;
                }
            }

            if (center && location != null) {
                location.GoTo();
            }

            if (select && mapPushpin != null) {
                mapPushpin.Highlight = true;
                mapPushpin.BalloonState = GeoBalloonState.geoDisplayBalloon;
            }
      }

      /// <summary>
      /// Registers taskId, queues AddPushpinCollectionWorker on the thread pool and returns at
      /// once. Progress and completion come back as events that the AsyncOperation posts to the
      /// synchronization context that was current during this call. A taskId already in use throws
      /// ArgumentException.
      /// </summary>
      public void AddPushpinCollectionAsync(PushpinCollection pushpinCollection, bool drawLine, bool zoom, object taskId) {
            // Create an AsyncOperation for taskId.
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);
                        
            // Multiple threads will access the task dictionary,
            // so it must be locked to serialize access.
            lock (userStateToLifetime.SyncRoot) {
                // The uniqueness check and the insert happen under one lock, so two callers cannot
                // both register the same id.
                if (userStateToLifetime.Contains(taskId)) {
                    throw new ArgumentException(
                        string.Format(
                        CultureInfo.InvariantCulture,
                        Properties.Resources.ExceptionParameterMustBeUniqueFormat,
                        "taskId"
                        ),
                        "taskId"
                    );

                }
                
                userStateToLifetime[taskId] = asyncOp;
                
            }

            // Start the asynchronous operation.
            object[] parameters = new object[] { CultureInfo.CurrentUICulture, 
                pushpinCollection, drawLine, zoom, asyncOp, addPushpinCollectionCompletionMethodDelegate };
            // QueueUserWorkItem passes a single state object, so the arguments travel in one
            // array; the culture in it was read on the calling thread.
            WaitCallback worker = delegate(object state) {
                object[] args = (object[])state;

                // Set UI culture from the calling thread to this
                // thread so it can load correct resources.
                Thread.CurrentThread.CurrentUICulture = (CultureInfo) args[0];

                AddPushpinCollectionWorker((PushpinCollection) args[1], (bool) args[2],
                    (bool) args[3], (AsyncOperation) args[4], (SendOrPostCallback) args[5]);
            };
            
            ThreadPool.QueueUserWorkItem(worker, parameters);
        }

        public event AddPushpinCollectionCompletedEventHandler AddPushpinCollectionCompleted {
            add { addPushpinCollectionCompleted += value; }
            remove { addPushpinCollectionCompleted -= value; }
        }

        public void DeleteAllPushpins() {
            // Takes the async worker's lock, so a running worker does not add to the map or
            // trackLines while they are cleared.
            lock (this) {
                try {
                    // Only pushpin data sets are removed here; circles are separate shapes and are
                    // removed by DeleteAllCircles.
                    foreach (global::MapPoint.DataSet dataSet in map.DataSets) {
                        if (dataSet.DataMapType == GeoDataMapType.geoDataMapTypePushpin) {
                            dataSet.Delete();
                        }
                    }

                    foreach (global::MapPoint.Shape trackLine in trackLines) {
                        trackLine.Delete();
                    }
                
                    foreach (global::MapPoint.Shape dynamicTrack in dynamicTracks.Values) {
                        dynamicTrack.Delete();
                    }
                } catch { }
                finally {
                    // Any exception from the map is ignored, and this block still empties all
                    // three collections.
                    trackLines.Clear();
                    dynamicTracks.Clear();
                    dynamicTracksLocations.Clear();
                }
            }
        }

        /// <summary>
        /// An unknown or already finished taskId reads as null from the HybridDictionary, and then
        /// nothing happens.
        /// </summary>
        public void CancelAsync(object taskId) {
            object o;

            lock (userStateToLifetime.SyncRoot) {
                o = userStateToLifetime[taskId];
            
                if (o != null) {
                    AsyncOperation asyncOp = o as AsyncOperation;
                    // Frees the task id and posts a cancelled completion but does not stop the
                    // queued worker. The worker's later Post then hits the InvalidOperationException
                    // handled in AddPushpinCollectionWorker, and its completion is not posted again.
                    userStateToLifetime.Remove(taskId);
                    AsyncCompletedEventArgs e = new AsyncCompletedEventArgs(null, true, asyncOp.UserSuppliedState);
                    asyncOp.PostOperationCompleted(onAddPushpinCollectionCompletedDelegate, e);
                }
            }
        }

        /// <summary>
        /// Returns the new id, or -1 when there is no map, the centre is out of range or the radius
        /// is not positive. Shapes are sized by diameter: radius 2 with thickness 0.5 gives a
        /// circle 4 across and, when thickness display is on, an outer oval 5 across.
        /// </summary>
        public int DrawCircle(double latitude, double longitude, double radius, double thickness, bool zoom) {
            int circleId = -1;

            if (map != null) {
                Location center = tryGetLocation(latitude, longitude, 0d);

                if (center != null && radius > 0) {
                    Shape thicknessCircle = null;
                    // An id is taken only once a circle will surely be drawn, so calls that fail
                    // use none up.
                    circleId = Interlocked.Increment(ref lastCircleId);
                    
                    if(MapConfig.Default.ShowGeoFenceThickness && thickness > 0) {
                        thicknessCircle = map.Shapes.AddShape(GeoAutoShapeType.geoShapeOval,
                            center, radius * 2 + thickness * 2, radius * 2 + thickness * 2);
                        thicknessCircle.Line.Weight = MapConfig.Default.SelectionShapeLineWidth;
                        thicknessCircle.Line.ForeColor = ColorTranslator.ToOle(MapConfig.Default.SelectionShapeLineColor);
                    }

                    Shape circle = map.Shapes.AddShape(GeoAutoShapeType.geoShapeRadius, center,
                        radius * 2, radius * 2);
                    circle.Line.Weight = MapConfig.Default.SelectionShapeLineWidth;
                    circle.Line.ForeColor = ColorTranslator.ToOle(MapConfig.Default.SelectionShapeLineColor);
                    
                    // Index 1 holds null when thickness display is off or the thickness is 0 or
                    // less.
                    circles.Add(circleId, new Shape[] { circle, thicknessCircle });

                    if (zoom) {
                        // The zoom covers the outer ring when one is drawn: radius 2 and thickness
                        // 0.5 give a zoomRadius of 2.5.
                        double zoomRadius = radius;

                        if (MapConfig.Default.ShowGeoFenceThickness && thickness > 0) {
                            zoomRadius = radius + thickness;
                        }
                        
                        double rlon, rlat;
                        Location location1, location2, location3, location4;
                        // DestinationPoint is called for bearings 0, 180, 90 and 270 at
                        // zoomRadius, and the union of the four resulting locations becomes the
                        // view.
                        Jalterex.Gps.GpsUtil.DestinationPoint(longitude, latitude, 0, zoomRadius,
                            out rlon, out rlat);
                        location1 = tryGetLocation(rlat, rlon, 0);
                        Jalterex.Gps.GpsUtil.DestinationPoint(longitude, latitude, 180, zoomRadius,
                            out rlon, out rlat);                        
                        location2 = tryGetLocation(rlat, rlon, 0);
                        Jalterex.Gps.GpsUtil.DestinationPoint(longitude, latitude, 90, zoomRadius,
                            out rlon, out rlat);
                        location3 = tryGetLocation(rlat, rlon, 0);
                        Jalterex.Gps.GpsUtil.DestinationPoint(longitude, latitude, 270, zoomRadius,
                            out rlon, out rlat);
                        location4 = tryGetLocation(rlat, rlon, 0);

                        map.Union(new Location[] {
                            location1, location2, location3, location4 }).GoTo();
                    }
                }
            }

            return circleId;
        }

        /// <summary>
        /// Deletes both shapes of the given id. It returns false for any id not in circles,
        /// including -1, so ExitCircleSelectionMode can pass selectionCircleId without checking it.
        /// </summary>
        public bool DeleteCircle(int id) {
            bool success = false;
            
            if(circles.ContainsKey(id)) { 
                success = true;

                if(circles[id][1] != null) {
                    circles[id][1].Delete();
                }

                circles[id][0].Delete();

                success &= circles.Remove(id);
            }
            
            return success;
        }

        /// <summary>
        /// Deletes every circle's shapes, then the entries. If any Delete throws, the remaining
        /// shapes are skipped and the dictionary is not cleared.
        /// </summary>
        public void DeleteAllCircles() {
            try {
                foreach(Shape[] circle in circles.Values) {
                    circle[0].Delete();
                    if(circle[1] != null) {
                        circle[1].Delete();
                    }
                }

                circles.Clear();
            } catch { }
        }

        public void EnterCircleSelectionMode() {
            EnterCircleSelectionMode(-1);
        }

        /// <summary>
        /// Stores the id of the circle to replace and starts in radius phase. If the control does
        /// not exist yet, only the mode is kept and MapControl enters the mode later. Otherwise the
        /// three mouse handlers are attached and the pointer and drag behaviour are swapped, with
        /// the old values saved for ExitCircleSelectionMode.
        /// </summary>
        public void EnterCircleSelectionMode(int id) {
            selectionCircleId = id;
            circleSelectionMode = CircleSelectionMode.Radius;

            if (axMPControl != null && map != null) {
                axMPControl.MouseDownEvent += (axMPControl_SelectCircle_MouseDownEvent);
                axMPControl.MouseUpEvent += (axMPControl_SelectCircle_MouseUpEvent);
                axMPControl.MouseMoveEvent += (axMPControl_SelectCircle_MouseMoveEvent);
                lastPointer = axMPControl.MousePointer;
                axMPControl.MousePointer = GeoPointer.geoPointerCrosshair;
                lastDragBehavior = map.DragBehavior;
                map.DragBehavior = GeoDragBehavior.geoDragBehaviorMarkDisabled;
            }
        }
        
        /// <summary>
        /// Undoes EnterCircleSelectionMode: it detaches the handlers, restores the pointer and drag
        /// behaviour, removes any preview shapes and also deletes the committed circle whose id is
        /// in selectionCircleId.
        /// </summary>
        public void ExitCircleSelectionMode() {
            if (axMPControl != null && map != null) {
                axMPControl.MouseDownEvent -= (axMPControl_SelectCircle_MouseDownEvent);
                axMPControl.MouseUpEvent -= (axMPControl_SelectCircle_MouseUpEvent);
                axMPControl.MouseMoveEvent -= (axMPControl_SelectCircle_MouseMoveEvent);
                axMPControl.MousePointer = lastPointer;
                map.DragBehavior = lastDragBehavior;

            }

            circleSelectionMode = CircleSelectionMode.None;
            if (selectionCircle != null) {
                selectionCircle.Delete();
                selectionCircle = null;
            }

            if (selectionThicknessCircle != null) {
                selectionThicknessCircle.Delete();
                selectionThicknessCircle = null;
            }

            DeleteCircle(selectionCircleId);
        }

        public event CircleSelectedHandler CircleSelected {
            add { circleSelected += value; }
            remove { circleSelected -= value; }
        }

        public string CircleSelectionInstructions {
            get {
                return Resources.CircleSelectionInstructions;
            }
        }

        public double MaxCircleRadius {
            get { return maxCircleRadius; } 
            set { maxCircleRadius = value; }
        }

        public double MinCircleThickness {
            get { return minCircleThickness; }
            set { minCircleThickness = value; }
        }

        public double MaxCircleThickness {
            get { return maxCircleThickness; }
            set { maxCircleThickness = value; }
        }

        public double MinCircleRadius {
            get { return minCircleRadius; }
            set { minCircleRadius = value; }
        }

        public void Clear() {
            DeleteAllCircles();
            DeleteAllPushpins();
        }

        /// <summary>
        /// Collects four edge points per circle through circleExtent and zooms to their union. A
        /// circle that fails is logged and left out; with no circles the view does not change.
        /// </summary>
        public void ZoomToAllCircles() {
            List<Location> locations = new List<Location>();
            foreach (Shape[] circle in circles.Values) {
                try {
                    if (circle[1] != null) {
                        // Extent of larger circle.
                        locations.AddRange(circleExtent(circle[1]));
                    }
                    else {
                        // The circle itself.
                        locations.AddRange(circleExtent(circle[0]));
                    }
                }
                catch (Exception ex) {
                    log.Error("In ZoomToAllCircles.", ex);
                }
            }

            if (locations.Count > 0) {
                map.Union(locations.ToArray()).GoTo();
            }
        }

        /// <summary>
        /// Prints the map.
        /// </summary>
        /// <param name="title">The title to use in print preview.</param>
        public void Print(string title) {
            // Prints the visible screen area in portrait at normal quality, with the given title.
            map.PrintOut(string.Empty, title, 1, GeoPrintArea.geoPrintScreen, GeoPrintQuality.geoPrintQualityNormal,
                GeoPrintOrientation.geoPrintPortrait, false, false, false, false);     
        }

        public event EventHandler<EventArgs> MapInitialized {
            add { mapInitialized += value; }
            remove { mapInitialized -= value; }
        }

        #endregion
        #region MapPointManager specific

        
        /// <summary>
        /// Raised by the mouse-up handler after the committed circle is drawn, with the same values
        /// that were passed to DrawCircle.
        /// </summary>
        protected void OnCircleSelected(double latitude, double longitude, double radius, double thickness) {
            if (circleSelected != null) {
                circleSelected(this, new CircleSelectedEventArgs(latitude, longitude, radius, thickness));
            }
        }

        protected void OnMapInitialized(EventArgs e) {
            if (mapInitialized != null) {
                mapInitialized(this, e);
            }
        }
        
        /// <summary>
        /// Runs on the caller's context through asyncOp.Post from the worker and unwraps the
        /// progress arguments.
        /// </summary>
        private void ReportProgress(Object state) {
            ProgressChangedEventArgs e = state as ProgressChangedEventArgs;
            OnProgressChanged(e);
        }

        protected void OnProgressChanged(ProgressChangedEventArgs e) {
            if (progressChanged != null) {
                progressChanged(e);
            }
        }

        /// <summary>
        /// Target of PostOperationCompleted, used both by the completion method and by CancelAsync.
        /// </summary>
        private void AddPushpinCollectionCalculateCompleted(object operationState) {
            AsyncCompletedEventArgs e = operationState as AsyncCompletedEventArgs;
            OnAddPushpinCollectionCompleted(e);
        }

        protected void OnAddPushpinCollectionCompleted(AsyncCompletedEventArgs e) {
            if (addPushpinCollectionCompleted != null) {
                addPushpinCollectionCompleted(this, e);
            }
        }

        /// <summary>
        /// Called on the worker thread while it still holds lock(this). The operation is ended only
        /// if userStateToLifetime still maps its id to this same AsyncOperation; otherwise
        /// CancelAsync has already posted a cancelled completion and nothing more is sent. canceled
        /// is always false on this path.
        /// </summary>
        private void AddPushpinCollectionCompletionMethod(object stateObject) {
            State state = stateObject as State;
            AsyncOperation asyncOp = state.asyncOp;
            Exception ex = state.ex;
            bool canceled = false;
            AsyncCompletedEventArgs e = new AsyncCompletedEventArgs(ex, canceled,
                asyncOp.UserSuppliedState);
            
            // Ends the operation.
            lock (userStateToLifetime.SyncRoot) {
                // An operation that CancelAsync already ended is not registered any more.
                if (userStateToLifetime[asyncOp.UserSuppliedState] != asyncOp) {
                    return;
                }
                userStateToLifetime.Remove(asyncOp.UserSuppliedState);
            }
            asyncOp.PostOperationCompleted(onAddPushpinCollectionCompletedDelegate, e);
        }

        /// <summary>
        /// Adds each valid pushpin and posts progress after every item, valid or not. It then can
        /// draw one line through all valid locations and zoom to the pushpin data sets. Errors are
        /// caught into State and handed to the completion method instead of being thrown.
        /// </summary>
        private void AddPushpinCollectionWorker(PushpinCollection pushpinCollection, bool drawLine, bool zoom,
            AsyncOperation asyncOp, SendOrPostCallback completionMethodDelegate) {
            Exception exception = null;
            ProgressChangedEventArgs progressChangedArgs = null;

            // Locks on this instance so only one worker changes the map and trackLines at a time;
            // DeleteAllPushpins takes the same lock. AddPushpin and the circle methods do not.
            lock(this) {
                try {
                    Shape lineShape = null;
                    global::MapPoint.Pushpin pushpin = null;
                    List<Location> locations = new List<Location>(pushpinCollection.Count);
                    int count = 0;
                    Location location = null;

                    foreach (Pushpin pp in pushpinCollection) {
                        location = tryGetLocation(pp.Location.Latitude, pp.Location.Longitude,
                            pp.Location.Altitude);

                        if (location != null) {
                            locations.Add(location);
                            pushpin = map.AddPushpin(location, pp.Title);
                            pushpin.Symbol = mapPointSymbolFromSymbol(pp.Symbol);
                            pushpin.Note = pp.Details;
                        }
                        
                        // The percentage counts skipped items too: item 3 of 4 gives
                        // (int)(3/4*100) = 75, and the last item gives 100.
                        count++;
                        progressChangedArgs = new ProgressChangedEventArgs( 
                            (int) ((float) count / (float)pushpinCollection.Count * 100), asyncOp.UserSuppliedState);
                        asyncOp.Post(onProgressReportDelegate, progressChangedArgs);
                    }
                    
                    // A line needs at least two valid locations; it is kept in trackLines so
                    // DeleteAllPushpins can remove it.
                    if (drawLine && locations.Count > 1) {
                        lineShape = map.Shapes.AddPolyline(locations.ToArray());
                        lineShape.Line.Weight = MapConfig.Default.MapLineWidth;
                        lineShape.Line.ForeColor = ColorTranslator.ToOle(MapConfig.Default.MapLineColor);
                        lineShape.ZOrder(GeoZOrderCmd.geoSendBehindRoads);
                        
                        trackLines.Add(lineShape);
                    }

                    if (zoom) {
                        zoomAllSymbols();
                    }
                }
                catch (InvalidOperationException ex) {
                    // If the operation was already ended by CancelAsync, which took it out of
                    // userStateToLifetime, the worker returns at once and never calls the
                    // completion method.
                    lock (userStateToLifetime.SyncRoot) {
                        if (userStateToLifetime[asyncOp.UserSuppliedState] != asyncOp) {
                            return;
                        }
                    }

                    exception = ex;
                }
                catch (Exception ex) {
                    exception = ex;
                }

                // Update the completion state.
                State state = new State(exception, asyncOp);

                // End the task. The asyncOp object is responsible 
                // for marshaling the call.
                completionMethodDelegate(state);
            }
        }
        
        /// <summary>
        /// While the left button is held, redraws the preview. In radius phase it draws the circle
        /// from the centre out to the cursor; in thickness phase, only with thickness display on,
        /// it draws the outer ring beyond that radius.
        /// </summary>
        private void axMPControl_SelectCircle_MouseMoveEvent(object sender, AxMapPoint._IMappointCtrlEvents_MouseMoveEvent e) {
            if ((e.button & 1) == 1) { // Left mouse button pressed.
                if ((circleSelectionMode & CircleSelectionMode.Radius) != 0) {
                    if (selectionCircle != null) {
                        selectionCircle.Delete();
                        selectionCircle = null;
                    }

                    selectCircleRadius = map.Distance(selectCircleCenter, map.XYToLocation(e.x, e.y));
                    // A maximum of 0 or less means no cap; with a maximum of 10, a drag of 12
                    // gives 10.
                    selectCircleRadius = (maxCircleRadius > 0 && selectCircleRadius > maxCircleRadius) ? maxCircleRadius : selectCircleRadius;

                    // At or below the minimum no preview is drawn and the radius is held at the
                    // minimum: with a minimum of 0.1, a drag of 0.05 gives 0.1.
                    if (selectCircleRadius > minCircleRadius) {
                        selectionCircle = map.Shapes.AddShape(GeoAutoShapeType.geoShapeRadius, selectCircleCenter,
                            selectCircleRadius * 2, selectCircleRadius * 2);
                        selectionCircle.Line.Weight = 1;
                        selectionCircle.Line.ForeColor = ColorTranslator.ToOle(System.Drawing.Color.Black);
                    } else {
                        selectCircleRadius = minCircleRadius;
                    }
                }

                if (MapConfig.Default.ShowGeoFenceThickness &&
                    (circleSelectionMode & CircleSelectionMode.Thickness) != 0) {
                    if (selectionThicknessCircle != null) {
                        selectionThicknessCircle.Delete();
                        selectionThicknessCircle = null;
                    }

                    if (selectCircleCenter != null) {
                        // Thickness is the cursor's distance minus the radius, capped and then
                        // raised to the minimum: radius 10 with the cursor 13 from the centre
                        // gives 3.
                        selectCircleThickness = map.XYToLocation(e.x, e.y).DistanceTo(selectCircleCenter) - selectCircleRadius;
                        selectCircleThickness = (maxCircleThickness > 0 && selectCircleThickness > maxCircleThickness) ? maxCircleThickness : selectCircleThickness;
                        selectCircleThickness = selectCircleThickness < minCircleThickness ? minCircleThickness : selectCircleThickness;
                        
                        if (selectCircleRadius + selectCircleThickness > 0) {
                            selectionThicknessCircle = map.Shapes.AddShape(GeoAutoShapeType.geoShapeRadius, selectCircleCenter,
                                selectCircleRadius * 2 + selectCircleThickness * 2, selectCircleRadius * 2 + selectCircleThickness * 2);
                            selectionThicknessCircle.Line.Weight = 1;
                            selectionThicknessCircle.Line.ForeColor = ColorTranslator.ToOle(System.Drawing.Color.Black);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Commits when there is a centre and a positive radius, and either thickness display is
        /// off or the thickness phase is active. The preview shapes are removed, DrawCircle draws
        /// the final circle without zoom, its id replaces selectionCircleId and CircleSelected is
        /// raised.
        /// </summary>
        private void axMPControl_SelectCircle_MouseUpEvent(object sender, AxMapPoint._IMappointCtrlEvents_MouseUpEvent e) {
            if ((((!MapConfig.Default.ShowGeoFenceThickness ||
                ((circleSelectionMode & CircleSelectionMode.Thickness) != 0)) && 
                (selectCircleCenter != null)) && (selectCircleRadius > 0))) {
                if (selectionCircle != null) {
                    selectionCircle.Delete();
                    selectionCircle = null;
                }

                if (selectionThicknessCircle != null) {
                    selectionThicknessCircle.Delete();
                    selectionThicknessCircle = null;
                }
                
                double latitude, longitude;

                locationToLatLong(selectCircleCenter, out latitude, out longitude);               

                selectionCircleId = DrawCircle(latitude, longitude, selectCircleRadius, selectCircleThickness, false);
                OnCircleSelected(latitude, longitude, selectCircleRadius, selectCircleThickness);
                selectCircleCenter = null;
            }

            // With thickness display on, a finished radius phase moves to thickness phase, and a
            // thickness phase committed above goes back to radius phase. The commit set
            // selectCircleCenter to null, so the first branch cannot fire on that same release.
            if (MapConfig.Default.ShowGeoFenceThickness) {
                if ((circleSelectionMode & CircleSelectionMode.Radius) != 0 &&
                    selectCircleCenter != null && selectCircleRadius > 0) {
                    circleSelectionMode = CircleSelectionMode.Thickness;
                } else if ((circleSelectionMode & CircleSelectionMode.Thickness) != 0) {
                    circleSelectionMode = CircleSelectionMode.Radius;
                }
            }            
        }

        /// <summary>
        /// In radius phase, or always when thickness display is off, a press deletes the previously
        /// committed circle and starts a new one at the cursor with radius 0. In thickness phase
        /// the press sets the thickness from its own position.
        /// </summary>
        private void axMPControl_SelectCircle_MouseDownEvent(object sender, AxMapPoint._IMappointCtrlEvents_MouseDownEvent e) {
            if ((e.button & 1) == 1) { // Left mouse button pressed.
                if (!MapConfig.Default.ShowGeoFenceThickness ||
                    (circleSelectionMode & CircleSelectionMode.Radius) != 0) {
                    DeleteCircle(selectionCircleId);
                    selectCircleCenter = map.XYToLocation(e.x, e.y);
                    selectCircleRadius = 0;
                } else if (MapConfig.Default.ShowGeoFenceThickness &&
                    (circleSelectionMode & CircleSelectionMode.Thickness) != 0) {
                    // Same cap and minimum as the move handler, measured from the centre chosen in
                    // the radius phase.
                    selectCircleThickness = map.XYToLocation(e.x, e.y).DistanceTo(selectCircleCenter) - selectCircleRadius;
                    selectCircleThickness = (maxCircleThickness > 0 && selectCircleThickness > maxCircleThickness) ? maxCircleThickness : selectCircleThickness;
                    selectCircleThickness = selectCircleThickness < minCircleThickness ? minCircleThickness : selectCircleThickness;
                }
            }
        }

        /// <summary>
        /// The bounds are inclusive. Any out-of-range or NaN coordinate fails the test and gives
        /// null, which every caller treats as a point to skip.
        /// </summary>
        private Location tryGetLocation(double latitude, double longitude, double altitude) {
            Location location = null;

            if (latitude <= 90 && latitude >= -90 && longitude <= 180 && longitude >= -180) {
                location = map.GetLocation(latitude, longitude, altitude);
            }

            return location;
        }
        /// <summary>
        /// Zooms to each pushpin data set in turn; a failure from the map is ignored.
        /// </summary>
        private void zoomAllSymbols() {
            try {
                foreach (global::MapPoint.DataSet dataSet in map.DataSets) {
                    if (dataSet.DataMapType == GeoDataMapType.geoDataMapTypePushpin) {
                        dataSet.ZoomTo();
                    }
                }
            } catch { }
        }

		/// <summary>
		/// Stop and Reset, like any symbol not listed, map to the big green dot. The enum value is
		/// cast to short for the MapPoint Symbol property.
		/// </summary>
		private short mapPointSymbolFromSymbol(Symbol symbol) {
            MapPointSymbol mapPointSymbol = MapPointSymbol.greenDotBig;

			if (symbol == Symbol.Stop) {
                mapPointSymbol = MapPointSymbol.greenDotBig;
            }
			if (symbol == Symbol.Reset) {
                mapPointSymbol = MapPointSymbol.greenDotBig;
            }
			if (symbol == Symbol.ResetSmall) {
                mapPointSymbol = MapPointSymbol.greenDotSmall;
            }
			if (symbol == Symbol.Moving) {
                mapPointSymbol = MapPointSymbol.yellowDotBig;
            }
			if (symbol == Symbol.MovingSmall) {
                mapPointSymbol = MapPointSymbol.yellowDotSmall;
            }
			if (symbol == Symbol.Waypoint) {
                mapPointSymbol = MapPointSymbol.redDotBig;
            }
			if (symbol == Symbol.WaypointSmall) {
                mapPointSymbol = MapPointSymbol.redDotSmall;
            }
            
            return (short) mapPointSymbol;
		}

        /// <summary>
        /// Recovers coordinates from map distances alone. Each distance is used as a share of the
        /// pole-to-pole distance, so the map's units cancel out.
        /// </summary>
        private void locationToLatLong(global::MapPoint.Location location, out double latitude, out double longitude) {
            Location topPole = map.GetLocation(90, 0, 0);
            Location leftPole = map.GetLocation(0, -90, 0);
            double poleToPoleDistance = map.Distance(topPole, map.GetLocation(-90, 0, 0));
            double halfPoleToPoleDistance = poleToPoleDistance/2;

            // Latitude comes from the share of the pole-to-pole distance travelled from the north
            // pole: a point a quarter of the way down gives 90 - 180*0.25 = 45.
            latitude = 90 - 180*(map.Distance(topPole, location)/poleToPoleDistance);
            
            // Distance from the zero meridian at this latitude.
            double latitudeDistanceFromZeroMeridian = map.Distance(tryGetLocation(latitude, 0, 0), location);
            double latitudeInRadians = latitude*(Math.PI/180.0);

            // Spherical law of cosines solved for the longitude: the arc angle is the distance
            // times pi over the pole-to-pole distance, and cos(angle) = sin²lat +
            // cos²lat·cos(lon). At latitude 0, a point a quarter of the pole-to-pole distance from
            // the zero meridian gives acos(cos 45°) = 45.
            longitude = 180*ArcCos((Math.Cos(
                (latitudeDistanceFromZeroMeridian*2*Math.PI)/(2*poleToPoleDistance)) -
                Math.Sin(latitudeInRadians)*Math.Sin(latitudeInRadians))/
                (Math.Cos(latitudeInRadians)*Math.Cos(latitudeInRadians)))/Math.PI;
            
            // If the zero meridian of longitude is on our right side while looking at the map (vs. the left where
            // x = 0 is), then make the longitude negative.
            if (map.Distance(leftPole, location) < halfPoleToPoleDistance) {
                longitude = -longitude;
            }
        }

        /// <summary>
        /// Rounding can push the computed cosine slightly past ±1, where Math.Acos returns NaN; the
        /// clamp keeps the result between 0 and pi.
        /// </summary>
        private static double ArcCos(double x) {
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, x)));
        }

        /// <summary>
        /// Returns the points at bearings 0, 180, 90 and 270 from a circle's centre. Shapes here
        /// are created with a width equal to their diameter, so half the width is the radius.
        /// </summary>
        private Location[] circleExtent(Shape circle) {
            double rlat, rlon, lat = 0, lon = 0;
            locationToLatLong(circle.Location, out lat, out lon);
            Jalterex.Gps.GpsUtil.DestinationPoint(lon, lat, 0, circle.Width / 2,
                out rlon, out rlat);
            Location location1 = tryGetLocation(rlat, rlon, 0);
            Jalterex.Gps.GpsUtil.DestinationPoint(lon, lat, 180, circle.Width / 2,
                out rlon, out rlat);
            Location location2 = tryGetLocation(rlat, rlon, 0);
            Jalterex.Gps.GpsUtil.DestinationPoint(lon, lat, 90, circle.Width / 2,
                out rlon, out rlat);
            Location location3 = tryGetLocation(rlat, rlon, 0);
            Jalterex.Gps.GpsUtil.DestinationPoint(lon, lat, 270, circle.Width / 2,
                out rlon, out rlat);
            Location location4 = tryGetLocation(rlat, rlon, 0);

            return new Location[] { location1, location2, location3, location4 };
        }
 
        /// <summary>
        /// The values are bit flags and the handlers test them with &amp;, although only one is set
        /// at a time.
        /// </summary>
        enum CircleSelectionMode {
            None = 0x0,
            Radius = 0x1,
            Thickness = 0x2
        }
        #endregion
    }
}
