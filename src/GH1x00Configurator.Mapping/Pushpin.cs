namespace GH1x00Configurator.Mapping
{
    using System;

    /// <summary>
    /// Class for holding basic pushpin that will work for any map provider
    /// </summary>
    public class Pushpin
    {
        /// <summary>
        /// Pushpin constructor
        /// </summary>
        public Pushpin()
        {
            // The shared counter starts at 0 and is not thread-safe; creating pins from several
            // threads may give duplicate ids.
            ID = pushpinId++;
        }

        /// <summary>
        /// Pushpin constructor
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="title">The title.</param>
        /// <param name="location">The location.</param>
        public Pushpin(int id, String title, Point location):this(title, location)
        {
            // The chained constructor has already used up a counter value; this id replaces it, so
            // it may collide with generated ids.
            ID = id;
        }

        /// <summary>
        /// Pushpin constructor
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="location">The location.</param>
        public Pushpin(String title, Point location):this()
        {
            Title = title;
            Location = location;
            // Details start empty rather than null.
            Details = "";
        }

        /// <summary>
        /// The ID of the pushpin
        /// </summary>
        public int ID;

        /// <summary>
        /// Pushpin title that is shown on mouse hover
        /// </summary>
        public String Title;
        

        /// <summary>
        /// Pushpin details
        /// </summary>
        public String Details;

        /// <summary>
        /// The location of pushpin, 
        /// </summary>
        public Point Location;

        /// <summary>
        /// Pushpin symbol
        /// </summary>
        public Symbol Symbol;

        private static int pushpinId = 0;
    }
}
