/*
 * Lays out a page from four parts: a bold gradient caption, a shaded description strip, a thin
 * gradient line and a content panel. Subclasses fill the protected panel and descriptionLabel.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ascend.Windows.Forms;

namespace GH1x00Configurator.Common.GUI
{
    /// <summary>
    /// A page of the main window: a caption, a description under it, a thin line and the page's
    /// content panel filling the rest. The Text of the page is its caption.
    /// </summary>
    public class BasePanel : UserControl
    {
        protected Panel panel;
        protected Label descriptionLabel;
        protected GradientPanel gradientPanel1;
        protected GradientCaption gradientCaption1;
        protected GradientPanel gradientLine1;

        public BasePanel()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            // Until InitializeComponent has created the caption, Text reads and writes the
            // control's own value. After that, the caption holds it.
            get { return gradientCaption1 == null ? base.Text : gradientCaption1.Text; }
            set
            {
                if (gradientCaption1 == null)
                {
                    base.Text = value;
                }
                else
                {
                    gradientCaption1.Text = value;
                }
            }
        }

        /// <summary>
        /// Docking runs in reverse order of addition. The caption, added last, goes to the very
        /// top, then the description strip, then the line, and the panel, added first, fills what
        /// is left.
        /// </summary>
        private void InitializeComponent()
        {
            panel = new Panel();
            descriptionLabel = new Label();
            gradientPanel1 = new GradientPanel();
            gradientCaption1 = new GradientCaption();
            gradientLine1 = new GradientPanel();
            gradientPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel
            // 
            panel.Dock = DockStyle.Fill;
            panel.Name = "panel";
            // 
            // descriptionLabel
            // 
            descriptionLabel.BackColor = Color.Transparent;
            descriptionLabel.Dock = DockStyle.Fill;
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Padding = new Padding(6, 3, 6, 3);
            // 
            // gradientPanel1
            // 
            gradientPanel1.Controls.Add(descriptionLabel);
            gradientPanel1.Dock = DockStyle.Top;
            gradientPanel1.GradientHighColor = SystemColors.Window;
            gradientPanel1.GradientLowColor = SystemColors.Control;
            gradientPanel1.Name = "gradientPanel1";
            gradientPanel1.Size = new Size(400, 36);
            // 
            // gradientCaption1
            // 
            gradientCaption1.Dock = DockStyle.Top;
            gradientCaption1.Font = new Font(Font.FontFamily, 10F, FontStyle.Bold);
            gradientCaption1.Name = "gradientCaption1";
            gradientCaption1.Size = new Size(400, 26);
            // 
            // gradientLine1
            // 
            gradientLine1.Dock = DockStyle.Top;
            gradientLine1.GradientHighColor = SystemColors.ControlDark;
            gradientLine1.GradientLowColor = SystemColors.Control;
            gradientLine1.Name = "gradientLine1";
            gradientLine1.Size = new Size(400, 2);
            // 
            // BasePanel
            // 
            Controls.Add(panel);
            Controls.Add(gradientLine1);
            Controls.Add(gradientPanel1);
            Controls.Add(gradientCaption1);
            Name = "BasePanel";
            Size = new Size(400, 300);
            gradientPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
