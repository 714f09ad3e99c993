namespace GH1x00Configurator.Mapping
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class that holds wrapped collection of basic pushpins - for easy use for map control wrapper
    /// </summary>
    public class PushpinCollection:System.Collections.Generic.ICollection<Pushpin>
    {
        /// <summary>
        /// The wrapped list is always non-null after any constructor, so every member forwards to
        /// it without a null check.
        /// </summary>
        private List<Pushpin> list;

        /// <summary>
        /// PushpinCollection constructor
        /// </summary>
        public PushpinCollection()
        {
            this.list = new List<Pushpin>();
        }

        /// <summary>
        /// PushpinCollection constructor
        /// </summary>
        /// <param name="collection">The collection.</param>
        public PushpinCollection(IEnumerable<Pushpin> collection)
        {
                // The items are copied into a new list, so later changes to the source sequence do
                // not affect this collection; a null source throws.
                this.list = new List<Pushpin>(collection);
        }

        /// <summary>
        /// PushpinCollection constructor
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        public PushpinCollection(int capacity)
        {
            // Capacity only pre-sizes the backing list; Count stays zero until pins are added, and
            // a negative value throws.
            this.list = new List<Pushpin>(capacity);
        }

        /// <summary>
        /// Gets or sets the pushpin at the specified index.
        /// </summary>
        /// <value></value>
        public Pushpin this[int index]
        {
            get { return this.list[index]; }
            // Replacing an item needs an existing index; it never grows the collection, so an
            // index equal to Count throws.
            set { this.list[index] = value; }
        }


        /// <summary>
        /// Adds pushpin to the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(Pushpin item)
        {
            this.list.Add(item);
        }

        /// <summary>
        /// Clears the collection.
        /// </summary>
        public void Clear()
        {
            this.list.Clear();
        }

        /// <summary>
        /// Determines whether [the collection contains a specific value].
        /// </summary>
        /// <param name="item">The object to locate in the vollection.</param>
        /// <returns>
        /// 	<c>true</c> if [the collection contains a specific value] otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(Pushpin item)
        {
            // Equality is by reference unless Pushpin overrides Equals, so a new pin with the same
            // ID is not found.
            return this.list.Contains(item);
        }

        /// <summary>
        /// Copies the collection to a compatible one-dimensional Array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(Pushpin[] array, int arrayIndex)
        {
            this.list.CopyTo(array,arrayIndex);
        }

        /// <summary>
        /// Gets the size of the collection.
        /// </summary>
        public int Count
        {
            get { return this.list.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether this collection is read only.
        /// </summary>
        public bool IsReadOnly
        {
            // Always writable, so map providers may add, replace or remove pins on the collection
            // they are handed.
            get { return false; }
        }

        /// <summary>
        /// Removes the specified collection item.
        /// </summary>
        /// <param name="item">The collection item.</param>
        public bool Remove(Pushpin item)
        {
            // Removes only the first matching occurrence and returns false when the pin is absent,
            // without throwing.
            return this.list.Remove(item);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<Pushpin> GetEnumerator()
        {
            // The list enumerator is invalidated if the collection changes while it is being
            // iterated.
            return  this.list.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }
    }
}
