// Stand-in for Ascend.Windows.Forms.NavigationPanePage (Ascend.NET controls, not served by any
// registry): one page of a NavigationPane, with the look of its button.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ascend.Windows.Forms
{
    /// <summary>
    /// A page of a <see cref="NavigationPane"/>. Its controls are shown while it is the selected
    /// page; <see cref="Visible"/> and <see cref="Control.Enabled"/> apply to its button.
    /// </summary>
    public class NavigationPanePage : Panel
    {
        private bool _buttonVisible = true;
        private Image _image;

        internal NavigationPane Owner { get; set; }

        /// <summary>
        /// The key the pane selects this page by and reports in its events.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Whether the page's button is shown. A hidden page can still be selected from code.
        /// </summary>
        [DefaultValue(true)]
        public new bool Visible
        {
            get { return _buttonVisible; }
            set
            {
                _buttonVisible = value;
                OwnerChanged();
            }
        }

        /// <summary>
        /// The button's image; when null, the image at <see cref="ImageIndex"/> in
        /// <see cref="ImageList"/> is used.
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                OwnerChanged();
            }
        }

        public ImageList ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string ImageKey { get; set; }
        public ContentAlignment ImageAlign { get; set; } = ContentAlignment.MiddleLeft;
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleLeft;
        public string ToolTipText { get; set; }
        public Font ButtonFont { get; set; }
        public Color ButtonForeColor { get; set; } = SystemColors.ControlText;
        public Color GradientHighColor { get; set; }
        public Color GradientLowColor { get; set; }
        public Color ActiveGradientHighColor { get; set; }
        public Color ActiveGradientLowColor { get; set; }
        public Color HighlightGradientHighColor { get; set; }
        public Color HighlightGradientLowColor { get; set; }
        public Image ImageFooter { get; set; }
        public ImageList ImageListFooter { get; set; }
        public int ImageIndexFooter { get; set; } = -1;
        public string ImageKeyFooter { get; set; }

        /// <summary>
        /// The image the button shows.
        /// </summary>
        internal Image ButtonImage
        {
            get
            {
                if (_image != null)
                    return _image;
                if (ImageList != null && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count)
                    return ImageList.Images[ImageIndex];
                return null;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OwnerChanged();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            OwnerChanged();
        }

        private void OwnerChanged()
        {
            if (Owner != null)
                Owner.UpdatePages();
        }
    }
}
