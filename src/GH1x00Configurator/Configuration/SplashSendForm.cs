/*
 * Sends up to four message sets to the connected tracker on a BackgroundWorker while a small
 * dialog shows progress. The worker starts once the form is shown and reports a step before and
 * after each set. A failure turns into an exception that RunWorkerCompleted stores in Error before
 * closing the form. Callers read Error after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GH1x00Configurator.Common.Messages;
using GH1x00Configurator.GPS;

namespace GH1x00Configurator.Configuration
{
    /// <summary>
    /// Sends message sets to the connected tracker while it shows progress: the main
    /// configuration's set, then those of alternative configurations 1-3 (a null or empty set is
    /// skipped). It closes itself when done; Error then holds what stopped the sending, or null.
    /// </summary>
    public class SplashSendForm : Form
    {
        private readonly ConfigMessages[] configurations;
        private readonly Label label;
        private readonly ProgressBar progressBar;
        private readonly BackgroundWorker worker;

        public SplashSendForm(ConfigMessages main, ConfigMessages cfg1, ConfigMessages cfg2, ConfigMessages cfg3)
        {
            configurations = new ConfigMessages[] { main, cfg1, cfg2, cfg3 };
            Text = "Sending configuration";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // Without a control box the dialog cannot be closed by hand; it closes only when the
            // worker finishes.
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 75);

            label = new Label();
            label.SetBounds(12, 12, 336, 20);
            progressBar = new ProgressBar();
            progressBar.SetBounds(12, 38, 336, 23);
            // The bar counts sets rather than percent. For example, with only main and cfg2
            // filled, Maximum is 2, and the worker reports 0, 1, 1, 2. With every set empty,
            // nothing is reported and the form closes at once.
            progressBar.Maximum = Array.FindAll(configurations, set => set != null && set.Count > 0).Length;
            Controls.Add(label);
            Controls.Add(progressBar);

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e)
            {
                // This runs on the UI thread, since the worker was started from OnShown; the user
                // state is the status text.
                progressBar.Value = e.ProgressPercentage;
                label.Text = (string)e.UserState;
            };
            worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                // BackgroundWorker hands any exception thrown in DoWork here as e.Error, so a
                // failed send closes the form just like a finished one.
                Error = e.Error;
                Close();
            };
        }

        public Exception Error { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Starting here, rather than in the constructor, means the progress updates have a
            // visible form to draw on.
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The connection is checked once, before any set is sent.
            if (!GpsSerialPort.Instance.IsConnected)
            {
                throw new InvalidOperationException("The tracker is not connected.");
            }
            int sent = 0;
            for (int number = 0; number < configurations.Length; number++)
            {
                if (configurations[number] == null || configurations[number].Count == 0)
                {
                    continue;
                }
                // The array index is also the configuration number given to SendConfiguration: 0
                // for main, 1-3 for the alternatives.
                string name = number == 0 ? "main configuration" : "alternative configuration " + number;
                worker.ReportProgress(sent, "Sending the " + name + "...");
                OpCompletionStatus status = GpsSerialPort.Instance.SendConfiguration(number, configurations[number]);
                // Any status other than COMPLETED_SUCCESS stops the run. Sets already sent are not
                // undone.
                if (status != OpCompletionStatus.COMPLETED_SUCCESS)
                {
                    throw new InvalidOperationException("The tracker did not take the " + name + ": " + status + ".");
                }
                worker.ReportProgress(++sent, "Sent the " + name + ".");
            }
        }
    }
}
