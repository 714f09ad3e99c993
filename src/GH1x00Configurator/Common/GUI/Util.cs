using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// Helpers for list views whose items carry their objects in <see cref="ListViewItem.Tag"/>.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The first item whose tag equals the object (by Equals, so a copy of the tagged object
        /// matches), or null.
        /// </summary>
        public static ListViewItem FindListViewItemWithTag(ListView listView, object tag)
        {
            if (tag == null)
                return null;
            foreach (ListViewItem item in listView.Items)
            {
                if (tag.Equals(item.Tag))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Selects, focuses and scrolls to the item tagged with the object.
        /// </summary>
        /// <returns>False if no item has that tag.</returns>
        public static bool SelectListViewItemWithTag(ListView listView, object tag)
        {
            ListViewItem item = FindListViewItemWithTag(listView, tag);
            if (item == null)
                return false;
            item.Selected = true;
            item.Focused = true;
            item.EnsureVisible();
            return true;
        }
    }
}
