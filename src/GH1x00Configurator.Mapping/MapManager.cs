namespace GH1x00Configurator.Mapping
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;


    /// <summary>
    /// Manages different map providers.Singleton class which contain methods to handle map providers - add, change etc.
    /// </summary>
    public class MapManager
    {
        /// <summary>
        /// Plug-in assemblies are searched in this folder and all its subfolders under the
        /// application base directory.
        /// </summary>
        private const string mappingDirectory = "Mapping";      //name of the folder where map objects reside
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private List<string> knownMapList;

        /// <summary>
        /// Constructor for MapManager
        /// </summary>
        public MapManager()
        {
            // Known names come from the MapName enum, so load failures are logged only for the
            // plug-ins listed there; failures of other DLLs are silent.
            this.knownMapList = new List<string>();
            Type type = typeof(GH1x00Configurator.Mapping.MapName);
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo field in fields)
            {
                // Reflection on an enum also returns the compiler-generated instance field
                // value__, which is not a member name and is skipped.
                if (field.Name != "value__")
                {
                    this.knownMapList.Add(field.Name);
                }
            }
            // Maps must be filled before any member that iterates them; every later call loops
            // over this dictionary.
            this.getAvailableMaps();
        }

        private static MapManager instance;

        public static MapManager Default
        {
            get
            {
                // Lazy creation is not locked, so Default must be first used from a single thread
                // or two managers may be built.
                if (instance == null)
                {
                    instance = new MapManager();
                }
                return instance;
            }
        }

        private Dictionary<string,IMap> maps;

        /// <summary>
        /// Dictionary of available maps
        /// </summary>
        public Dictionary<string, IMap> Maps
        {
            get { return this.maps; }
            set { this.maps = value; }
        }


        /// <summary>
        /// Gets a value indicating whether this instance is in circle selection mode.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is in circle selection mode; otherwise, <c>false</c>.
        /// </value>
        public bool CircleSelectionMode
        {
            get { return this.circleSelectionMode; }
        }

        private bool circleSelectionMode = false;

        /// <summary>
        /// Closing
        /// </summary>
        public void Closing()
        {
            // Each provider gets its closing routine before the shared preferences are written, so
            // settings changed during closing are saved too.
            foreach (IMap map in this.maps.Values)
            {
                map.Closing();
            }
            MapConfig.Default.Save();
        }

        /// <summary>
        /// Maps a manager-level circle id to the id each provider returned for the same circle,
        /// because providers number circles independently.
        /// </summary>
        private Dictionary<int, Dictionary<IMap, int>> circles = new Dictionary<int, Dictionary<IMap, int>>();
        private int lastCircleId = 0;

        /// <summary>
        /// Draws a circle on the map.
        /// </summary>
        /// <param name="latitude">The latitude.</param>
        /// <param name="longitude">The longitude.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="thickness">The thickness.</param>
        public int DrawCircle(double latitude, double longitude, double radius, double thickness, bool zoom)
        {
            // Ids start at 1, so -1 stays free as the no-circle marker used by
            // EnterCircleSelectionMode.
            int circleId = System.Threading.Interlocked.Increment(ref lastCircleId);

            Dictionary<IMap, int> dict = new Dictionary<IMap, int>(this.maps.Count);
            foreach (IMap map in this.maps.Values)
            {
                // If a provider throws, the circle is already drawn on earlier providers but its
                // id is never recorded.
                dict.Add(map,map.DrawCircle(latitude, longitude, radius, thickness,zoom));
            }
            circles.Add(circleId, dict);
            return circleId;
        }

        /// <summary>
        /// Deletes the circle.
        /// </summary>
        /// <param name="id">The id.</param>
        public bool DeleteCircle(int id)
        {
            bool result = false;
            // An unknown id returns false; with no providers the id is known but the result is
            // true.
            if (circles.ContainsKey(id))
            {
                // The result is true only if every provider reports success; all providers are
                // still asked even after one fails.
                result = true;
                foreach (IMap map in circles[id].Keys)
                {
                    result &= map.DeleteCircle(circles[id][map]);
                }
                circles.Remove(id);
            }
            return result;
        }

        /// <summary>
        /// Deletes the all circles.
        /// </summary>
        public void DeleteAllCircles()
        {
            // Static circles are removed first, while their ids are still in the circle table,
            // before the table is emptied.
            ClearStaticCircles();
            foreach (IMap map in this.maps.Values)
            {
                map.DeleteAllCircles();
            }
            circles.Clear();
        }

        /// <summary>
        /// Deletes all pushpin objects.
        /// </summary>
        public void DeleteAllPushpins()
        {
            foreach (IMap map in this.maps.Values)
            {
                map.DeleteAllPushpins();
            }
        }

        /// <summary>
        /// Occurs when [entering circle selection mode].
        /// </summary>
        public event EventHandler EnteringCircleSelectionMode
        {
            add { this.enteringCircleSelectionMode += value; }
            remove { this.enteringCircleSelectionMode -= value; }
        }

        private EventHandler enteringCircleSelectionMode;
        /// <summary>
        /// Called when [entering circle selection mode].
        /// </summary>
        protected void OnEnteringCircleSelectionMode()
        {
            // Handlers run before the providers switch mode, so they see circleSelectionMode
            // already true but the maps not yet changed.
            if (this.enteringCircleSelectionMode != null)
            {
                this.enteringCircleSelectionMode(this, new EventArgs());
            }
        }

        /// <summary>
        /// Enters the circle selection mode.
        /// </summary>
        public void EnterCircleSelectionMode()
        {
            EnterCircleSelectionMode(-1);
        }

        /// <summary>
        /// Enters the circle selection mode.
        /// </summary>
        /// <param name="id">The id.</param>
        public void EnterCircleSelectionMode(int id)
        {
            this.circleSelectionMode = true;
            this.OnEnteringCircleSelectionMode();

            foreach (IMap map in this.maps.Values)
            {
                // With an id, each provider edits its own copy of that circle; an id not returned
                // by DrawCircle throws KeyNotFoundException.
                if (id != -1)
                {
                    map.EnterCircleSelectionMode(circles[id][map]);
                }
                else
                {
                    map.EnterCircleSelectionMode();
                }
            }
        }

        /// <summary>
        /// Occurs when [exiting circle selection mode].
        /// </summary>
        public event EventHandler ExitingCircleSelectionMode
        {
            add { this.exitingCircleSelectionMode += value; }
            remove { this.exitingCircleSelectionMode -= value; }
        }

        private EventHandler exitingCircleSelectionMode;
        /// <summary>
        /// Called when [exiting circle selection mode].
        /// </summary>
        protected void OnExitingCircleSelectionMode()
        {
            if (this.exitingCircleSelectionMode != null)
            {
                this.exitingCircleSelectionMode(this, new EventArgs());
            }
        }

        /// <summary>
        /// Exits the circle selection mode.
        /// </summary>
        public void ExitCircleSelectionMode()
        {
            // Handlers run before the providers leave selection mode and while circleSelectionMode
            // is still true.
            this.OnExitingCircleSelectionMode();

            foreach (IMap map in this.maps.Values)
            {
                map.ExitCircleSelectionMode();
            }
            this.circleSelectionMode = false;
        }

        /// <summary>
        /// Occurs when [circle selected].
        /// </summary>
        public event CircleSelectedHandler CircleSelected
        {
            // Handlers are attached to the providers loaded now; providers added to Maps later do
            // not receive them.
            add
            {
                foreach (IMap map in this.maps.Values)
                {
                    map.CircleSelected += value;
                }
            }
            remove
            {
                foreach (IMap map in this.maps.Values)
                {
                    map.CircleSelected -= value;
                }
            }
        }

        private double maxCircleRadius;
        private double minCircleRadius;
        private double maxCircleThickness;
        private double minCircleThickness;
        /// <summary>
        /// Gets or sets the max circle radius.
        /// </summary>
        /// <value>The max circle radius.</value>
        public double MaxCircleRadius
        {
            get { return this.maxCircleRadius; }
            set 
            {
                // The bound is stored here and pushed to every loaded provider; providers loaded
                // afterwards do not get it.
                this.maxCircleRadius = value;

                foreach (IMap map in this.maps.Values)
                {
                    map.MaxCircleRadius = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the min circle thickness.
        /// </summary>
        /// <value>The min circle thickness.</value>
        public double MinCircleThickness
        {
            get { return this.minCircleThickness; }
            set
            {
                this.minCircleThickness = value;

                foreach (IMap map in this.maps.Values)
                {
                    map.MinCircleThickness = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the max circle thickness.
        /// </summary>
        /// <value>The max circle thickness.</value>
        public double MaxCircleThickness
        {
            get { return this.maxCircleThickness; }
            set
            {
                this.maxCircleThickness = value;

                foreach (IMap map in this.maps.Values)
                {
                    map.MaxCircleThickness = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the min circle radius.
        /// </summary>
        /// <value>The min circle radius.</value>
        public double MinCircleRadius
        {
            get { return this.minCircleRadius; }
            set
            {
                this.minCircleRadius = value;

                foreach (IMap map in this.maps.Values)
                {
                    map.MinCircleRadius = value;
                }
            }
        }

        /// <summary>
        /// Occurs when [add pushpin collection completed].
        /// </summary>
        public event AddPushpinCollectionCompletedEventHandler AddPushpinCollectionCompleted
        {
            add
            {
                foreach (IMap map in this.maps.Values)
                {
                    map.AddPushpinCollectionCompleted += value;
                }
            }
            remove
            {
                foreach (IMap map in this.maps.Values)
                {
                    map.AddPushpinCollectionCompleted -= value;
                }
            }
        }

        /// <summary>
        /// Zooms to all circles.
        /// </summary>
        public void ZoomToAllCircles()
        {
            foreach (IMap map in this.maps.Values)
            {
                map.ZoomToAllCircles();
            }
        }

        /// <summary>
        /// Gets the static circles.
        /// </summary>
        /// <value>The static circles.</value>
        public Dictionary<int, int> StaticCircles
        {
            get{return this.staticCircles;}
        }

        /// <summary>
        /// Map initialized - event that triggers when map view initialization event is fired
        /// </summary>
        public event EventHandler<EventArgs> MapInitialized
        {
            add
            {
                foreach (IMap map in this.maps.Values)
                {
                    map.MapInitialized += value;
                }
            }
            remove
            {
                foreach (IMap map in this.maps.Values)
                {
                    map.MapInitialized -= value;
                }
            }
        }

        /// <summary>
        /// Values are manager circle ids; ClearStaticCircles deletes these through DeleteCircle.
        /// </summary>
        private Dictionary<int, int> staticCircles = new Dictionary<int, int>(10);

        /// <summary>
        /// Clears the static circles.
        /// </summary>
        public void ClearStaticCircles()
        {
            foreach (int circleId in this.StaticCircles.Values)
            {
                this.DeleteCircle(circleId);
            }
            // DeleteCircle also takes these ids out of the circle table.
            this.StaticCircles.Clear();
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            this.DeleteAllCircles();
            this.DeleteAllPushpins();
        }

        /// <summary>
        /// Gets all available maps and populates the collection
        /// </summary>
        /// <returns>dictionary of available maps</returns>
        private Dictionary<string,IMap> getAvailableMaps()
        {
            // Replaces any earlier dictionary, so handlers attached through the event wrappers
            // stay on the old providers.
            this.maps = new Dictionary<string, IMap>();

            List<string[]> filenames = scanForMaps();
            IMap map;
            string nameFromFilename;

            foreach (string[] filename in filenames)
            {
                nameFromFilename = nameFromFullName(filename[0]);
                try
                {
                    // Each entry holds the DLL path and the full type name found by scanForMaps.
                    map = (IMap)Activator.CreateInstanceFrom(filename[0], filename[1]).Unwrap();
                    if (map.Available)
                    {
                        // Unavailable providers are dropped silently; a second provider with the
                        // same ID throws and is handled by the catch below.
                        this.maps.Add(map.ID, map);
                    }
                }
                catch (Exception ex)
                {
                    if (knownMapList.Contains(nameFromFilename))
                    {
                        log.Error("While trying to load map: " + nameFromFilename, ex);
                    }
                    // One failing plug-in must not stop the remaining ones from loading.
                    continue;
                }
            }
            return this.maps;
        }

        /// <summary>
        /// Scans for defined map location for available map objects
        /// </summary>
        /// <returns>List of maps within folder path</returns>
        private List<string[]> scanForMaps()
        {
            List<string[]> assemblies = new List<string[]>();
            try
            {
                // A missing Mapping folder yields an empty list, which leaves the manager with no
                // maps.
                string[] dlls = Directory.GetFiles(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + Path.DirectorySeparatorChar
                    + mappingDirectory, "*.dll", SearchOption.AllDirectories);

                string nameFromFilename;
                foreach (string file in dlls)
                {
                    nameFromFilename = nameFromFullName(file);
                    try
                    {
                        Assembly a = Assembly.LoadFrom(file);
                        Type[] types = a.GetTypes();
                        foreach (Type t in types)
                        {
                            try
                            {
                                // Interfaces are matched by simple name only, so any interface
                                // called IMap qualifies, even from another namespace.
                                Type[] interfaces = t.FindInterfaces(Module.FilterTypeName, typeof(IMap).Name);

                                foreach (Type i in interfaces)
                                {
                                    // One entry is added per matching interface, so a type
                                    // matching twice is instantiated twice.
                                    assemblies.Add(new string[2] { file, t.FullName });
                                }
                            }
                            catch (TargetInvocationException)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (knownMapList.Contains(nameFromFilename))
                        {
                            log.Error("While tryint to load map file: " + nameFromFilename, ex);
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException dnex)
            {
                log.Error("While scaning maps", dnex);
            }
            return assemblies;
        }

        /// <summary>
        /// Pulls out name from full name
        /// </summary>
        /// <param name="fullName">Full name - directory and dll file combination</param>
        /// <returns>Dll name without directories and ".dll"</returns>
        private string nameFromFullName(String fullName)
        {
            // Cuts the text from the last dot on, e.g. C:\App\Mapping\Geo.Map.dll becomes
            // C:\App\Mapping\Geo.Map.
            string nameFromFilename = fullName.Substring(0, fullName.LastIndexOf('.'));
            char delimit;

            // If a dot is still left in the file part, the name is taken after it: Geo.Map gives
            // Map, while C:\App\Mapping\Geo gives Geo.
            if (nameFromFilename.LastIndexOf('.') > nameFromFilename.LastIndexOf(Path.DirectorySeparatorChar))
            {
                delimit = '.';
            }
            else
            {
                delimit = Path.DirectorySeparatorChar;
            }
            nameFromFilename = nameFromFilename.Substring(nameFromFilename.LastIndexOf(delimit) + 1);

            return nameFromFilename;
        }
    }
}
