namespace GH1x00Configurator.Mapping
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;


    /// <summary>
    /// Interface to implement by map providers
    /// </summary>
    public interface IMap
    {
        /// <summary>
        /// Gets the id of this map provider.
        /// </summary>
        /// <value>The ID.</value>
        string ID { get; }

        /// <summary>
        /// Gets the provider name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Gets a value indicating whether this provider is available.
        /// </summary>
        /// <value><c>true</c>if provider is accesible<c>false</c>.</value>
        bool Available { get; }

        /// <summary>
        /// Gets the map provider control.
        /// </summary>
        /// <value>The map control.</value>
        Control MapControl { get; }

        /// <summary>
        /// Gets the little map provider icon.
        /// </summary>
        /// <value>The map icon.</value>
        System.Drawing.Image MapIcon { get; }

        /// <summary>
        /// Called when the map is shown.
        /// </summary>
        void Shown();


        /// <summary>
        /// Refreshes the map.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Performs closing event routines.
        /// </summary>
        void Closing();

        /// <summary>
        /// Occurs when [progress changed].
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Adds the pushpin.
        /// </summary>
        /// <param name="pushpin">The pushpin.</param>
        /// <param name="drawLine">if set to <c>true</c> draws a line from the previous pushpin to this one.</param>
        /// <param name="trackId">The track id.</param>
        /// <param name="center">if set to <c>true</c> centers map to new pushpin.</param>
        /// <param name="select">if set to <c>true</c> selects new pushpin.</param>
        void AddPushpin(Pushpin pushpin, bool drawLine, int trackId, bool center, bool select);

        /// <summary>
        /// Adds the pushpin collection async.
        /// </summary>
        /// <param name="pushpinCollection">The pushpin collection.</param>
        /// <param name="drawLine">if set to <c>true</c> draws a line from the previous pushpin to this one.</param>
        /// <param name="zoom">if set to <c>true</c> zooms to show all pushpins.</param>
        /// <param name="taskId">The task id.</param>
        void AddPushpinCollectionAsync(PushpinCollection pushpinCollection, bool drawLine, bool zoom,object taskId);


        /// <summary>
        /// Occurs when [add pushpin collection completed].
        /// </summary>
        event AddPushpinCollectionCompletedEventHandler AddPushpinCollectionCompleted;

        /// <summary>
        /// Deletes the all pushpins.
        /// </summary>
        void DeleteAllPushpins();

        /// <summary>
        /// Cancel the specified pushpin adding operation (if one is happening).
        /// </summary>
        /// <param name="taskId">The task id.</param>
        void CancelAsync(object taskId);


        /// <summary>
        /// Draws a circle on the map.
        /// </summary>
        /// <param name="latitude">The latitude.</param>
        /// <param name="longitude">The longitude.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="thickness">The thickness.</param>
        /// <param name="zoom">if set to <c>true</c> then zooms map to circle.</param>
        int DrawCircle(double latitude, double longitude, double radius,double thickness, bool zoom);


        /// <summary>
        /// Deletes the circle.
        /// </summary>
        /// <param name="id">The id.</param>
        bool DeleteCircle(int id);


        /// <summary>
        /// Deletes the all circles.
        /// </summary>
        void DeleteAllCircles();

        /// <summary>
        /// Enters the circle selection mode.
        /// </summary>
        void EnterCircleSelectionMode();

        /// <summary>
        /// Enters the circle selection mode.
        /// </summary>
        /// <param name="id">The id.</param>
        void EnterCircleSelectionMode(int id);

        /// <summary>
        /// Exits the circle selection mode.
        /// </summary>
        void ExitCircleSelectionMode();

        /// <summary>
        /// Occurs when [circle selected].
        /// </summary>
        event CircleSelectedHandler CircleSelected;

        /// <summary>
        /// Gets the circle selection instructions.
        /// </summary>
        /// <value>The circle selection instructions.</value>
        String CircleSelectionInstructions { get; }

        /// <summary>
        /// Gets or sets the max circle radius.
        /// </summary>
        /// <value>The max circle radius.</value>
        double MaxCircleRadius { get; set; }

        /// <summary>
        /// Gets or sets the min circle radius.
        /// </summary>
        /// <value>The min circle radius.</value>
        double MinCircleRadius { get; set; }


        /// <summary>
        /// Gets or sets the max circle thickness.
        /// </summary>
        /// <value>The max circle thickness.</value>
        double MaxCircleThickness { get; set; }

        /// <summary>
        /// Gets or sets the min circle thickness.
        /// </summary>
        /// <value>The min circle thickness.</value>
        double MinCircleThickness { get; set; }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        void Clear();

        /// <summary>
        /// Zooms to all circles.
        /// </summary>
        void ZoomToAllCircles();

        /// <summary>
        /// Print current data on map.
        /// </summary>
        /// <param name="title">Title that should appear in print</param>
        void Print(string title);

        /// <summary>
        /// Map initialized - event that triggers when map view initialization event is fired
        /// </summary>
        event EventHandler<EventArgs> MapInitialized;
    }

    /// <summary>
    /// Available symbols
    /// </summary>
    public enum Symbol
    {
        /// <summary>
        /// Default symbol
        /// </summary>
        Default
        , RedDotBig
        , YellowDotBig
        , GreenDotBig
        , RedDotSmall
        , YellowDotSmall
        , GreenDotSmall
        , /// <summary>
        /// Track points by the state of the tracker (drawn as green, yellow or red dots by the
        /// MapPoint plug-in)
        /// </summary>
        Stop
        , Reset
        , ResetSmall
        , Moving
        , MovingSmall
        , Waypoint
        , WaypointSmall
        , /// <summary>
        /// Locations reported by SMS
        /// </summary>
        RedRectangle
        , RedPin
        , Red
        , Yellow
        , /// <summary>
        /// Track points by speed
        /// </summary>
        arrow1green
        , arrow2green
        , arrow1yellow
        , arrow2yellow
        , arrow1red
        , arrow2red
    };

    /// <summary>
    /// Name of the currently used map
    /// </summary>
    public enum MapName
    {
        /// <summary>
        /// MapPoint map
        /// </summary>
        MapPoint = 0
        , /// <summary>
        /// VirtualEarth map
        /// </summary>
        VirtualEarth = 1
        , /// <summary>
        /// Akis map
        /// </summary>
        Akis = 2
    }

    /// <summary>
    /// Size of the map pushpin symbol
    /// </summary>
    public enum MapSymbolSize
    {
        /// <summary>
        /// Small symbol size
        /// </summary>
        Small = 0
        ,/// <summary>
        /// Big symbol size
        /// </summary>
        Big = 1
    }
}
