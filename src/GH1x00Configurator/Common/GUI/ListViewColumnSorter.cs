using System;
using System.Collections;
using System.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// Sorts a list view by the column whose header the user clicks; a second click on the same
    /// column reverses the order. Texts are compared case-insensitively in the current culture.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private readonly ListView listView;

        public ListViewColumnSorter(ListView listView)
        {
            this.listView = listView;
            SortColumn = 0;
            Order = SortOrder.None;
            listView.ListViewItemSorter = this;
            listView.ColumnClick += ListView_ColumnClick;
        }

        public int SortColumn { get; private set; }

        public SortOrder Order { get; private set; }

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
                return 0;
            int result = string.Compare(CellText((ListViewItem)x), CellText((ListViewItem)y), StringComparison.CurrentCultureIgnoreCase);
            return Order == SortOrder.Ascending ? result : -result;
        }

        private string CellText(ListViewItem item)
        {
            return SortColumn < item.SubItems.Count ? item.SubItems[SortColumn].Text : string.Empty;
        }

        private void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == SortColumn && Order == SortOrder.Ascending)
            {
                Order = SortOrder.Descending;
            }
            else
            {
                SortColumn = e.Column;
                Order = SortOrder.Ascending;
            }
            listView.Sort();
        }
    }
}
