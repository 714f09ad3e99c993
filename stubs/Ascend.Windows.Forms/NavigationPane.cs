// Stand-in for Ascend.Windows.Forms.NavigationPane (Ascend.NET controls, not served by any
// registry): an Outlook-style pane with a caption, the selected page, and a button per page
// at the bottom that selects it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ascend.Windows.Forms
{
    /// <summary>
    /// Shows one of its <see cref="NavigationPages"/> at a time, under a caption with the page's
    /// text and above a stack of buttons, one per page whose button is visible.
    /// </summary>
    public class NavigationPane : Panel
    {
        private readonly NavigationPanePageCollection _pages;
        private readonly Dictionary<NavigationPanePage, Button> _buttons = new Dictionary<NavigationPanePage, Button>();
        private readonly GradientCaption _caption = new GradientCaption();
        private readonly List<Button> _shownButtons = new List<Button>();
        private int _selectedIndex = -1;
        private int _buttonHeight = 32;
        private int _captionHeight = 24;
        private int _visibleButtonCount = 5;

        public NavigationPane()
        {
            _pages = new NavigationPanePageCollection(this);
            Controls.Add(_caption);
        }

        /// <summary>
        /// Raised after the selected page changed, before <see cref="Selected"/>.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Raised after a page was selected, by its button or from code.
        /// </summary>
        public event EventHandler<NavigationPaneEventArgs> Selected;

        public NavigationPanePageCollection NavigationPages
        {
            get { return _pages; }
        }

        /// <summary>
        /// The index of the selected page, or -1 when there is none.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { SelectNavigationPage(value); }
        }

        public NavigationPanePage SelectedNavigationPage
        {
            get { return _selectedIndex >= 0 && _selectedIndex < _pages.Count ? _pages[_selectedIndex] : null; }
        }

        /// <summary>
        /// The most buttons shown at the bottom.
        /// </summary>
        public int VisibleButtonCount
        {
            get { return _visibleButtonCount; }
            set { _visibleButtonCount = Math.Max(0, value); UpdatePages(); }
        }

        public int ButtonHeight
        {
            get { return _buttonHeight; }
            set { _buttonHeight = value; PerformLayout(); }
        }

        public int CaptionHeight
        {
            get { return _captionHeight; }
            set { _captionHeight = value; PerformLayout(); }
        }

        public int FooterHeight { get; set; }
        public bool AllowAddOrRemove { get; set; }
        public bool AllowOptions { get; set; }
        public bool AntiAlias { get; set; }
        public ImageList ImageList { get; set; }
        public ImageList ImageListFooter { get; set; }
        public Font ButtonFont { get; set; }
        public Color ButtonForeColor { get; set; } = SystemColors.ControlText;
        public Color ButtonBorderColor { get; set; } = SystemColors.ControlDark;
        public Color ButtonGradientHighColor { get; set; } = SystemColors.ButtonHighlight;
        public Color ButtonGradientLowColor { get; set; } = SystemColors.GradientActiveCaption;
        public Color ButtonActiveGradientHighColor { get; set; } = Color.FromArgb(255, 225, 155);
        public Color ButtonActiveGradientLowColor { get; set; } = Color.FromArgb(255, 165, 78);
        public Color ButtonHighlightGradientHighColor { get; set; } = Color.White;
        public Color ButtonHighlightGradientLowColor { get; set; } = Color.FromArgb(255, 165, 78);
        public Color FooterGradientHighColor { get; set; }
        public Color FooterGradientLowColor { get; set; }
        public Color FooterHighlightGradientHighColor { get; set; }
        public Color FooterHighlightGradientLowColor { get; set; }
        public Color CaptionBorderColor { get; set; }

        public Font CaptionFont
        {
            get { return _caption.Font; }
            set { _caption.Font = value; }
        }

        public Color CaptionForeColor
        {
            get { return _caption.ForeColor; }
            set { _caption.ForeColor = value; }
        }

        public Color CaptionGradientHighColor
        {
            get { return _caption.GradientHighColor; }
            set { _caption.GradientHighColor = value; }
        }

        public Color CaptionGradientLowColor
        {
            get { return _caption.GradientLowColor; }
            set { _caption.GradientLowColor = value; }
        }

        /// <summary>
        /// Shows one button fewer.
        /// </summary>
        public void LessButtons()
        {
            VisibleButtonCount = _visibleButtonCount - 1;
        }

        public void SelectNavigationPage(string key)
        {
            for (int i = 0; i < _pages.Count; i++)
            {
                if (_pages[i].Key == key)
                {
                    SelectNavigationPage(i);
                    return;
                }
            }
        }

        public void SelectNavigationPage(NavigationPanePage page)
        {
            SelectNavigationPage(_pages.IndexOf(page));
        }

        /// <summary>
        /// Selects the page at the index; selecting the page already shown, or an index out of
        /// range, does nothing.
        /// </summary>
        public void SelectNavigationPage(int index)
        {
            if (index < 0 || index >= _pages.Count || index == _selectedIndex)
                return;
            _selectedIndex = index;
            UpdatePages();
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
            if (Selected != null)
                Selected(this, new NavigationPaneEventArgs(_pages[index].Key));
        }

        internal void PageAdded(NavigationPanePage page)
        {
            page.Owner = this;
            if (page.Parent != this)
                Controls.Add(page);
            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            button.Click += delegate { SelectNavigationPage(page); };
            _buttons[page] = button;
            Controls.Add(button);
            // The first page added is shown at once, without raising the selection events.
            if (_selectedIndex < 0)
                _selectedIndex = _pages.IndexOf(page);
            UpdatePages();
        }

        /// <summary>
        /// Brings the page contents, the caption and the buttons in line with the pages.
        /// </summary>
        internal void UpdatePages()
        {
            NavigationPanePage selected = SelectedNavigationPage;
            _shownButtons.Clear();
            _caption.Text = selected != null ? selected.Text : string.Empty;
            foreach (NavigationPanePage page in _pages)
            {
                ((Control)page).Visible = page == selected;
                Button button;
                if (!_buttons.TryGetValue(page, out button))
                    continue;
                button.Text = page.Text;
                button.Image = page.ButtonImage;
                button.ImageAlign = page.ImageAlign;
                button.TextAlign = page.TextAlign;
                button.Enabled = page.Enabled;
                button.Font = page.ButtonFont ?? ButtonFont ?? Font;
                button.ForeColor = page.ButtonForeColor;
                button.FlatAppearance.BorderColor = ButtonBorderColor;
                button.BackColor = page == selected ? ButtonActiveGradientLowColor : ButtonGradientLowColor;
                bool shown = page.Visible && _shownButtons.Count < _visibleButtonCount;
                button.Visible = shown;
                if (shown)
                    _shownButtons.Add(button);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            List<Button> shown = _shownButtons;
            int width = ClientSize.Width;
            int buttonsTop = Math.Max(_captionHeight, ClientSize.Height - FooterHeight - shown.Count * _buttonHeight);
            _caption.SetBounds(0, 0, width, _captionHeight);
            for (int i = 0; i < shown.Count; i++)
                shown[i].SetBounds(0, buttonsTop + i * _buttonHeight, width, _buttonHeight);
            if (SelectedNavigationPage != null)
                SelectedNavigationPage.SetBounds(0, _captionHeight, width, buttonsTop - _captionHeight);
        }
    }
}
