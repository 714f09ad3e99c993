using System.Drawing;
using System.Windows.Forms;

namespace GH1x00Configurator.GUI
{
    /// <summary>
    /// A small borderless window showing a text and a progress bar while a long operation runs.
    /// Derived forms set the texts (SplashUpdateLogForm).
    /// </summary>
    public class AsyncOpSplashForm : Form
    {
        private readonly Label _label;
        private readonly ProgressBar _progressBar;

        public AsyncOpSplashForm()
        {
            _label = new Label();
            _label.Name = "Label";
            _label.Location = new Point(12, 12);
            _label.Size = new Size(296, 20);

            _progressBar = new ProgressBar();
            _progressBar.Name = "ProgressBar";
            _progressBar.Location = new Point(12, 38);
            _progressBar.Size = new Size(296, 20);

            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 70);
            Controls.Add(_label);
            Controls.Add(_progressBar);
        }

        public Label Label
        {
            get { return _label; }
        }

        public ProgressBar ProgressBar
        {
            get { return _progressBar; }
        }
    }
}
