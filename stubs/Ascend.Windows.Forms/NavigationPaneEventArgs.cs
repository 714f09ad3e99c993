// Stand-in for Ascend.Windows.Forms.NavigationPaneEventArgs (Ascend.NET controls, not served by
// any registry): names the page a NavigationPane has just selected.
using System;

namespace Ascend.Windows.Forms
{
    public class NavigationPaneEventArgs : EventArgs
    {
        public NavigationPaneEventArgs(string navigationPanePageKey)
        {
            NavigationPanePageKey = navigationPanePageKey;
        }

        /// <summary>
        /// The <see cref="NavigationPanePage.Key"/> of the selected page.
        /// </summary>
        public string NavigationPanePageKey { get; private set; }
    }
}
