// Part of the stand-in for Ascend.Windows.Forms (Ascend.NET controls, not served by any
// registry): the pages of a NavigationPane.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ascend.Windows.Forms
{
    /// <summary>
    /// The ordered pages of a <see cref="NavigationPane"/>; adding a page gives it a button.
    /// </summary>
    public class NavigationPanePageCollection : Collection<NavigationPanePage>
    {
        private readonly NavigationPane _owner;

        internal NavigationPanePageCollection(NavigationPane owner)
        {
            _owner = owner;
        }

        public void AddRange(IEnumerable<NavigationPanePage> pages)
        {
            foreach (NavigationPanePage page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, NavigationPanePage item)
        {
            base.InsertItem(index, item);
            _owner.PageAdded(item);
        }
    }
}
